// Stand-in for the game server and the remote-config server: one HTTP answer plus its log summary.
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace ServerStandIn
{
    public class StandInReply
    {
        static readonly JsonSerializerOptions s_JsonOptions = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            WriteIndented = false,
        };

        public int StatusCode { get; }
        public string ContentType { get; }
        public byte[] Body { get; }
        /// <summary>The code the log shows: the envelope code for credit answers, else the HTTP status.</summary>
        public int LogCode { get; }
        public string Summary { get; }

        StandInReply(int statusCode, string contentType, byte[] body, int logCode, string summary)
        {
            StatusCode = statusCode;
            ContentType = contentType;
            Body = body;
            LogCode = logCode;
            Summary = summary;
        }

        public static StandInReply Json(JsonNode body, int logCode, string summary)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body.ToJsonString(s_JsonOptions));
            return new StandInReply(200, "application/json; charset=utf-8", bytes, logCode, summary);
        }

        public static StandInReply Text(string text, string summary)
        {
            return new StandInReply(200, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(text), 200, summary);
        }

        public static StandInReply Binary(byte[] bytes, string contentType, string summary)
        {
            return new StandInReply(200, contentType, bytes, 200, summary);
        }

        public static StandInReply Status(int statusCode, string text)
        {
            return new StandInReply(statusCode, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(text), statusCode, text);
        }

        /// <summary>The same answer again, with a log summary saying it was replayed.</summary>
        public StandInReply AsReplay()
        {
            return new StandInReply(StatusCode, ContentType, Body, LogCode, Summary + " (replayed)");
        }
    }
}
