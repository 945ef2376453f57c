using System;
using Xunit;
using UnityEngine;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test starts from an empty engine with the Host's scenes registered and the server
    /// stand-in listening on a free loopback port.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected static GameServer.Server Server;

        protected GameTest()
        {
            if (Server == null)
            {
                Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
                // prefs and players of this run only
                Environment.SetEnvironmentVariable("UNITY_PERSISTENT_PATH", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-tests-" + Environment.ProcessId));
                Host.Program.Boot();
                Server = Host.Program.Server;
            }
            Engine.Reset();
            PlayerPrefs.DeleteAll();
            Server.options.Clear();
            Server.users.Clear();
            SV.MY_INFO = new SV.MyInfo();
        }

        /// <summary>Runs a coroutine on the persistent objects until it ends (or 30 s of game time).</summary>
        protected static void Run(System.Collections.IEnumerator routine)
        {
            Host.Scenes.Persistent();
            bool done = false;
            Game.Net.HttpManager.instance.StartCoroutine(Wrap(routine, () => done = true));
            Assert.True(Engine.RunUntil(() => done, 30f), "coroutine did not end");
        }

        static System.Collections.IEnumerator Wrap(System.Collections.IEnumerator r, Action end)
        {
            yield return r;
            end();
        }

        public void Dispose()
        {
        }
    }
}
