// Scene 3, the battle's events: the roulette and the gold-box round after a special insect is hit,
// the gold-box bugs (double launch, freezes) and the chain lightning of level 5, driven with the
// player's commands.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>
/// Each test runs against its own Game, because xUnit builds a new instance of this class for every
/// test and calls Dispose after it.
/// </summary>
public class MiniGameTests : IDisposable
{
    readonly Game game = new Game();
    public void Dispose() { game.Dispose(); }


    /// <summary>
    /// GameObject.Find returns only active objects, so the panel must be showing or this throws;
    /// the score text is read from its child "jichufenzhi".
    /// </summary>
    static string Text(string panel)
    {
        return GameObject.Find(panel).transform.Find("jichufenzhi").GetComponent<SpriteText>().Text;
    }

    // Live insects of a type (or any), with the visible ones first.
    static SingleInsect[] Insects(int type = -1)
    {
        // Insects already hit (bAttacked) are skipped and a type of -1 takes every type; the
        // stable OrderBy puts insects inside the 120 by 70 box first, the same box Shoot clicks
        // in, so an insect at x 50, z -20 comes before one at x 150.
        return GameObject.FindGameObjectsWithTag("Insect").Select(g => g.GetComponent<SingleInsect>())
            .Where(i => !i.bAttacked && (type < 0 || i.type == type))
            .OrderBy(i => Mathf.Abs(i.transform.position.x) < 120 && Mathf.Abs(i.transform.position.z) < 70 ? 0 : 1).ToArray();
    }

    // Shoots at an insect of the type until it is hit.
    void Shoot(int type)
    {
        // The list is queried again on every pass because insects move and a hit one drops out;
        // the loop ends once none of the type is left unhit, or after 30 passes of half a second.
        for (int i = 0; i < 30 && Insects(type).Length > 0; i++)
        {
            SingleInsect insect = Insects(type)[0];
            // An insect outside the box is not clicked; the wait lets it walk in instead.
            if (Mathf.Abs(insect.transform.position.x) < 120 && Mathf.Abs(insect.transform.position.z) < 70) game.ClickAt(insect.transform.position);
            game.Do("wait 0.5");
        }
        // The extra second lets the hit's effects appear before the caller asserts on them.
        game.Do("wait 1");
    }

    // The gold a shot at the field costs and the shots it fires (a click may first close a task panel).
    int[] Fire()
    {
        int gold = Gold;
        // The second click is made only if the first left the gold unchanged, so a single shot is
        // never paid twice.
        for (int i = 0; i < 2 && Gold == gold; i++) game.ClickAt(new Vector3(0, 0, 40));
        // For example, 500 gold falling to 498 with two shots on the field gives { 2, 2 }.
        return new[] { gold - Gold, GameObject.FindGameObjectsWithTag("Weapon").Length };
    }

    [Fact]
    public void TheRouletteIsPlayedAndStoppedItsPrizeCountedUpAndAddedToTheGoldThenTheFightGoesOn()
    {
        game.Battle();
        Main.main.insectsManager.InitInsect(4, 0, 20, -0.4f, false);
        game.Do("wait 1");
        // The insect is kept to show that it stands still during the mini game and moves again
        // after it.
        Transform insect = Insects(4)[0].transform;
        UnityEngine.Random.seed = 4;   // the wheel lands on slice 1: 3 x 120
        GameObject.Find("smallGamesManager").GetComponent<SmallGamesManager>().GoSmallGames(3, 4, 4);
        Vector3 at = insect.position;
        game.Do("wait 2");
        Assert.True(Active("RoulettePanel"));
        // The mini-game camera has depth 0 while the wheel shows and goes back to -2 once the
        // fight resumes.
        Assert.Equal(0, GameObject.Find("smallGames").camera.depth);
        game.Do("tap play");
        Assert.Equal(Main.STATE.SmallGame, Main.main.gameState);
        // A paused insect standing over the play button does not stop the tap.
        game.Do("wait 6");
        // The insect is placed 5 units from the play button toward the battle camera, so it covers
        // the button on screen.
        insect.position = GameObject.Find("play").transform.position - MainGUI.battleCamera.transform.forward * 5;
        game.Do("tap play", "wait 0.5", "tap stop", "wait 4");
        // Its position is set back so the check that paused insects keep their place still holds.
        insect.position = at;
        Assert.True(Active("JiangliPanel"));
        game.Do("wait 3");
        Assert.Equal("360", Text("JiangliPanel"));
        Assert.False(Active("RoulettePanel"));
        // The prize is shown as 360 but is not yet paid; after six more seconds the gold rises
        // from 500 to 860.
        Assert.Equal(500, Gold);
        Assert.Equal(at, insect.position);
        game.Do("wait 6");
        Assert.Equal(860, Gold);
        Assert.False(Active("JiangliPanel"));
        Assert.Equal(-2, GameObject.Find("smallGames").camera.depth);
        Assert.Equal(Main.STATE.Fight, Main.main.gameState);
        Assert.Null(GameObject.Find("yanhua(Clone)"));
        game.Do("wait 0.5");
        Assert.NotEqual(at, insect.position);

        // A second round on the zero slice ends without the reward panel.
        UnityEngine.Random.seed = 14;
        GameObject.Find("smallGamesManager").GetComponent<SmallGamesManager>().GoSmallGames(3, 4, 4);
        // The gold stays at 860 and the state stays SmallGame for a few seconds before the fight
        // resumes.
        game.Do("wait 8", "tap play", "wait 0.5", "tap stop", "wait 4");
        Assert.False(Active("JiangliPanel"));
        Assert.Equal(Main.STATE.SmallGame, Main.main.gameState);
        game.Do("wait 4");
        Assert.Equal(Main.STATE.Fight, Main.main.gameState);
        Assert.False(Active("RoulettePanel"));
        Assert.Equal(860, Gold);
    }

    [Fact]
    public void TheGoldBoxDropsCoinsTheCollectorMovesWithTheArrowKeysAndTheCaughtCoinsArePaid()
    {
        game.Battle();
        Main.main.insectsManager.InitInsect(4, 0, 20, -0.4f, false);
        game.Do("wait 1");
        Transform insect = Insects(4)[0].transform;
        Main.main.createGoldBoxTip(600);
        Vector3 at = insect.position;
        // The collector appears only after this delay.
        game.Do("wait 9.5");
        Transform collector = GameObject.Find("goldPoilt(Clone)").transform;
        float x = collector.position.x;
        game.Do("hold LeftArrow 0.5");
        Assert.True(collector.position.x < x);
        x = collector.position.x;
        game.Do("hold RightArrow 1");
        Assert.True(collector.position.x > x);
        // Follow the box, whose coins fall around its x.
        Transform box = GameObject.Find("goldBox(Clone)").transform;
        // The collector is steered toward the box with a 5-unit dead zone until it is destroyed;
        // with the box at x 30 and the collector at 20, 30 is above 25, so RightArrow is held.
        while (GameObject.Find("goldPoilt(Clone)") != null)
            game.Do(box.position.x < collector.position.x - 5 ? "hold LeftArrow 0.2" : box.position.x > collector.position.x + 5 ? "hold RightArrow 0.2" : "wait 0.2");
        // The caught amount is read before payment; the gold stays at 500 until the panel closes.
        int caught = Main.main.goldManager.goldBoxGold;
        Assert.True(caught > 0);
        Assert.Equal(at, insect.position);
        Assert.True(Active("JiangliPanel"));
        Assert.Equal(500, Gold);
        game.Do("wait 3.5");
        Assert.Equal(caught.ToString(), Text("JiangliPanel"));
        game.Do("wait 6");
        Assert.Equal(500 + caught, Gold);
        Assert.Equal(Main.STATE.Fight, Main.main.gameState);
        Assert.Null(GameObject.Find("GoldBoxTips(Clone)"));
        Assert.False(MainGUI.blackCover.active);
        game.Do("wait 0.5");
        Assert.NotEqual(at, insect.position);
    }

    [Fact]
    public void ASpecialInsectComesAfterTwoMinutesAndItsDeathStartsOneMiniGameButNotDuringOne()
    {
        game.Battle();
        // The extra half second waits past the two-minute mark, when the special insect has
        // appeared.
        game.Do("wait 120.5");
        SingleInsect special = Insects().Single(i => i.isSpecial);
        Assert.NotNull(special.transform.Find("leaderLight(Clone)"));
        special.Attacked(2);   // a hit at bet 2, as GoldManager.Kill makes it
        game.Do("wait 1.1");
        Assert.Equal(Main.STATE.SmallGame, Main.main.gameState);
        bool roulette = Active("RoulettePanel");
        // Exactly one of the two mini games is running: the roulette panel or the gold-box tip.
        Assert.NotEqual(roulette, GameObject.Find("GoldBoxTips(Clone)") != null);
        // Another special insect that dies during the game starts none.
        Main.main.insectsManager.InitSpecialInsect(4, 4, 60, -0.6f);
        Insects().Single(i => i.isSpecial).Attacked(2);
        game.Do("wait 1.1");
        Assert.Equal(roulette, Active("RoulettePanel"));
        Assert.Equal(!roulette, GameObject.Find("GoldBoxTips(Clone)") != null);
        // A gold-box round must still have its single tip, so the second death spawned no new one.
        Assert.Equal(roulette ? 0 : 1, GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == "GoldBoxTips(Clone)"));
    }

    [Fact]
    public void AGoldBoxBugOfScale32GivesTheTankADoubleLaunchAtDoubleCostFor30Seconds()
    {
        game.Battle();
        Main.main.insectsManager.InitInsect(8, 0, 32, -0.2f, true);
        Shoot(8);
        Assert.True(Active("boxBugDouble(Clone)"));
        // While the buff lasts, one click fires two shots and costs 2; after 30 seconds it is back
        // to one shot for 1.
        Assert.Equal(new[] { 2, 2 }, Fire());
        game.Do("wait 30");
        Assert.Equal(new[] { 1, 1 }, Fire());
    }

    [Fact]
    public void GoldBoxBugsOfScale24And40FreezeTheSmallOrTheBigInsectsInCirclesFor20Seconds()
    {
        // Both scales run in one test, each starting a new battle with a fresh insect of award 2
        // and one of award 80.
        foreach (int scale in new[] { 24, 40 })
        {
            game.Battle();
            Main.main.insectsManager.InitInsect(0, 0, 18, -0.4f, false);   // award 2
            Main.main.insectsManager.InitInsect(4, 1, 20, -0.4f, false);   // award 80
            Main.main.insectsManager.InitInsect(8, 0, scale, -0.2f, true);
            Shoot(8);
            Assert.True(Active(scale == 24 ? "boxBugSmall(Clone)" : "boxBugBig(Clone)"));
            // Only paused NewSingle members count as frozen; award 15 and below marks the small
            // ones and 30 and above the big ones.
            SingleInsect[] frozen = Insects().Where(i => i.memberType == InsectBase.MEMBER_TYPE.NewSingle && i.bPause).ToArray();
            Assert.NotEmpty(frozen);
            Assert.All(frozen, i => Assert.True(scale == 24 ? i.award <= 15 : i.award >= 30));
            // Every frozen insect has exactly one circle.
            Assert.Equal(frozen.Length, GameObject.FindGameObjectsWithTag("Circle").Length);
            Vector3[] at = frozen.Select(i => i.transform.position).ToArray();
            game.Do("wait 5");
            Assert.Equal(at, frozen.Select(i => i.transform.position).ToArray());
            // Five plus sixteen seconds is past the 20-second freeze, so the circles are gone and
            // the insects move again.
            game.Do("wait 16");
            Assert.Empty(GameObject.FindGameObjectsWithTag("Circle"));
            Assert.DoesNotContain(frozen, i => i.bPause);
            game.Do("wait 0.5");
            Assert.NotEqual(at, frozen.Select(i => i.transform.position).ToArray());
        }
    }

    [Fact]
    public void OnLevel5AHitInsectOfAward2CanStartAChainLightningThatLinksAndHitsItsKind()
    {
        game.Battle(5, seed: 5);
        for (int i = 0; i < 10; i++) Main.main.insectsManager.InitInsect(0, 0, 18, -0.4f, false);
        // This box is tighter than the one in Insects, so the chain has neighbours on screen to
        // link to.
        Func<SingleInsect[]> near = () => Insects(0).Where(i => Mathf.Abs(i.transform.position.x) < 100 && Mathf.Abs(i.transform.position.z) < 60).ToArray();
        // The wait is at most ten seconds, for five insects to come near.
        for (int i = 0; i < 40 && near().Length < 5; i++) game.Do("wait 0.25");
        SingleInsect first = near()[0];
        UnityEngine.Random.seed = 14;   // the 5 % draw of a chain
        Main.main.goldManager.Kill(1, first);
        // An insect that starts a chain is marked lined rather than attacked, so it stays alive
        // until the lightning strikes.
        Assert.True(first.bLined);
        Assert.False(first.bAttacked);
        Assert.NotNull(GameObject.FindWithTag("LineHalo"));
        game.Do("wait 1");
        Assert.NotNull(GameObject.FindWithTag("LineLazer"));
        SingleInsect[] linked = Insects(0).Where(i => i.bLined).ToArray();
        Assert.True(linked.Length >= 2);
        int gold = Gold;
        game.Do("wait 8");
        Assert.Empty(GameObject.FindGameObjectsWithTag("LineHalo"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("LineLazer"));
        // Each linked insect pays at least its award of 2, so four linked insects give at least 8
        // gold.
        Assert.True(Gold - gold >= 2 * linked.Length);
        // LineHalo.tryingConnected is static, so it must drop back to 0 when the chain ends or it
        // carries over into later battles.
        Assert.Equal(0, LineHalo.tryingConnected);
    }
}
