using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using OBREVAN.Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OBREVAN.Tests
{
    /// <summary>
    /// Each test starts from a clean engine and PlayerPrefs, boots the example's "Start" scene and
    /// runs until the menu is on the screen; then it plays as the example's commands do.
    /// </summary>
    public abstract class GameTest
    {
        protected GameTest()
        {
            PlayerPrefs.DeleteAll();
            Boot();
        }

        /// <summary>
        /// Starts the program again, keeping PlayerPrefs.
        /// </summary>
        protected static void Boot(int width = 1280, int height = 720)
        {
            Engine.Reset();
            UnityEngine.Screen.SetResolution(width, height, false);
            UnityEngine.Random.InitState(7);
            Scenes.Register();
            Engine.LoadScene("Start");
            Engine.Run(0.1f);
        }

        protected static string View { get { return Program.View(); } }

        protected static int Count(string text) { return Engine.Logs.Count(l => l.Contains(text)); }

        protected static void Click(string name) { Assert.True(Engine.Click(name), name); }

        protected static void Wait(float seconds) { Engine.Run(seconds); }

        protected static void Tap(Vector2 p)
        {
            Engine.MouseDown(p.x, p.y);
            Engine.Step();
            Engine.MouseUp();
            Engine.Step();
        }

        protected static void Hold(Vector2 p, float seconds)
        {
            Engine.MouseDown(p.x, p.y);
            Wait(seconds);
            Engine.MouseUp();
            Engine.Step();
        }

        /// <summary>
        /// Screen positions of the drawn sprites of that name (a pattern) that are not fading.
        /// </summary>
        protected static List<Vector2> Sprites(string name, string view = null)
        {
            return Regex.Matches(view ?? View, @"sprite " + name + @" at \(([-\d.]+), ([-\d.]+)\) size \S+( turned \S+)?$", RegexOptions.Multiline)
                .Select(m => new Vector2(float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture)))
                .ToList();
        }

        /// <summary>
        /// Shoots the zombie nearest the house until the level ends or the time is up.
        /// </summary>
        protected static void KillAll(float seconds)
        {
            for (float t = 0; t < seconds && !View.Contains("panel Won") && !View.Contains("panel Loss"); t += 0.33f)
            {
                List<Vector2> zombies = Sprites("(?:Big)?Zombie");
                if (zombies.Count > 0) Tap(zombies.OrderBy(z => z.x).First());
                Wait(0.3f);
            }
        }
    }
}
