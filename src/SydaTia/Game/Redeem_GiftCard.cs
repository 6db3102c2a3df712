/*
 * Describes the GET request to exchange for a gift card by id, with an email for contact. As in
 * Redeem_Cash, each field defaults to its own name.
 */
namespace SydaTia.Game
{
    public class Redeem_GiftCard
    {
        public const string Port_Name = "/f_withdraw/api/v1/request_exchange";
        
        public const string Port_REQUEST_TYPE = "GET";

        [System.Serializable]
        public class DataSend
        {
            public string user_id = "user_id";
            public string gift_id = "gift_id";
            public string comment = "comment";
            public string email = "email";
        }
    }
}
