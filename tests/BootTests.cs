// Scene 0: the first profile, a saved profile, and saving it.
using System;
using System.IO;
using LitJson;
using UnityEngine;
using Xunit;

public class BootTests : IDisposable
{
    readonly Game game = new Game();
    public void Dispose() { game.Dispose(); }

    [Fact]
    public void FirstStartCreatesAndSavesTheProfileThenLoadsTheMenu()
    {
        game.Start();
        MemberInfoDto saved = Game.Saved();
        Assert.Equal(500, saved.gold);
        Assert.Equal(new[] { true, false, false, false, false }, saved.scenes.ConvertAll(s => s.have).ToArray());
        Assert.All(saved.weapons, w => Assert.Equal(1, w.level));
        Assert.Equal(4, saved.weapons.Count);
        Assert.Equal(8, saved.prizes.Count);
        Assert.Equal(29, saved.illustrations.Count);
        Assert.Equal(new[] { true, false }, new[] { saved.illustrations[0].have, saved.illustrations[1].have });
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void ASecondStartLoadsTheSavedProfileAndAppliesTheOfflineRefill()
    {
        game.Start();
        MemberInfoDto saved = Game.Saved();
        saved.gold = 1234;
        PlayerPrefs.SetString("MemberInfoDto", JsonMapper.ToJson(saved));
        game.Start();
        Assert.Equal(1234, GameInfo.memberInfo.gold);

        // A refill period that has passed tops a low balance up to 200 and starts a 1200-minute one.
        saved.gold = 50;
        saved.startTick = DateTime.Now.AddDays(-8).Ticks;
        PlayerPrefs.SetString("MemberInfoDto", JsonMapper.ToJson(saved));
        game.Start();
        Assert.Equal(200, GameInfo.memberInfo.gold);
        Assert.Equal(1200, GameInfo.memberInfo.totalMinutes);
    }

    [Fact]
    public void TheProfileIsSavedEveryThreeSecondsAndOnQuit()
    {
        game.Start();
        GameInfo.memberInfo.gold = 777;
        game.Do("wait 3");
        Assert.Equal(777, Game.Saved().gold);
        GameInfo.memberInfo.gold = 778;
        game.Do("quit");
        Assert.Equal(778, Game.Saved().gold);
    }

    // The player runs the first frame at launch, so a quit as the first command ends cleanly; the
    // play time counts whole seconds of frames (60 frames, with the first, are 2 s).
    [Fact]
    public void AQuitFirstEndsCleanlyAndPlayTimeCountsItsSeconds()
    {
        Console.SetIn(new StringReader("quit\n"));
        Player.Main();
        Console.SetIn(new StringReader("wait 1.97\nquit\n"));
        Player.Main();
        MemberLogDto log = JsonMapper.ToObject<MemberLogDto>(PlayerPrefs.GetString("playInfo"));
        Assert.Equal(2, log.gameTimeDtos[0].time_long);
    }
}
