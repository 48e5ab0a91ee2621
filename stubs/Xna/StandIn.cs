// Stand-in for XNA Framework 3.1: the stand-in's own terminal and test hooks (not part of XNA).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// The screen is text: the strings drawn in a frame, laid out in rows by Y, then by X. Pads are fed by
    /// queued presses, from standard input lines "[PAD] BUTTON" / "[PAD] signout" or from tests.
    /// </summary>
    public static class StandIn
    {
        struct Piece { public float X, Y, CharWidth, LineHeight; public string Text; }

        static readonly object gate = new object();
        static Queue<KeyValuePair<PlayerIndex, Buttons>> presses = new Queue<KeyValuePair<PlayerIndex, Buttons>>();
        static PlayerIndex heldPad;
        static Buttons held;
        static List<Piece> pieces = new List<Piece>();
        static List<string> sounds = new List<string>();
        static string lastPrinted, screen = "";
        static bool print = true, inputEnded;
        static Thread reader;

        /// <summary>Whether frames and sounds are printed to standard output.</summary>
        public static bool Print { get { return print; } set { print = value; } }
        /// <summary>The text of the last frame composed.</summary>
        public static string Screen { get { return screen; } }
        /// <summary>Names of the cues and sound effects played since the last Reset.</summary>
        public static List<string> Sounds { get { return sounds; } }

        /// <summary>Queues a one-frame press; it is applied on the next frame that follows a frame without a press.</summary>
        public static void Press(PlayerIndex pad, Buttons button)
        {
            lock (gate) presses.Enqueue(new KeyValuePair<PlayerIndex, Buttons>(pad, button));
        }

        /// <summary>Signs that pad's gamer out at the next GamerServicesComponent update.</summary>
        public static void SignOut(PlayerIndex pad) { SignedInGamer.Request(pad); }

        /// <summary>Signs everybody out, empties the queues and sounds, drops the static event handlers, forgets the last frame.</summary>
        public static void Reset()
        {
            SignedInGamer.Reset();
            NetworkSession.Reset();
            lock (gate) { presses.Clear(); held = 0; }
            sounds.Clear();
            pieces.Clear();
            lastPrinted = null;
            screen = "";
        }

        internal static Buttons HeldButton(PlayerIndex pad) { return pad == heldPad ? held : 0; }

        internal static void Sound(string name)
        {
            sounds.Add(name);
            if (print) Console.WriteLine("(sound) " + name);
        }

        internal static void AddText(SpriteFont font, string text, Vector2 topLeft, Vector2 scale)
        {
            string[] lines = text.Replace("\r", "").Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].Length == 0) continue;
                Piece p = new Piece { X = topLeft.X, Y = topLeft.Y + i * font.LineSpacing * scale.Y, Text = lines[i] };
                p.CharWidth = SpriteFont.CharWidth * scale.X;
                p.LineHeight = font.LineSpacing * scale.Y;
                pieces.Add(p);
            }
        }

        internal static void BeginFrame()
        {
            lock (gate)
            {
                if (held != 0) held = 0;
                else if (presses.Count > 0)
                {
                    KeyValuePair<PlayerIndex, Buttons> p = presses.Dequeue();
                    heldPad = p.Key;
                    held = p.Value;
                }
            }
            pieces.Clear();
        }

        internal static void EndFrame()
        {
            screen = Compose();
            if (print && screen != lastPrinted)
            {
                Console.WriteLine(screen);
                Console.WriteLine(new string('-', 40));
                lastPrinted = screen;
            }
        }

        /// <summary>
        /// Rows by Y (less than half a line height apart share a row), then by X; a string starting within one
        /// character width of where the previous ended is appended directly, otherwise after two spaces.
        /// </summary>
        static string Compose()
        {
            List<Piece> items = pieces.OrderBy(p => p.Y).ToList();
            List<string> rows = new List<string>();
            int i = 0;
            while (i < items.Count)
            {
                float top = items[i].Y, half = items[i].LineHeight / 2;
                List<Piece> row = new List<Piece>();
                while (i < items.Count && items[i].Y - top < half) row.Add(items[i++]);
                StringBuilder line = new StringBuilder();
                float end = 0;
                foreach (Piece p in row.OrderBy(p => p.X))
                {
                    if (line.Length > 0 && Math.Abs(p.X - end) >= p.CharWidth) line.Append("  ");
                    line.Append(p.Text);
                    end = p.X + p.Text.Length * p.CharWidth;
                }
                rows.Add(line.ToString());
            }
            return string.Join("\n", rows);
        }

        /// <summary>Reads standard input on a background thread; Game.Run stops once it has ended and its presses are used.</summary>
        internal static void StartReadingInput()
        {
            if (reader != null) return;
            reader = new Thread(delegate()
            {
                string line;
                while ((line = Console.In.ReadLine()) != null) Command(line);
                lock (gate) inputEnded = true;
            });
            reader.IsBackground = true;
            reader.Start();
        }

        internal static bool InputFinished { get { lock (gate) return inputEnded && presses.Count == 0 && held == 0; } }

        static void Command(string line)
        {
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            int pad = 1;
            if (words.Length == 0 || words.Length > 2) return;
            if (words.Length == 2 && (!int.TryParse(words[0], out pad) || pad < 1 || pad > 4)) return;
            string word = words[words.Length - 1];
            Buttons button;
            if (string.Equals(word, "signout", StringComparison.OrdinalIgnoreCase)) SignOut((PlayerIndex)(pad - 1));
            else if (char.IsLetter(word[0]) && Enum.TryParse(word, true, out button) && Enum.IsDefined(typeof(Buttons), button))
                Press((PlayerIndex)(pad - 1), button);
        }
    }
}
