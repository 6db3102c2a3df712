// Part of the Unity engine stand-in: blank placeholder prefabs. A GameObject named like the
// prefab carries the MonoBehaviour of that name; each empty serialized GameObject, Transform or
// component field gets a blank child named after the field (a component field's child carries
// that component, filled the same way); lists and arrays get 10 such children; Sprite fields a
// blank sprite. A "<prefab>.prefab.json" next to it may add more children:
// {"add":[{"under":"m_ToggleGroup","name":"Item","count":6,"components":["Toggle","MyItem"]}]}
// may give field children more components: {"components":{"m_ObjItemBase":["MyItem"]}},
// may list children that the prefab keeps inactive (templates): {"inactive":["m_Coin"]}, and may
// give a list field its own length: {"lists":{"m_Group/m_Items":8}} (field path from the root),
// and may make field children separate prefab assets that the field refers to, as a prefab
// reference in Unity: {"assets":["m_Group/m_Prefab"]}.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine.StandIn
{
    internal static class Placeholders
    {
        private const int MaxDepth = 6;
        private const int ListCount = 10;
        private static readonly Dictionary<string, int> s_ListCounts = new Dictionary<string, int>();

        public static GameObject Build(string prefabName, Type behaviour, string additionsFile)
        {
            using (Scene.BuildingAssets())
            {
                GameObject root = new GameObject(prefabName);
                ReadListCounts(additionsFile);
                if (behaviour != null)
                {
                    Fill(root.AddComponent(behaviour), new List<Type>());
                }
                s_ListCounts.Clear();
                if (additionsFile != null && File.Exists(additionsFile))
                {
                    AddChildren(root, additionsFile);
                }
                return root;
            }
        }

        private static void Fill(Component c, List<Type> path)
        {
            if (path.Count >= MaxDepth || path.Contains(c.GetType()))
            {
                return;
            }
            path.Add(c.GetType());
            foreach (FieldInfo f in SerializedFields.Of(c.GetType()))
            {
                // Engine fields stay as they are unless marked (ScrollRect.content).
                if (f.DeclaringType.Assembly == typeof(Object).Assembly && !f.IsDefined(typeof(PlaceholderChildAttribute), false))
                {
                    continue;
                }
                Type ft = f.FieldType;
                object current = f.GetValue(c);
                if (SerializedFields.IsList(ft, out Type element))
                {
                    if (!Fillable(element) || (current is ICollection col && col.Count > 0))
                    {
                        continue;
                    }
                    if (!s_ListCounts.TryGetValue(FieldPath(c.transform, f.Name), out int count))
                    {
                        count = ListCount;
                    }
                    IList list = ft.IsArray ? Array.CreateInstance(element, count) : (IList)Activator.CreateInstance(ft);
                    for (int i = 0; i < count; i++)
                    {
                        object item = Make(c.gameObject, f.Name, element, path);
                        if (ft.IsArray)
                        {
                            list[i] = item;
                        }
                        else
                        {
                            list.Add(item);
                        }
                    }
                    f.SetValue(c, list);
                }
                else if (Fillable(ft) && !(current is Object o && o))
                {
                    f.SetValue(c, Make(c.gameObject, f.Name, ft, path));
                }
            }
            path.RemoveAt(path.Count - 1);
        }

        private static string FieldPath(Transform owner, string field)
        {
            for (; owner.parent != null; owner = owner.parent)
            {
                field = owner.name + "/" + field;
            }
            return field;
        }

        private static void ReadListCounts(string file)
        {
            s_ListCounts.Clear();
            if (file == null || !File.Exists(file))
            {
                return;
            }
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                if (doc.RootElement.TryGetProperty("lists", out JsonElement lists))
                {
                    foreach (JsonProperty p in lists.EnumerateObject())
                    {
                        s_ListCounts[p.Name] = p.Value.GetInt32();
                    }
                }
            }
        }

        // GameObject, Transform, concrete component types (not the bare base classes), Sprite.
        private static bool Fillable(Type t)
        {
            if (t == typeof(Sprite) || t == typeof(GameObject))
            {
                return true;
            }
            return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract
                && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);
        }

        private static object Make(GameObject owner, string name, Type t, List<Type> path)
        {
            if (t == typeof(Sprite))
            {
                return Sprite.Blank(name);
            }
            GameObject child = new GameObject(name);
            child.transform.SetParentRaw(owner.transform);
            if (t == typeof(GameObject))
            {
                return child;
            }
            if (t == typeof(Transform) || t == typeof(RectTransform))
            {
                return child.transform;
            }
            Component comp = child.AddComponent(t);
            Fill(comp, path);
            return comp;
        }

        private static void AddChildren(GameObject root, string file)
        {
            JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), options))
            {
                if (doc.RootElement.TryGetProperty("add", out JsonElement adds))
                {
                    Add(root, file, adds);
                }
                if (doc.RootElement.TryGetProperty("components", out JsonElement fields))
                {
                    foreach (JsonProperty field in fields.EnumerateObject())
                    {
                        Transform child = root.transform.Find(field.Name);
                        if (child == null)
                        {
                            Debug.LogError(file + ": no child '" + field.Name + "' in placeholder " + root.name);
                            continue;
                        }
                        AddComponents(child.gameObject, file, field.Value);
                    }
                }
                foreach (Transform child in Children(root, file, doc.RootElement, "inactive"))
                {
                    child.gameObject.SetActive(false);
                }
                foreach (Transform child in Children(root, file, doc.RootElement, "assets"))
                {
                    child.SetParentRaw(null);
                }
            }
        }

        private static List<Transform> Children(GameObject root, string file, JsonElement doc, string key)
        {
            List<Transform> children = new List<Transform>();
            if (doc.TryGetProperty(key, out JsonElement paths))
            {
                foreach (JsonElement path in paths.EnumerateArray())
                {
                    Transform child = root.transform.Find(path.GetString());
                    if (child == null)
                    {
                        Debug.LogError(file + ": no child '" + path.GetString() + "' in placeholder " + root.name);
                        continue;
                    }
                    children.Add(child);
                }
            }
            return children;
        }

        private static void Add(GameObject root, string file, JsonElement adds)
        {
            foreach (JsonElement add in adds.EnumerateArray())
            {
                string under = add.TryGetProperty("under", out JsonElement u) ? u.GetString() : "";
                string name = add.TryGetProperty("name", out JsonElement n) ? n.GetString() : "Item";
                int count = add.TryGetProperty("count", out JsonElement k) ? k.GetInt32() : 1;
                Transform parent = string.IsNullOrEmpty(under) ? root.transform : root.transform.Find(under);
                if (parent == null)
                {
                    Debug.LogError(file + ": no child '" + under + "' in placeholder " + root.name);
                    continue;
                }
                for (int i = 0; i < count; i++)
                {
                    GameObject child = new GameObject(name);
                    child.transform.SetParentRaw(parent);
                    if (add.TryGetProperty("components", out JsonElement comps))
                    {
                        AddComponents(child, file, comps);
                    }
                }
            }
        }

        private static void AddComponents(GameObject child, string file, JsonElement comps)
        {
            foreach (JsonElement typeName in comps.EnumerateArray())
            {
                Type type = TypeFinder.Find(typeName.GetString(), typeof(Component));
                if (type == null || type.IsAbstract)
                {
                    Debug.LogError(file + ": no component type '" + typeName.GetString() + "'");
                    continue;
                }
                Fill(child.GetComponent(type) ?? child.AddComponent(type), new List<Type>());
            }
        }
    }
}
