// The host of the stand-ins, not part of Unity's or Photon's API: it holds the clients (each one
// player's game with its own world), the example's scenes and prefabs, and the log, and steps the
// frames. The example and the tests drive the game through it.
using System;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

namespace Stubs
{
    public static class Host
    {
        public static readonly List<World> Clients = new List<World>();
        public static World Current { get; private set; }

        /// <summary>Builders of scene n, run in the world that loads it (the editor's scenes).</summary>
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();

        /// <summary>Prefabs by name, for PhotonNetwork.Instantiate (the editor's Resources folder).</summary>
        public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

        public static readonly List<string> LogLines = new List<string>();
        public static Action<string> Output;

        /// <summary>A new client: its own game, started in scene 0.</summary>
        public static World AddClient()
        {
            var w = new World(((char)('A' + Clients.Count)).ToString());
            Clients.Add(w);
            Use(w);
            w.LoadScene(0);
            return w;
        }

        public static void Use(World w)
        {
            Current = w;
            World.current = w;
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
                foreach (var c in Clients.ToArray()) c.Frame();
            World.current = Current;
        }

        public static void Wait(double seconds) => Step((int)Math.Round(seconds / Time.frameTime));

        /// <summary>Runs the editor's work: objects made here are assets, outside every world.</summary>
        public static void BuildAssets(Action build)
        {
            var previous = World.current;
            World.current = World.assets;
            try { build(); }
            finally { World.current = previous; }
        }

        public static void Reset()
        {
            Clients.Clear();
            PhotonNetwork.Reset();
            LogLines.Clear();
            UnityEngine.Random.InitState(1);
            Current = null;
            World.current = null;
        }

        internal static void Log(World w, string message)
        {
            var line = "[" + (w?.name ?? "-") + "] " + message;
            LogLines.Add(line);
            Output?.Invoke(line);
        }
    }
}
