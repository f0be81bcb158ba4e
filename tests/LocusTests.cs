// Scene 3, the level's insect spawner (InsectsLocus): its seconds, the level's insects on the
// timeline, the wrap past second 183, tasks, and which kinds may spawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LocusTests : IDisposable
{
    readonly Game game = new Game();
    public void Dispose() { game.Dispose(); }

    static List<SingleInsect> Insects()
    {
        return GameObject.FindGameObjectsWithTag("Insect").Select(g => g.GetComponent<SingleInsect>()).ToList();
    }

    static string[] Kinds()
    {
        return Insects().Select(s => s.type + "/" + s.profession).Distinct().OrderBy(k => k).ToArray();
    }

    static bool Exists(string name) { return GameObject.Find(name) != null; }

    [Fact]
    public void SecondsStandStillInTheTutorialAndInPauseAndCountInAFight()
    {
        InsectsLocus locus = game.Battle(1, true);
        game.Do("wait 5");
        Assert.True(Exists("help(Clone)"));
        Assert.Equal(0, locus.fps.second);
        Assert.Equal(new[] { "4/0" }, Kinds());   // only the tutorial's queue

        locus = game.Battle(1);
        game.Do("wait 2.5");
        Assert.Equal(3, locus.fps.second);
        game.Do("tap pause", "wait 5");
        Assert.Equal(3, locus.fps.second);
        game.Do("tap resume", "wait 2");
        Assert.Equal(5, locus.fps.second);
    }

    [Fact]
    public void TheLevelsInsectsAppearInAFight()
    {
        game.Battle(3);
        game.Do("wait 10.5");
        // Level 3 by second 11: three 3/0 and two 2/0 free insects, a 5/0 climber, a 2/0 queue of four.
        List<SingleInsect> insects = Insects();
        Assert.Equal(new[] { "2/0", "3/0", "5/0" }, Kinds());
        Assert.Equal(5, insects.Count(s => s.memberType == InsectBase.MEMBER_TYPE.NewSingle));
        Assert.Equal(1, insects.Count(s => s.memberType == InsectBase.MEMBER_TYPE.Climb));
        Assert.Equal(4, insects.Count(s => s.memberType == InsectBase.MEMBER_TYPE.Member));
        Assert.Contains(insects, s => Mathf.Abs(s.transform.position.x) < 150 && Mathf.Abs(s.transform.position.z) < 100);
        Assert.All(insects, s => Assert.NotNull(s.renderer.material.mainTexture));
    }

    [Fact]
    public void TheTimelineWrapsPastSecond183WithTheScreenCleared()
    {
        InsectsLocus locus = game.Battle(1);
        game.Do("wait 11");
        Assert.Equal(10, Insects().Count);   // 6 free, a climber, a queue of 3
        locus.fps.setSecond(185);             // skip the middle of the timeline
        game.Do("wait 3");
        Assert.Equal(188, locus.fps.second);
        game.Do("wait 4.5");
        // Second 190 cleared the screen and started over: only the free insects of seconds 1 and 2.
        Assert.Equal(2, locus.fps.second);
        Assert.Equal(new[] { "0/0", "4/0" }, Kinds());
        Assert.All(Insects(), s => Assert.Equal(InsectBase.MEMBER_TYPE.NewSingle, s.memberType));
        Assert.Equal(6, Insects().Count);
        game.Do("wait 3");
        Assert.Contains(Insects(), s => s.memberType == InsectBase.MEMBER_TYPE.Climb);
    }

    [Fact]
    public void OnlyAwardedLoadedKindsSpawnAndTheTaskRewardStaysUnder1000()
    {
        game.Battle(5);
        // Of the level's kinds, only the butterfly leader (award 80) is loaded now; the insects of
        // the first second run off.
        Main.main.texturesManager.InitInsectsTexs(new int[] { 4, 0, 1, 0, 0, 0 });
        Main.main.insectsManager.AccelerateClearAll();
        game.Do("wait 30.5");
        Assert.Equal(new[] { "4/1" }, Kinds());
        Assert.True(Exists("taskPanel(Clone)"));
        // Its task: 2 kills (3 would pay 1200), for 2 x 5 x 80 = 800.
        Texture2D[] nums = Main.main.texturesManager.taskPanelNums;
        Transform panel = GameObject.Find("taskPanel(Clone)").transform;
        Assert.False(panel.Find("taskInsectNum0").renderer.enabled);
        Assert.Equal(new[] { nums[2], nums[8], nums[0], nums[0] },
            new[] { 1, 2, 3, 4 }.Select(i => panel.Find("taskInsectNum" + i).renderer.material.mainTexture).ToArray());
    }
}
