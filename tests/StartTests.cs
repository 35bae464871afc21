/*
 * Checks the first steps of play from a fresh save by clicking and waiting through the host's
 * helpers and comparing the screen with the game data: the title, tapping and passive income, the
 * menu and its locked buttons, scene changes and a quit with a return. AssertButtons is the shared
 * bottom bar check: it takes a bit mask of BotButton values that should be visible. ChangeTo
 * chains a scene button, the three-second fade and that check. Tests begin with Play.Start,
 * Play.Enter or the base Enter, depending on how far into the game they need to start.
 */
using System;
using Xunit;

// The first jobs, played through the host's scene and commands: title, wheel, income, menus, scenes, saving.
public class StartTests : GameTest
{
    static void AssertButtons(int _iFlag)
    {
        // A button is expected visible when all of its value's bits are in the mask; for example,
        // a button of value 4 is shown when the mask has bit 4. The option button is always
        // expected, whatever the mask.
        foreach (BotButton btn in Enum.GetValues(typeof(BotButton)))
        {
            // The value 512 is not checked.
            if (512 != (int)btn)
                Assert.Equal(BotButton.option == btn || ((int)btn & _iFlag) == (int)btn, Play.Active("UIRoot/BotButtons/" + btn));
        }
    }

    [Fact]
    public void FreshStartShowsTheTitleThenTheGame()
    {
        // Play.Start returns the loading text; when all five steps are done, the title shows its
        // Start button and the game is not running yet.
        Assert.EndsWith("Loading... (5/5)", Play.Start(m_strDir));
        Assert.False(Play.Active("Intro/txt_Step"));
        Assert.True(Play.Active("Intro/Start"));
        Assert.False(MonoSingleton<GameManager>.instance.InGame());

        Play.Assert(Game.Click("Intro/Start"));
        Assert.False(Play.Active("Intro"));
        Assert.True(MonoSingleton<GameManager>.instance.InGame());
        // The first entry shows a subtitle, which Play.Talk then handles.
        Assert.True(Play.Active(Play.SUBTITLE));
        Play.Talk();

        Assert.Equal(1, Play.Mice.GetMouseInfo(GDE_Mouse_Type.GDE_Wheel).iLv);
        Assert.Equal(1, Play.Mice.GetMouseInfo(GDE_Mouse_Type.GDE_Mouse_Tui).iLv);
        // Every mouse from Rui to Capybara, in enum order, starts at level 0; only the wheel and
        // Tui are at level 1.
        for (GDE_Mouse_Type type = GDE_Mouse_Type.GDE_Mouse_Rui; type <= GDE_Mouse_Type.GDE_Mouse_Capybara; ++type)
            Assert.Equal(0, Play.Mice.GetMouseInfo(type).iLv);
        Assert.Equal(1, Game.Find("UIRoot/Game_Playground/Mouse_Root").transform.childCount);
        Assert.Equal(1, Play.Mice.GetMouseObjCount());

        // At start, income per tap is exactly the wheel's power and income per second exactly
        // Tui's power.
        Assert.Equal(Play.Data.GetMouseData(GDE_Mouse_Type.GDE_Wheel).Power, Play.Value(Play.Data.Electricity_Per_Tap));
        Assert.Equal(Play.Data.GetMouseData(GDE_Mouse_Type.GDE_Mouse_Tui).Power, Play.Value(Play.Data.Electricity_Per_Sec));
        Assert.Equal(Play.Data.GetString_Electricity(), Play.Text("UIRoot/Top/Electricity"));
        Assert.Equal(Play.Data.GetString_ChargePerTep(true), Play.Text("UIRoot/Top/Info/PerTap"));
        Assert.Equal(Play.Data.GetString_ChargePerSec(true), Play.Text("UIRoot/Top/Info/PerSec"));
        AssertButtons(2363407);
    }

    [Fact]
    public void TappingTheWheelChargesAndSpeedsItUp()
    {
        Play.Enter(m_strDir);
        double dTap = Play.Value(Play.Data.Electricity_Per_Tap);
        double dSec = Play.Value(Play.Data.Electricity_Per_Sec);
        Assert.Equal(EMouseWorkingState.Mouse_Working_Walk_Slow, Play.Data.GetAniType());

        double dBefore = Play.Money;
        for (int i = 0; i < 6; ++i)
            Play.Assert(Game.Click("UIRoot/Game_Playground/Cycle"));

        // six taps in six frames: at most one passive second among them
        double dGain = Play.Money - dBefore;
        // Exact equality: a tap never pays a share, so the gain is six taps, or six taps plus one
        // whole second.
        Assert.True(6 * dTap == dGain || 6 * dTap + dSec == dGain, dGain.ToString());
        // Taps switch the wheel to fast walking; about six seconds without taps bring back slow
        // walking.
        Assert.Equal(EMouseWorkingState.Mouse_Working_Walk_Fast, Play.Data.GetAniType());
        Assert.Equal(Play.Data.GetString_Electricity(), Play.Text("UIRoot/Top/Electricity"));
        Assert.True(Play.Active("UIRoot/Game_Playground/Effect/StringEffect(Clone)"));
        Assert.Equal(Play.Data.GetString_ChargePerTep(), Play.Text("UIRoot/Game_Playground/Effect/StringEffect(Clone)"));

        // left alone, the wheel slows down again
        Game.Wait(6f);
        Assert.Equal(EMouseWorkingState.Mouse_Working_Walk_Slow, Play.Data.GetAniType());
    }

    [Fact]
    public void EachSecondPaysPerSecond()
    {
        Play.Enter(m_strDir);
        double dSec = Play.Value(Play.Data.Electricity_Per_Sec);
        double dBefore = Play.Money;

        // Ten seconds of waiting pay nine or ten whole seconds, depending on where the second
        // boundary falls.
        Play.Assert(Game.Run("wait 10"));

        double dGain = Play.Money - dBefore;
        Assert.True(9 * dSec == dGain || 10 * dSec == dGain, dGain.ToString());
        Assert.Equal(Play.Data.GetString_Electricity(), Play.Text("UIRoot/Top/Electricity"));

        // a wait without its seconds, or with a word for them, is answered and runs no frame
        Assert.Equal("missing arguments: wait", Game.Run("wait"));
        Assert.Equal("not a number: x", Game.Run(" wait x "));
        // Neither rejected wait changed money, so no frame ran.
        Assert.Equal(dBefore + dGain, Play.Money);
    }

    [Fact]
    public void MenuOpensGrowAndLockedButtonsExplain()
    {
        Play.Enter(m_strDir);
        UIManager uim = MonoSingleton<UIManager>.instance;

        Play.Assert(Game.Click("UIRoot/BotButtons/menu_up"));
        // The menu reports OPENNING as soon as it is clicked, and OPEN one second later.
        Assert.Equal(MenuState.OPENNING, uim.MenuState);
        Game.Wait(1f);
        Play.Talk();
        Assert.Equal(MenuState.OPEN, uim.MenuState);
        // The open menu sits at −250 and pushes the playground up to 350.
        Assert.Equal(-250f, Game.Find("UIRoot/Menu").transform.localPosition.y);
        Assert.Equal(350f, Game.Find("UIRoot/Game_Playground").transform.localPosition.y);
        Assert.True(Play.Active("UIRoot/Menu/Window_Grow"));
        Assert.Equal(Localization.Get("Grow"), Play.Text("UIRoot/Menu/Label"));
        Assert.Equal(16, Game.Find("UIRoot/Menu/Window_Grow").GetComponentsInChildren<GrowCell>().Length);
        AssertButtons(1575792);

        // A locked button explains its condition in the tooltip instead of opening anything.
        Play.Assert(Game.Click("UIRoot/BotButtons/arbeit"));
        Assert.Equal(Localization.Get("Condition_Arbeit"), Play.Text("UIRoot/Tooltip/Text"));

        Play.Assert(Game.Click("UIRoot/BotButtons/menu_down"));
        Game.Wait(1f);
        Assert.Equal(MenuState.CLOSE, uim.MenuState);
        Assert.False(Play.Active("UIRoot/Menu"));
        Assert.Equal(0f, Game.Find("UIRoot/Game_Playground").transform.localPosition.y);
        AssertButtons(2363407);

        Play.Assert(Game.Click("UIRoot/BotButtons/farm"));
        Assert.Equal(Localization.Get("Condition_SunflowerFarm"), Play.Text("UIRoot/Tooltip/Text"));
        Play.Assert(Game.Click("UIRoot/BotButtons/stock"));
        Assert.Equal(Localization.Get("Condition_Stock"), Play.Text("UIRoot/Tooltip/Text"));
        // The tooltip hides itself within three seconds.
        Game.Wait(3f);
        Assert.False(Play.Active("UIRoot/Tooltip"));
    }

    [Fact]
    public void ScenesChangeBehindAFade()
    {
        Play.Enter(m_strDir);

        // ten poo open the farm
        Play.Data.AddData(CurrencyDataType.Poo, 10);
        Play.Talk();
        // The ten poo meet the farm condition, so its button changes the scene instead of showing
        // a tooltip.
        Assert.False(Play.Data.NeedEvent(EEvent.can_Farmming));

        Play.Assert(Game.Click("UIRoot/BotButtons/farm"));
        // Right after the click, the fade overlay covers a playground still shown; after 2 s the
        // farm has replaced it, and after 1 s more the overlay is gone.
        Assert.True(Play.Active("UIRoot/ChangeScene(Clone)"));
        Assert.True(Play.Active("UIRoot/Game_Playground"));
        Game.Wait(2f);
        Assert.True(Play.Active("UIRoot/Game_Farm"));
        Assert.False(Play.Active("UIRoot/Game_Playground"));
        AssertButtons(263179);
        Game.Wait(1f);
        Assert.Null(Game.Find("UIRoot/ChangeScene(Clone)"));

        // From the playground to the stroll and back through the stroll's own button; the stroll
        // expects no bottom buttons.
        ChangeTo("UIRoot/BotButtons/playgrund", "Game_Playground", 2363407);
        ChangeTo("UIRoot/BotButtons/stroll", "Game_Stroll", 0);
        ChangeTo("UIRoot/Game_Stroll/Info/Best/playgrund", "Game_Playground", 2363407);
    }

    // the button's scene after the fade: only its root shown, with its bottom bar
    static void ChangeTo(string _strButton, string _strRoot, int _iButtons)
    {
        Play.Assert(Game.Click(_strButton));
        // Three seconds cover the whole fade, two to switch and one to remove the overlay.
        Game.Wait(3f);
        foreach (string strRoot in new string[] { "Game_Playground", "Game_Farm", "Game_Stroll" })
            Assert.Equal(strRoot == _strRoot, Play.Active("UIRoot/" + strRoot));
        AssertButtons(_iButtons);
    }

    [Fact]
    public void QuitAndStartAgainKeepsTheGameAndPaysTheTimeAway()
    {
        Enter();
        // Thirty taps give the electricity for the wheel's level up; their clicks are not
        // asserted.
        for (int i = 0; i < 30; ++i)
            Game.Click("UIRoot/Game_Playground/Cycle");
        Game.Click("UIRoot/BotButtons/menu_up");
        Game.Wait(1f);
        Play.Talk();
        Play.Assert(Game.Click("UIRoot/Menu/Window_Grow/GrowCell(Clone)/GrowUpBtn"));
        Assert.Equal(2, Play.Mice.GetMouseInfo(GDE_Mouse_Type.GDE_Wheel).iLv);
        Play.Data.OptionInfo[(int)GDE_Option_Type.Option_BGM] = 0;
        // The BGM option is saved through LocalDataManager, so it must be read back after the
        // return.
        MonoSingleton<LocalDataManager>.instance.OptionInfo_Set(Play.Data.OptionInfo);
        string strElectricity = Play.Data.GetString_Electricity();
        double dElectricity = Play.Money;

        // Away leaves the game and comes back from the saved data.
        Away(3000);

        Assert.Equal(2, Play.Mice.GetMouseInfo(GDE_Mouse_Type.GDE_Wheel).iLv);
        Assert.Equal(1, Play.Mice.GetMouseInfo(GDE_Mouse_Type.GDE_Mouse_Tui).iLv);
        Assert.Equal(strElectricity, Play.Data.GetString_Electricity());
        Assert.False(Play.Data.NeedEvent(EEvent.meet_Tui));
        Assert.False(Play.Data.NeedEvent(EEvent.Tutorial_LevelUp_Wheel));
        Assert.Equal(0, Play.Data.OptionInfo[(int)GDE_Option_Type.Option_BGM]);
        // Levels, electricity, finished events, the option and the day's 15 seeds all come back
        // from the save.
        Assert.Equal("15", Play.Text("UIRoot/Top/SunSeed/Value"));

        // the reward for the time away is per second x 1800 s at most
        BigData reward = new BigData();
        reward.Mul(Play.Data.Electricity_Per_Sec.GetData(), 1800);
        // The reward is per second × 1800, built with BigData so it matches the popup's
        // formatting.
        Assert.Equal(reward.GetValString(), Play.Text("UIRoot/PopUp/OutofTime(Clone)/txt_reward"));
        Assert.False(Play.Active("UIRoot/PopUp/OutofTime(Clone)/Btn_AD"));
        Play.Assert(Game.Click("UIRoot/PopUp/OutofTime(Clone)/btnNo"));
        Assert.Null(Game.Find("UIRoot/PopUp/OutofTime(Clone)"));
        // Closing the popup pays the reward on top of the electricity from before leaving.
        Assert.Equal(dElectricity + Play.Value(reward), Play.Money);

        Play.Assert(Game.Click("Intro/Start"));
        // Starting again shows no subtitle, because the first day's talk is already done.
        Assert.Null(Game.Find(Play.SUBTITLE));
    }
}
