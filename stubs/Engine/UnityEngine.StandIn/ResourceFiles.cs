// Part of the Unity engine stand-in: what a Resources path loads, from files under the resources
// root (env UNITY_RESOURCES, else <app folder>/Resources), in this order:
// 1. <path>.json whose last segment names a ScriptableObject subclass: that asset (keys = field names);
// 2. <path>.txt/.bytes/.json/.csv/.xml or <path> itself: a TextAsset;
// 3. <path>.png/.jpg: a Texture2D;
// 4. the last segment names a MonoBehaviour subclass, or <path>.prefab.json exists: a placeholder prefab.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine.StandIn
{
    internal static class ResourceFiles
    {
        private static readonly string[] TextExtensions = { ".txt", ".bytes", ".json", ".csv", ".xml", "" };
        private static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg" };

        public static string Root
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("UNITY_RESOURCES");
                return string.IsNullOrEmpty(root) ? Path.Combine(AppContext.BaseDirectory, "Resources") : root;
            }
        }

        public static string LastSegment(string path)
        {
            string trimmed = path.TrimEnd('/');
            int slash = trimmed.LastIndexOf('/');
            return slash < 0 ? trimmed : trimmed.Substring(slash + 1);
        }

        /// <summary>
        /// Each call builds a new object from the files on disk, so loading one path twice gives
        /// two separate objects in this stub; Unity instead returns the asset it has already
        /// loaded.
        /// </summary>
        public static Object Read(string basePath, string assetName)
        {
            string json = basePath + ".json";
            if (File.Exists(json))
            {
                Type soType = TypeFinder.Find(assetName, typeof(ScriptableObject));
                if (soType != null && !soType.IsAbstract)
                {
                    return ReadScriptable(soType, json, assetName);
                }
            }
            foreach (string ext in TextExtensions)
            {
                if (File.Exists(basePath + ext))
                {
                    return new TextAsset(File.ReadAllBytes(basePath + ext), assetName);
                }
            }
            foreach (string ext in ImageExtensions)
            {
                if (File.Exists(basePath + ext))
                {
                    Texture2D tex = new Texture2D(2, 2) { name = assetName };
                    tex.LoadImage(File.ReadAllBytes(basePath + ext));
                    return tex;
                }
            }
            Type behaviour = TypeFinder.Find(assetName, typeof(MonoBehaviour));
            if (behaviour != null && behaviour.IsAbstract)
            {
                behaviour = null;
            }
            string additions = basePath + ".prefab.json";
            if (behaviour != null || File.Exists(additions))
            {
                return Placeholders.Build(assetName, behaviour, additions);
            }
            return null;
        }

        private static ScriptableObject ReadScriptable(Type type, string file, string assetName)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = assetName;
            JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), options))
            {
                Fill(so, doc.RootElement, file);
            }
            Messages.Send(so, "Awake");
            Messages.Send(so, "OnEnable");
            return so;
        }

        private static void Fill(object target, JsonElement obj, string file)
        {
            List<FieldInfo> fields = SerializedFields.Of(target.GetType());
            foreach (JsonProperty prop in obj.EnumerateObject())
            {
                FieldInfo f = fields.Find(x => x.Name == prop.Name);
                if (f == null)
                {
                    Debug.LogWarning(file + ": " + target.GetType().Name + " has no serialized field '" + prop.Name + "'");
                    continue;
                }
                try
                {
                    f.SetValue(target, Convert(prop.Value, f.FieldType, file));
                }
                catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException || e is InvalidOperationException)
                {
                    Debug.LogWarning(file + ": bad value for '" + prop.Name + "': " + e.Message);
                }
            }
        }

        private static object Convert(JsonElement e, Type t, string file)
        {
            if (e.ValueKind == JsonValueKind.Null)
            {
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            }
            if (t == typeof(string))
            {
                return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            }
            if (t == typeof(bool))
            {
                return e.ValueKind == JsonValueKind.String ? bool.Parse(e.GetString()) : e.GetBoolean();
            }
            if (t.IsEnum)
            {
                return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString(), true) : Enum.ToObject(t, e.GetInt64());
            }
            if (t.IsPrimitive || t == typeof(decimal))
            {
                string s = e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
                decimal d = decimal.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
                return System.Convert.ChangeType(d, t, CultureInfo.InvariantCulture);
            }
            if (SerializedFields.IsList(t, out Type element))
            {
                List<object> items = new List<object>();
                foreach (JsonElement item in e.EnumerateArray())
                {
                    items.Add(Convert(item, element, file));
                }
                IList list = t.IsArray ? Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < items.Count; i++)
                {
                    if (t.IsArray)
                    {
                        list[i] = items[i];
                    }
                    else
                    {
                        list.Add(items[i]);
                    }
                }
                return list;
            }
            if (e.ValueKind == JsonValueKind.Object && !typeof(Object).IsAssignableFrom(t))
            {
                object nested = Activator.CreateInstance(t, true);
                Fill(nested, e, file);
                return nested;
            }
            throw new InvalidCastException("cannot read " + e.ValueKind + " as " + t.Name);
        }
    }
}
