// Stand-in for the Proyecto26 REST client's ResponseHelper (the library is not here): what came back.
using System.Collections.Generic;
using System.Text;

namespace Proyecto26
{
    public class ResponseHelper
    {
        public long StatusCode { get; internal set; }
        public byte[] Data { get; internal set; }

        // Null when the request succeeded.
        public string Error { get; internal set; }

        public Dictionary<string, string> Headers { get; internal set; } = new Dictionary<string, string>();

        public string Text
        {
            get { return Data == null ? null : Encoding.UTF8.GetString(Data); }
        }

        public override string ToString()
        {
            return "StatusCode: " + StatusCode + ", Error: " + Error + ", Text: " + Text;
        }
    }
}
