// Part of the Unity engine stand-in: the screen as text. Every active child of an active root
// object with a Canvas (by sortingOrder, then creation) is a panel, printed as "== Panel ==" and
// then one line per active object (depth-first) that has a Text, Button, Toggle, InputField or
// Image: "<path>  Text "..."  Button|Button(off)  Toggle(on|off)  InputField "..."  Image(<sprite>) fill=<f>".
// Same-named active siblings are NAME#1, NAME#2, ...; commands find objects by the same paths.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine.StandIn
{
    internal static class HostScreen
    {
        public static string Render()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject canvas in Canvases())
            {
                foreach (KeyValuePair<string, GameObject> panel in Labelled(canvas.transform))
                {
                    sb.Append("== ").Append(panel.Key).Append(" ==\n");
                    Walk(panel.Value, panel.Key, sb);
                }
            }
            return sb.Length == 0 ? "(no panels)\n" : sb.ToString();
        }

        private static IEnumerable<GameObject> Canvases()
        {
            // A root with a Canvas counts here even when that Canvas component is disabled, while
            // Unity draws nothing from a disabled Canvas.
            return Scene.Roots()
                .Where(r => r.activeInHierarchy && r.GetComponent<Canvas>() != null)
                .OrderBy(r => r.GetComponent<Canvas>().sortingOrder);
        }

        // Active children with their labels (NAME, or NAME#n when active siblings share a name).
        public static List<KeyValuePair<string, GameObject>> Labelled(Transform parent)
        {
            List<GameObject> active = new List<GameObject>();
            foreach (Transform child in parent.m_Children)
            {
                if (child.gameObject.m_ActiveSelf && !child.gameObject.m_Destroyed)
                {
                    active.Add(child.gameObject);
                }
            }
            List<KeyValuePair<string, GameObject>> result = new List<KeyValuePair<string, GameObject>>();
            Dictionary<string, int> seen = new Dictionary<string, int>();
            foreach (GameObject go in active)
            {
                int total = active.Count(o => o.name == go.name);
                seen[go.name] = seen.TryGetValue(go.name, out int n) ? n + 1 : 1;
                string label = total > 1 ? go.name + "#" + seen[go.name] : go.name;
                result.Add(new KeyValuePair<string, GameObject>(label, go));
            }
            return result;
        }

        private static void Walk(GameObject go, string path, StringBuilder sb)
        {
            string state = Describe(go);
            if (state.Length > 0)
            {
                sb.Append(path).Append(state).Append('\n');
            }
            foreach (KeyValuePair<string, GameObject> child in Labelled(go.transform))
            {
                Walk(child.Value, path + "/" + child.Key, sb);
            }
        }

        // Text and Image count only when enabled (drawn); Button shows (off) when it cannot be clicked.
        private static string Describe(GameObject go)
        {
            StringBuilder sb = new StringBuilder();
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled)
            {
                sb.Append("  Text \"").Append(Escape(text.text)).Append('"');
            }
            Button button = go.GetComponent<Button>();
            if (button != null)
            {
                sb.Append(button.enabled && button.interactable ? "  Button" : "  Button(off)");
            }
            Toggle toggle = go.GetComponent<Toggle>();
            if (toggle != null)
            {
                sb.Append(toggle.isOn ? "  Toggle(on)" : "  Toggle(off)");
            }
            InputField input = go.GetComponent<InputField>();
            if (input != null)
            {
                sb.Append("  InputField \"").Append(Escape(input.text)).Append('"');
            }
            Image image = go.GetComponent<Image>();
            if (image != null && image.enabled)
            {
                sb.Append("  Image(").Append(image.sprite != null ? image.sprite.name : "none").Append(')');
                // The fill is printed whenever fillAmount is below 1, though Unity only applies
                // fillAmount to an Image whose type is Filled.
                if (image.fillAmount < 1f)
                {
                    sb.Append(" fill=").Append(image.fillAmount.ToString("0.###", CultureInfo.InvariantCulture));
                }
            }
            return sb.ToString();
        }

        private static string Escape(string s)
        {
            return (s ?? "").Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");
        }

        // The object at a path as Render prints it, or null with the reason.
        public static GameObject Resolve(string path, out string error)
        {
            error = null;
            string[] parts = path.Split('/');
            GameObject current = null;
            foreach (GameObject canvas in Canvases())
            {
                current = Match(Labelled(canvas.transform), parts[0]);
                if (current != null)
                {
                    break;
                }
            }
            for (int i = 1; i < parts.Length && current != null; i++)
            {
                GameObject next = Match(Labelled(current.transform), parts[i]);
                if (next == null)
                {
                    error = Why(current.transform, parts, i);
                    return null;
                }
                current = next;
            }
            if (current == null)
            {
                error = "no panel '" + parts[0] + "' on screen";
            }
            return current;
        }

        private static GameObject Match(List<KeyValuePair<string, GameObject>> labelled, string label)
        {
            foreach (KeyValuePair<string, GameObject> pair in labelled)
            {
                if (pair.Key == label)
                {
                    return pair.Value;
                }
            }
            return null;
        }

        private static string Why(Transform parent, string[] parts, int i)
        {
            string at = string.Join("/", parts, 0, i + 1);
            string name = parts[i];
            int hash = name.LastIndexOf('#');
            int count = parent.m_Children.Count(c => c.gameObject.m_ActiveSelf && c.name == name);
            if (count > 1)
            {
                return "'" + at + "' is ambiguous: use " + name + "#1 .. " + name + "#" + count;
            }
            string bare = hash > 0 ? name.Substring(0, hash) : name;
            if (parent.m_Children.Any(c => !c.gameObject.m_ActiveSelf && (c.name == name || c.name == bare)))
            {
                return "'" + at + "' is not active";
            }
            return "no object at '" + at + "'";
        }
    }
}
