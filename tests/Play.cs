using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Example;
using GameServer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Starts the game as the host does and plays it: clicks, frames, what the screen shows.</summary>
    static class Play
    {
        public static void Start(string scene, int seed = 1, string server = Host.DefaultServer, bool facebook = false)
        {
            Engine.Reset();
            if ((object)MessageManager.messageProcess != null) MessageManager.messageProcess.ClearAllMessage();
            FacebookAndroid.logout();
            Host.Start(scene, server, seed, facebook);
            Engine.Run(1f);
        }

        public static SGPlayerProfile Profile { get { return SGPlayerProfile.instance; } }
        public static GameUIComponent GameUI { get { return Framework.BaseSingleton<UIManager>.Instance.gameUI; } }
        public static MachineComponent Machine { get { return Framework.BaseSingleton<UIManager>.Instance.machineCom; } }

        public static GameObject Find(string path) { return Host.Find(path)[0]; }
        public static string Text(string path) { return Find(path).GetComponent<UILabel>().text; }
        public static string SpriteOf(string path) { return Find(path).GetComponent<UISprite>().spriteName; }
        public static bool Active(string path) { return Host.Find(path).Count > 0 && Find(path).activeInHierarchy; }

        public static void Click(string path)
        {
            Assert.Null(Host.Click(path));
            Engine.Frame();
            Assert.Empty(Engine.errors);
        }

        /// <summary>Runs frames until done (at most that much game time), or fails.</summary>
        public static void RunUntil(Func<bool> done, float seconds)
        {
            for (float t = 0; t < seconds && !done(); t += Time.deltaTime) Engine.Frame();
            Assert.True(done());
            Assert.Empty(Engine.errors);
        }

        /// <summary>Runs frames, each given 20 ms of real time, until a background network answer is
        /// in (at most 10 s), or fails.</summary>
        public static void Answered(Func<bool> done)
        {
            for (int i = 0; i < 500 && !done(); i++)
            {
                Engine.Frame();
                Thread.Sleep(20);
            }
            Assert.True(done());
        }

        /// <summary>A stand-in game server on a free port.</summary>
        public static StandInServer Server(double gold = 20000, double diamond = 0)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            StandInServer server = new StandInServer(port, gold, diamond);
            server.Start();
            return server;
        }
    }
}
