// The host program: plays Unity's part. It loads the first scene (Scene_Loading, which loads "Scene_Main"),
// runs frames of 1/60 s and reads one command a line from SCRIPT or standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class Program
    {
        public const float FrameTime = 1f / 60f;

        const string Usage = "usage: Host [--data DIR] [--relay HOST:PORT] [--ncmb FILE] [--offline] [--msports MATCH_ID] [SCRIPT]";

        public static int Main(string[] args)
        {
            Console.OutputEncoding = Encoding.UTF8;
            string data = "data", relay = null, ncmb = null, msports = null, script = null;
            bool offline = false;
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i];
                if ((a == "--data" || a == "--relay" || a == "--ncmb" || a == "--msports") && i + 1 >= args.Length) { Console.Error.WriteLine(Usage); return 2; }
                if (a == "--data") data = args[++i];
                else if (a == "--relay") relay = args[++i];
                else if (a == "--ncmb") ncmb = args[++i];
                else if (a == "--msports") msports = args[++i];
                else if (a == "--offline") offline = true;
                else if (a.StartsWith("--")) { Console.Error.WriteLine(Usage); return 2; }
                else script = a;
            }

            Directory.CreateDirectory(data);
            EngineHost.DataPath = Path.GetFullPath(data);
            if (relay != null)
            {
                int colon = relay.LastIndexOf(':');
                if (colon < 0) { Console.Error.WriteLine(Usage); return 2; }
                PhotonNetwork.RelayHost = relay.Substring(0, colon);
                PhotonNetwork.RelayPort = int.Parse(relay.Substring(colon + 1), CultureInfo.InvariantCulture);
            }
            if (ncmb != null) NCMB.NCMBSettings.StorePath = Path.GetFullPath(ncmb);
            Playphone.MSports.MSportsUnity.MatchId = msports;
            if (offline) Application.internetReachability = NetworkReachability.NotReachable;

            TextReader input = script != null ? new StreamReader(script, Encoding.UTF8) : Console.In;
            Start();
            Run(input);
            Stop();
            return 0;
        }

        /// <summary>Registers the scenes and loads the first one, as the player starts the game.</summary>
        public static void Start()
        {
            Screen.width = 750;     // the game's standard resolution (GlobalCameraManager.STANDARD_RESOLUTION)
            Screen.height = 1334;
            EngineHost.SceneBuilders["Scene_Loading"] = () => SceneKit.Make<Scene_Loading>("Scene_Loading");
            EngineHost.SceneBuilders["Scene_Main"] = MainScene.Build;
            EngineHost.LoadScene("Scene_Loading");
        }

        /// <summary>Quits as the player leaving the game: the saved data is written.</summary>
        public static void Stop()
        {
            PlayerPrefs.Save();
        }

        /// <summary>Runs the commands of input until its end, `quit` or Application.Quit.</summary>
        public static void Run(TextReader input)
        {
            string line;
            while (!EngineHost.QuitRequested && (line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Console.Out.WriteLine("> " + line);
                if (!Commands.Do(line)) break;
            }
        }

        static readonly System.Diagnostics.Stopwatch Clock = System.Diagnostics.Stopwatch.StartNew();
        static double nextFrameAt;

        /// <summary>n frames of 1/60 s, paced at real time as the device runs them (the relay and the other
        /// player answer in real time); stops early when the game quits.</summary>
        public static void Frames(int n)
        {
            for (int i = 0; i < n && !EngineHost.QuitRequested; i++)
            {
                double now = Clock.Elapsed.TotalSeconds;
                if (nextFrameAt < now - 0.25) nextFrameAt = now;   // after a pause (reading a command) start afresh
                nextFrameAt += FrameTime;
                int ms = (int)((nextFrameAt - now) * 1000.0);
                if (ms > 0) System.Threading.Thread.Sleep(ms);
                EngineHost.Step(FrameTime);
            }
        }
    }
}
