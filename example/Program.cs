namespace OBREVAN.Example
{
    using System;
    using System.Globalization;
    using OBREVAN.Game;
    using UnityEngine;

    /// <summary>
    /// The engine's part: loads "Start", then runs typed commands, one a line, and prints the
    /// screen as text after each. Logs of the engine, ads and analytics print as they happen.
    /// </summary>
    public static class Program
    {
        const string Help = "commands: wait S | tap X Y | hold X Y S | click NAME";

        public static void Main(string[] args)
        {
            if (args.Length == 2) Screen.SetResolution(int.Parse(args[0]), int.Parse(args[1]), true);
            Engine.Logged += message => Console.WriteLine("log: " + message);
            Scenes.Register();
            Engine.LoadScene("Start");
            Console.WriteLine("screen " + Screen.width + "x" + Screen.height + "; " + Help);
            Console.Write(View());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0) continue;
                Console.WriteLine("> " + line.Trim());
                string error = Run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
                Console.Write(error != null ? error + "\n" : View());
            }
        }

        /// <summary>
        /// Runs one command; returns the line to print when it is wrong.
        /// </summary>
        static string Run(string[] words)
        {
            float[] n = new float[words.Length];
            for (int i = 1; i < words.Length; i++)
            {
                if (words[0] != "click" && !float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i])) return "not a number: " + words[i];
            }
            switch (words[0] + "/" + words.Length)
            {
                case "wait/2":
                    Engine.Run(n[1]);
                    return null;
                case "tap/3":
                    Engine.MouseDown(n[1], n[2]);
                    Engine.Step();
                    Engine.MouseUp();
                    Engine.Step();
                    return null;
                case "hold/4":
                    Engine.MouseDown(n[1], n[2]);
                    Engine.Run(n[3]);
                    Engine.MouseUp();
                    Engine.Step();
                    return null;
                case "click/2":
                    return Engine.Click(words[1]) ? null : "no button " + words[1] + " on the screen";
                default:
                    return "unknown command: " + string.Join(" ", words) + " (" + Help + ")";
            }
        }

        /// <summary>
        /// The screen, then what an inspector would show of the energy and the frame counter.
        /// </summary>
        public static string View()
        {
            string inspector = "";
            TimeEnegryManager energy = UnityEngine.Object.FindObjectOfType<TimeEnegryManager>();
            if (energy) inspector += " energy " + energy.energy + "/" + energy.maxEnergy;
            DynamicSettings settings = UnityEngine.Object.FindObjectOfType<DynamicSettings>();
            if (settings) inspector += " fps " + settings.fps;
            return Engine.Render() + (inspector.Length > 0 ? "inspector:" + inspector + "\n" : "");
        }
    }
}
