// Stand-in for the UniClipboard plugin (the plugin and a system clipboard are not here): keeps the
// text and prints one line saying what was copied.
using UnityEngine.StandIn;

public static class UniClipboard
{
    private static string s_Text = "";

    public static void SetText(string str)
    {
        s_Text = str ?? "";
        Host.WriteLog("[UniClipboard stand-in] copied: " + s_Text);
    }
}
