// Runs the program as a player does: the example's start, then its commands.
using System.Linq;
using Example;
using Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    /// <summary>Runs the commands on the current client and returns the last one's output.</summary>
    public static string Run(params string[] commands)
    {
        string output = "";
        foreach (var c in commands) output = Commands.Run(c);
        return output;
    }

    /// <summary>Client A from the start, named and in the world with the class that many right-arrow clicks away.</summary>
    public static World Enter(string name, int classSteps = 0) => Join(Game.Start(), name, classSteps);

    /// <summary>Another client, added as the `add` command does, into the world.</summary>
    public static World Join(string name, int classSteps = 0) => Join(Host.AddClient(), name, classSteps);

    static World Join(World w, string name, int classSteps)
    {
        Host.Step(3);
        for (int i = 0; i < classSteps; i++) Run("click RightArrow");
        Run("type NameField " + name, "click StartButton", "wait 6");
        return w;
    }

    /// <summary>Stops each client's own self-healing ticks, once the pending ones are over, so hp and mana can be counted exactly.</summary>
    public static void NoHealing()
    {
        var current = Host.Current;
        foreach (var w in Host.Clients)
        {
            Host.Use(w);
            foreach (var p in UnityEngine.Object.FindObjectsOfType<playerStat>()) if (p.pv.IsMine) p.healselfWait = 1000;
        }
        Host.Use(current);
        Run("wait 1.1");
    }

    public static T Find<T>(string name) where T : UnityEngine.Component => Commands.Find(name, g => g.GetComponent<T>() != null)?.GetComponent<T>();

    public static bool Logged(string text) => Host.LogLines.Any(l => l.Contains(text));
}
