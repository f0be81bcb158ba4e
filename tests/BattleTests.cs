// Scene 3, the battle: the tutorial, firing and betting, the weapons, the pause and exit dialogs,
// low gold and the ads, driven with the player's commands.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class BattleTests : IDisposable
{
    readonly Game game = new Game();
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    public void Dispose()
    {
        Console.SetOut(console);
        game.Dispose();
    }

    static Spider Tank { get { return Main.main.spiders[0].GetComponent<Spider>(); } }

    // Live insects (of one type, or any) on screen above the tank area, off the HUD's top corners.
    static SingleInsect[] Insects(int type = -1)
    {
        return GameObject.FindGameObjectsWithTag("Insect").Select(go => go.GetComponent<SingleInsect>())
            .Where(i => !i.bAttacked && (type < 0 || i.type == type) && OnField(i.transform.position)).ToArray();
    }

    static bool OnField(Vector3 p)
    {
        return Mathf.Abs(p.x) < 145 && p.z > -70 && p.z < 97 && (Mathf.Abs(p.x) < 112 || p.z < 70);
    }

    // Clicks on an insect on screen; false when none is there.
    bool ShootInsect(int type = -1)
    {
        SingleInsect[] insects = Insects(type);
        if (insects.Length == 0) return false;
        game.ClickAt(insects[0].transform.position);
        return true;
    }

    // A queue of four butterflies (award 2) on locus 61, as the tutorial and the spawner make them.
    static void Butterflies()
    {
        Main.main.insectsManager.InitQueue(4, 0, 61, 4, 0, 5, 20, 20000);
    }

    [Fact]
    public void TheFirstBattleRunsTheTutorialAndGivesBackItsGoldALaterOneSkipsIt()
    {
        game.Battle(tutorial: true);
        Assert.Equal(0, Main.main.helpState);
        Assert.False(Active("honorPanel"));
        // Step 0: read, then one shot.
        game.Do("tap helpNext", "wait 1");
        ShootInsect();
        game.Do("wait 3");
        Assert.Equal(1, Main.main.helpState);
        // Steps 1 and 2: raise the bet with weaponPlus (to 15 in step 2), then hit an insect.
        for (int step = 1; step <= 2; step++)
        {
            game.Do("tap helpNext", "wait 1");
            int taps = step == 1 ? 1 : 13;
            for (int i = 0; i < taps; i++) game.Do("tap weaponPlus");
            for (int i = 0; i < 10 && Main.main.helpState == step; i++)
            {
                ShootInsect();
                game.Do("wait 1.5");
            }
            game.Do("wait 3");
            Assert.Equal(step + 1, Main.main.helpState);
        }
        Assert.Equal(15, Tank.curWeaponCost);
        // Step 3: tap the tank to switch weapons, then shoot.
        game.Do("tap helpNext", "wait 1", "tap mainSpider");
        Assert.Equal(1, Tank.curWeapon);
        ShootInsect();
        game.Do("wait 2.5");
        Assert.Equal(4, Main.main.helpState);
        // Step 4: hit the big insect (type 3) that came.
        game.Do("tap helpNext", "wait 1");
        for (int i = 0; i < 150 && Main.main.helpState == 4; i++) game.Do(ShootInsect(3) ? "wait 1.2" : "wait 0.5");
        game.Do("wait 3");
        Assert.Equal(5, Main.main.helpState);
        Assert.NotEqual(500, Gold);
        // Step 5: the end gives back the gold spent and won, and the honors come back.
        game.Do("tap helpNext", "wait 1.5");
        Assert.Equal(-1, Main.main.helpState);
        Assert.Null(GameObject.Find("help(Clone)"));
        Assert.Equal(500, Gold);
        Assert.True(Active("honor"));
        Assert.False(GameInfo.memberInfo.tutorialState);
        // Then the level's own insects come: bees (type 0) in level 1.
        game.Do("wait 4");
        Assert.NotEmpty(Insects(0));

        // A later battle skips the tutorial.
        Engine.LoadScene(3);
        game.Do("wait 1");
        Assert.Null(GameObject.Find("help(Clone)"));
        Assert.Equal(-1, Main.main.helpState);
    }

    [Fact]
    public void ATapOnTheFieldFiresAtTheBetAndATapOnTheTankAreaFiresNothing()
    {
        game.Battle();
        game.ClickAt(new Vector3(0, 0, 40));
        Assert.Equal(499, Gold);
        GameObject shot = GameObject.FindWithTag("Weapon");
        Assert.NotNull(shot);
        game.Do("wait 0.2");
        Assert.True(shot.transform.position.z > -60);
        game.Do("wait 2");
        Assert.Null(GameObject.FindWithTag("Weapon"));

        int gold = Gold;
        game.ClickAt(new Vector3(100, 0, -90));
        game.Do("wait 0.1");
        Assert.Equal(gold, Gold);
        Assert.Null(GameObject.FindWithTag("Weapon"));
    }

    [Fact]
    public void AHitInsectPaysAwardTimesBetShowsTheNumbersAndTheProfileGrows()
    {
        game.Battle();
        Butterflies();
        game.Do("wait 2.5", "tap mainSpider", "tap mainSpider", "tap weaponPlus", "tap weaponPlus");
        Assert.Equal(2, Tank.curWeapon);
        Assert.Equal(3, Tank.curWeaponCost);
        // Shock waves at bet 3: a miss costs 3, a hit on a butterfly (award 2) pays 2 x 3 = 6.
        int before = Gold;
        for (int i = 0; i < 20 && Gold != before + 3; i++)
        {
            before = Gold;
            if (!ShootInsect()) Butterflies();
            game.Do("wait 2");
        }
        Assert.Equal(before + 3, Gold);
        Assert.True(Active("raisingNums(Clone)"));
        game.Do("wait 1.2");
        // The added-numbers panel shows rate 3 (GoldNum2) and base 2 (GoldNum4).
        Transform panel = GameObject.Find("addNums").transform.Cast<Transform>().First(p => p.position.z == -14.5f);
        Assert.Equal(0.3f, panel.Find("GoldNum2").renderer.material.mainTextureOffset.y, 3);
        Assert.Equal(0.2f, panel.Find("GoldNum4").renderer.material.mainTextureOffset.y, 3);
        // The coin counter rolls to the gold's digits, and the saved profile has the new gold.
        game.Do("wait 3");
        Transform counter = GameObject.Find("coinScroller").transform;
        for (int i = 0; i < 3; i++)
            Assert.Equal(Gold / (int)Math.Pow(10, i) % 10 / 10f, counter.Find("GoldNum" + i).renderer.material.mainTextureOffset.y, 2);
        Assert.Equal(Gold, Game.Saved().gold);
    }

    [Fact]
    public void TappingTheTankCyclesTheWeaponsAndTheLaserLocksATappedInsect()
    {
        game.Battle();
        for (int weapon = 1; weapon <= 3; weapon++)
        {
            game.Do("tap mainSpider");
            Assert.Equal(weapon, Tank.curWeapon);
            Assert.NotNull(GameObject.Find("weaponName" + weapon + "(Clone)"));
        }
        Assert.Single(GameObject.FindGameObjectsWithTag("ChangeTips"));
        Assert.Equal(500, Gold);
        Butterflies();
        game.Do("wait 2.5");
        game.ClickAt(Insects()[0].transform.position);
        Transform target = GameObject.Find("aimer(Clone)").GetComponent<Aimer>().target;
        Assert.Equal("Insect", target.tag);
        Assert.Equal(target, GameObject.FindWithTag("Weapon").GetComponent<Weapon>().target);
        game.Do("wait 0.1", "tap mainSpider", "wait 0.1");
        Assert.Equal(0, Tank.curWeapon);
        Assert.Null(GameObject.Find("aimer(Clone)"));
    }

    [Fact]
    public void WeaponPlusAndMinusChangeTheBetWithinTheLevelsConsume()
    {
        // A bet above the gold falls back to the net at 1.
        game.Battle(gold: 2);
        game.Do("tap weaponPlus", "tap weaponPlus");
        game.ClickAt(new Vector3(0, 0, 40));
        Assert.Equal(2, Gold);
        Assert.Equal(1, Tank.curWeaponCost);

        GameInfo.memberInfo.gold = 500;
        game.Do("wait 1", "tap weaponMinus");
        Assert.Equal(15, Tank.curWeaponCost);
        game.Do("tap weaponPlus");
        Assert.Equal(1, Tank.curWeaponCost);
        game.Do("tap weaponPlus", "tap weaponPlus");
        Assert.Equal(3, Tank.curWeaponCost);
        Assert.NotNull(GameObject.Find("weaponBetUp1(Clone)"));
        // The spread shot steps by 5 up to its consume of 15, and keeps its own bet.
        game.Do("tap mainSpider", "tap weaponPlus", "tap weaponPlus");
        Assert.Equal(15, Tank.curWeaponCost);
        game.Do("tap weaponPlus");
        Assert.Equal(5, Tank.curWeaponCost);
        game.ClickAt(new Vector3(0, 0, 40));
        Assert.Equal(495, Gold);
        Assert.Equal(5, GameObject.FindGameObjectsWithTag("Weapon").Length);
        game.Do("wait 1", "tap mainSpider", "tap mainSpider", "tap mainSpider");
        Assert.Equal(3, Tank.curWeaponCost);
        // A weapon at level 0 keeps its bet.
        GameInfo.memberInfo.weapons[0].level = 0;
        game.Do("tap weaponPlus");
        Assert.Equal(3, Tank.curWeaponCost);
    }

    [Fact]
    public void ThePauseDialogStopsTheFightFlipsMusicAndSoundResumesAndGoesToTheMenu()
    {
        game.Battle();
        Console.SetOut(output);
        game.Do("tap pause", "wait 0.5");
        Assert.True(Active("pauseDialog(Clone)"));
        Assert.Equal(Main.STATE.Pause, Main.main.gameState);
        game.ClickAt(new Vector3(0, 0, 80));
        Assert.Equal(500, Gold);
        game.Do("tap music", "tap sound");
        Assert.False(GameInfo.memberInfo.musicState);
        Assert.False(GameInfo.memberInfo.soundState);
        Assert.False(GameObject.Find("bg").audio.enabled);
        game.Do("tap music");
        Assert.True(GameInfo.memberInfo.musicState);
        Assert.True(GameObject.Find("bg").audio.isPlaying);
        game.Do("tap resume", "wait 0.5");
        Assert.Null(GameObject.Find("pauseDialog(Clone)"));
        Assert.Equal(Main.STATE.Fight, Main.main.gameState);
        game.ClickAt(new Vector3(0, 0, 80));
        Assert.Equal(499, Gold);

        game.Do("wait 1", "tap pause", "wait 0.5", "tap menu", "wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(2, GameInfo.memberInfo.toScene);
        game.Do("wait 6");
        Assert.Contains("scene 2", output.ToString());
    }

    [Fact]
    public void EscapeOpensTheExitDialogAndTheMenuKeyThePauseDialog()
    {
        game.Battle();
        game.Do("key Escape", "wait 0.1");
        Assert.True(Active("exitDialog(Clone)"));
        Assert.Equal(Main.STATE.Pause, Main.main.gameState);
        game.Do("tap no", "wait 1");
        Assert.Null(GameObject.Find("exitDialog(Clone)"));
        Assert.Equal(Main.STATE.Fight, Main.main.gameState);

        game.Do("key Menu", "wait 0.5");
        Assert.True(Active("pauseDialog(Clone)"));
        // Closed over the pause dialog, the exit dialog leaves the battle paused.
        game.Do("key Escape", "wait 0.1", "tap no", "wait 1");
        Assert.Equal(Main.STATE.Pause, Main.main.gameState);
        game.Do("tap resume", "wait 0.5");

        GameInfo.memberInfo.gold = 777;
        game.Do("key Escape", "wait 0.1", "tap yes");
        Assert.True(Engine.QuitRequested);
        Assert.Equal(777, Game.Saved().gold);
    }

    [Fact]
    public void LowGoldShowsTheHandTheClockPaysAndNoMoneyOpensTheIAPPanel()
    {
        game.Battle(gold: 150);
        Assert.True(Active("hand(Clone)"));

        // At 0 gold a shot attempt leads to the noMoney notice, whose iap2 opens the IAP panel.
        GameInfo.memberInfo.gold = 0;
        game.ClickAt(new Vector3(0, 0, 40));
        game.Do("wait 1");
        Assert.True(Active("noMoney(Clone)"));
        Assert.Equal(Main.STATE.Pause, Main.main.gameState);
        Camera games = GameObject.Find("smallGames").camera;
        game.Do("tap iap2", "wait 0.1");
        Assert.Null(GameObject.Find("noMoney(Clone)"));
        Assert.True(Active("IAPPanel"));
        Assert.Equal(0, games.depth);
        Assert.Same(games, Camera.main);
        // The HUD's iap button closes it again and the fight goes on.
        game.Do("tap iap", "wait 0.1");
        Assert.Null(GameObject.Find("IAPPanel"));
        Assert.Equal(-2, games.depth);
        Assert.Equal("battleCamera", Camera.main.name);
        Assert.Equal(Main.STATE.Fight, Main.main.gameState);

        // Below 200 the clock pays 20 coins each full minute.
        GameInfo.memberInfo.gold = 150;
        game.Do("wait 55");
        Assert.Equal(150, Gold);
        game.Do("wait 3");
        Assert.Equal(170, Gold);
    }

    [Fact]
    public void AnAdIsShownEveryFortySecondsAndHiddenTwentySecondsLater()
    {
        Console.SetOut(TextWriter.Synchronized(output));
        game.Battle();
        Stopwatch clock = Stopwatch.StartNew();
        int shown = output.ToString().IndexOf("showUmobAds");
        Assert.True(shown >= 0);
        // The hide runs on a timer thread 20 s of wall-clock time after the show.
        while (clock.Elapsed.TotalSeconds < 30 && output.ToString().IndexOf("hideUmobAds", shown) < 0) System.Threading.Thread.Sleep(200);
        Assert.True(output.ToString().IndexOf("hideUmobAds", shown) > shown);
        game.Do("wait 39");
        int count = output.ToString().Split("showUmobAds").Length - 1;
        game.Do("wait 1.1");
        Assert.Equal(count + 1, output.ToString().Split("showUmobAds").Length - 1);
    }
}
