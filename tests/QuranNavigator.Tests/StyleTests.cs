/*
 * Checks the window's styles. Each style lays out the board: its size, the visible labels, the
 * page object and the slide show. Style 5 runs superSlide on two timers and shows the recited aya
 * through AyaImage, and any other style disposes that show. Later tests check which menu items
 * each style hides and which help file Menu_Help opens. Private state is read by reflection
 * through Get, Ctl and Layer, timers are driven by Pump, and every test restores the style,
 * setting or files it changed in a finally block.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuranNavigator;
using Xunit;
using static QuranNavigator.userMnu;
using static QuranNavigator.Tests.Board;

namespace QuranNavigator.Tests
{
    /// <summary>
    /// Menu 86, the six styles (setStyle, display.SetStyle, the slide show of superSlide and
    /// AyaImage), and menu 133, help.
    /// </summary>
    public class StyleTests
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Reads a private control field of the open FrmBoard by name.
        /// </summary>
        private static Control Ctl(string name) { return (Control)typeof(FrmBoard).GetField(name, Any).GetValue(Quran.frmBoard); }
        /// <summary>
        /// The slide show's layers are held in its private array obj; n indexes that array.
        /// </summary>
        private static object Layer(superSlide s, int n) { return Get<Array>(s, "obj").GetValue(n); }
        private static bool Shown(superSlide s, int n) { return Get<bool>(Layer(s, n), "status"); }

        /// <summary>
        /// Switches style through the menu handler, as choosing it by hand does, with the style
        /// number as the tag.
        /// </summary>
        private static void Mode(int style) { Menu("Menu_Mode", style.ToString()); }

        /// <summary>
        /// Unlike Until, it sleeps 10 ms between rounds and returns nothing; with no condition it
        /// runs the full time.
        /// </summary>
        private static void Pump(int ms, Func<bool> done = null)
        {
            Stopwatch w = Stopwatch.StartNew();
            while (w.ElapsedMilliseconds < ms && (done == null || !done()))
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Columns: style, board width, then whether the translation, sura name, second page number
        /// and page object are shown and whether two pages are drawn.
        /// </summary>
        [Theory]
        [InlineData(0, 490, false, true, false, true, false)]
        [InlineData(1, 980, false, true, true, true, true)]
        [InlineData(2, 980, true, true, true, true, false)]
        [InlineData(3, 980, true, true, true, false, false)]
        [InlineData(4, 980, true, false, true, false, false)]
        public void StyleLaysOutTheWindow(int style, int board, bool translation, bool suraName,
            bool secondPageNumber, bool page, bool twoPages)
        {
            TestBoard b = Board.Open();
            int before = b.Style;
            Mode(style);
            try
            {
                display d = b.QuranDisplay;
                Assert.Equal(style, QuranSetting.Default.Style);
                Assert.Equal(new Size(board, 695), d.hBoard.Size);
                // The picture box is the board width scaled by zoom, for example 980 at zoom 1 is
                // 980.
                Assert.Equal((int)(board * QuranSetting.Default.zoom), Ctl("pictureBox1").Width);
                Assert.Equal(translation, Ctl("webBrowser1").Visible);
                Assert.Equal(suraName, b.lblSuraName.Visible);
                Assert.Equal(secondPageNumber, b.lblPageNumberOdd.Visible);
                Assert.True(Ctl("label2").Visible && Ctl("label3").Visible && b.lblPageNumber.Visible);
                Assert.Equal(page, d.qsd != null);
                if (page) Assert.Equal(twoPages, d.qsd.doublepage);
                Assert.Null(d.mySlide);
                // The translation list window is visible only in style 4.
                Assert.Equal(style == 4, Quran.frmTransList != null && Quran.frmTransList.Visible);
            }
            finally
            {
                Mode(before);
            }
        }

        [Fact]
        public void SlideShowRunsAndShowsTheRecitedAya()
        {
            TestBoard b = Board.Open();
            int before = b.Style;
            // Leaving style 5 first makes the Mode(5) below a real change.
            Mode(before == 5 ? 2 : before);
            Mode(5);
            try
            {
                display d = b.QuranDisplay;
                superSlide s = d.mySlide;
                Assert.NotNull(s);
                Assert.Null(d.qsd);
                Assert.False(Ctl("webBrowser1").Visible || b.lblSuraName.Visible || Ctl("label2").Visible
                    || Ctl("label3").Visible || b.lblPageNumber.Visible || b.lblPageNumberOdd.Visible);
                Assert.True(Get<Timer>(s, "tmrCalc").Enabled && Get<Timer>(s, "tmrPaint").Enabled);

                // Layer 6's position before the timers run, to see that they move it.
                Point glyph = Get<Point>(Layer(s, 6), "Position");
                Pump(700);
                // tmrCalc moved the floating glyphs and took a picture from view/; tmrPaint
                // composed the board (its gradient starts in TitleBarColor) into the page image.
                Assert.NotEqual(glyph, Get<Point>(Layer(s, 6), "Position"));
                Assert.True(Shown(s, 1) && Get<object>(Layer(s, 1), "DC") != null);
                Assert.Same(d.hBoard, ((PictureBox)Ctl("pictureBox1")).Image);
                Color c = d.hBoard.GetPixel(32 + 15, 28 + 300), t = QuranSetting.Default.TitleBarColor;
                Assert.True(Math.Abs(c.R - t.R) + Math.Abs(c.G - t.G) + Math.Abs(c.B - t.B) < 30, c.ToString());

                // The same style again is skipped by the Style setter: the show is not restarted.
                Mode(5);
                Assert.Same(s, d.mySlide);

                // Reciting 1:3 brings up layers 26 to 29 within a few timer rounds.
                b.QuranSound.readThisAya(1, 3);
                Pump(300);
                Assert.True(Shown(s, 26) && Shown(s, 27) && Shown(s, 28) && Shown(s, 29));
                AyaImage a = Get<AyaImage>(s, "ayaimage");
                Assert.Equal(1, a.Page);
                AyaImage._myChar[] shown = a.myChar.Where(ch => ch.visible).ToArray();
                // 1:3 is drawn as three visible characters, all of 1:3.
                Assert.Equal(3, shown.Length);
                Assert.All(shown, ch => Assert.True(ch.sura == 1 && ch.aya == 3));

                b.QuranSound.stopSound();
                // Stopping hides layers 26, 28 and 29 at once.
                Assert.False(Shown(s, 26) || Shown(s, 28) || Shown(s, 29));
            }
            finally
            {
                b.QuranSound.stopSound();
                Mode(before == 5 ? 2 : before);
            }
        }

        [Fact]
        public void SlideShowRunsWithoutPictures()
        {
            TestBoard b = Board.Open();
            int before = b.Style;
            string view = Quran.proglocation + "view";
            // The picture folder is moved aside and replaced by an empty one; the show must still
            // run.
            Directory.Move(view, view + ".away");
            Directory.CreateDirectory(view);
            try
            {
                Mode(before == 5 ? 2 : before);
                Mode(5);
                superSlide s = b.QuranDisplay.mySlide;
                Point glyph = Get<Point>(Layer(s, 6), "Position");
                Pump(700);
                Assert.NotEqual(glyph, Get<Point>(Layer(s, 6), "Position"));
                // With no picture to take, layer 1 is never shown.
                Assert.False(Shown(s, 1));
            }
            finally
            {
                Mode(before == 5 ? 2 : before);
                // The empty folder is removed before the real one is moved back, because the move
                // needs a free name.
                Directory.Delete(view);
                Directory.Move(view + ".away", view);
            }
        }

        [Fact]
        public void AnotherStyleDisposesTheSlideShow()
        {
            TestBoard b = Board.Open();
            int before = b.Style;
            Mode(5);
            superSlide s = b.QuranDisplay.mySlide;
            Mode(1);
            try
            {
                Assert.Null(b.QuranDisplay.mySlide);
                // Disposing the show clears both timer fields, so no timer can repaint the board.
                Assert.Null(Get<object>(s, "tmrCalc"));
                Assert.Null(Get<object>(s, "tmrPaint"));
                Pump(500);
                // The gutter between the two pages keeps the background: no slide paints on it.
                Assert.Equal(QuranSetting.Default.BackColor.ToArgb(), b.QuranDisplay.hBoard.GetPixel(490, 328).ToArgb());
            }
            finally
            {
                Mode(before == 5 ? 2 : before);
            }
        }

        /// <summary>
        /// Pages 1 and 2 take fixed word boxes. Later pages are measured by libgdiplus, which
        /// here gives whole lines at random heights (host limit), so a block there may be huge.
        /// </summary>
        [Fact]
        public void AyaImageDrawsOnlyTheGivenAya()
        {
            Board.Open();
            AyaImage a = new AyaImage();
            foreach (int[] sa in Enumerable.Range(1, 7).Select(n => new[] { 1, n })
                .Concat(Enumerable.Range(1, 5).Select(n => new[] { 2, n })))
            {
                // Every block is 800 pixels wide, and getBlock sets Page to the page of the aya.
                using (Bitmap block = a.getBlock(sa[0], sa[1]))
                    Assert.Equal(800, block.Width);
                Assert.Equal(Quran.getPageID(sa[0], sa[1]), a.Page);
                AyaImage._myChar[] shown = a.myChar.Where(ch => ch.visible).ToArray();
                // An aya with no visible character would pass the All check below, so emptiness is
                // tested first.
                Assert.NotEmpty(shown);
                Assert.All(shown, ch => Assert.True(ch.sura == sa[0] && ch.aya == sa[1], sa[0] + ":" + sa[1]));
                // Its end mark with it, but for 1:1's, which is left out.
                Assert.Equal(sa[0] == 1 && sa[1] == 1 ? 0 : 1, shown.Count(ch => ch.arb == "x"));
            }
            // Aya 0 (a basmala item) shows 1:1.
            a.getBlock(2, 0).Dispose();
            Assert.Equal(1, a.Page);
            Assert.All(a.myChar.Where(ch => ch.visible), ch => Assert.True(ch.sura == 1 && ch.aya == 1));
        }

        [Theory]
        [InlineData(0, new[] { 12, 96 })]
        [InlineData(1, new[] { 12, 96 })]
        [InlineData(2, new int[0])]
        [InlineData(3, new int[0])]
        [InlineData(4, new[] { 2, 3, 4, 5, 6, 12, 89, 90, 85 })]
        [InlineData(5, new[] { 78, 79, 80, 97, 33, 112, 9, 96, 90, 88, 10 })]
        public void MenuHidesTheItemsOfTheStyle(int style, int[] hidden)
        {
            Board.Open();
            int before = QuranSetting.Default.Style;
            // Set before the menu is built, so the new menu reads this style.
            QuranSetting.Default.Style = style;
            try
            {
                userMenu m = new menu().MainMenu;
                // Lines of menu.ini with a comma name an item; the second field is its tag.
                foreach (string line in File.ReadAllLines(Quran.proglocation + "data/menu.ini").Where(l => l.Contains(",")))
                {
                    int tag = int.Parse(line.Split(',')[1]);
                    bool off = hidden.Contains(tag) || (tag == 9 && !Quran.installTafseer);
                    Assert.True(m.findItem(tag.ToString()).Visible != off, "style " + style + " item " + tag);
                }
            }
            finally
            {
                QuranSetting.Default.Style = before;
            }
        }

        /// <summary>
        /// Mono's shell execute first runs the file itself when it can be run, so a help file laid
        /// as a small script tells which location Menu_Help handed over.
        /// </summary>
        [Theory]
        [InlineData(1, false, "en")]
        [InlineData(0, false, "en")]
        [InlineData(0, true, "ar")]
        public void HelpHandsTheLanguageHelpElseTheEnglishOneToTheSystem(int language, bool arabicHelp, string opened)
        {
            Board.Open();
            string en = Quran.proglocation + "help/en/help.htm", ar = Quran.proglocation + "help/ar";
            byte[] english = File.ReadAllBytes(en);
            string mark = Path.GetTempFileName();
            int before = QuranSetting.Default.LanguageID;
            try
            {
                // The English help is replaced by a script that writes "en" into the mark file;
                // the Arabic one, when laid, writes "ar".
                LayScript(en, "en", mark);
                if (arabicHelp)
                    LayScript(Directory.CreateDirectory(ar).FullName + "/help.htm", "ar", mark);
                QuranSetting.Default.LanguageID = language;
                Menu("Menu_Help", "133");
                // Waits up to five seconds for the opened script to write its name.
                Pump(5000, () => File.ReadAllText(mark).Trim() != "");
                Assert.Equal(opened, File.ReadAllText(mark).Trim());
            }
            finally
            {
                QuranSetting.Default.LanguageID = before;
                // Restores the English help's bytes and its 644 mode, then removes the Arabic
                // folder and the mark file.
                File.WriteAllBytes(en, english);
                Process.Start("chmod", "644 \"" + en + "\"").WaitForExit();
                if (Directory.Exists(ar)) Directory.Delete(ar, true);
                File.Delete(mark);
            }
        }

        private static void LayScript(string file, string name, string mark)
        {
            File.WriteAllText(file, "#!/bin/sh\necho " + name + " > '" + mark + "'\n");
            // Mode 755 makes the file runnable, so shell execute runs it instead of opening it.
            Process.Start("chmod", "755 \"" + file + "\"").WaitForExit();
        }
    }
}
