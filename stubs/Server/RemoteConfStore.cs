// Stand-in for the remote-config server: the key-value table of data/remoteconf.json.
// File shape: {"app":"<app>","channels":{"<channel>":{"<key>": "string" or any JSON value}}}.
// A non-string value is handed out as its compact JSON text, so "v" is always a JSON string.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace ServerStandIn
{
    public class RemoteConfStore
    {
        static readonly JsonSerializerOptions s_Compact = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };

        readonly Dictionary<string, Dictionary<string, string>> m_Channels =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.Ordinal);

        public string App { get; private set; }

        public static RemoteConfStore Load(string file)
        {
            var store = new RemoteConfStore();
            JsonObject root;
            try
            {
                root = JsonNode.Parse(File.ReadAllText(file)) as JsonObject;
            }
            catch (JsonException e)
            {
                throw new InvalidDataException(file + ": " + e.Message, e);
            }
            if (root == null || !(root["channels"] is JsonObject channels))
            {
                throw new InvalidDataException(file + ": expected {\"app\":...,\"channels\":{...}}");
            }

            store.App = root["app"]?.GetValue<string>() ?? "";
            foreach (var channel in channels)
            {
                var values = new Dictionary<string, string>(StringComparer.Ordinal);
                if (channel.Value is JsonObject keys)
                {
                    foreach (var key in keys)
                    {
                        if (key.Value == null)
                        {
                            continue;
                        }
                        values[key.Key] = key.Value.GetValueKind() == JsonValueKind.String
                            ? key.Value.GetValue<string>()
                            : key.Value.ToJsonString(s_Compact);
                    }
                }
                store.m_Channels[channel.Key] = values;
            }
            return store;
        }

        /// <summary>The value for app/channel/key, or null when there is none.</summary>
        public string Find(string app, string channel, string key)
        {
            if (!string.Equals(app, App, StringComparison.Ordinal))
            {
                return null;
            }
            Dictionary<string, string> values;
            string value;
            if (m_Channels.TryGetValue(channel, out values) && values.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
    }
}
