/*
 * Plays the option window, the camera share, the daily reward, the request for an assessment, the
 * opening cut scene, subtitle events, the tutorial and the sounds through the scene and its
 * commands. Each test enters a game in m_strDir directly or through EnterOption. Many restart with
 * Again, which shows what was kept in the saves held by LocalDataManager. Tomorrow shifts the
 * private start time of TimeManager by a day through reflection, so once-a-day rewards can be
 * checked without waiting. Sound and Lines read audio sources and subtitle boxes found under fixed
 * scene paths, and the log in m_Log carries what platform calls would have done.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Options, camera and sharing, daily reward, request assessment, the opening, subtitle events, the tutorial and sound, played through the host's scene and commands.
public class OptionsTests : GameTest
{
    const string POPUP = "UIRoot/PopUp/";
    const string OPTION = POPUP + "Option(Clone)/";
    const string OPENING = "UIRoot/OpeningCutScene(Clone)";

    static LocalDataManager Saves { get { return MonoSingleton<LocalDataManager>.instance; } }

    // into the game with the day's reward taken, and the option open
    void EnterOption()
    {
        Enter();
        Play.Assert(Game.Click("UIRoot/BotButtons/option"));
    }

    // the start again, and the touch on the title
    void Again()
    {
        Restart();
        Play.Assert(Game.Click("Intro/Start"));
    }

    // the clock a day on, as if the game were started tomorrow
    static void Tomorrow()
    {
        // GetField returns null if the private field is not found, and the SetValue call then
        // throws. The day is added to the stored start time, so the clock reads one day later from
        // then on.
        FieldInfo field = typeof(TimeManager).GetField("m_StartTime", BindingFlags.Instance | BindingFlags.NonPublic);
        field.SetValue(MonoSingleton<TimeManager>.instance, ((DateTime)field.GetValue(MonoSingleton<TimeManager>.instance)).AddDays(1));
    }

    static ulong Seeds()
    {
        return Play.Currency(CurrencyDataType.SunSeed);
    }

    static AudioSource Sound(string _strClip)
    {
        AudioSource found = null;
        // Sources are searched even when inactive. The first one whose clip matches is kept, but
        // any later match that is playing replaces it. The result is null when no source has the
        // clip.
        foreach (AudioSource audio in Game.Find("Managers/SoundManager").GetComponentsInChildren<AudioSource>(true))
        {
            if (null != audio.clip && "Sound/" + _strClip == audio.clip.name && (null == found || audio.isPlaying))
                found = audio;
        }
        return found;
    }

    static string Coupon(string _strCode)
    {
        // Types the code, submits it, returns the text of the info popup, and closes that popup
        // again. It also asserts that the popup opens and closes.
        Play.Assert(Game.Type(OPTION + "txt_Cupon", _strCode));
        Play.Assert(Game.Click(OPTION + "Submit"));
        Assert.True(Play.Active(OPTION + "OtherInfo"));
        string strText = Play.Text(OPTION + "OtherInfo/txtMain");
        Play.Assert(Game.Click(OPTION + "OtherInfo/btnOk"));
        Assert.False(Play.Active(OPTION + "OtherInfo"));
        return strText;
    }

    // clicks the subtitle box at _strBox until it is gone; returns each line as it stood when Next showed
    static List<string> Lines(string _strBox, string _strGone)
    {
        List<string> lines = new List<string>();
        // The loop runs at most 3000 steps of 0.1 s, which is about 300 s, and stops as soon as
        // _strGone leaves the scene. A line is recorded only while Next is showing, that is, once
        // it has been fully typed.
        for (int i = 0; i < 3000 && null != Game.Find(_strGone); ++i)
        {
            if (Play.Active(_strBox + "/Next"))
            {
                lines.Add(Play.Text(_strBox + "/txt_Label"));
                Play.Assert(Game.Click(_strBox));
            }
            Game.Wait(0.1f);
        }
        return lines;
    }

    [Fact]
    public void OptionSwitchesLanguageAndSoundAndKeepsThem()
    {
        EnterOption();
        // The sprite "Button1" marks the selected language.
        Assert.Equal("Button1", Game.Find(OPTION + "Language/en").GetComponent<UISprite>().spriteName);

        // the window reopens in Korean
        Play.Assert(Game.Click(OPTION + "Language/ko"));
        // Switching the language rebuilds the window: no second Option window appears, and the
        // texts come back in Korean.
        Assert.Null(Game.Find(OPTION.TrimEnd('/') + "#1"));
        Assert.Equal("Button1", Game.Find(OPTION + "Language/ko").GetComponent<UISprite>().spriteName);
        Assert.Equal("Button2", Game.Find(OPTION + "Language/en").GetComponent<UISprite>().spriteName);
        Assert.Equal("쿠폰 번호를 입력하세요", Play.Text(OPTION + "txt_Cupon"));
        Assert.Equal("설정", Play.Text(OPTION + "txtTitle"));
        Assert.Equal("닫기", Play.Text(OPTION + "btnNo/txtString"));
        Assert.Equal(ELanguage.Korean, Saves.Language_Get());

        Play.Assert(Game.Click(OPTION + "BGM"));
        Assert.False(Play.Active(OPTION + "BGM/Check"));
        // Unchecking BGM and Effect mutes the BGM source and the button effect source. Noti starts
        // unchecked, and checking it logs the local push switch.
        Assert.True(Sound("BGM").mute);
        Play.Assert(Game.Click(OPTION + "Effect"));
        Assert.False(Play.Active(OPTION + "Effect/Check"));
        Assert.True(Sound("button").mute);
        Assert.False(Play.Active(OPTION + "Noti/Check"));
        Play.Assert(Game.Click(OPTION + "Noti"));
        Assert.True(Play.Active(OPTION + "Noti/Check"));
        Assert.Contains("LocalPush : on", m_Log.ToString());
        // Dragging the slider 100 to the left brings the BGM volume to 0.25.
        Play.Assert(Game.Drag(OPTION + "bgmSlider", -100f, 0f));
        Assert.Equal(0.25f, Sound("BGM").volume);

        int[] options = new int[3];
        Saves.OptionInfo_Get(ref options);
        // After the clicks above, the three saved option flags read 0, 0 and 1.
        Assert.Equal(new int[] { 0, 0, 1 }, options);
        Assert.Equal(0.25f, Saves.BGMVolumeInfo_Get());

        // the next start is in Korean, quiet, with the same marks
        Again();
        // Language, mute, volume and the marks in the window all come back from the saves after
        // the restart.
        Assert.Equal("Korea", Localization.language);
        Assert.True(Sound("BGM").mute);
        Assert.Equal(0.25f, Sound("BGM").volume);
        Play.Assert(Game.Click("UIRoot/BotButtons/option"));
        Assert.Equal("Button1", Game.Find(OPTION + "Language/ko").GetComponent<UISprite>().spriteName);
        Assert.False(Play.Active(OPTION + "BGM/Check"));
        Assert.True(Play.Active(OPTION + "Noti/Check"));
        Assert.Equal(0.25f, Game.Find(OPTION + "bgmSlider").GetComponent<UISlider>().value);
    }

    [Fact]
    public void CouponPaysOnceAndRefusesUsedAndUnknownCodes()
    {
        EnterOption();
        Assert.Equal(Localization.Get("Cupon_Explain"), Play.Text(OPTION + "txt_Cupon"));

        // The seeds go to 115: the daily 15 plus the coupon's 100. The input field is emptied
        // after the submit.
        Assert.Equal(string.Format(Localization.Get("Cupon_Reward"), Localization.Get("GDE_Currency_SunSeed"), 100), Coupon("HELLOTUI"));
        Assert.Equal(115UL, Seeds());
        Assert.Equal("115", Play.Text("UIRoot/Top/SunSeed/Value"));
        Assert.Equal(string.Empty, Play.Text(OPTION + "txt_Cupon"));
        Assert.Equal(Localization.Get("Used_Cupon"), Coupon("HELLOTUI"));
        // Codes are matched exactly, so the lowercase form is refused as unknown.
        Assert.Equal(Localization.Get("Wrong_Cupon"), Coupon("hellotui"));
        // The type command keeps the text after the path whole, including its space.
        Play.Assert(Game.Run("type " + OPTION + "txt_Cupon HELLO TUI"));
        Assert.Equal("HELLO TUI", Play.Text(OPTION + "txt_Cupon"));
        // A second code pays in its own currency and leaves the seeds unchanged.
        Assert.Equal(string.Format(Localization.Get("Cupon_Reward"), Localization.Get("GDE_Currency_Poo"), 50), Coupon("POOPARTY"));
        Assert.Equal(50UL, Play.Currency(CurrencyDataType.Poo));
        Assert.Equal(115UL, Seeds());

        // the used codes are kept
        Again();
        Play.Assert(Game.Click("UIRoot/BotButtons/option"));
        // The used codes survive a restart.
        Assert.Equal(Localization.Get("Used_Cupon"), Coupon("POOPARTY"));
        Assert.Equal(50UL, Play.Currency(CurrencyDataType.Poo));
    }

    [Fact]
    public void CloudSaveTakesAWhileAndLoadStartsAgainFromIt()
    {
        EnterOption();

        // nothing in the cloud yet: nothing happens
        Play.Assert(Game.Click(OPTION + "Load"));
        Assert.Contains("Cloud load : no save", m_Log.ToString());
        Assert.True(Play.Active(OPTION.TrimEnd('/')));

        Play.Assert(Game.Click(OPTION + "Save"));
        // The save shows one more dot per second. While it runs, btnNo does not close the window
        // and no file is written yet.
        Assert.Equal(".", Play.Text(OPTION + "txt_Save"));
        Game.Wait(1f);
        Assert.Equal("..", Play.Text(OPTION + "txt_Save"));
        Play.Assert(Game.Click(OPTION + "btnNo"));
        Assert.True(Play.Active(OPTION.TrimEnd('/')));
        Assert.False(File.Exists(Path.Combine(m_strDir, "CloudSave.json")));
        // About 3 s after the click, the save is done and the file exists.
        Game.Wait(2f);
        Assert.Equal(Localization.Get("Game_Save"), Play.Text(OPTION + "txt_Save"));
        Assert.True(File.Exists(Path.Combine(m_strDir, "CloudSave.json")));
        using (System.Text.Json.JsonDocument doc = System.Text.Json.JsonDocument.Parse(File.ReadAllText(Path.Combine(m_strDir, "CloudSave.json"))))
        {
            // Every key from Key_Electricity up to Key_IsLong in enum order must appear as a
            // property in the saved JSON.
            for (LocalDataManager.Key key = LocalDataManager.Key.Key_Electricity; key <= LocalDataManager.Key.Key_IsLong; ++key)
                Assert.True(doc.RootElement.TryGetProperty(key.ToString(), out _), key.ToString());
        }

        // The coupon is used after the save, so loading the save brings it back unused.
        Coupon("HELLOTUI");
        Assert.Equal(115UL, Seeds());

        // the saved game comes back: 15 seeds, and the coupon not used yet
        Play.Assert(Game.Click(OPTION + "Load"));
        Assert.True(Play.Active("Intro/Start"));
        Assert.False(MonoSingleton<GameManager>.instance.InGame());
        Play.Assert(Game.Click("Intro/Start"));
        Assert.Null(Game.Find(POPUP + "Daily(Clone)"));
        Assert.Equal(15UL, Seeds());
        Play.Assert(Game.Click("UIRoot/BotButtons/option"));
        Assert.Equal(string.Format(Localization.Get("Cupon_Reward"), Localization.Get("GDE_Currency_SunSeed"), 100), Coupon("HELLOTUI"));

        // links and the store only log; the game hides the restore button
        Play.Assert(Game.Click(OPTION + "Links/Leaderboard"));
        Play.Assert(Game.Click(OPTION + "Links/Youtube"));
        Assert.False(Play.Active(OPTION + "RestoreBtn"));
        Assert.Contains("Play: leaderboard", m_Log.ToString());
        Assert.Contains("OpenURL: https://youtube.studio.example/playlist", m_Log.ToString());
    }

    [Fact]
    public void CameraSavesTheShotAndPaysTheShareOnceADay()
    {
        Enter();
        int iShares = ShareService.Count;
        // The badge on the camera button shows that a share reward is still open for the day.
        Assert.True(Play.Active("UIRoot/BotButtons/camera/ShareReward"));

        Play.Assert(Game.Click("UIRoot/BotButtons/camera"));
        Game.Wait(0.1f);
        // The click writes the snapshot file within 0.1 s. The test checks its first four bytes
        // and that the shown texture is as wide as the screen.
        byte[] png = File.ReadAllBytes(Path.Combine(m_strDir, "Snapshots", "ImgShare.png"));
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, new byte[] { png[0], png[1], png[2], png[3] });
        Assert.True(Play.Active(POPUP + "Camera(Clone)/ShareReward"));
        Assert.Equal(Screen.width, Game.Find(POPUP + "Camera(Clone)/img_SnapShot").GetComponent<UITexture>().mainTexture.width);

        Play.Assert(Game.Click(POPUP + "Camera(Clone)/btnYes"));
        // Each btnYes counts one share. The reward of 15 seeds arrives when the popup is closed
        // after the share, bringing the seeds to 30.
        Assert.Equal(iShares + 1, ShareService.Count);
        Game.Wait(2f);
        Play.Assert(Game.Click(POPUP + "Camera(Clone)/btnNo"));
        Assert.Null(Game.Find(POPUP + "Camera(Clone)"));
        Assert.Equal(30UL, Seeds());
        Assert.False(Play.Active("UIRoot/BotButtons/camera/ShareReward"));

        // a second share the same day pays nothing
        Play.Assert(Game.Click("UIRoot/BotButtons/camera"));
        Game.Wait(0.1f);
        Assert.False(Play.Active(POPUP + "Camera(Clone)/ShareReward"));
        // The second share of the day is counted, but the seeds stay at 30.
        Play.Assert(Game.Click(POPUP + "Camera(Clone)/btnYes"));
        Game.Wait(2f);
        Play.Assert(Game.Click(POPUP + "Camera(Clone)/btnNo"));
        Assert.Equal(iShares + 2, ShareService.Count);
        Assert.Equal(30UL, Seeds());

        // closing without sharing pays nothing; the next day's share pays again
        Tomorrow();
        Play.Assert(Game.Click("UIRoot/BotButtons/camera"));
        Game.Wait(0.1f);
        // After Tomorrow the badge returns. Closing without sharing pays nothing, and sharing then
        // pays 15 more, bringing the seeds to 45.
        Assert.True(Play.Active(POPUP + "Camera(Clone)/ShareReward"));
        Play.Assert(Game.Click(POPUP + "Camera(Clone)/btnNo"));
        Assert.Equal(30UL, Seeds());
        Play.Assert(Game.Click("UIRoot/BotButtons/camera"));
        Game.Wait(0.1f);
        Play.Assert(Game.Click(POPUP + "Camera(Clone)/btnYes"));
        Play.Assert(Game.Click(POPUP + "Camera(Clone)/btnNo"));
        Assert.Equal(45UL, Seeds());
    }

    [Fact]
    public void DailyRewardOpensOnceADay()
    {
        Play.Enter(m_strDir);
        // The first start shows the daily popup with 15, and the seeds are paid only when it is
        // closed.
        Assert.Equal("15", Play.Text(POPUP + "Daily(Clone)/txtContents"));
        Assert.Equal(0UL, Seeds());
        Play.Assert(Game.Click(POPUP + "Daily(Clone)/btnNo"));
        Assert.Equal(15UL, Seeds());

        // not again the same day, even if not closed
        Again();
        Assert.Null(Game.Find(POPUP + "Daily(Clone)"));
        // The clock is shifted after the restart and before the title is touched, so the new start
        // counts as the next day and pays 15 more.
        Restart();
        Tomorrow();
        Play.Assert(Game.Click("Intro/Start"));
        Assert.True(Play.Active(POPUP + "Daily(Clone)"));
        Play.Assert(Game.Click(POPUP + "Daily(Clone)/btnNo"));
        Assert.Equal(30UL, Seeds());
    }

    [Fact]
    public void RequestAssessmentOpensTheStoreOnYes()
    {
        Enter();
        // Electricity is added and the guinea pig is set to level 1 with its meet event saved, so
        // it can be upgraded here.
        Play.Data.Electricity.Add(1, 20);
        Play.Mice.GetMouseInfo(GDE_Mouse_Type.GDE_Mouse_GuineaPig).iLv = 1;
        Play.Data.SaveEventInfo(EEvent.meet_GuineaPig);

        // The first upgrade brings no request. The second opens it within 0.1 s, and Yes logs the
        // store address and closes the popup.
        Assert.True(Play.Mice.OnProcessUpGrade(GDE_Mouse_Type.GDE_Mouse_GuineaPig, 1));
        Assert.Null(Game.Find(POPUP + "RequestAssessment(Clone)"));
        Assert.True(Play.Mice.OnProcessUpGrade(GDE_Mouse_Type.GDE_Mouse_GuineaPig, 1));
        Game.Wait(0.1f);
        Play.Assert(Game.Click(POPUP + "RequestAssessment(Clone)/btnYes"));
        Assert.Contains("OpenURL: http://store.studio.example/app", m_Log.ToString());
        Assert.Null(Game.Find(POPUP + "RequestAssessment(Clone)"));

        // asked once only
        Assert.True(Play.Mice.OnProcessUpGrade(GDE_Mouse_Type.GDE_Mouse_GuineaPig, 1));
        Assert.Null(Game.Find(POPUP + "RequestAssessment(Clone)"));
    }

    [Fact]
    public void OpeningReplaysElevenLinesAndSkipEndsIt()
    {
        Enter();
        Play.Assert(Game.Click("UIRoot/BotButtons/menu_up"));
        Game.Wait(1f);
        Play.Talk();
        // Grow cell "#1" opens a box whose Yes starts the opening again.
        Play.Assert(Game.Click("UIRoot/Menu/Window_Grow/GrowCell(Clone)#1/GrowInfo/Img"));
        Play.Assert(Game.Click(POPUP + "Box(Clone)/btnYes"));
        Assert.True(Play.Active(OPENING));

        // a click during the first line finishes it
        string strBox = OPENING + "/SubtitleBox";
        // Waits up to 10 s in 0.05 s steps until at least three characters have been typed. The
        // click then finishes the line at once and shows Next.
        for (int i = 0; i < 200 && Play.Text(strBox + "/txt_Label").Length < 3; ++i)
            Game.Wait(0.05f);
        Play.Assert(Game.Click(strBox));
        Game.Wait(0.1f);
        Assert.Equal(Localization.Get("Intro_0"), Play.Text(strBox + "/txt_Label"));
        Assert.True(Play.Active(strBox + "/Next"));

        // The first recorded line is Intro_0 again, because its Next is already showing, so the
        // eleven lines run from Intro_0 to Intro_10.
        List<string> lines = Lines(strBox, OPENING);
        Assert.Equal(11, lines.Count);
        for (int i = 0; i < lines.Count; ++i)
            Assert.Equal(Localization.Get("Intro_" + i), lines[i]);

        // skipped: the callback after 1 s, gone after 4 s
        bool bDone = false;
        // The opening is started again with a callback. Two seconds in, Skip hides the subtitle
        // box at once.
        MonoSingleton<GameManager>.instance.OpeningEvent(delegate { bDone = true; });
        Game.Wait(2f);
        Play.Assert(Game.Click(OPENING + "/Skip"));
        Assert.False(Play.Active(strBox));
        // The callback comes between 0.9 and 1.1 s after the skip, and the cut scene is gone about
        // 4 s after it.
        Game.Wait(0.9f);
        Assert.False(bDone);
        Game.Wait(0.2f);
        Assert.True(bDone);
        Game.Wait(3f);
        Assert.Null(Game.Find(OPENING));
    }

    [Fact]
    public void SubtitleEventTalksBetweenTuiAndTheOtherThenCallsBack()
    {
        Play.Enter(m_strDir);
        bool bDone = false;
        MonoSingleton<GameManager>.instance.SubtitleEvent(EventSubtitle.EventOther.Arbeit, delegate { bDone = true; });
        Game.Wait(0.1f);
        // The bag is drawn on the right and Tui's normal face on the left.
        Transform talk = Game.Find(Play.SUBTITLE + "/Char").transform;
        Assert.Equal("Prefab/SubtitlePrefab/Talk_Bag_Body", Game.Find(Play.SUBTITLE + "/Char/Char_R").GetComponent<UITexture>().mainTexture.name);
        Assert.Equal("Prefab/SubtitlePrefab/Talk_Tui_Normal", Game.Find(Play.SUBTITLE + "/Char/Char_L_Face").GetComponent<UITexture>().mainTexture.name);

        // Tui speaks the even lines (in front, at x 0), the bag the odd ones (Tui steps back to x -150 and greys)
        List<string> lines = new List<string>();
        for (int i = 0; i < 3000 && null != Game.Find(Play.SUBTITLE); ++i)
        {
            if (Play.Active(Play.SUBTITLE + "/SubtitleBox/Next"))
            {
                // The parity of the lines recorded so far tells who speaks. Even lines show Tui at
                // x 0 in white; odd lines at x -150 in grey.
                Assert.Equal(0 == lines.Count % 2 ? 0f : -150f, talk.localPosition.x);
                Assert.Equal(0 == lines.Count % 2 ? Color.white : Color.gray, Game.Find(Play.SUBTITLE + "/Char/Char_L").GetComponent<UITexture>().color);
                lines.Add(Play.Text(Play.SUBTITLE + "/SubtitleBox/txt_Label"));
                // The callback must not come before the last line has been clicked away.
                Assert.False(bDone);
                Play.Assert(Game.Click(Play.SUBTITLE + "/SubtitleBox"));
            }
            Game.Wait(0.1f);
        }
        Assert.Equal(new string[] { Localization.Get("Subtitle_Arbeit_0"), Localization.Get("Subtitle_Arbeit_1"), Localization.Get("Subtitle_Arbeit_2") }, lines);
        Assert.True(bDone);
    }

    [Fact]
    public void TutorialPointsAtTheNextGoalUntilNoneIsLeft()
    {
        Play.Enter(m_strDir);
        Assert.True(Play.Active("UIRoot/Tutorial/Help"));
        // Before any goal, the help marker sits on the menu_up button and no goal is shown.
        Assert.Equal(Game.Find("UIRoot/BotButtons/menu_up").transform.position, Game.Find("UIRoot/Tutorial/Help").transform.position);
        Assert.False(Play.Active("UIRoot/Tutorial/Goal"));

        // each start shows the goal still open
        string[] strGoals = {
            string.Format(Localization.Get("Condition_Goal"), Localization.Get("Wheel_0"), 30),
            string.Format(Localization.Get("Condition_Goal"), Localization.Get("Tui_0"), 10),
            Localization.Get("Condition_Make_Friend") };
        EEvent[] events = { EEvent.Tutorial_LevelUp_Wheel, EEvent.Tutorial_LevelUp_Tui, EEvent.Tutorial_Make_Friends };
        // Each pass saves one more tutorial event and restarts. The goal then reads the next open
        // one, and the tap hint shows only while the wheel goal is open.
        for (int i = 0; i < events.Length; ++i)
        {
            Play.Data.SaveEventInfo(events[i]);
            Again();
            Assert.False(Play.Active("UIRoot/Tutorial/Help"));
            Assert.Equal(strGoals[i], Play.Text("UIRoot/Tutorial/Goal"));
            Assert.Equal(0 == i, Play.Active("UIRoot/Tutorial/Tap"));
        }

        // With meet_Rui saved, the whole tutorial stays hidden.
        Play.Data.SaveEventInfo(EEvent.meet_Rui);
        Again();
        Assert.False(Play.Active("UIRoot/Tutorial"));
    }

    [Fact]
    public void BgmPlaysAtStartAndEachEffectPlaysItsClip()
    {
        Play.Enter(m_strDir);
        AudioSource bgm = Sound("BGM");
        // At start the BGM plays in a loop, unmuted, at volume 0.5.
        Assert.True(bgm.isPlaying && bgm.loop && !bgm.mute);
        Assert.Equal(0.5f, bgm.volume);

        Play.Assert(Game.Click(POPUP + "Daily(Clone)/btnNo"));
        // The button clip plays on the click. The camera clip plays at once, the popup clip within
        // 0.1 s, and the popup clip has stopped a second later.
        Assert.True(Sound("button").isPlaying);
        Play.Assert(Game.Click("UIRoot/BotButtons/camera"));
        Assert.True(Sound("camera").isPlaying);
        Game.Wait(0.1f);
        Assert.True(Sound("popup").isPlaying);
        Game.Wait(1f);
        Assert.False(Sound("popup").isPlaying);

        // muted in the saves: the BGM starts muted, effects play muted
        Play.Data.OptionInfo[(int)GDE_Option_Type.Option_BGM] = 0;
        Play.Data.OptionInfo[(int)GDE_Option_Type.Option_Effect] = 0;
        Saves.OptionInfo_Set(Play.Data.OptionInfo);
        Again();
        Assert.True(Sound("BGM").isPlaying && Sound("BGM").mute);
        Play.Assert(Game.Click("UIRoot/BotButtons/option"));
        Assert.True(Sound("popup").isPlaying && Sound("popup").mute);
    }
}
