using System.Linq;
using OBREVAN.Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OBREVAN.Tests
{
    /// <summary>
    /// Each test starts from a clean engine and PlayerPrefs, boots the example's "Start" scene and
    /// runs until the menu is on the screen.
    /// </summary>
    public abstract class GameTest
    {
        protected GameTest()
        {
            Engine.Reset();
            PlayerPrefs.DeleteAll();
            UnityEngine.Random.InitState(7);
            Scenes.Register();
            Engine.LoadScene("Start");
            Engine.Run(0.1f);
        }

        protected static string Screen { get { return Engine.Render(); } }

        protected static int Count(string text) { return Engine.Logs.Count(l => l.Contains(text)); }
    }
}
