// Scene 2, the main menu: each menu job driven through the player's commands.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>
/// Drives the main menu scene through the Game helper's text commands (taps by object name, drags
/// between two points, key presses and waits in seconds). After each step it checks active panels,
/// transform scales, profile fields and logged lines, with a scale of zero or one used as the sign
/// of hidden or shown. xUnit builds a new instance for every test, so each test gets its own Game
/// and starts from a fresh menu. The constructor and Dispose bracket each test by capturing and
/// then restoring the engine log.
/// </summary>
public class MenuTests : IDisposable
{
    readonly Game game = new Game();
    readonly List<string> log = new List<string>();
    /// <summary>
    /// Kept so that Dispose can put back the logger that was in place before this test wrapped it.
    /// </summary>
    readonly Action<string> oldLog = Engine.Log;

    public MenuTests()
    {
        // Each line is still passed on to the earlier logger as well as collected for the
        // assertions on the log.
        Engine.Log = line => { log.Add(line); oldLog(line); };
        // This is static state, and the constructor runs before every test, so no test sees the
        // value left by another.
        GameInfo.ifbuy = false;
    }

    public void Dispose()
    {
        // Restored before the game is disposed, so lines logged from here on no longer land in
        // this test's list.
        Engine.Log = oldLog;
        game.Dispose();
    }

    /// <summary>
    /// Read afresh on each use, so the assertions always check whatever GameInfo.memberInfo holds
    /// at that moment.
    /// </summary>
    static MemberInfoDto Me { get { return GameInfo.memberInfo; } }
    static GameObject Get(string name) { return Engine.FindAny(name); }
    static string Text(Transform t) { return t.GetComponent<SpriteText>().Text; }
    static Vector3 Scale(string name) { return Get(name).transform.localScale; }

    // The number that a row of digit wheels shows: the shown wheels' digits, ones first.
    static string Wheels(string name)
    {
        string shown = "";
        // A visible wheel's texture offset times ten is its digit, and each digit goes in front of
        // the text so far: ones 5 and then tens 2 give "25". Hidden wheels add nothing, so no
        // leading zeros appear.
        foreach (GameObject digit in Get(name).GetComponent<NumberPulleyControl>().numbers)
            if (digit.renderer.enabled) shown = (int)Math.Round(digit.renderer.material.mainTextureOffset.y * 10) + shown;
        return shown;
    }

    // The turn from one angle to another, in -180..180 degrees.
    static float Turn(float from, float to) { return ((to - from) % 360 + 540) % 360 - 180; }

    static int ScrollIndex(string list) { return Get(list).GetComponent<UIScrollList>().ScrollIndex; }

    [Fact]
    public void EachHeaderButtonBringsInItsPanelAndBackReturnsToTheHeader()
    {
        game.Start(1.5f);
        Assert.Equal(new Vector3(14, 0, 1), Get("bg2").transform.position);
        Assert.Equal(-265, Get("setupBtn").transform.position.y);
        Assert.False(Get("logoGlow").collider.enabled);
        var jobs = new[]
        {
            ("cBtn1", "SceneSelectPanel", "sceneBack"), ("cBtn2", "StrengthenPanel", "strengthenBack"),
            ("cBtn3", "HomePanel", "homeBack"), ("cBtn4", "HelpPanel", "helpBack"), ("cBtn5", "CreditPanel", "creditBack"),
            ("iapBtn", "IAPPanel", "iapBack"), ("setupBtn", "SetupPanel", "setupClose"), ("shareBtn", "SharePanel", "shareBack"),
        };
        // Each job opens a panel, waits 0.2 s for it to come in, and then leaves through that
        // panel's own back button.
        foreach ((string button, string panel, string back) in jobs)
        {
            game.Do("tap " + button, "wait 0.2");
            Assert.True(Active(panel), panel);
            // Only the setup panel opens over the header; every other panel replaces it.
            Assert.Equal(panel == "SetupPanel", Active("HeaderPanel"));
            game.Do("tap " + back, "wait 0.2");
            Assert.True(Active("HeaderPanel"), back);
            Assert.False(Active(panel), panel);
        }
        // After the round trip the setup button rests at -190 rather than at its first -265.
        Assert.Equal(-190, Get("setupBtn").transform.position.y);
        Assert.True(Active("bg2"));
    }

    [Fact]
    public void AnOwnedSceneLoadsTheBattleThroughTheLoadingScene()
    {
        game.Start();
        // The tap loads level 1 with toScene set to 3, and the battle is loaded only later.
        game.Do("tap cBtn1", "wait 0.2", "tap scene1", "wait 1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(3, Me.toScene);
        Assert.Equal(0, Me.selectScene);
        // chongzi moving within the next second shows that the loading scene is running while it
        // waits.
        Vector3 start = Get("chongzi").transform.position;
        game.Do("wait 1");
        Assert.NotEqual(start, Get("chongzi").transform.position);
        // Scene 3 is not logged 2 s after the tap but is logged by 5.5 s.
        Assert.DoesNotContain(log, l => l.Contains("scene 3"));
        game.Do("wait 3.5");
        Assert.Contains(log, l => l.Contains("scene 3"));
    }

    [Fact]
    public void TheFirstSceneNotOwnedIsBoughtOnlyWithEnoughGold()
    {
        game.Start();
        // The drag from x 340 to 140 swipes the list on by one scene, to scene2, the first scene
        // not owned.
        game.Do("tap cBtn1", "wait 0.2", "drag 340 160 140 160", "wait 1.5", "tap scene2", "wait 0.2");
        Assert.True(Active("BuyScenePanel"));
        // The price 2000 and the figure 25 are read off their digit wheels.
        Assert.Equal("2000", Wheels("needGold"));
        Assert.Equal("25", Wheels("multiple"));
        Assert.Equal(Vector3.one, Scale("buyCardInfo1"));

        // The profile's 500 gold is short of 2000, so the not-enough panel opens and no gold is
        // taken.
        game.Do("tap buyBtn", "wait 0.2");
        Assert.True(Active("UnBuyPanel"));
        Assert.Equal(500, Me.gold);
        game.Do("tap unBuyClose", "wait 0.2");
        Assert.False(Active("UnBuyPanel"));
        Assert.True(Active("BuyScenePanel"));

        // With 2500 gold the buy takes 2000 and leaves 500, marks scene index 1 as owned, and goes
        // straight to level 1 for scene 3.
        Me.gold = 2500;
        game.Do("tap buyBtn", "wait 0.2");
        Assert.Equal(500, Me.gold);
        Assert.True(Me.scenes[1].have);
        Assert.Equal((1, 3, 1), (Me.selectScene, Me.toScene, Application.loadedLevel));
    }

    [Fact]
    public void ASwipeScrollsTheScenesButNotPastTheFirstSceneToBuy()
    {
        game.Start();
        game.Do("tap cBtn1", "wait 0.2", "drag 340 160 140 160", "wait 1.5");
        Assert.Equal(1, ScrollIndex("sceneList"));
        Assert.Equal(Vector3.one, Scale("dian1"));
        // A second swipe stays at index 1, because nothing past the first scene to buy can be
        // reached.
        game.Do("drag 340 160 140 160", "wait 1.2");
        Assert.Equal(1, ScrollIndex("sceneList"));
        // After 2 more seconds the list has settled with scene2 at x 0.
        game.Do("wait 2");
        Assert.Equal(0, Get("scene2").transform.position.x, 0.01);
        // After that pull-back by code, a swipe back reaches the first scene.
        game.Do("drag 140 160 340 160", "wait 1.2");
        Assert.Equal(0, Get("sceneList").GetComponent<UIScrollList>().ScrollPosition);
    }

    [Fact]
    public void ReturningFromABattleOpensSceneSelect()
    {
        game.Start();
        // Setting toScene to 2 before loading level 1 makes the loading scene go on to level 2,
        // the menu, which opens scene select at once.
        Me.toScene = 2;
        Application.LoadLevel(1);
        game.Do("wait 6");
        Assert.Equal(2, Application.loadedLevel);
        Assert.True(Active("SceneSelectPanel"));
        Assert.False(Active("HeaderPanel"));
        // Leaving scene select clears toScene and returns to the header, with the setup button
        // back at -265.
        game.Do("tap sceneBack", "wait 0.2");
        Assert.Equal(0, Me.toScene);
        Assert.True(Active("HeaderPanel"));
        Assert.Equal(-265, Get("setupBtn").transform.position.y);
    }

    [Fact]
    public void AWeaponUpgradeTakesThePriceAndTheListFollows()
    {
        game.Start();
        // 900 gold is 100 short of the 1000 that weapon 2's first upgrade costs.
        Me.gold = 900;
        game.Do("tap cBtn2", "wait 0.2");
        Transform list = Get("weaponList").transform;
        // All four weapons start at level 1.
        Assert.All(Enumerable.Range(0, 4), i => Assert.Equal("1", Text(list.GetChild(i).Find("unlock").Find("level"))));
        Assert.Equal("900", Text(Get("strengthenGold").transform));

        game.Do("tap weapon2", "wait 0.2");
        Assert.True(Active("UpdateWeaponPanel"));
        Assert.Equal(new[] { "1", "2", "1000", "20" }, new[] { "curLevel", "nextLevel", "needMoney", "consume" }.Select(n => Text(Get(n).transform)));
        Assert.Equal(Vector3.one, Scale("weaponInfo2"));
        game.Do("tap upgradeBtn", "wait 0.2");
        Assert.True(Active("UnBuyPanel"));
        Assert.Equal(1, Me.weapons[2].level);
        game.Do("tap unBuyClose");

        // With 1500 gold the upgrade takes 1000 and leaves 500, and the panel moves on to the step
        // from level 2 to 3 at 3000.
        Me.gold = 1500;
        game.Do("tap upgradeBtn", "wait 0.2");
        Assert.Equal((2, 500), (Me.weapons[2].level, Me.gold));
        Assert.Equal(new[] { "2", "3", "3000", "500" }, new[] { "curLevel", "nextLevel", "needMoney", "strengthenGold" }.Select(n => Text(Get(n).transform)));

        // Back goes to the weapon list first, then to the header.
        game.Do("tap strengthenBack", "wait 0.2");
        Assert.True(Active("WeaponPanel"));
        Assert.True(Active("StrengthenPanel"));
        Assert.Equal("2", Text(list.GetChild(2).Find("unlock").Find("level")));
        game.Do("tap strengthenBack", "wait 0.2");
        Assert.True(Active("HeaderPanel"));
    }

    [Fact]
    public void AtTheTopLevelTheUpgradeButtonIsHidden()
    {
        game.Start();
        Me.weapons[0].level = 3;
        Me.gold = 10000;
        // Two upgrades from level 3 reach level 5 and spend 9000 of the 10000 gold.
        game.Do("tap cBtn2", "wait 0.2", "tap weapon0", "wait 0.2", "tap upgradeBtn", "wait 1.5", "tap upgradeBtn", "wait 1");
        Assert.Equal((5, 1000), (Me.weapons[0].level, Me.gold));
        // The second upgrade's popup is shown its full 2 s.
        Assert.Equal(Vector3.one, Scale("upgradeDone"));
        Assert.True(Get("upgradeBtn").GetComponent<UIButton>().IsHidden());
        Assert.Equal("75", Text(Get("consume").transform));
        game.Do("tap upgradeClose", "wait 0.2");
        // At the top level the row's update button is scaled to zero.
        Assert.Equal(Vector3.zero, Get("weapon0").transform.Find("unlock").Find("updateBtn").localScale);
        Assert.Equal("5", Text(Get("weapon0").transform.Find("unlock").Find("level")));
        // The hidden button takes no tap.
        game.Do("tap weapon0", "wait 0.2");
        Assert.False(Active("UpdateWeaponPanel"));
        game.Do("tap strengthenBack", "wait 0.2");
        Assert.True(Active("HeaderPanel"));
    }

    [Fact]
    public void SetupFlipsTheProfileAndWhatItDrives()
    {
        game.Start();
        Me.tutorialState = false;
        game.Do("tap setupBtn", "wait 0.2");
        Assert.False(Active("bg2"));
        // On Android, turning notifications off cancels those pending with the activity.
        System.IO.TextWriter stdout = Console.Out;
        System.IO.StringWriter android = new System.IO.StringWriter();
        Console.SetOut(android);
        Application.platform = RuntimePlatform.Android;
        game.Do("tap musicBtn", "tap soundBtn", "tap informBtn", "tap tutorialBtn", "wait 0.6");
        Application.platform = RuntimePlatform.WindowsEditor;
        Console.SetOut(stdout);
        Assert.Contains("CancelNotification()", android.ToString());
        Assert.Equal((false, false, false, true), (Me.musicState, Me.soundState, Me.informState, Me.tutorialState));
        Assert.False(Active("backgroundMusic"));
        Assert.Equal(0, Get("buttonClickSound").audio.volume);
        Assert.Equal(0, Get("buyClickSound").audio.volume);
        Assert.Equal(Vector3.zero, Scale("informCheck"));
        Assert.Equal(Vector3.one, Scale("tutorialCheck"));
        // A second tap restarts the 2 s hint.
        game.Do("tap tutorialBtn", "wait 1.9");
        // The first hint began 0.6 s before this tap, so it is still shown 2.5 s after the first
        // tap and gone 2.9 s after the second, which shows the second tap restarted it.
        Assert.Equal(Vector3.one, Scale("tutorialCheck"));
        game.Do("wait 1");
        Assert.Equal(Vector3.zero, Scale("tutorialCheck"));

        game.Do("tap musicBtn", "tap soundBtn", "tap informBtn", "tap setupClose", "wait 0.2");
        Assert.Equal((true, true, true), (Me.musicState, Me.soundState, Me.informState));
        Assert.True(Active("backgroundMusic"));
        Assert.Equal(1, Get("buttonClickSound").audio.volume);
        Assert.True(Active("bg2"));

        // The setup shown again matches the profile.
        Me.musicState = false;
        game.Do("tap setupBtn", "wait 0.2", "quit");
        // State number 1 follows the musicState false set just before, and the quit command saved
        // the profile that Saved reads back.
        Assert.Equal(1, Get("musicBtn").GetComponent<UIStateToggleBtn>().StateNum);
        Assert.True(Game.Saved().tutorialState);
    }

    [Fact]
    public void HomeShowsPrizesIllustrationsAndRanksOnlyWhenScoresExist()
    {
        game.Start();
        // Owning prize 2 shows bug2unlock and flattens bug2lock to (0, 0, 1); prize 0 is not
        // owned, so its pair is the other way round.
        Me.prizes[2].have = true;
        game.Do("tap cBtn3", "wait 0.2");
        Assert.True(Active("achPanel"));
        Assert.Equal(new Vector3(0, 0, 1), Scale("bug2lock"));
        Assert.Equal(Vector3.one, Scale("bug2unlock"));
        Assert.Equal(Vector3.one, Scale("bug0lock"));
        Assert.Equal(new Vector3(0, 0, 1), Scale("bug0unlock"));

        game.Do("tap tujianTab", "wait 0.2");
        Assert.True(Active("tujianPanel"));
        Transform book = Get("tujianList").transform;
        Assert.All(Enumerable.Range(0, 29), i => Assert.Equal(0, book.GetChild(i).Find("lock").localScale.x));
        // The insect book's tabs are copies of the tab prefabs; each brings in its info.
        Assert.Null(GameObject.Find("insectTab1"));
        game.Do("tap insectTab1(Clone)", "wait 0.2");
        Assert.True(Active("insectInfo1"));
        Assert.False(Active("insectInfo0"));

        game.Do("tap rankTab", "wait 0.2");
        // With no scores yet, the rank tab opens no panel.
        Assert.False(Active("rankPanel"));

        GameObject info = GameObject.Find("GameInfo");
        // In each message the first two characters pick the entry and the rest is its value: 01700
        // gives entry 1 a total of 700, and 0042 gives time entry 0 the value 42, shown as 42min.
        info.SendMessage("setRankScore", "00900");
        info.SendMessage("setRankScoreDate", "002013-05-01");
        info.SendMessage("setRankScore", "01700");
        info.SendMessage("setRankScoreDate", "012013-05-02");
        info.SendMessage("setRankTime", "0042");
        info.SendMessage("setRankTimeDate", "002013-05-03");
        game.Do("tap rankTab", "wait 0.2");
        Assert.True(Active("rankPanel"));
        Transform ranks = Get("rankList").transform;
        Assert.Equal(2, ranks.childCount);
        Assert.Equal(("700", "2013-05-02"), (Text(ranks.GetChild(1).Find("total")), Text(ranks.GetChild(1).Find("date"))));

        game.Do("tap rankTimeBtn", "wait 0.2");
        // The time list holds only the one entry that was sent.
        Assert.Equal(1, ranks.childCount);
        Assert.Equal(("42min", "2013-05-03"), (Text(ranks.GetChild(0).Find("total")), Text(ranks.GetChild(0).Find("date"))));
    }

    [Fact]
    public void CreditsHideAndShowTheScrollingIntroAndHelpFlipsPagesByDrag()
    {
        game.Start();
        // The intro list scrolls by itself by 0.05 of its position each second.
        game.Do("tap cBtn5", "wait 1");
        UIScrollList intro = Get("introList").GetComponent<UIScrollList>();
        float at = intro.ScrollPosition;
        game.Do("wait 1");
        Assert.Equal(at + 0.05f, intro.ScrollPosition, 3);
        game.Do("tap creditToggle");
        Assert.False(Active("introList"));
        game.Do("tap creditToggle");
        Assert.True(Active("introList"));

        // Each 300-wide drag to the left turns one help page on, and a drag to the right turns one
        // back.
        game.Do("tap creditBack", "wait 0.2", "tap cBtn4", "wait 0.2", "drag 400 160 100 160", "wait 1.2");
        Assert.Equal(1, ScrollIndex("helpList"));
        game.Do("drag 400 160 100 160", "wait 1.2");
        Assert.Equal(2, ScrollIndex("helpList"));
        game.Do("drag 100 160 400 160", "wait 1.2");
        Assert.Equal(1, ScrollIndex("helpList"));
    }

    [Fact]
    public void TheHeaderRingTurnsByItselfAndByADrag()
    {
        game.Start();
        Transform ring = Get("introCircle").transform;
        float before = ring.eulerAngles.z;
        game.Do("wait 2");
        // The ring turns about 10 degrees in 2 s on its own; Turn keeps a pass through 0 from
        // counting as a near-full turn, as from 350 to 10 gives 20.
        Assert.Equal(10, Turn(before, ring.eulerAngles.z), 1);

        before = ring.eulerAngles.z;
        // A 50-unit upward drag turns the ring by more than 30 degrees in either direction.
        game.Do("drag 240 180 240 230");
        Assert.True(Math.Abs(Turn(before, ring.eulerAngles.z)) > 30);
    }

    [Fact]
    public void PurchasesShowTheCoverAndOnlyTheStoreCallbacksGrantCoins()
    {
        game.Start();
        game.Do("tap iapBtn", "wait 0.2");
        Assert.Equal(Vector3.zero, Scale("iapCover"));
        foreach (string n in new[] { "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight" })
        {
            game.Do("tap purchase" + n, "wait 0.2");
            Assert.Equal(Vector3.one, Scale("iapCover"));
        }
        // The taps only show the cover: after 2 s the gold is still the starting 500.
        game.Do("wait 2");
        Assert.Equal(500, Me.gold);

        GameObject info = GameObject.Find("GameInfo");
        int[] coins = { 500, 1000, 2100, 4200, 10000, 20000, 40000, 60000 };
        for (int i = 0; i < 8; i++)
        {
            int gold = Me.gold;
            // getCoin's argument 1 to 8 picks the product, and each product adds its entry of
            // coins.
            info.SendMessage("getCoin", (i + 1).ToString());
            Assert.Equal(gold + coins[i], Me.gold);
        }
        // CloseIapCoverBg hides the cover and leaves an inGameTipsP copy showing.
        info.SendMessage("CloseIapCoverBg");
        game.Do("wait 0.2");
        Assert.Equal(Vector3.zero, Scale("iapCover"));
        Assert.True(Active("inGameTipsP(Clone)"));
        Assert.False(Me.upgradeState);
    }

    [Fact]
    public void EscapeAsksBeforeQuittingAndQuitSavesTheProfile()
    {
        game.Start();
        // Escape pressed while the setup, purchase or credits panel is open brings up no exit
        // dialog.
        game.Do("tap setupBtn", "wait 0.2", "key Escape", "tap setupClose", "tap iapBtn", "key Escape", "tap iapBack", "tap cBtn5", "key Escape", "tap creditBack");
        Assert.False(Active("exitDialog(Clone)"));

        // From the header, Escape shows the dialog and quitCover, which keeps cBtn2 from opening
        // its panel.
        game.Do("wait 0.2", "key Escape", "wait 0.2");
        Assert.True(Active("exitDialog(Clone)"));
        Assert.True(Active("quitCover"));
        game.Do("tap cBtn2", "wait 0.2");
        Assert.False(Active("StrengthenPanel"));
        game.Do("tap no", "wait 1");
        Assert.False(Active("exitDialog(Clone)"));
        Assert.False(Active("quitCover"));

        Me.gold = 4321;
        // Answering yes requests the quit and saves the profile, so the saved gold is the 4321 set
        // just before.
        game.Do("key Escape", "wait 0.2", "tap yes");
        Assert.True(Engine.QuitRequested);
        Assert.Equal(4321, Game.Saved().gold);
    }
}
