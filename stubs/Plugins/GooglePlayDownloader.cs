// Stand-in for the Google Play APK-expansion (OBB) downloader plugin. The expansion folder is
// persistentDataPath/obb; the main expansion file counts as delivered when obb/main.1.game.obb exists
// there (the host lays a blank one). Nothing is downloaded.
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
	public static string GetExpansionFilePath() { return Application.persistentDataPath + "/obb"; }

	public static string GetMainOBBPath(string expansionFilePath)
	{
		string path = expansionFilePath + "/main.1.game.obb";
		return File.Exists(path) ? path : null;
	}

	public static void FetchOBB() { Debug.Log("[GooglePlayDownloader] FetchOBB(): no download here"); }
}
