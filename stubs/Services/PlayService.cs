// Stand-in for the sign-in, leaderboard, achievement and cloud-save service: a local player whose best score and cloud copy are files beside the saves.
using System.IO;
using UnityEngine;

public static class PlayService
{
    public const string PlayerId = "LocalPlayer";

    static string ScorePath { get { return Path.Combine(Application.persistentDataPath, "Leaderboard.txt"); } }
    static string CloudPath { get { return Path.Combine(Application.persistentDataPath, "CloudSave.json"); } }

    public static void SignIn()
    {
        Social.localUser.id = PlayerId;
        Debug.Log("Play: signed in as " + PlayerId);
    }

    public static int BestScore()
    {
        return File.Exists(ScorePath) ? int.Parse(File.ReadAllText(ScorePath)) : 0;
    }

    public static void ReportScore(int score)
    {
        if (score <= BestScore())
            return;
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(ScorePath, score.ToString());
        Debug.Log("Play: score reported " + score);
    }

    public static void ShowLeaderboard()
    {
        Debug.Log(string.Format("Play: leaderboard, {0} best {1}", PlayerId, BestScore()));
    }

    public static void ShowAchievements()
    {
        Debug.Log("Play: achievements");
    }

    public static void SaveCloud(string data)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(CloudPath, data);
        Debug.Log("Play: cloud saved");
    }

    public static string LoadCloud()
    {
        return File.Exists(CloudPath) ? File.ReadAllText(CloudPath) : null;
    }
}
