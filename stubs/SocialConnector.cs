// Stand-in for the phone's share sheet: it prints what it would share and whether the image
// file is there.
using System.IO;
using UnityEngine;

public static class SocialConnector
{
	public static void Share(string text, string url, string textureUrl)
		=> Debug.Log("[share] " + text + " " + url + " image " + textureUrl + (File.Exists(textureUrl) ? " (there)" : " (missing)"));
}
