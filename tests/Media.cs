using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// WAV files made for the player's tests, and a message pump that waits for the player.
    /// </summary>
    internal static class Media
    {
        public static readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "talvibex-tests-" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>
        /// A silent 8 kHz, 16-bit mono WAV file of the given length.
        /// </summary>
        public static string Wave(string name, int milliseconds)
        {
            string file = Path.Combine(Folder, name + ".wav");
            int data = 8000 * 2 * milliseconds / 1000;
            using (BinaryWriter w = new BinaryWriter(File.Create(file)))
            {
                w.Write("RIFF".ToCharArray()); w.Write(36 + data); w.Write("WAVE".ToCharArray());
                w.Write("fmt ".ToCharArray()); w.Write(16); w.Write((short)1); w.Write((short)1);
                w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
                w.Write("data".ToCharArray()); w.Write(data); w.Write(new byte[data]);
            }
            return file;
        }

        public static string NotAudio(string name)
        {
            string file = Path.Combine(Folder, name);
            File.WriteAllText(file, "not audio");
            return file;
        }

        /// <summary>
        /// Pumps messages until the condition holds; false after the time runs out.
        /// </summary>
        public static bool Until(Func<bool> condition, int milliseconds = 5000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                    return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
            return true;
        }
    }
}
