// Stand-in for the SocialConnector plugin (native share sheet): prints each share and keeps it in a list.
using System.Collections.Generic;
using UnityEngine;

namespace SocialConnector
{
    public class SocialConnector
    {
        /// <summary>Every share as "text | url | image path".</summary>
        public static readonly List<string> shares = new List<string>();

        public static void Share(string text, string url = null, string textureUrl = null)
        {
            string share = text + " | " + url + " | " + textureUrl;
            shares.Add(share);
            Debug.Log("Share: " + share);
        }
    }
}
