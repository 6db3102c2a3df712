// Part of the Unity engine stand-in: the player commands, one a line: show, click PATH,
// toggle PATH, type PATH TEXT, drag FROM TO, wait SECONDS, back. Blank lines and '#' comments are
// skipped; problems print one "error: ..." line. PATH is as the screen prints it; in type and
// drag the paths cannot contain spaces.
using System;
using System.Globalization;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.StandIn
{
    internal static class Commands
    {
        public static string Execute(string commandLine)
        {
            string line = (commandLine ?? "").Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return "";
            }
            int space = line.IndexOfAny(new[] { ' ', '\t' });
            string verb = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            try
            {
                switch (verb)
                {
                    case "show":
                        return HostScreen.Render();
                    case "click":
                        return Click(rest);
                    case "toggle":
                        return ToggleAt(rest);
                    case "type":
                        return TypeText(rest);
                    case "drag":
                        return Drag(rest);
                    case "wait":
                        return Wait(rest);
                    case "back":
                        // The back key (Android's back button): down for the next frame.
                        Input.Press(KeyCode.Escape);
                        return "";
                    default:
                        return Error("unknown command '" + verb + "' (show, click, toggle, type, drag, wait, back)");
                }
            }
            catch (Exception e)
            {
                // What a handler throws is logged, as Unity's event system does.
                Debug.LogException(e);
                return "";
            }
        }

        private static string Error(string message)
        {
            return "error: " + message + "\n";
        }

        private static GameObject Find(string path, out string error)
        {
            if (path.Length == 0)
            {
                error = Error("a PATH is needed");
                return null;
            }
            GameObject go = HostScreen.Resolve(path, out string why);
            error = go == null ? Error(why) : null;
            return go;
        }

        // Null when the selectable can be used; otherwise the error line.
        private static string Usable(Selectable s, string kind, string path)
        {
            if (!s.enabled)
            {
                return Error("the " + kind + " at '" + path + "' is disabled");
            }
            if (!s.interactable)
            {
                return Error("the " + kind + " at '" + path + "' is not interactable");
            }
            return null;
        }

        private static string Click(string path)
        {
            GameObject go = Find(path, out string error);
            if (go == null)
            {
                return error;
            }
            Button button = go.GetComponent<Button>();
            if (button != null)
            {
                string problem = Usable(button, "Button", path);
                if (problem != null)
                {
                    return problem;
                }
            }
            else if (Pointer.HandlerObject<IPointerClickHandler>(go) == null)
            {
                return Error("'" + path + "' has no Button");
            }
            Pointer.Click(go);
            return "";
        }

        private static string ToggleAt(string path)
        {
            GameObject go = Find(path, out string error);
            if (go == null)
            {
                return error;
            }
            Toggle toggle = go.GetComponent<Toggle>();
            if (toggle == null)
            {
                return Error("'" + path + "' has no Toggle");
            }
            string problem = Usable(toggle, "Toggle", path);
            if (problem != null)
            {
                return problem;
            }
            // Sets isOn directly, so no pointer event reaches the Toggle, unlike a click in Unity,
            // which goes through the Toggle's OnPointerClick.
            toggle.isOn = !toggle.isOn;
            return "";
        }

        private static string TypeText(string rest)
        {
            int space = rest.IndexOf(' ');
            string path = space < 0 ? rest : rest.Substring(0, space);
            string text = space < 0 ? "" : rest.Substring(space + 1);
            GameObject go = Find(path, out string error);
            if (go == null)
            {
                return error;
            }
            InputField field = go.GetComponent<InputField>();
            if (field == null)
            {
                return Error("'" + path + "' has no InputField");
            }
            string problem = Usable(field, "InputField", path);
            if (problem != null)
            {
                return problem;
            }
            // Real typing in Unity raises onValueChanged once per changed character. Here the
            // whole text arrives in one onValueChanged, followed by one onEndEdit.
            field.SetTextWithoutNotify(text);
            field.onValueChanged.Invoke(field.text);
            field.onEndEdit.Invoke(field.text);
            return "";
        }

        private static string Drag(string rest)
        {
            string[] parts = rest.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 2)
            {
                return Error("usage: drag FROM TO");
            }
            GameObject from = Find(parts[0], out string error);
            if (from == null)
            {
                return error;
            }
            GameObject to = Find(parts[1], out error);
            if (to == null)
            {
                return error;
            }
            GameObject dragged = Pointer.HandlerObject<IDragHandler>(from) ?? Pointer.HandlerObject<IBeginDragHandler>(from);
            if (dragged == null)
            {
                return Error("nothing at '" + parts[0] + "' can be dragged");
            }
            Pointer.Drag(from, to, dragged);
            return "";
        }

        private static string Wait(string rest)
        {
            if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) || seconds < 0f)
            {
                return Error("usage: wait SECONDS");
            }
            Host.Wait(seconds);
            return "";
        }
    }
}
