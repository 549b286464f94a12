// Stand-in for the SocialConnector plugin (native share sheet): prints each share.
using UnityEngine;

namespace SocialConnector
{
    public class SocialConnector
    {
        public static void Share(string text, string url = null, string textureUrl = null)
        {
            Debug.Log("Share: " + text + " | " + url + " | " + textureUrl);
        }
    }
}
