/*
 * Drives the game from typed text commands. Start reads the settings and points the engine's data
 * path, output writer and log at this host. It names layers 8 to 13, routes the game's two fixed
 * service address prefixes to a local service, builds the assets, sets each era bundle's address,
 * registers both scenes and loads "Loader". It returns Run, which Main calls once with an empty
 * line and then once per input line; each call turns the line into input events and frames, then
 * returns and clears whatever s_out gathered meanwhile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Plays the Unity player's part: loads the "Loader" scene, then runs frames and the player's
    /// typed commands, one a line (see README).
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// One writer serves the whole launch: the engine prints into it through Engine.Out, and
        /// Run empties it after each command, so each result holds only that command's output.
        /// </summary>
        static StringWriter s_out = new StringWriter();

        public static int Main(string[] args)
        {
            // Log lines go to standard error, so standard output carries only what the screen
            // printed.
            Func<string, string> game = Start(args, line => Console.Error.WriteLine(line));
            // An empty line runs no command, so this first call returns only what loading the
            // Loader scene printed.
            Console.Write(game(""));
            string command;
            // The quit flag is checked before each read, so the loop ends once it is set or when
            // input runs out.
            while (!Engine.QuitRequested && (command = Console.ReadLine()) != null)
            {
                Console.Write(game(command));
            }
            return 0;
        }

        /// <summary>
        /// Starts the game; the function it gives runs one command and returns what the screen
        /// printed meanwhile. Tests load a fresh copy of this assembly per launch.
        /// </summary>
        public static Func<string, string> Start(string[] args, Action<string> log)
        {
            // Settings come first, because DataDir, BundleDir and DownloadRate below are taken
            // from them.
            Settings.Read(args);
            Directory.CreateDirectory(Settings.DataDir);
            Engine.PersistentDataPath = Settings.DataDir;
            Engine.Out = s_out;
            Engine.Log = log;
            string[] layers = { "Player", "Platform", "PlatformJump", "Floor", "CoinMagnet", "BehindScientist" };
            for (int i = 0; i < layers.Length; i++)
            {
                // The names fill slots 8 to 13 in order, so "Player" is 8 and "BehindScientist" is
                // 13.
                Engine.LayerNames[8 + i] = layers[i];
            }
            // The game's web service runs on this machine; its fixed addresses are sent there.
            string service = GameService.Start();
            Engine.MapUrl = url => url.StartsWith("http://game-service.example/") || url.StartsWith("http://game-server.example/")
                ? service + url.Substring(url.IndexOf('/', 7) + 1) : url;

            // The flag is set only while Assets.Build runs.
            Engine.CreatingAssets = true;
            Assets.Build();
            Engine.CreatingAssets = false;
            // The era bundles' address (m_url): the files of --bundles, read at once, or served
            // over HTTP at --download-rate.
            string bundles = Settings.DownloadRate > 0 ? BundleServer.Start(Settings.BundleDir, Settings.DownloadRate)
                : new Uri(Settings.BundleDir + Path.DirectorySeparatorChar).AbsoluteUri;
            // The file form of the base ends in a separator, so each era's bundle name appends
            // directly to make a full address.
            for (int era = 0; era < Assets.BundleUrls.Length; era++)
            {
                Assets.BundleUrls[era] = bundles + Assets.BundleNames[era];
            }
            // Both scenes are registered by name before any load, but only Loader is built now;
            // TimeRunner is built when it is loaded by name.
            Engine.AddScene("Loader", LoaderScene.Build);
            Engine.AddScene("TimeRunner", GameScene.Build);
            Engine.LoadScene("Loader");
            return Run;
        }

        static string Run(string line)
        {
            // Runs of spaces give no empty words, so "tap  Play" is read as two words.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0)
            {
                try
                {
                    Command(words);
                }
                catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
                {
                    s_out.WriteLine("bad command: " + line);
                }
            }
            string printed = s_out.ToString();
            // Clearing the builder empties the same writer that Engine.Out holds, so later output
            // still lands in it.
            s_out.GetStringBuilder().Clear();
            return printed;
        }

        static void Command(string[] words)
        {
            // Most commands set one input and run one frame so the game sees it. "wait" runs for
            // the given seconds, "show" only prints, and "quit" runs no frame.
            switch (words[0])
            {
                case "tap":
                    // The count defaults to 1, so "tap Play 2" presses the second visible Play
                    // button.
                    Tap(words[1], words.Length > 2 ? int.Parse(words[2]) : 1);
                    break;
                case "swipe":
                    // The invariant culture reads "0.5" the same on every locale. Without seconds
                    // the swipe takes three frames.
                    Swipe(words[1], words.Length > 2 ? float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture) : 0);
                    break;
                case "tilt":
                    // Any word but left or right sets x to 0, which holds the device level.
                    Engine.Acceleration = new Vector3(words[1] == "left" ? -1 : words[1] == "right" ? 1 : 0, 0, 0);
                    Engine.Frame();
                    break;
                case "key":
                    // Always the Escape key, whatever word follows.
                    Engine.Key(KeyCode.Escape);
                    Engine.Frame();
                    break;
                case "wait":
                    Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case "show":
                    Show.Screen(s_out);
                    break;
                case "net":
                    // Any word but "off" makes the network reachable.
                    Engine.Reachability = words[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                    Engine.Frame();
                    break;
                case "call":
                    // "ringing" and "offhook" map to their phone states; any other word means
                    // idle.
                    com.plugin.googleplus.BBCallReceiver.PhoneState(words[1] == "ringing" ? "EXTRA_STATE_RINGING"
                        : words[1] == "offhook" ? "EXTRA_STATE_OFFHOOK" : "EXTRA_STATE_IDLE");
                    Engine.Frame();
                    break;
                case "focus":
                    Engine.Focus(words[1] != "off");
                    Engine.Frame();
                    break;
                case "opponent":
                    Opponent(words);
                    Engine.Frame();
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    s_out.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }

        /// <summary>Presses the n-th visible button with that name, as a finger would.</summary>
        static void Tap(string name, int n)
        {
            // The count starts at 1 and follows the order in which Show.Buttons yields the
            // buttons.
            List<MonoBehaviour> buttons = Show.Buttons().Where(b => b.name == name).ToList();
            if (buttons.Count >= n)
            {
                // Buttons yields only tk2dUIItem or tk2dButton, so anything that is not the first
                // is the second.
                if (buttons[n - 1] is tk2dUIItem item)
                    item.SimulateClick();
                else
                    ((tk2dButton)buttons[n - 1]).SimulateClick();
            }
            else if (Engine.GuiButtons.Contains(name))
            {
                // With no scene button of that name, an immediate-mode GUI button is named in
                // Engine.PressGui before the frame runs.
                Engine.PressGui = name;
            }
            else
            {
                s_out.WriteLine("no visible button: " + name);
                // A failed tap returns before the frame, so the game does not advance.
                return;
            }
            Engine.Frame();
        }

        /// <summary>A finger drawn 300 pixels across the screen over three frames, or moving for the given seconds.</summary>
        static void Swipe(string direction, float seconds)
        {
            // The finger starts at the screen centre. Any direction but left, right or up moves it
            // down.
            Vector2 start = new Vector2(Screen.width / 2, Screen.height / 2);
            Vector2 move = direction == "left" ? new Vector2(-300, 0) : direction == "right" ? new Vector2(300, 0)
                : direction == "up" ? new Vector2(0, 300) : new Vector2(0, -300);
            Engine.Touch(new Touch(start, Vector2.zero, TouchPhase.Began));
            Engine.Frame();
            // With the seconds at 0, one Moved step covers all 300 pixels, giving three frames in
            // total. At 30 frames a second, 0.5 s gives 15 steps of 20 pixels each.
            int frames = Math.Max(1, (int)(seconds * Engine.FrameRate));
            for (int i = 1; i <= frames; i++)
            {
                // Position i/frames of the way along ends exactly at start + move; the delta is
                // one step's share.
                Engine.Touch(new Touch(start + move * i / frames, move / frames, TouchPhase.Moved));
                Engine.Frame();
            }
            Engine.Touch(new Touch(start + move, Vector2.zero, TouchPhase.Ended));
            Engine.Frame();
        }

        /// <summary>
        /// The multiplayer opponent's device: it joins, sends its running score ("score N"), its health
        /// ("health H") or its final result ("final SCORE DISTANCE COINS") in the game's message format,
        /// invites, or leaves.
        /// </summary>
        static void Opponent(string[] words)
        {
            // Each case reports whether the client took the event; false prints "no room".
            bool done;
            switch (words[1])
            {
                case "join": done = RealTimeMultiplayerClient.OpponentJoins(); break;
                case "leave": done = RealTimeMultiplayerClient.OpponentLeaves(); break;
                case "invite": done = RealTimeMultiplayerClient.InviteArrives(); break;
                case "score":
                    // 'I' followed by the score's 4 bytes in this machine's byte order from
                    // BitConverter, so "score 120" sends 5 bytes.
                    done = RealTimeMultiplayerClient.OpponentSends(false, new byte[] { (byte)'I' }.Concat(BitConverter.GetBytes(int.Parse(words[2]))).ToArray());
                    break;
                case "health":
                    // 'H' followed by the 8 bytes of a double, 9 bytes in all.
                    done = RealTimeMultiplayerClient.OpponentSends(false, new byte[] { (byte)'H' }.Concat(BitConverter.GetBytes(double.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture))).ToArray());
                    break;
                case "final":
                    byte[] name = Encoding.ASCII.GetBytes("Opponent");
                    byte[][] fields = { name, BitConverter.GetBytes(int.Parse(words[2])), BitConverter.GetBytes(int.Parse(words[3])), BitConverter.GetBytes(int.Parse(words[4])) };
                    // The header is 'F' and then each field's length, here 8, 4, 4, 4. With the
                    // fields appended, the message is 1 + 4 + 8 + 12 = 25 bytes.
                    byte[] head = { (byte)'F', (byte)fields[0].Length, (byte)fields[1].Length, (byte)fields[2].Length, (byte)fields[3].Length };
                    done = RealTimeMultiplayerClient.OpponentSends(true, head.Concat(fields.SelectMany(f => f)).ToArray());
                    break;
                default:
                    // Thrown so that Run prints "bad command" for an unknown opponent action.
                    throw new FormatException();
            }
            if (!done)
                s_out.WriteLine("opponent " + words[1] + ": no room for it");
        }
    }
}
