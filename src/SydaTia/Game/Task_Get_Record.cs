/*
 * Field names of a task record as string constants, each equal to its own name, for indexing a
 * record held as a string-keyed dictionary.
 */
namespace SydaTia.Game
{
    public class Task_Get_Record
    {
        public const string id = "id";
        public const string user_id = "user_id";
        public const string mission_id = "mission_id";
        public const string bonus_type = "bonus_type";
        public const string bonus = "bonus";
        public const string multiply = "multiply";
        public const string cost_type = "cost_type";
        public const string cost = "cost";
        public const string executed_at = "executed_at";
        public const string multiply_at = "multiply_at";
    }
}
