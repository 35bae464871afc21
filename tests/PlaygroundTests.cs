using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The playground's life, played through the host's scene and commands: poo, bowls and roulette, cat, spider and lucky bag, mice at play, background and lamp.
public class PlaygroundTests : GameTest
{
    const string GROUND = "UIRoot/Game_Playground/";
    const string CYCLE = GROUND + "Cycle";
    const string ROULETTE = "UIRoot/PopUp/Roulette(Clone)";
    const string CAT = GROUND + "Cat/Cat(Clone)";
    const string SPIDER = GROUND + "Spider/Spider(Clone)";

    // buys the mouse up to _iLv with money given for it, through its story and its costume popup
    static Mouse Own(GDE_Mouse_Type _eType, int _iLv)
    {
        // 1 x 1000^3 of money, enough for the upgrade.
        Play.Data.MoneySellStock(Play.Big(1, 3).GetData());
        Assert.True(Play.Mice.OnProcessUpGrade(_eType, _iLv));
        // the story runs before the costume popup and again after it.
        Play.Talk();
        Play.Assert(Game.Click("UIRoot/PopUp/Costume(Clone)/btnNo"));
        Play.Talk();
        return Play.Mice.GetMouseObj(_eType);
    }

    static double PerSec { get { return Play.Value(Play.Data.Electricity_Per_Sec); } }
    static BuffData Buff(EBuffType _eType) { return Play.Data.BuffInfo.GetBuffInfo(_eType); }
    static UI_Poo[] Poos(string _strPath) { return Game.Find(_strPath).GetComponentsInChildren<UI_Poo>(); }

    // how many times the per-second income was paid in _fSeconds
    static double Ticks(float _fSeconds)
    {
        double dBefore = Play.Money;
        Game.Wait(_fSeconds);
        // for example, 90 gained at 10 per second means 9 payments; a PerSec of 0 would divide by
        // zero.
        return (Play.Money - dBefore) / PerSec;
    }

    static Mouse Playing(float _fSeconds)
    {
        // the check is made once at once and then once a second, up to _fSeconds, so 0 means a
        // single check; only Tui and Rui are looked at.
        for (float f = 0f; ; f += 1f)
        {
            foreach (GDE_Mouse_Type type in new[] { GDE_Mouse_Type.GDE_Mouse_Tui, GDE_Mouse_Type.GDE_Mouse_Rui })
            {
                Mouse mouse = Play.Mice.GetMouseObj(type);
                if (null != mouse && EMouseBaseState.Mouse_State_Play == mouse.GetMouseBaseState())
                    return mouse;
            }
            if (_fSeconds <= f)
                return null;
            Game.Wait(1f);
        }
    }

    // drags the mouse so that it is let go at the world point (_fX, _fY)
    static void DragTo(Mouse _mouse, float _fX, float _fY)
    {
        Vector3 vPos = _mouse.GetMoveObject().transform.position;
        // the drag is given as a distance from the mouse's current world position.
        Play.Assert(Game.Drag(GROUND + "Mouse_Root/" + _mouse.name + "/AnimObj", _fX - vPos.x, _fY - vPos.y));
    }

    // a finished spin sets the buff; the close button comes back
    static void Spin()
    {
        Play.Assert(Game.Click(ROULETTE + "/btnYes"));
        // the close button is hidden while the wheel turns, and 6 s is enough for it to stop.
        Assert.False(Play.Active(ROULETTE + "/btnNo"));
        Game.Wait(6f);
        Assert.True(Play.Active(ROULETTE + "/btnNo"));
    }

    [Fact]
    public void PooPilesUpWhileAwayAndFliesToTheHud()
    {
        Enter();
        // 100 days away is far more than the 30 poo the ground and wheel can hold.
        Away(TimeSpan.FromDays(100).TotalSeconds);
        // the away popup is closed first, and then the title is touched again.
        Play.Assert(Game.Click("UIRoot/PopUp/OutofTime(Clone)/btnNo"));
        Play.Assert(Game.Click("Intro/Start"));

        // 30 at most: some on the wheel, the rest on the ground
        UI_Poo[] wheel = Poos(CYCLE + "/Wheel"), ground = Poos(GROUND + "Poo");
        Assert.Equal(30, wheel.Length + ground.Length);
        Assert.NotEmpty(wheel);
        Assert.NotEmpty(ground);
        int iGold = wheel.Count(poo => poo.IsGoldPoo) + ground.Count(poo => poo.IsGoldPoo);
        ulong uSeeds = Play.Currency(CurrencyDataType.SunSeed) + Play.Currency(CurrencyDataType.Sprout);

        // a click on one sends all the ground ones to the HUD
        Play.Assert(Game.Click(GROUND + "Poo/Poo(Clone)"));
        Game.Wait(2f);
        Assert.Empty(Poos(GROUND + "Poo"));
        Assert.Equal(ground.Length.ToString(), Play.Text("UIRoot/Top/Poo/Value"));
        Assert.Equal(wheel.Length, Poos(CYCLE + "/Wheel").Length);

        // a fast wheel cleans its own; each gold one also gives a seed or a sprout
        for (int i = 0; i < 35; ++i)
            Game.Click(CYCLE);
        Game.Wait(3f);
        Assert.Empty(Poos(CYCLE + "/Wheel"));
        Assert.Equal("30", Play.Text("UIRoot/Top/Poo/Value"));
        // each gold poo adds exactly one seed or sprout to their sum.
        Assert.Equal(uSeeds + (ulong)iGold, Play.Currency(CurrencyDataType.SunSeed) + Play.Currency(CurrencyDataType.Sprout));

        // every 300 s: a working mouse drops its poo on the wheel
        for (int i = 0; i < 40 && 0 == Poos(CYCLE + "/Wheel").Length; ++i)
            Game.Wait(300f);
        Assert.Single(Poos(CYCLE + "/Wheel"));
        Assert.Empty(Poos(GROUND + "Poo"));
    }

    [Fact]
    public void BowlsRunDownAndTheRouletteFillsThem()
    {
        Enter();
        Play.Assert(Game.Click(GROUND + "Bowls/Food"));
        Assert.True(Play.Active(ROULETTE));
        Assert.Equal(Localization.Get("Give_Food"), Play.Text(ROULETTE + "/btnYes/txtString"));

        // the first time: the bowl's story, then 10 minutes of x3 food and water
        Assert.True(Play.Active(Play.SUBTITLE));
        Play.Talk();
        Assert.False(Play.Data.NeedEvent(EEvent.bowl));
        // the first feeding gives x3 water before any spin.
        Assert.Equal(3f, Buff(EBuffType.Water).Multiple);
        Assert.EndsWith("(300%)", Play.Text("UIRoot/Top/Info/PerSec"));

        // after the ad it spins, slows and stops on x3, x2 or x1.5 for 30 minutes
        Spin();
        float fMul = Buff(EBuffType.Food).Multiple;
        Assert.Contains(fMul, new float[] { 3f, 2f, 1.5f });
        Assert.Equal(1800, Buff(EBuffType.Food).TotalSeconds);
        // x3 and x2 show with two spaces after the x, and x1.5 shows with none: "x  3", "x1.5".
        Assert.Equal(1.5f < fMul ? "x  " + fMul : "x" + fMul, Play.Text(ROULETTE + "/txtAbility"));
        Assert.Equal(Localization.Get("Regive_Food"), Play.Text(ROULETTE + "/btnYes/txtString"));
        Play.Assert(Game.Click(ROULETTE + "/btnNo"));
        Assert.Null(Game.Find(ROULETTE));
        // for example, x1.5 shows as "(150%)".
        Assert.EndsWith(string.Format("({0:f0}%)", fMul * 100), Play.Text("UIRoot/Top/Info/PerSec"));
        Assert.True(Play.Active(GROUND + "Bowls/Food/Food"));

        // 30 minutes later the bowl is empty: it shakes, and the income is x1 again
        Game.Wait(1795f);
        TweenRotation shake = Game.Find(GROUND + "Bowls/Food").GetComponent<TweenRotation>();
        for (int i = 0; i < 300 && !shake.enabled; ++i)
            Game.Wait(0.1f);
        Assert.True(shake.enabled);
        Assert.False(Play.Active(GROUND + "Bowls/Food/Food"));
        Assert.EndsWith("(100%)", Play.Text("UIRoot/Top/Info/PerSec"));
        // at x1, 9 s pays 8 or 9 times, depending on where the second ticks fall.
        Assert.InRange(Ticks(9f), 8, 9);
    }

    [Fact]
    public void TheCatScaresTheMiceUntilChasedAway()
    {
        Enter();
        Play.Data.SaveEventInfo(EEvent.Tutorial_Cat_Appear);
        // no cat at 299 s, and a cat by 301 s.
        Game.Wait(299f);
        Assert.Null(Game.Find(CAT));
        Game.Wait(2f);
        Assert.True(Play.Active(CAT));

        // the mice freeze and the income comes every 1.5 s
        UISprite tui = Game.Find(GROUND + "Mouse_Root/Tui(Clone)/AnimObj").GetComponent<UISprite>();
        string strFrame = tui.spriteName;
        // one payment every 1.5 s gives 6 in 9 s; the range allows for where the ticks fall.
        Assert.InRange(Ticks(9f), 5, 6);
        Assert.Equal(strFrame, tui.spriteName);

        // more than 15 quick taps chase it away: 10 s of fever, income every 0.3 s
        for (int i = 0; i < 16; ++i)
            Play.Assert(Game.Click(CAT));
        Assert.True(Play.Active(CYCLE + "/Fever"));
        // one payment every 0.3 s gives 30 in 9 s.
        Assert.InRange(Ticks(9f), 26, 31);
        Assert.Null(Game.Find(CAT));
        Assert.NotEqual(strFrame, tui.spriteName);
        // 9 + 1.5 s is past the 10 s of fever.
        Game.Wait(1.5f);
        Assert.False(Play.Active(CYCLE + "/Fever"));
        Assert.InRange(Ticks(9f), 8, 9);
    }

    [Fact]
    public void TheSpiderWrapsAMouseAndLeavesALuckyBag()
    {
        Enter();
        Own(GDE_Mouse_Type.GDE_Mouse_Rui, 4);
        Assert.False(Play.Data.NeedEvent(EEvent.Tutorial_Spider_Appear));
        double dPerSec = PerSec;
        // the spider's web is up by 501 s.
        Game.Wait(501f);
        Assert.True(Play.Active(SPIDER + "/Web"));

        // it wraps a playing mouse: that mouse's power is off the income until six taps free it
        for (int i = 0; i < 90 && !Play.Active(SPIDER + "/SpiderCocoon(Clone)/Cocoon"); ++i)
            Game.Wait(1f);
        // the wrapped mouse is the one found in play state at this moment.
        Mouse caught = Playing(0f);
        Assert.False(caught.GetMoveObject().activeSelf);
        // only the caught mouse's power is taken off the income.
        Assert.Equal(dPerSec - Play.Value(Play.Mice.GetMouseInfo(caught.GetMouseType()).cPower), PerSec);
        for (int i = 0; i < 6; ++i)
            Play.Assert(Game.Click(SPIDER + "/SpiderCocoon(Clone)/Cocoon"));
        Assert.Null(Game.Find(SPIDER + "/SpiderCocoon(Clone)"));
        Assert.True(caught.GetMoveObject().activeSelf);
        Assert.Equal(dPerSec, PerSec);

        // six taps chase it: it runs off and drops a lucky bag
        for (int i = 0; i < 6; ++i)
            Play.Assert(Game.Click(SPIDER + "/SpiderObj"));
        Game.Wait(8f);
        Assert.Null(Game.Find(SPIDER));
        Play.Assert(Game.Click(GROUND + "Spider/LuckyBag(Clone)"));
        Game.Wait(0.5f);
        Assert.Null(Game.Find(GROUND + "Spider/LuckyBag(Clone)"));

        // the popup's reward, doubled by the ad, is paid on close
        const string BAG = "UIRoot/PopUp/LuckyBag(Clone)";
        string strFirst = Play.Text(BAG + "/txtContents");
        double[] before = { Play.Currency(CurrencyDataType.SunSeed), Play.Currency(CurrencyDataType.Sprout), Play.Currency(CurrencyDataType.Poo), Play.Money };
        Play.Assert(Game.Click(BAG + "/Btn_AD"));
        Assert.NotEqual(strFirst, Play.Text(BAG + "/txtContents"));
        string strText = Play.Text(BAG + "/txtContents");
        Play.Assert(Game.Click(BAG + "/btnNo"));
        Assert.Null(Game.Find(BAG));
        double[] gain = { Play.Currency(CurrencyDataType.SunSeed) - before[0], Play.Currency(CurrencyDataType.Sprout) - before[1], Play.Currency(CurrencyDataType.Poo) - before[2], 0 };
        if (gain.All(d => 0 == d))
        {
            Assert.Contains(Localization.Get("GDE_Currency_Electricity"), strText);
            // an electricity prize is between 120 and 601 seconds of income.
            Assert.InRange(Play.Money - before[3], 120 * PerSec, 601 * PerSec);
        }
        else
        {
            Assert.Single(gain, d => 0 != d);
            Assert.EndsWith("x" + gain.Max() + "!", strText);
            // the ad doubles the prize, so a currency prize is always even.
            Assert.Equal(0, gain.Max() % 2);
        }
    }

    [Fact]
    public void MiceLeaveTheWheelToPlayAndCanBePickedUp()
    {
        Enter();
        Own(GDE_Mouse_Type.GDE_Mouse_Rui, 1);
        Mouse mouse = Playing(30f);
        Transform anim = mouse.GetMoveObject().transform;
        Game.Wait(6f);
        // a playing mouse walks on the ground, between y -529 and -250.
        Assert.InRange(anim.localPosition.y, -529f, -250f);

        // a click: it jumps, with hearts
        Play.Assert(Game.Click(GROUND + "Mouse_Root/" + mouse.name + "/AnimObj"));
        Assert.True(anim.GetComponent<TweenScale>().enabled);
        Assert.True(Play.Active(GROUND + "Effect/LoveEffect(Clone)"));

        // let go in the tree it hides there for 5 s; let go in the air it falls to the ground
        DragTo(mouse, -240f, 130f);
        Assert.False(anim.GetComponent<UISprite>().enabled);
        Game.Wait(5.5f);
        Assert.True(anim.GetComponent<UISprite>().enabled);
        DragTo(mouse, 100f, 400f);
        Assert.True(Play.Active(GROUND + "Mouse_Root/" + mouse.name + "/FallEffect"));
        Game.Wait(2f);
        Assert.False(Play.Active(GROUND + "Mouse_Root/" + mouse.name + "/FallEffect"));
        Assert.Equal(EMouseBaseState.Mouse_State_Play, mouse.GetMouseBaseState());

        // let go in the puddle it stays there 2 s, then goes on
        DragTo(mouse, 250f, -300f);
        Assert.False(mouse.CanBeHunted());
        Game.Wait(2.5f);
        Assert.True(mouse.CanBeHunted());

        // let go on the wheel it works again
        DragTo(mouse, 0f, -100f);
        Assert.Equal(EMouseBaseState.Mouse_State_Work, mouse.GetMouseBaseState());
        // the mouse returns to its fixed place on the wheel.
        Assert.Equal(new Vector3(0f, -120f, 0f), anim.localPosition);

        // a playing mouse comes back to the wheel by itself after a while
        mouse = Playing(30f);
        for (int i = 0; i < 90 && EMouseBaseState.Mouse_State_Play == mouse.GetMouseBaseState(); ++i)
            Game.Wait(1f);
        Assert.Equal(EMouseBaseState.Mouse_State_Work, mouse.GetMouseBaseState());

        // on a food buff the playing mice walk to the food bowl and eat
        Play.Assert(Game.Click(GROUND + "Bowls/Food"));
        Play.Talk();
        Spin();
        mouse = Playing(30f);
        anim = mouse.GetMoveObject().transform;
        Play.Assert(Game.Click(ROULETTE + "/btnNo"));
        for (int i = 0; i < 100 && !anim.GetComponent<UISprite>().spriteName.Contains("_Eat_"); ++i)
            Game.Wait(0.1f);
        Assert.InRange(anim.localPosition.x, -235f, -70f);
        Assert.InRange(anim.localPosition.y, -535f, -475f);
    }

    [Fact]
    public void AtTopSpeedTheWorkingMiceRunTheirSpecialThenPlay()
    {
        Enter();
        Own(GDE_Mouse_Type.GDE_Mouse_Rui, 1);
        // 60 quick clicks bring the wheel to top speed.
        for (int i = 0; i < 60; ++i)
            Play.Assert(Game.Click(CYCLE));
        Assert.Equal(EMouseWorkingState.Mouse_Working_Special, Play.Data.GetAniType());
        Mouse[] working = new[] { GDE_Mouse_Type.GDE_Mouse_Tui, GDE_Mouse_Type.GDE_Mouse_Rui }.Select(type => Play.Mice.GetMouseObj(type)).Where(mouse => EMouseBaseState.Mouse_State_Work == mouse.GetMouseBaseState()).ToArray();
        Assert.NotEmpty(working);
        Assert.All(working, mouse => Assert.True(mouse.GetComponent<Animation>().isPlaying));

        // the clip and 2 s more at that speed: off the wheel to play
        for (int i = 0; i < 7; ++i)
        {
            Play.Assert(Game.Click(CYCLE));
            Game.Wait(0.5f);
        }
        Assert.All(working, mouse => Assert.Equal(EMouseBaseState.Mouse_State_Play, mouse.GetMouseBaseState()));
    }

    [Fact]
    public void TapsPlayTheBackgroundAndTheLampFollowsTheWheel()
    {
        Enter();
        BG_Interaction tree = Game.Find(GROUND + "Background/BG_0(Clone)/Tree").GetComponent<BG_Interaction>();
        Play.Assert(Game.Click(CYCLE, -240f, 130f));
        Assert.True(tree.Active);
        Assert.True(tree.gameObject.activeSelf);
        Assert.True(tree.GetComponent<TweenRotation>().enabled);
        Assert.Null(Game.Find(GROUND + "Background/BG_Effect(Clone)"));
        Game.Wait(1f);
        Assert.False(tree.gameObject.activeSelf);

        BG_Interaction house = Game.Find(GROUND + "Background/BG_0(Clone)/House").GetComponent<BG_Interaction>();
        Play.Assert(Game.Click(CYCLE, 230f, 0f));
        Assert.True(house.gameObject.activeSelf);
        Game.Wait(2f);
        Assert.False(house.gameObject.activeSelf);

        // elsewhere: the tap effect where the finger is
        Play.Assert(Game.Click(CYCLE, 100f, -400f));
        Assert.True(Play.Active(GROUND + "Background/BG_Effect(Clone)"));
        Assert.Equal(new Vector3(100f, -400f, 0f), Game.Find(GROUND + "Background/BG_Effect(Clone)").transform.position);
        Game.Wait(1f);
        Assert.False(Play.Active(GROUND + "Background/BG_Effect(Clone)"));

        // the lamp flickers while the wheel is slow, and shines with its speed
        Game.Wait(3f);
        UI_Lamp lamp = Game.Find(GROUND + "Lamp/Lamp_0(Clone)").GetComponent<UI_Lamp>();
        Assert.True(lamp.tween.enabled);
        for (int i = 0; i < 12; ++i)
            Play.Assert(Game.Click(CYCLE));
        Assert.False(lamp.tween.enabled);
        // the alpha is compared to 3 decimal places.
        Assert.Equal(0.36f, lamp.widget.alpha, 3);
        Game.Wait(6f);
        Assert.True(lamp.tween.enabled);
    }

    [Fact]
    public void BuffsAndDebuffsSetTheIncome()
    {
        Enter();
        double dSec = PerSec, dTap = Play.Value(Play.Data.Electricity_Per_Tap);
        DateTime now = MonoSingleton<TimeManager>.instance.GetRealTime;

        // food multiplies each second's pay, water each tap's; when they end, x1
        Play.Data.BuffInfo.UpdateBuff(EBuffType.Food, now.AddMinutes(1), 2f, 0f);
        Play.Data.BuffInfo.UpdateBuff(EBuffType.Water, now.AddMinutes(1), 1.5f, 0f);
        double dBefore = Play.Money;
        Play.Data.Charging_ElectricityPerSec();
        Play.Data.Charging_ElectricityPerTep();
        // for example, dSec 10 and dTap 4 give 2 x 10 + 1.5 x 4 = 26.
        Assert.Equal(2 * dSec + 1.5 * dTap, Play.Money - dBefore);
        // 61 s is past both buffs' one minute, so the pay is back to x1.
        Game.Wait(61f);
        dBefore = Play.Money;
        Play.Data.Charging_ElectricityPerSec();
        Play.Data.Charging_ElectricityPerTep();
        Assert.Equal(dSec + dTap, Play.Money - dBefore);

        // with the no-debuff item the cat leaves at once, and its fever follows
        MonoSingleton<GameManager>.instance.NoDebuff = true;
        Play.Data.SaveEventInfo(EEvent.Tutorial_Cat_Appear);
        Game.Wait(302f);
        Assert.True(Play.Active(CYCLE + "/Fever"));
        // one payment every 0.3 s gives about 20 in 6 s.
        Assert.InRange(Ticks(6f), 17, 21);
        Game.Wait(5f);
        Assert.Null(Game.Find(CAT));
        Assert.InRange(Ticks(9f), 8, 9);

        // the bowl's Buff lengthens the roulette's 30 minutes; a roll of 15 (goal angle 0) stops on x3 too
        Play.Mice.AddInteriorCostumePurchaseData(GDE_Interior_Type.GDE_Interior_Bowl, 1);
        Play.Assert(Game.Click(GROUND + "Bowls/Water"));
        Play.Talk();
        int iSeed = 0;
        // the first seed whose first draw from 0 to 340 is 15.
        while (15 != new System.Random(iSeed).Next(0, 341))
            ++iSeed;
        Play.Assert(Game.Click(ROULETTE + "/btnYes"));
        // 180 frames of 1/30 s make the same 6 s that Spin waits, reseeding before each frame so
        // every draw uses the found seed.
        for (int i = 0; i < 180; ++i)
        {
            UnityEngine.Random.InitState(iSeed);
            Game.Wait(1f / 30f);
        }
        Assert.True(Play.Active(ROULETTE + "/btnNo"));
        Assert.Equal(3f, Buff(EBuffType.Water).Multiple);
        // 33 minutes: 1800 s from the roulette plus 180 s from the bowl, 1980 s in all.
        Assert.Equal(33 * 60, Buff(EBuffType.Water).TotalSeconds);
        Play.Assert(Game.Click(ROULETTE + "/btnNo"));
    }
}
