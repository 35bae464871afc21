// Stand-in for the native share sheet: records what was shared.
using UnityEngine;

public static class ShareService
{
    public static int Count = 0;
    public static string LastPath;

    public static void SharePicture(string path)
    {
        Count++;
        LastPath = path;
        Debug.Log("Share: " + path);
    }
}
