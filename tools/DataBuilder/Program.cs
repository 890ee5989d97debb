// DataBuilder: writes the generated files of the program folder from the
// npm package quran-json and the committed tables data/pages.txt and data/parts.txt.
// Usage: mono DataBuilder.exe <quran-json dist dir> <repo data dir> <output dir>
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;

namespace QuranNavigator.DataBuilder
{
    static class Program
    {
        const string Password = "CAB_PASSWORD_PLACEHOLDER"; // what the readers pass to getCabInfo
        const string Stamp = "databuilder.stamp"; // written last, into the output folder

        // Placeholder fonts from Debian packages (fonts-kacst, fonts-dejavu-core). gdi.rom holds two
        // small families alternating, since qsd_font loads two page fonts into one collection.
        const string FontEven = "/usr/share/fonts/truetype/kacst/KacstScreen.ttf";  // entry 0, even pages
        const string FontOdd = "/usr/share/fonts/truetype/kacst/KacstDigital.ttf";  // odd pages
        const string FontMenu = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";  // data/menu
        const string FontSlide = "/usr/share/fonts/truetype/kacst/KacstBook.ttf";   // data/ARBSQDTP.TTF

        static readonly string[] Reciters = { "basit", "sudes" }; // reciters 0 and 1, files S<sura>.wav
        const int LoImgEntries = 11;    // Data/loImg: an entry for each reciter of Quran.Reciter
        const int Rate = 1000;          // samples a second of the silent 8-bit mono WAV files
        const int BesmSeconds = 2;
        const int PageSlots = 15;       // lines of a page: text lines + sura titles + basmalas
        const int MaxLine = 32;         // GDI+ measures at most 32 character ranges at once
        // Glyph boxes a line of pages 1 and 2 (qsd_font.getRectPage / AyaImage.getRectPage).
        static readonly int[][] FixedLines = { null, new[] { 5, 5, 7, 6, 6, 4, 3 }, new[] { 10, 7, 8, 9, 7, 3 } };

        static string outDir, work;
        static readonly Encoding Utf8 = new UTF8Encoding(false);

        class Aya { public int Sura, Number; public string Text; }

        static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: DataBuilder <quran-json dist dir> <repo data dir> <output dir>");
                return 2;
            }
            outDir = args[2];
            work = Path.Combine(Path.GetTempPath(), "databuilder-" + Process.GetCurrentProcess().Id);
            Directory.CreateDirectory(work);
            try
            {
                var chapters = Chapters(Path.Combine(args[0], "quran.json"));
                var ayas = new List<Aya>();
                foreach (var c in chapters)
                    foreach (var v in List(c["verses"]))
                        ayas.Add(new Aya { Sura = Int(c["id"]), Number = Int(Map(v)["id"]), Text = Clean(Map(v)["text"]) });
                if (ayas.Count != 6236 || chapters.Count != 114) throw new InvalidDataException("quran.json: unexpected size");

                WriteTexts(args[0], chapters, ayas);
                WritePages(ayas, Path.Combine(args[1], "pages.txt"));
                WriteFonts();
                WriteSound(chapters);
                WriteImages();
            }
            finally
            {
                Directory.Delete(work, true);
            }
            File.WriteAllText(Path.Combine(outDir, Stamp), "made by tools/DataBuilder\n");
            Console.WriteLine("DataBuilder: data written to " + outDir);
            return 0;
        }

        // ---- Text lines: line 0 the basmala, then every aya in order --------------------------

        static void WriteTexts(string dist, List<Dictionary<string, object>> chapters, List<Aya> ayas)
        {
            var arabic = new[] { ayas[0].Text }.Concat(ayas.Select(a => a.Text)).ToList();
            // Code page 1256 has neither alef wasla (written as alef) nor the Quranic small signs
            // (dropped).
            Save("tran/arb.txt", To1256(Lines(arabic.Select(s => s.Replace('\u0671', '\u0627')))));
            Save("tran/arb2.txt", To1256(Lines(arabic.Select(Plain))));

            SaveUtf16("lang/ar/chapters.inf", chapters.Select(c => (string)c["name"]));
            SaveUtf16("lang/en/chapters.inf", chapters.Select(c => (string)c["transliteration"]));

            foreach (string file in Directory.GetFiles(dist, "quran_*.json").OrderBy(f => f, StringComparer.Ordinal))
            {
                string code = Path.GetFileNameWithoutExtension(file).Substring(6);
                if (code == "transliteration") continue;
                var tr = Chapters(file);
                var lines = tr.SelectMany(c => List(c["verses"]).Select(v => Clean(Map(v)["translation"]))).ToList();
                if (lines.Count != ayas.Count) throw new InvalidDataException(file + ": unexpected size");
                lines.Insert(0, lines[0]);
                Save("tran/" + code + ".txt", Utf8.GetBytes(Lines(lines)));
                Save("tran/" + code + ".lst", Utf8.GetBytes(Lines(tr.Select(c => Clean(c["translation"])))));
            }
        }

        // Keeps the characters code page 1256 holds (a character that comes back unchanged).
        static byte[] To1256(string text)
        {
            var cp = Encoding.GetEncoding(1256);
            var fits = new Dictionary<char, bool>();
            var sb = new StringBuilder();
            foreach (char ch in text)
            {
                bool ok;
                if (!fits.TryGetValue(ch, out ok)) fits[ch] = ok = cp.GetString(cp.GetBytes(new[] { ch }))[0] == ch;
                if (ok) sb.Append(ch);
            }
            return cp.GetBytes(sb.ToString());
        }

        // The word without its marks: alef wasla as alef, only the letters of code page 1256.
        static string Plain(string text)
        {
            var sb = new StringBuilder();
            foreach (char ch in text.Replace('\u0671', '\u0627'))
            {
                if ((ch >= '\u0621' && ch <= '\u063A') || (ch >= '\u0641' && ch <= '\u064A')) sb.Append(ch);
                else if (ch == ' ' && sb.Length > 0 && sb[sb.Length - 1] != ' ') sb.Append(' ');
            }
            return sb.ToString().Trim();
        }

        // ---- binary/*: one entry <page>.txt a page --------------------------------------------

        static void WritePages(List<Aya> ayas, string pagesFile)
        {
            var index = new Dictionary<string, int>();
            for (int i = 0; i < ayas.Count; i++) index[ayas[i].Sura + ":" + ayas[i].Number] = i;
            int[] start = File.ReadAllLines(pagesFile).Where(l => l.Trim() != "").Select(l => index[l.Trim()]).ToArray();
            if (start.Length != 604) throw new InvalidDataException(pagesFile + ": 604 lines expected");

            string[] names = { "text", "size", "textarab", "textarabHara", "page", "savenewline", "head", "bism", "save" };
            var heads = new string[114];
            for (int p = 1; p <= 604; p++)
            {
                var text = new List<string>(); var size = new List<string>();
                var plain = new List<string>(); var marked = new List<string>();
                var page = new List<string>(); var codes = new Dictionary<string, char>();
                // A glyph is one character, the same one for the same word (or aya-end mark) on a
                // page, from U+FB51 on: Arabic presentation forms, laid out right to left.
                Func<string, string> code = key =>
                {
                    char c;
                    if (!codes.TryGetValue(key, out c)) codes[key] = c = (char)(0xFB51 + codes.Count);
                    return c.ToString();
                };
                var suraStart = new List<int>(); var head = new List<int>(); var bism = new List<int>();
                int slots = p == 207 ? PageSlots - 1 : PageSlots; // 207: title of sura 10 at its foot
                int end = p < 604 ? start[p] : ayas.Count;
                for (int k = start[p - 1]; k < end; k++)
                {
                    Aya a = ayas[k];
                    int g = text.Count;
                    if (a.Number == 1)
                    {
                        suraStart.Add(g);
                        // qsd_font forces page 207's title to its foot (9999) and a basmala on 208.
                        if (p == 208 && g == 0) heads[a.Sura - 1] = "207_9999";
                        else { heads[a.Sura - 1] = p + "_" + g; head.Add(g); slots--; }
                        if (a.Sura != 1 && a.Sura != 9) { bism.Add(g); slots--; }
                    }
                    foreach (string word in a.Text.Split(' '))
                    {
                        text.Add(code(word));
                        plain.Add(Plain(word));
                        marked.Add(word);
                        size.Add((15 + 2 * Plain(word).Length).ToString());
                    }
                    text.Add(code("#" + a.Number)); // aya-end mark
                    plain.Add("x");
                    marked.Add(a.Number.ToString());
                    size.Add("20");
                    page.Add(a.Sura + ":" + a.Number);
                }
                string entry = p + ".txt";
                Entry("text", entry, Lines(text));
                Entry("size", entry, Lines(size));
                Entry("textarab", entry, Lines(plain));
                Entry("textarabHara", entry, Lines(marked));
                Entry("page", entry, Lines(page));
                Entry("savenewline", entry, Lines(LineEnds(p, text.Count, suraStart, slots).Select(n => n.ToString())));
                // An empty head or bism entry would not parse: pages without one get none.
                if (head.Count > 0) Entry("head", entry, string.Join(":", head));
                if (bism.Count > 0) Entry("bism", entry, string.Join(":", bism));
            }
            Directory.CreateDirectory(Path.Combine(work, "save")); // no sign toggles
            foreach (string name in names) Pack(name, "binary/" + name);
            Save("data/head.txt", Utf8.GetBytes(string.Join(":", heads)));
        }

        // Glyph indexes that end a line. A sura starts a line (its title and basmala stand above
        // it); the lines of a page share out its slots, each segment as evenly as it goes.
        static List<int> LineEnds(int p, int n, List<int> suraStart, int slots)
        {
            var sizes = new List<int>();
            if (p < 3)
            {
                int left = n;
                foreach (int box in FixedLines[p])
                    if (left > 0) { sizes.Add(Math.Min(box, left)); left -= sizes.Last(); }
                if (left > 0) throw new InvalidDataException("page " + p + " does not fit getRectPage");
            }
            else
            {
                var bounds = new[] { 0 }.Concat(suraStart.Where(g => g > 0)).Concat(new[] { n }).ToArray();
                int segs = bounds.Length - 1;
                var len = new int[segs]; var lines = new int[segs];
                for (int s = 0; s < segs; s++) { len[s] = bounds[s + 1] - bounds[s]; lines[s] = 1; }
                for (int extra = slots - segs; extra > 0; extra--)
                {
                    int best = -1;
                    for (int s = 0; s < segs; s++)
                        if (len[s] >= 2 * (lines[s] + 1) && (best < 0 || len[s] * lines[best] > len[best] * lines[s])) best = s;
                    if (best < 0) break;
                    lines[best]++;
                }
                for (int s = 0; s < segs; s++)
                    for (int i = 0; i < lines[s]; i++)
                        sizes.Add(len[s] * (i + 1) / lines[s] - len[s] * i / lines[s]);
            }
            // A first line of one glyph would end CalcImage's loop (endID 0) early.
            if (sizes[0] < 2 || sizes.Max() > MaxLine) throw new InvalidDataException("page " + p + ": bad lines");
            var ends = new List<int>();
            int sum = 0;
            foreach (int s in sizes) ends.Add((sum += s) - 1);
            return ends;
        }

        // ---- Fonts, sound, images ---------------------------------------------------------------

        static void WriteFonts()
        {
            string dir = Path.Combine(work, "gdi");
            Directory.CreateDirectory(dir);
            File.Copy(FontEven, Path.Combine(dir, "even.ttf"));
            File.Copy(FontOdd, Path.Combine(dir, "odd.ttf"));
            var files = Enumerable.Range(0, 605).Select(p => Path.Combine(dir, p % 2 == 1 ? "odd.ttf" : "even.ttf"));
            Compact(files.ToArray(), "binary/gdi.rom", dir);
            Save("data/menu", File.ReadAllBytes(FontMenu));
            Save("data/ARBSQDTP.TTF", File.ReadAllBytes(FontSlide));
        }

        // Every aya lasts a second: the wave points of aya a are a-1,a in its sura's file.
        static void WriteSound(List<Dictionary<string, object>> chapters)
        {
            var points = new List<string> { "0," + BesmSeconds };
            foreach (var c in chapters)
                for (int a = 1; a <= List(c["verses"]).Count; a++) points.Add((a - 1) + "," + a);
            string dir = Path.Combine(work, "loImg");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "points.txt"), Lines(points), Encoding.ASCII);
            Compact(Enumerable.Repeat(Path.Combine(dir, "points.txt"), LoImgEntries).ToArray(), "data/loImg", dir);

            foreach (string r in Reciters)
            {
                foreach (var c in chapters)
                    Save("Sound/" + r + "/S" + Int(c["id"]) + ".wav", Wave(List(c["verses"]).Count * Rate));
                Save("Sound/" + r + "/besm.wav", Wave(BesmSeconds * Rate));
            }
        }

        static byte[] Wave(int samples)
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + samples); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            w.Write(16); w.Write((short)1); w.Write((short)1); // PCM, mono
            w.Write(Rate); w.Write(Rate); w.Write((short)1); w.Write((short)8);
            w.Write(Encoding.ASCII.GetBytes("data")); w.Write(samples);
            w.Write(Enumerable.Repeat((byte)128, samples).ToArray()); // 8-bit silence
            return ms.ToArray();
        }

        static void WriteImages()
        {
            Picture("data/bg.png", 490, 695, Color.Transparent, ImageFormat.Png);
            Picture("data/bg2.png", 980, 695, Color.Transparent, ImageFormat.Png);
            Color[] views = { Color.FromArgb(46, 84, 66), Color.FromArgb(40, 60, 96), Color.FromArgb(96, 72, 40) };
            for (int i = 0; i < views.Length; i++)
                Picture("view/" + (i + 1) + ".jpg", 800, 500, views[i], ImageFormat.Jpeg);
        }

        static void Picture(string file, int width, int height, Color color, ImageFormat format)
        {
            using (var bmp = new Bitmap(width, height))
            {
                using (var g = Graphics.FromImage(bmp)) g.Clear(color);
                bmp.Save(Out(file), format);
            }
        }

        // ---- Helpers ----------------------------------------------------------------------------

        static void Entry(string archive, string name, string content)
        {
            string dir = Path.Combine(work, archive);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, name), content, Utf8);
        }

        // Packs the entries of work/<name> (named <page>.txt, in page order) into one archive.
        static void Pack(string name, string target)
        {
            string dir = Path.Combine(work, name);
            var files = Directory.GetFiles(dir).OrderBy(f => int.Parse(Path.GetFileNameWithoutExtension(f))).ToArray();
            Compact(files, target, dir);
        }

        static void Compact(string[] files, string target, string dir)
        {
            new Cab().compactFile(files, Out(target), Password, false, dir.Length + 1);
        }

        static List<Dictionary<string, object>> Chapters(string file)
        {
            return List(Json.Parse(File.ReadAllText(file, Encoding.UTF8))).Select(Map).ToList();
        }

        static List<object> List(object o) { return (List<object>)o; }
        static Dictionary<string, object> Map(object o) { return (Dictionary<string, object>)o; }
        static int Int(object o) { return Convert.ToInt32((double)o); }

        // One line of text: no line breaks inside, single spaces.
        static string Clean(object o)
        {
            return string.Join(" ", ((string)o).Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
        }

        static string Lines(IEnumerable<string> lines) { return string.Join("\r\n", lines); }

        static string Out(string file)
        {
            string path = Path.Combine(outDir, file);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            return path;
        }

        static void Save(string file, byte[] bytes) { File.WriteAllBytes(Out(file), bytes); }

        static void SaveUtf16(string file, IEnumerable<string> lines)
        {
            Save(file, Encoding.Unicode.GetPreamble().Concat(Encoding.Unicode.GetBytes(Lines(lines))).ToArray());
        }
    }
}
