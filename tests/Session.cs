using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// One run of the Player: builds a scene, drives it by typed commands and keeps what it printed.
    /// </summary>
    public sealed class Session : IDisposable
    {
        private readonly TextWriter console = Console.Out;
        private readonly StringWriter output = new StringWriter();

        public readonly Player.Shell Shell;

        public Session(string scene, string microphone = null)
        {
            Environment.SetEnvironmentVariable("MICROPHONE_WAV", microphone);
            Console.SetOut(TextWriter.Synchronized(output));
            Shell = new Player.Shell();
            Shell.Start(scene);
        }

        public string Log => output.ToString();

        public string Scene => SceneManager.GetActiveScene().name;

        /// <summary>
        /// Runs commands, each followed by a short wait so that loads started by it can land.
        /// </summary>
        public void Run(params string[] lines)
        {
            foreach (string line in lines)
            {
                Shell.Run(line);
                Shell.Wait(0.1f);
            }
        }

        /// <summary>
        /// The screen line of the named active object (a name or a path), or null when it shows nothing.
        /// </summary>
        public string Line(string name)
        {
            return Player.Shell.Describe(Player.Shell.Find(name));
        }

        /// <summary>
        /// Runs frames until the condition holds, failing after the given game time.
        /// </summary>
        public void Until(Func<bool> condition, float seconds = 30)
        {
            for (float t = 0; !condition(); t += Player.Shell.Step)
            {
                Assert.True(t < seconds, "timed out; log tail: " + Tail());
                Shell.Frame();
            }
        }

        public static GameObject Object(string name)
        {
            return EngineHost.AllObjects.First(go => go != null && go.name == name);
        }

        public static bool Active(string path)
        {
            try
            {
                return Player.Shell.Find(path) != null;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        private string Tail()
        {
            string log = Log;
            return log.Substring(Math.Max(0, log.Length - 1500));
        }

        public void Dispose()
        {
            Console.SetOut(console);
            Environment.SetEnvironmentVariable("MICROPHONE_WAV", null);
            EngineHost.Reset();
        }

        /// <summary>
        /// A 16 kHz mono WAV: a tone for the first toneSeconds, then silence up to seconds.
        /// </summary>
        public static string Wav(float seconds, float toneSeconds)
        {
            string path = Path.Combine(Path.GetTempPath(), "take-" + Guid.NewGuid().ToString("N") + ".wav");
            int n = (int)(seconds * 16000);
            AudioClip clip = AudioClip.Create("take", n, 1, 16000, false);
            clip.SetData(Enumerable.Range(0, n).Select(i => i < toneSeconds * 16000 ? 0.37f * (float)Math.Sin(i * 2 * Math.PI * 440 / 16000) : 0f).ToArray(), 0);
            GARRODEX.YuYin.WavUtility.SaveForWav(clip, path);
            return path;
        }
    }

    /// <summary>
    /// The three service stand-ins, started once on free loopback ports; StreamingAssets beside the
    /// tests is pointed at them before anything reads it.
    /// </summary>
    public sealed class Services : IDisposable
    {
        private readonly List<Process> processes = new List<Process>();
        private readonly List<string> lines = new List<string>();

        public readonly int GamePort = FreePort();
        public readonly string UploadLog = Path.GetTempFileName();

        public Services()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "GARVADEX.slnx")))
            {
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            }
            int platform = FreePort(), speech = FreePort();
            Start("dotnet", root + "/stubs/WebServices/bin/Debug/net10.0/WebServices.dll --platform " + platform
                + " --speech " + speech + " --log " + UploadLog, "speech listening");
            Start("mono", root + "/stubs/GameServer/bin/Debug/net48/GameServer.exe " + GamePort, "game server listening");
            string assets = Application.streamingAssetsPath + "/";
            File.WriteAllText(assets + "IP.txt", "http://127.0.0.1:" + platform + "/");
            File.WriteAllText(assets + "XunFeiURL.txt", "ws://127.0.0.1:" + speech + "/");
        }

        /// <summary>
        /// What the services printed so far.
        /// </summary>
        public string Output
        {
            get
            {
                lock (lines)
                {
                    return string.Join("\n", lines);
                }
            }
        }

        private void Start(string program, string arguments, string ready)
        {
            Process p = new Process();
            p.StartInfo = new ProcessStartInfo(program, arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            p.OutputDataReceived += (s, e) =>
            {
                lock (lines)
                {
                    lines.Add(e.Data);
                }
            };
            p.Start();
            p.BeginOutputReadLine();
            processes.Add(p);
            for (int i = 0; i < 300 && !Output.Contains(ready); i++)
            {
                Thread.Sleep(50);
            }
            Assert.Contains(ready, Output);
        }

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            foreach (Process p in processes)
            {
                p.Kill();
            }
        }
    }

    [CollectionDefinition("Player")]
    public class PlayerCollection : ICollectionFixture<Services>
    {
    }
}
