// Stand-in for the remote-config server: GET /v1/kv/{app}/{channel}/{key}.
using System;
using System.Text.Json.Nodes;

namespace ServerStandIn
{
    public class RemoteConfEndpoints
    {
        public const string PathPrefix = "/v1/kv/";

        readonly RemoteConfStore m_Store;

        public RemoteConfEndpoints(RemoteConfStore store)
        {
            m_Store = store;
        }

        public StandInReply Get(StandInRequest req)
        {
            string[] parts = req.Path.Substring(PathPrefix.Length).Split('/');
            if (parts.Length != 3)
            {
                return NotFound("expected /v1/kv/{app}/{channel}/{key}");
            }
            string app = Uri.UnescapeDataString(parts[0]);
            string channel = Uri.UnescapeDataString(parts[1]);
            string key = Uri.UnescapeDataString(parts[2]);

            string value = m_Store.Find(app, channel, key);
            if (value == null)
            {
                return NotFound("not found " + app + "/" + channel + "/" + key);
            }

            var body = new JsonObject
            {
                ["success"] = true,
                ["msg"] = "ok",
                ["data"] = new JsonObject
                {
                    ["app"] = app,
                    ["k"] = key,
                    ["ns"] = channel,
                    ["v"] = value,
                },
            };
            string shown = value.Length > 40 ? value.Substring(0, 40) + "…" : value;
            return StandInReply.Json(body, 200, "ok " + key + "=" + shown);
        }

        // success false with data null: the client then keeps its defaults (success true with null data would crash it).
        static StandInReply NotFound(string summary)
        {
            var body = new JsonObject
            {
                ["success"] = false,
                ["msg"] = "not found",
                ["data"] = null,
            };
            return StandInReply.Json(body, 200, summary);
        }
    }
}
