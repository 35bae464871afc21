/*
 * Plays the stroll minigame frame by frame through the host's helpers: ToStroll enters the game
 * and fades into the stroll scene, Falling finds a tappable cat or food, TapCats taps each cat it
 * finds, and WaitForTheEnd waits until the mouse runs off after a cat reaches it. A falling object
 * is addressed by its index among the FallingObj clones under Objects, in the host's "#n" path
 * form. Every loop counts 30 frames per second, so 30 * 60 is one minute of play, and a click
 * takes one frame like a wait of 1/30 s.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The stroll minigame, played through the host's scene and commands: enter, play, end, play again and leave.
public class StrollTests : GameTest
{
    const string STROLL = "UIRoot/Game_Stroll";
    const string INFO = STROLL + "/Info";

    // into the game, the first day's reward closed, then the stroll button and its fade
    void ToStroll()
    {
        Enter();
        Play.Assert(Game.Click("UIRoot/BotButtons/stroll"));
        Game.Wait(3f);
    }

    /// <summary>
    /// Looked up on every read, so it always reflects the mouse at the current frame.
    /// </summary>
    static Transform MouseSprite { get { return Game.Find(STROLL + "/Mouse/Sprite").transform; } }

    /// <summary>
    /// Parsed from the label shown while playing.
    /// </summary>
    static int Score { get { return int.Parse(Play.Text(INFO + "/Playing/Score")); } }

    // the path of a cat still whole below _fBelow (or of food still falling), or null
    static string Falling(bool _bCat, float _fBelow = 150f)
    {
        Transform objects = Game.Find(STROLL + "/Objects").transform;
        // The index counts every FallingObj clone, whether it matches or not, because "#n" counts
        // same-named children.
        int iIndex = 0;
        for (int i = 0; i < objects.childCount; ++i)
        {
            Transform tr = objects.GetChild(i);
            if ("FallingObj(Clone)" != tr.name)
                continue;
            // A match must be active and still at scale one, and below _fBelow. Food must also
            // still be above y 0. A cat has a sprite starting with Game_Cat, so Falling(true)
            // returns the first whole cat below 150.
            if (tr.gameObject.activeSelf && Vector3.one == tr.localScale && tr.localPosition.y < _fBelow && (_bCat || 0f < tr.localPosition.y)
                && _bCat == tr.GetComponent<UISprite>().spriteName.StartsWith("Game_Cat"))
                return STROLL + "/Objects/FallingObj(Clone)#" + iIndex;
            ++iIndex;
        }
        return null;
    }

    // plays _fSeconds, tapping each cat before it reaches the ground
    static void TapCats(float _fSeconds)
    {
        // _fSeconds × 30 steps, each either one tap or one 1/30 s wait, so TapCats(10f) runs 300
        // frames.
        for (int i = 0; i < _fSeconds * 30; ++i)
        {
            string strCat = Falling(true);
            if (null != strCat)
                Play.Assert(Game.Click(strCat));
            else
                Game.Wait(1f / 30);
        }
    }

    // no taps until a cat reaches the mouse and it runs off to the left at 600; returns the seconds waited
    static float WaitForTheEnd()
    {
        int iFrames = 0;
        // Stops once the mouse's x drops 19 or more in one frame, as it does running left at 600
        // per second (20 per frame), or after 1800 frames.
        for (float fX = MouseSprite.localPosition.x; fX - MouseSprite.localPosition.x < 19f && iFrames < 30 * 60; ++iFrames)
        {
            fX = MouseSprite.localPosition.x;
            Game.Wait(1f / 30);
        }
        // Fails if no run-off came within one minute.
        Assert.True(iFrames < 30 * 60);
        return iFrames / 30f;
    }

    [Fact]
    public void EnteringShowsAMouseInACostumeOfItsClosetAndTheBestScore()
    {
        Enter();
        // A best score of 42 is saved before entering, so the stroll must read it from
        // LocalDataManager.
        MonoSingleton<LocalDataManager>.instance.StrollBastScore_Set(42);

        Play.Assert(Game.Click("UIRoot/BotButtons/stroll"));
        Game.Wait(3f);
        Assert.True(Play.Active(STROLL));
        Assert.False(Play.Active("UIRoot/Game_Playground"));
        Assert.Equal("42", Play.Text(INFO + "/Best/Score"));
        Assert.True(Play.Active(INFO + "/Best/Play"));
        Assert.False(Play.Active(INFO + "/Best/New"));
        Assert.False(Play.Active(INFO + "/Current"));
        Assert.False(Play.Active(INFO + "/Playing"));

        // each time: Tui, the only mouse, in a costume of its closet
        string[] closet = Play.Data.DB_ShopClosetDataMgr[GDE_Mouse_Type.GDE_Mouse_Tui].Select(row => "Tui_" + row.Costume).ToArray();
        for (int i = 0; i < 6; ++i)
        {
            UISprite sprite = MouseSprite.GetComponent<UISprite>();
            Assert.Contains(sprite.atlas.name, closet);
            Assert.StartsWith("Tui_", sprite.spriteName);
            Assert.InRange(MouseSprite.localPosition.x, -300f, 300f);
            // The last round stops here, so the stroll is not left and entered again after the
            // sixth check.
            if (5 == i)
                break;
            Play.Assert(Game.Click(INFO + "/Best/playgrund"));
            Game.Wait(3f);
            Play.Assert(Game.Click("UIRoot/BotButtons/stroll"));
            Game.Wait(3f);
        }
    }

    [Fact]
    public void PlayingTheMouseWalksEdgeToEdgeAndObjectsFallFasterAndMoreOftenEvery20Seconds()
    {
        ToStroll();
        Play.Assert(Game.Click(INFO + "/Best/Play"));
        Assert.False(Play.Active(INFO + "/Best"));
        Assert.True(Play.Active(INFO + "/Playing"));
        Assert.Equal("0", Play.Text(INFO + "/Playing/Score"));
        Assert.False(Play.Active(INFO + "/Playing/Combo"));

        // per 20 s: the fastest fall, the objects that started falling, the mouse's speed and its way
        Transform objects = Game.Find(STROLL + "/Objects").transform;
        Dictionary<Transform, float> lastY = new Dictionary<Transform, float>();
        // Eleven windows of 20 s, that is 600 frames each; index 10 checks that speeds stay at
        // their last value.
        float[] fFall = new float[11], fWalk = new float[11], fMinX = new float[11], fMaxX = new float[11];
        int[] iSpawns = new int[11];
        float fLastX = MouseSprite.localPosition.x;
        for (int iFrame = 1; iFrame <= 11 * 600; ++iFrame)
        {
            // TapCats(1f / 30) is exactly one frame, tapping a cat if one is low enough.
            TapCats(1f / 30);
            Assert.True(Play.Active(INFO + "/Playing"));
            int iStep = (iFrame - 1) / 600;
            // Only frames 61 to 589 of a window count for speeds, so a change at a boundary is not
            // mixed into the wrong window. Frame 661 is step 1 and inside.
            bool bInside = iFrame - 600 * iStep > 60 && iFrame - 600 * iStep < 590;
            for (int i = 0; i < objects.childCount; ++i)
            {
                Transform tr = objects.GetChild(i);
                if ("FallingObj(Clone)" != tr.name || !tr.gameObject.activeSelf)
                {
                    lastY.Remove(tr);
                    continue;
                }
                float fLast;
                // A transform not seen before, or one that moved up, counts as a new fall, because
                // clones are reused.
                if (!lastY.TryGetValue(tr, out fLast) || tr.localPosition.y > fLast)
                    ++iSpawns[iStep];
                else if (bInside && 0f < tr.localPosition.y)
                    fFall[iStep] = MathF.Max(fFall[iStep], MathF.Round((fLast - tr.localPosition.y) * 30f));
                lastY[tr] = tr.localPosition.y;
            }
            float fX = MouseSprite.localPosition.x;
            Assert.Equal(0f, MouseSprite.localPosition.y);
            if (bInside)
                fWalk[iStep] = MathF.Max(fWalk[iStep], MathF.Round(MathF.Abs(fX - fLastX) * 30f));
            // Min and max start at 0, so they record how far the mouse went left and right in each
            // window.
            fMinX[iStep] = MathF.Min(fMinX[iStep], fX);
            fMaxX[iStep] = MathF.Max(fMaxX[iStep], fX);
            fLastX = fX;
        }

        // The fastest fall rises by 100 per window from 200 and stops at 1100.
        Assert.Equal(new float[] { 200, 300, 400, 500, 600, 700, 800, 900, 1000, 1100, 1100 }, fFall);
        Assert.Equal(new float[] { 150, 150, 150, 150, 200, 200, 250, 250, 300, 300, 300 }, fWalk);
        for (int i = 0; i < 11; ++i)
        {
            // The mouse reaches both edges, ±300, in every window.
            Assert.InRange(fMinX[i], -300f, -299.98f);
            Assert.InRange(fMaxX[i], 299.98f, 300f);
            if (0 < i)
                Assert.True(iSpawns[i - 1] <= iSpawns[i], string.Join(",", iSpawns));
        }
        // 20 falls in the first 20 s is one per second.
        Assert.Equal(20, iSpawns[0]);
        Assert.True(140 < iSpawns[9], string.Join(",", iSpawns));
    }

    [Fact]
    public void ACatReachingTheMouseEndsTheGameAndANewBestIsSavedAndReported()
    {
        ToStroll();
        Play.Assert(Game.Click(INFO + "/Best/Play"));
        // After 15 s of taps, cats are left to fall, and one reaches the mouse within 0.1 to 7 s.
        TapCats(15f);
        Assert.InRange(WaitForTheEnd(), 0.1f, 7f);
        int iScore = Score;
        string strCombo = Play.Text(INFO + "/Playing/Combo/Count");
        Assert.True(0 < iScore);
        // The results show three seconds after the run-off, not yet after 2.5.
        Game.Wait(2.5f);
        Assert.True(Play.Active(INFO + "/Playing"));
        Assert.False(Play.Active(INFO + "/Current"));
        Game.Wait(0.5f);

        // the result: score, the combo still running at the end, and their total, which is the new best
        Assert.False(Play.Active(INFO + "/Playing"));
        Assert.True(Play.Active(INFO + "/Current"));
        Assert.Equal(iScore.ToString(), Play.Text(INFO + "/Current/Score"));
        Assert.Equal(strCombo, Play.Text(INFO + "/Current/Combo") + " Combo");
        // The total is the score plus the combo still running, and it becomes the best score.
        int iTotal = iScore + int.Parse(Play.Text(INFO + "/Current/Combo"));
        Assert.Equal(iTotal.ToString(), Play.Text(INFO + "/Current/Total"));
        Assert.Equal(iTotal.ToString(), Play.Text(INFO + "/Best/Score"));
        Assert.True(Play.Active(INFO + "/Best/New"));
        // No cat or food is left at any height once the result shows.
        Assert.Null(Falling(true, 2000f));
        Assert.Null(Falling(false, 2000f));
        // The best score is also reported to PlayService, whose calls appear in the log.
        Assert.Equal(iTotal, PlayService.BestScore());
        Assert.Contains("Play: score reported " + iTotal, m_Log.ToString());
        Play.Assert(Game.Click(INFO + "/Best/Leaderboard"));
        Assert.Contains("Play: leaderboard, LocalPlayer best " + iTotal, m_Log.ToString());

        // kept over a restart
        Game.Quit();
        Play.Enter(m_strDir);
        Play.Assert(Game.Click("UIRoot/BotButtons/stroll"));
        Game.Wait(3f);
        Assert.Equal(iTotal.ToString(), Play.Text(INFO + "/Best/Score"));
    }

    [Fact]
    public void PlayingAgainBelowTheBestKeepsItThenTheStrollIsLeftForThePlayground()
    {
        ToStroll();
        Play.Assert(Game.Click(INFO + "/Best/Play"));
        // Ten seconds of play set a first best score; the replay below lasts four, so its total
        // must stay lower.
        TapCats(10f);
        WaitForTheEnd();
        Game.Wait(3f);
        string strBest = Play.Text(INFO + "/Best/Score");
        Assert.True(Play.Active(INFO + "/Best/New"));

        // Play resets the score to 0 and hides both the result and the combo.
        Play.Assert(Game.Click(INFO + "/Best/Play"));
        Assert.True(Play.Active(INFO + "/Playing"));
        Assert.False(Play.Active(INFO + "/Current"));
        Assert.Equal("0", Play.Text(INFO + "/Playing/Score"));
        Assert.False(Play.Active(INFO + "/Playing/Combo"));
        TapCats(4f);
        Assert.StartsWith("Tui_FloorWalk_", MouseSprite.GetComponent<UISprite>().spriteName);
        Assert.InRange(MouseSprite.localPosition.x, -300f, 300f);

        WaitForTheEnd();
        Game.Wait(3f);
        Assert.True(Play.Active(INFO + "/Current"));
        Assert.True(int.Parse(Play.Text(INFO + "/Current/Total")) < int.Parse(strBest));
        Assert.Equal(strBest, Play.Text(INFO + "/Best/Score"));
        Assert.False(Play.Active(INFO + "/Best/New"));
        // The lower total changes neither the saved best nor the reported one.
        Assert.Equal(strBest, MonoSingleton<LocalDataManager>.instance.StrollBastScore_Get().ToString());
        Assert.Equal(strBest, PlayService.BestScore().ToString());

        // The playground button leaves the stroll and brings back the bottom bar.
        Play.Assert(Game.Click(INFO + "/Best/playgrund"));
        Game.Wait(3f);
        Assert.False(Play.Active(STROLL));
        Assert.True(Play.Active("UIRoot/Game_Playground"));
        Assert.True(Play.Active("UIRoot/BotButtons/stroll"));
        Assert.True(Play.Active("UIRoot/BotButtons/menu_up"));
    }

    [Fact]
    public void CatTapsAddAndComboFoodTapsTakeTenEatenFoodAddsAndNothingScoresAfterTheEnd()
    {
        ToStroll();
        Play.Assert(Game.Click(INFO + "/Best/Play"));
        // The loop runs up to one minute, until four cats are tapped, two foods eaten and two
        // foods tapped.
        int iCombo = 0, iCats = 0, iEaten = 0, iFoodTaps = 0;
        for (int i = 0; i < 30 * 60 && (iCats < 4 || iEaten < 2 || iFoodTaps < 2); ++i)
        {
            int iScore = Score;
            string strCat = Falling(true);
            // Food is tapped only twice: first once a combo of 3 runs, so the combo is seen to
            // end, then once the score reaches 12, so the full ten are taken.
            string strFood = (0 == iFoodTaps && 3 <= iCombo) || (1 == iFoodTaps && 12 <= iScore) ? Falling(false, 2000f) : null;
            // Cats come first, so no cat is missed while food is tapped.
            if (null != strCat)
            {
                Play.Assert(Game.Click(strCat));
                ++iCats;
                ++iCombo;
                Assert.Equal(iScore + 1, Score);
                Assert.True(Play.Active(INFO + "/Playing/Combo"));
                Assert.Equal(iCombo + " Combo", Play.Text(INFO + "/Playing/Combo/Count"));
                Assert.True(Play.Active(STROLL + "/Objects/ScoreEffect(Clone)"));
            }
            else if (null != strFood)
            {
                // -10, not below 0, and the combo is gone
                Play.Assert(Game.Click(strFood));
                ++iFoodTaps;
                iCombo = 0;
                Assert.Equal(Math.Max(0, iScore - 10), Score);
                Assert.False(Play.Active(INFO + "/Playing/Combo"));
            }
            else
            {
                Game.Wait(1f / 30);
                // A score change in a frame with no tap means food reached the mouse.
                if (iScore != Score)
                {
                    // food reached the mouse: +1 each, the combo goes on
                    Assert.True(iScore < Score);
                    iEaten += Score - iScore;
                    Assert.Equal(0 < iCombo, Play.Active(INFO + "/Playing/Combo"));
                    if (0 < iCombo)
                        Assert.Equal(iCombo + " Combo", Play.Text(INFO + "/Playing/Combo/Count"));
                }
            }
        }
        Assert.True(4 <= iCats && 2 <= iEaten && 2 <= iFoodTaps, iCats + " " + iEaten + " " + iFoodTaps);

        // once a cat reached the mouse, taps and eaten food no longer count
        WaitForTheEnd();
        int iEnd = Score;
        int iTaps = 0;
        // Eighty frames of tapping any whole cat, at any height, after the end.
        for (int i = 0; i < 80; ++i)
        {
            string strCat = Falling(true, 2000f);
            if (null != strCat)
            {
                Play.Assert(Game.Click(strCat));
                ++iTaps;
            }
            else
                Game.Wait(1f / 30);
        }
        // At least one cat was tapped, so the unchanged score is checked after real taps.
        Assert.True(0 < iTaps);
        Assert.Equal(iEnd, Score);
        Game.Wait(1f);
        // The result shows the score as it stood at the end.
        Assert.Equal(iEnd.ToString(), Play.Text(INFO + "/Current/Score"));
    }
}
