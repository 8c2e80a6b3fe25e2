// Stand-in for SocialConnector, the phone's share sheet: it keeps and prints what it was asked to share.
using UnityEngine;

namespace SocialConnector
{
    public static class SocialConnector
    {
        public static string shared;

        public static void Share(string text, string url, string textureUrl)
        {
            shared = text + " " + url + " " + textureUrl;
            Debug.Log("share: " + shared);
        }
    }
}
