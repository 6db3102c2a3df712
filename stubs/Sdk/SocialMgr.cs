// Stands in for the social share SDK: a share is written to the log instead of opening the
// system share sheet.
using UnityEngine;

namespace Ixberex
{
    public class SocialMgr : TSingleton<SocialMgr>
    {
        public void ShareTextWithURL(string title, string text, string url)
        {
            Debug.Log(string.Format("[SDK stand-in: share] shared \"{0}\" / \"{1}\" / {2}", title, text, url));
        }
    }
}
