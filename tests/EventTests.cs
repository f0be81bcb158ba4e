// Scene 3, the battle's events: honors and in-game tips, the super weapon, tasks, and level 3's
// side spiders, driven with the player's commands.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class EventTests : IDisposable
{
    readonly Game game = new Game();
    public void Dispose() { game.Dispose(); }

    static GameObject Find(string name) { return GameObject.Find(name); }
    static string Tex(string name) { return Find(name).renderer.material.mainTexture.name; }

    // Shoots at insects on screen (of one kind, or any; away from the HUD's buttons) until done.
    void ShootUntil(Func<bool> done, int type = -1, int profession = 0)
    {
        for (int i = 0; i < 80 && !done(); i++)
        {
            SingleInsect insect = GameObject.FindGameObjectsWithTag("Insect").Select(go => go.GetComponent<SingleInsect>())
                .FirstOrDefault(s => !s.bAttacked && (type < 0 || s.type == type && s.profession == profession)
                    && Mathf.Abs(s.transform.position.x) < 130 && s.transform.position.z > -60 && s.transform.position.z < 70);
            if (insect != null) game.ClickAt(insect.transform.position);
            game.Do("wait 0.5");
        }
        Assert.True(done());
    }

    // Shoots with the gold kept just below a prize score until the honor for it comes.
    void WinPast(int score)
    {
        ShootUntil(() =>
        {
            if (Gold < score) GameInfo.memberInfo.gold = score - 1;
            return Find("getHonor(Clone)") != null;
        });
        game.Do("wait 0.1");
    }

    [Fact]
    public void GoldPastEachPrizeScoreWinsItsHonorWithTheTipsOnceAndATapShowsTheNextHonorsTip()
    {
        game.Battle();
        Assert.Equal("ch_1", Tex("honor"));
        WinPast(1000);
        Assert.Equal("hd_1", Find("ch2").renderer.material.mainTexture.name);
        game.Do("wait 7.5");
        // The first honor is recorded, the panel shows the second, the upgrade tip shows once.
        Assert.Null(Find("getHonor(Clone)"));
        Assert.True(GameInfo.memberInfo.prizes[0].have);
        Assert.Equal("ch_2", Tex("honor"));
        Assert.Equal("upgradeTip", Tex("inGameTips"));
        Assert.False(GameInfo.memberInfo.upgradeState);
        game.Do("wait 3");
        Assert.Null(Find("inGameTipsP(Clone)"));
        Assert.True(Game.Saved().prizes[0].have);
        game.Do("tap honor", "wait 0.5");
        Assert.Equal("cj2", Tex("honorTips"));
        game.Do("wait 3");
        Assert.Null(Find("honorTipsP(Clone)"));

        // At 2000 the second honor, then the buy-a-level tip; at 5000 the third, with no tip.
        WinPast(2000);
        game.Do("wait 7.5");
        Assert.Equal("buylevelTip", Tex("inGameTips"));
        Assert.False(GameInfo.memberInfo.buyLevelState);
        Assert.Equal(2, Main.main.nextHonor);
        game.Do("wait 3");
        WinPast(5000);
        game.Do("wait 7.5");
        Assert.True(GameInfo.memberInfo.prizes[2].have);
        Assert.Equal("ch_4", Tex("honor"));
        Assert.Null(Find("inGameTipsP(Clone)"));
    }

    [Fact]
    public void TheEighthHonorHidesThePanelForGoodAndNoHonorComesInTheTutorial()
    {
        game.Start();
        for (int i = 0; i < 7; i++) GameInfo.memberInfo.prizes[i].have = true;
        game.Battle();
        Assert.Equal("ch_8", Tex("honor"));
        WinPast(500000);
        game.Do("wait 7.5");
        Assert.True(GameInfo.memberInfo.prizes[7].have);
        Assert.Null(Find("honorPanel"));
        Assert.Equal(8, Main.main.nextHonor);
        game.Do("wait 3");
        ShootUntil(() => Gold == 500000);
        game.Do("wait 1");
        Assert.Null(Find("getHonor(Clone)"));
        game.Battle(gold: 500);
        Assert.Null(Find("honorPanel"));

        // In the tutorial gold past a prize score wins nothing.
        for (int i = 0; i < 8; i++) GameInfo.memberInfo.prizes[i].have = false;
        game.Battle(gold: 999);
        GameInfo.memberInfo.tutorialState = true;
        Engine.LoadScene(3);
        game.Do("wait 1", "tap helpNext", "wait 1");
        ShootUntil(() => Gold >= 1000);
        game.Do("wait 1");
        Assert.Null(Find("getHonor(Clone)"));
        Assert.False(GameInfo.memberInfo.prizes[0].have);
    }

    [Fact]
    public void GoldWonFillsTheEnergyBarAndAFullBarLaunchesTenNetsOrTheLaserThenShotsGoOn()
    {
        game.Battle();
        Main.main.goldManager.superWeaponPower = 0.5f;
        int gold = Gold;
        ShootUntil(() => Gold > gold);
        Assert.Equal("nengliang006", Tex("energyBar"));
        bool nets = false, laser = false;
        for (int i = 0; i < 6 && !(nets && laser); i++)
        {
            Main.main.goldManager.superWeaponPower = 0.999f;
            ShootUntil(() => Find("superWords(Clone)") != null);
            Assert.True(Main.main.bSuperWeapon);
            // After the banner's intro a tap launches the super weapon and fires no normal shot.
            game.Do("wait 3.5");
            gold = Gold;
            game.ClickAt(new Vector3(40, 0, 20));
            Assert.Equal(gold, Gold);
            Assert.Null(GameObject.FindWithTag("Weapon"));
            Assert.Equal(0, Main.main.goldManager.superWeaponPower);
            game.Do("wait 0.1");
            GameObject lazer = Find("lazerP(Clone)");
            if (lazer != null)
            {
                laser = true;
                Assert.Equal(0.35f, lazer.transform.forward.x, 2);
            }
            else
            {
                nets = true;
                Assert.Equal(80, Find("net(Clone)").transform.localScale.x);
            }
            game.Do("wait 2.5");
            Assert.Null(Find("superWords(Clone)"));
            Assert.Equal("nengliang000", Tex("energyBar"));
            gold = Gold;
            game.ClickAt(new Vector3(0, 0, 40));
            Assert.Equal(gold - 1, Gold);
            game.Do("wait 2");
        }
        Assert.True(nets && laser);
    }

    [Fact]
    public void ATappedTaskCountsItsKindsKillsAndPaysWhenDoneNothingWhenTimedOutAndTheNextFollows()
    {
        game.Battle(seed: 5);
        game.Do("wait 30");
        Assert.NotNull(Find("taskPanel(Clone)"));
        int gold = Gold;
        game.Do("wait 4.5", "tap taskPanel(Clone)", "wait 1.5");
        Assert.Equal(gold, Gold);
        Assert.Null(Find("taskPanel(Clone)"));
        // This seed's task: 5 kills of the butterfly (4/0, award 2) in 25 s.
        Transform show = Find("taskShow(Clone)").transform;
        Func<string> digits = () => string.Concat(new[] { "taskNum0", "taskNum1", "taskNum2", "taskNum3", "taskTime0", "taskTime1" }
            .Select(n => show.Find(n).renderer.material.mainTexture.name));
        Assert.Same(Main.main.texturesManager.insectsTexs[4, 0, 0], show.Find("taskInectIcon").renderer.material.mainTexture);
        Assert.Equal("000525", digits());
        Assert.False(show.Find("taskComplete").renderer.enabled);
        // Kills of other kinds do not count.
        ShootUntil(() => !digits().StartsWith("00"), 4, 0);
        game.Do("wait 1.5");
        string kills = digits().Substring(0, 4);
        ShootUntil(() => GameObject.FindGameObjectsWithTag("Insect").Any(i => i.GetComponent<SingleInsect>().type == 0 && i.GetComponent<SingleInsect>().bAttacked), 0, 0);
        game.Do("wait 1.2");
        Assert.StartsWith(kills, digits());
        ShootUntil(() => show.Find("taskComplete").renderer.enabled, 4, 0);
        Assert.StartsWith("0505", digits());
        // It pays 5 x 5 x 2 = 50 at once (shots still flying pay 2 each), then goes.
        int jump = 0;
        for (int i = 0; i < 50 && Find("taskShow(Clone)"); i++)
        {
            gold = Gold;
            game.Do("wait 0.1");
            jump = Math.Max(jump, Gold - gold);
        }
        Assert.InRange(jump, 50, 54);
        Assert.Null(Find("taskShow(Clone)"));

        // The next task comes 30 s later; left alone, it times out and pays nothing.
        game.Do("wait 25");
        Assert.Null(Find("taskPanel(Clone)"));
        game.Do("wait 5", "wait 4.5", "tap taskPanel(Clone)", "wait 1.5");
        Assert.NotNull(Find("taskShow(Clone)"));
        gold = Gold;
        for (int i = 0; i < 80 && Find("taskShow(Clone)"); i++) game.Do("wait 1");
        Assert.Null(Find("taskShow(Clone)"));
        Assert.Equal(gold, Gold);
        game.Do("wait 31");
        Assert.NotNull(Find("taskPanel(Clone)"));
    }

    [Fact]
    public void Level3BringsTwoRestingSideSpidersThatATapWakesOrRests()
    {
        game.Battle(3);
        Transform left = Main.main.spiders[1], right = Main.main.spiders[3];
        Assert.Equal(new Vector3(-133, 20, 0), Main.main.platforms[0].position);
        Assert.Equal(new Vector3(133, 20, 0), Main.main.platforms[1].position);
        Assert.Equal(new Vector3(-133, 28, 0), left.position);
        Assert.Equal(new Vector3(133, 28, 0), right.position);
        Assert.NotNull(Find("fall(Clone)"));
        Assert.Equal(0.5f, left.renderer.material.color.a);
        // A field tap fires the main spider only.
        game.ClickAt(new Vector3(0, 0, 40));
        Assert.Equal(499, Gold);
        game.Do("wait 0.5");
        // A tap on the left spider wakes it (no shot); then a field tap fires both.
        game.ClickAt(left.position);
        Assert.Equal(499, Gold);
        Assert.Equal(1f, left.renderer.material.color.a);
        Assert.Equal(1f, Main.main.platforms[0].renderer.material.color.a);
        Assert.Equal(0.5f, right.renderer.material.color.a);
        game.Do("wait 0.5");
        game.ClickAt(new Vector3(0, 0, 40));
        Assert.Equal(497, Gold);
        Assert.Contains(GameObject.FindGameObjectsWithTag("Weapon"), w => w.transform.position.x < -100);
        game.Do("wait 0.5");
        game.ClickAt(left.position);
        Assert.Equal(0.5f, left.renderer.material.color.a);
        game.Do("wait 0.5");
        game.ClickAt(new Vector3(0, 0, 40));
        Assert.Equal(496, Gold);

        // Other levels have no side spiders.
        game.Battle(2);
        Assert.Null(Find("spider(Clone)"));
        Assert.Null(Main.main.platforms);
    }
}
