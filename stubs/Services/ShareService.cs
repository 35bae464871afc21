// Stand-in for the native share sheet: records what was shared.
using UnityEngine;

public static class ShareService
{
    public static int Count = 0;

    public static void SharePicture(string path)
    {
        Count++;
        Debug.Log("Share: " + path);
    }
}
