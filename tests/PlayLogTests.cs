// The play log: a new log, one more open on a later start, play time on quit, and the upload at
// the start to the play-log server (stubs/PlayLogServer) on a loopback port.
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LitJson;
using UnityEngine;
using Xunit;

public class PlayLogTests : IDisposable
{
    readonly Game game = new Game();
    public void Dispose()
    {
        Environment.SetEnvironmentVariable("PLAYLOG_URL", null);
        game.Dispose();
    }

    static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    static string Saved()
    {
        PlayerPrefs.Reload();
        return PlayerPrefs.GetString("playInfo");
    }

    // Starts the game with the player's log URL at the port, runs frames for up to 3 s of real
    // time (the post goes on a worker) until done says so, and quits.
    void StartAndQuit(int port, Func<bool> done)
    {
        Environment.SetEnvironmentVariable("PLAYLOG_URL", "http://127.0.0.1:" + port + "/Default.aspx");
        game.Start();
        Stopwatch clock = Stopwatch.StartNew();
        while (!done() && clock.ElapsedMilliseconds < 3000)
        {
            Engine.Step();
            Thread.Sleep(10);
        }
        game.Do("wait 2", "quit");
    }

    [Fact]
    public void WithNoServerTheLogIsKeptASameDayStartCountsOneMoreOpenAndQuitAddsPlayTime()
    {
        int port = FreePort();
        StartAndQuit(port, () => true);
        MemberLogDto first = JsonMapper.ToObject<MemberLogDto>(Saved());
        StartAndQuit(port, () => false);
        MemberLogDto log = JsonMapper.ToObject<MemberLogDto>(Saved());
        Assert.Equal(2, log.openApplicationDtos[0].times);
        Assert.Single(log.openApplicationDtos);
        Assert.True(first.gameTimeDtos[0].time_long >= 2);
        Assert.True(log.gameTimeDtos[0].time_long >= first.gameTimeDtos[0].time_long + 2);
    }

    [Fact]
    public void ALogPostedToTheServerIsClearedOnTrueAndANewLogStarts()
    {
        int port = FreePort();
        PlayLogServer server = new PlayLogServer(port);
        server.Start();
        try
        {
            StartAndQuit(port, () => true);
            string posted = Saved();
            StartAndQuit(port, () => !PlayerPrefs.HasKey("playInfo"));
            Assert.Equal(new[] { posted }, server.Received);

            // The fresh log: one open, its play time, and the placeholder link and payment.
            MemberLogDto log = JsonMapper.ToObject<MemberLogDto>(Saved());
            Assert.Equal(1, log.openApplicationDtos[0].times);
            Assert.Single(log.openApplicationDtos);
            Assert.Single(log.gameTimeDtos);
            Assert.Equal("null", log.openLinkDtos[0].link_name);
            Assert.Single(log.openLinkDtos);
            Assert.Equal("null", log.payUseDtos[0].payitem);
            Assert.Equal(0, log.payUseDtos[0].money);
        }
        finally { server.Stop(); }
    }
}
