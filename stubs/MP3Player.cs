// Stand-in for the MCI media player, which cannot run here (no sound device). It opens the real
// file, takes its length from the WAV header, counts the position by the clock while playing and
// raises EndOfStream when the end of the file is reached. Nothing is heard.
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace QuranNavigator
{
    public class MP3Player
    {
        public delegate void EndOfStreamEventHandler(object sender, EndOfStreamEventArgs e);
        public event EndOfStreamEventHandler EndOfStream;

        private readonly Stopwatch clock = new Stopwatch();
        private readonly Timer endTimer = new Timer();
        private ulong startMs;
        private ulong lengthMs;

        public string FileName { get; private set; }

        public MP3Player()
        {
            endTimer.Interval = 100;
            endTimer.Tick += delegate
            {
                if (clock.IsRunning && CurrentPosition >= lengthMs)
                {
                    Stop();
                    if (EndOfStream != null)
                        EndOfStream(this, new EndOfStreamEventArgs());
                }
            };
        }

        /// <summary>
        /// Milliseconds from the start of the file.
        /// </summary>
        public ulong CurrentPosition
        {
            get { return Math.Min(lengthMs, startMs + (ulong)clock.ElapsedMilliseconds); }
        }

        public ulong Length
        {
            get { return lengthMs; }
        }

        public bool IsPlaying
        {
            get { return clock.IsRunning; }
        }

        public void OpenAt(string file, ulong ms)
        {
            Stop();
            lengthMs = ReadLength(file);
            FileName = file;
            startMs = Math.Min(ms, lengthMs);
            clock.Restart();
            endTimer.Start();
        }

        public void Stop()
        {
            clock.Reset();
            endTimer.Stop();
            FileName = null;
        }

        // Pause and resume in turn.
        public void Pause()
        {
            if (FileName == null) return;
            if (clock.IsRunning)
                clock.Stop();
            else
                clock.Start();
        }

        public void Seek(ulong ms)
        {
            if (FileName == null) return;
            startMs = Math.Min(ms, lengthMs);
            bool running = clock.IsRunning;
            clock.Reset();
            if (running) clock.Start();
        }

        // Length in ms from the RIFF header: data chunk size / byte rate of the fmt chunk.
        private static ulong ReadLength(string file)
        {
            using (BinaryReader r = new BinaryReader(File.OpenRead(file)))
            {
                if (new string(r.ReadChars(4)) != "RIFF") throw new InvalidDataException(file + " is not a WAV file");
                r.ReadInt32();
                if (new string(r.ReadChars(4)) != "WAVE") throw new InvalidDataException(file + " is not a WAV file");
                uint byteRate = 0;
                while (r.BaseStream.Position + 8 <= r.BaseStream.Length)
                {
                    string id = new string(r.ReadChars(4));
                    uint size = r.ReadUInt32();
                    if (id == "fmt ")
                    {
                        r.ReadBytes(8);
                        byteRate = r.ReadUInt32();
                        r.ReadBytes((int)size - 12);
                    }
                    else if (id == "data")
                    {
                        if (byteRate == 0) throw new InvalidDataException(file + " has no fmt chunk");
                        return (ulong)size * 1000 / byteRate;
                    }
                    else
                        r.BaseStream.Seek(size, SeekOrigin.Current);
                }
                throw new InvalidDataException(file + " has no data chunk");
            }
        }
    }
}
