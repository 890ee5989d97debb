/*
 * Drives recitation end to end on an opened board. Each test clicks an aya, picks a menu item or
 * presses a play-bar button through its private handler, then checks the outcome in several
 * places: the sound queue (the first nsoundItem entries of soundItem), the coloured characters and
 * the bar's pixels. The player moves on by its timers, so later states are awaited with Until,
 * which pumps the message loop. The constructor pins zoom, style and page so word boxes and bar
 * coordinates are fixed, and Dispose stops sound and puts reciter 0 and page 1 back. The last
 * tests call sound's queue methods directly.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static QuranNavigator.Tests.Board;

namespace QuranNavigator.Tests
{
    /// <summary>
    /// Recitation through the player stand-in (an aya of the built data lasts a second), job by
    /// job; then the queue rules of sound beneath them.
    /// </summary>
    public class RecitationTests : IDisposable
    {
        /// <summary>
        /// Shared by every test of the class; opened in the constructor and put back in Dispose.
        /// </summary>
        private readonly TestBoard board;
        private sound Sound { get { return board.QuranSound; } }

        public RecitationTests()
        {
            board = Board.Open();
            // Hover and Bar pass unscaled coordinates to the mouse handlers, so the tests need
            // zoom 1; setSize runs only when the zoom differs.
            if (QuranSetting.Default.zoom != 1f)
                board.setSize(1f);
            board.Style = 1;
            board.Page = 2;   // pages 2 and 1: fixed word boxes
        }

        public void Dispose()
        {
            Sound.stopSound();
            board.closeMenu();
            // Several tests set ReciterID directly or through the menu; reciter 0 is put back so
            // File("basit", ...) holds in the next test.
            if (QuranSetting.Default.ReciterID != 0)
                board.setReader(0);
            board.Page = 1;
        }

        // Opens the main menu on an aya, as a right click does, and chooses the item of that tag.
        private void Menu(int sura, int aya, string handler, string tag)
        {
            // Must come first: the handler gets only a tag, so the aya it acts on is the one given
            // to displayMenu here.
            board.displayMenu(board, 0, 0, sura, aya, sura, aya, sura, aya);
            // Call invokes the non-public handler by reflection; the menuitems instance is the
            // sender and carries the tag the handler switches on.
            Call(typeof(menu), board.QuranMenu, handler, new userMnu.menuitems { Tag = tag }, EventArgs.Empty);
        }

        private void Mouse(string handler, MouseButtons b, float x, float y)
        {
            // The handlers receive a one-click MouseEventArgs with no wheel delta; the sender is
            // null and coordinates are cut to whole pixels.
            Call(typeof(FrmBoard), board, handler, null, new MouseEventArgs(b, 1, (int)x, (int)y, 0));
        }

        private void Hover(int sura, int aya)
        {
            // signID == 0 keeps the aya's word characters; First throws when no such character is
            // on the shown pages.
            RectangleF r = board.QuranDisplay.qsd.pageChar.First(c => c.sura == sura && c.aya == aya && c.signID == 0).RC;
            // Moves to the centre of that box, which marks the aya under the pointer for the next
            // mouse up.
            Mouse("pictureBox1_MouseMove", MouseButtons.None, r.X + r.Width / 2, r.Y + r.Height / 2);
        }

        private void Bar(int button)   // 0 prev, 1 play, 2 pause, 3 stop, 4 next
        {
            // A move comes before the release, as in a real click; x is button * 40 + 25, so pause
            // (2) is pressed at 105.
            Mouse("pictureBox2_MouseMove", MouseButtons.None, button * 40 + 25, 12);
            Mouse("pictureBox2_MouseUp", MouseButtons.Left, button * 40 + 25, 12);
        }

        // Pumps the message loop (the player's timers) until the condition holds, for a time at most.
        private static bool Until(Func<bool> done, int ms = 4000)
        {
            Stopwatch w = Stopwatch.StartNew();
            // Application.DoEvents lets the player's WinForms timers fire between checks.
            while (!done() && w.ElapsedMilliseconds < ms)
                Application.DoEvents();
            // Checked once more after the loop, so a condition met right at the deadline still
            // counts.
            return done();
        }

        private string[] Queue()
        {
            // soundItem can be longer than the queue (509 slots for 10 items in a later test), so
            // it is cut at nsoundItem.
            return Sound.soundItem.Take(Sound.nsoundItem).Select(m => m.sura + ":" + m.aya).ToArray();
        }

        private string Span()
        {
            // For example "2:0 - 2:286 (287)"; it throws on an empty queue.
            return Queue().First() + " - " + Queue().Last() + " (" + Sound.nsoundItem + ")";
        }

        private static void AsksForActivation(Action run)
        {
            // As the asserts read it, the first entry is the dialog's form name and the second is
            // its text.
            var boxes = Board.Unattended(run);
            Assert.Equal("MessageBoxForm", boxes[0]);
            Assert.Contains("needs activation", boxes[1]);
        }

        private static string File(string reciter, string name)
        {
            return Quran.soundlocation + reciter + "\\" + name;
        }

        [Fact]
        public void ClickOnAnAyaRecitesItAndTheBarHidesAtItsEnd()
        {
            Hover(1, 3);
            // The mouse up at (0, 0) still recites 1:3: the aya comes from the hover, not from the
            // release point.
            Mouse("pictureBox1_MouseUp", MouseButtons.Left, 0, 0);
            Assert.Equal(new[] { "1:3" }, Queue());
            Assert.Equal(File("basit", "S1.wav"), Sound.soundItem[0].mediaSrc);
            // With a second per aya, the third aya of S1.wav spans 2.0 to 3.0.
            Assert.Equal(new[] { 2.0, 3.0 }, new[] { Sound.soundItem[0].startPos, Sound.soundItem[0].endPos });
            Assert.True(board.pictureBox2.Visible);
            qsd_font q = board.QuranDisplay.qsd;
            Color reciting = QuranSetting.Default.RecitingColor;
            foreach (var c in q.pageChar.Where(c => c.signID == 0))
                Assert.Equal(c.sura == 1 && c.aya == 3, c.color == reciting);
            Bitmap bar = (Bitmap)board.pictureBox2.Image;   // one item: no prev button
            Assert.Equal(bar.GetPixel(5, 12), bar.GetPixel(25, 12));

            // The single item ends after about a second; the end of reading hides the bar and
            // clears the colour.
            Assert.True(Until(() => !Quran.isReading));
            Assert.False(board.pictureBox2.Visible);
            Assert.DoesNotContain(q.pageChar, c => c.color == reciting);
        }

        [Fact]
        public void ShiftClickRecitesTheSuraAndCtrlClickFromTheAyaOnNeedsActivation()
        {
            qsd_font q = board.QuranDisplay.qsd;
            Hover(1, 5);
            // The third argument picks the click kind: 2 queues the whole sura (1:1 - 1:7 here), 1
            // from the aya on, 0 a plain click.
            q.chkMouseUp(Point.Empty, false, 2);
            Assert.Equal(Enumerable.Range(1, 7).Select(a => "1:" + a), Queue());
            // The first queued aya is made the current one even though 1:5 was clicked.
            Assert.Equal(1, Quran.MouseClickAya);
            Bitmap bar = (Bitmap)board.pictureBox2.Image;   // a queue: the prev button is drawn
            Assert.NotEqual(bar.GetPixel(5, 12), bar.GetPixel(25, 12));
            // While it recites: from here to the Qur'an's end reaches past sura 2. Refused, the
            // recitation stops and its bar, Next with it, goes.
            AsksForActivation(() => q.chkMouseUp(Point.Empty, false, 1));
            Assert.Equal(0, Sound.nsoundItem);
            Assert.False(Quran.isReading);
            Assert.False(board.pictureBox2.Visible);
            Assert.False(Sound.mplayer.IsPlaying);

            // A plain click on a basmala (or on 1:1) recites the sura; off the ayas, nothing.
            Hover(2, 0);
            q.chkMouseUp(Point.Empty, false, 0);
            // The basmala comes as item 2:0, before 2:1.
            Assert.Equal(new[] { "2:0", "2:1" }, Queue().Take(2));
            Sound.stopSound();
            // (1, 1) is off every aya, so no aya stays under the pointer; clsSound then empties
            // the queue so the last click shows it queues nothing.
            Mouse("pictureBox1_MouseMove", MouseButtons.None, 1, 1);
            Sound.clsSound();
            q.chkMouseUp(Point.Empty, false, 0);
            Assert.False(Quran.isReading);
        }

        [Fact]
        public void MenusReciteTheAyaTheSuraAndThePartAndStop()
        {
            Menu(1, 3, "Menu_Click", "2");
            Assert.Equal(new[] { "1:3" }, Queue());
            Menu(2, 10, "Menu_Click", "3");
            // 287 items: the basmala 2:0 plus the 286 ayas.
            Assert.Equal("2:0 - 2:286 (287)", Span());
            // The basmala is played from its own file.
            Assert.Equal(File("basit", "besm.wav"), Sound.soundItem[0].mediaSrc);
            Menu(2, 10, "Menu_Click", "4");
            Assert.False(Quran.isReading);
            Assert.False(board.pictureBox2.Visible);

            // Tag 90 queues the part that holds 2:150, 111 ayas from 2:142.
            Menu(2, 150, "Menu_Click", "90");   // part 2: 2:142 - 2:252
            Assert.Equal("2:142 - 2:252 (111)", Span());
            // The board turns at once to page 22.
            Assert.Equal(22, board.Page);
            // After one second 2:143 becomes current and the page follows it through getPageID.
            Assert.True(Until(() => Quran.MouseClickAya == 143));
            Assert.Equal(Quran.getPageID(2, 143), board.Page);
        }

        [Fact]
        public void LongReadingModesQueueWhatTheirCaptionsSayAndTheRecitedAyaTurnsThePage()
        {
            board.displayMenu(board, 0, 0, 2, 150, 2, 150, 2, 150);
            // The captions of the long-read submenu (item 89) come from allstring, starting at
            // entry 90.
            Assert.Equal(Quran.allstring.Skip(90).Take(5), board.QuranMenu.MainMenu.findItem("89").child.Take(5).Select(c => c.Text));
            Menu(2, 150, "Menu_longRead", "0");   // to the sura's end
            // 137 items: 2:150 to 2:286.
            Assert.Equal("2:150 - 2:286 (137)", Span());
            Menu(2, 150, "Menu_longRead", "1");   // to the part's end
            // 103 items: 2:150 to 2:252.
            Assert.Equal("2:150 - 2:252 (103)", Span());
            Menu(2, 150, "Menu_longRead", "3");   // this sura to the part's end
            // 253 items: the basmala 2:0 and 2:1 to 2:252.
            Assert.Equal("2:0 - 2:252 (253)", Span());
            // Modes 2 and 4 reach past sura 2, so they are refused and nothing is queued.
            AsksForActivation(() => Menu(2, 150, "Menu_longRead", "2"));   // to the Qur'an's end
            Assert.Equal(0, Sound.nsoundItem);
            AsksForActivation(() => Menu(2, 150, "Menu_longRead", "4"));   // from this sura on
            Assert.Equal(0, Sound.nsoundItem);
            Sound.stopSound();

            Menu(2, 5, "Menu_longRead", "0");   // 2:5 ends page 2, 2:6 opens page 3
            Assert.Equal(2, board.Page);
            // When 2:6 starts, the board turns to page 3 and selects that aya.
            Assert.True(Until(() => Quran.MouseClickAya == 6));
            Assert.Equal(3, board.Page);
            qsd_font q = board.QuranDisplay.qsd;
            Assert.Equal(q.getAyaInPage(2, 6), q.selectedAya);
        }

        [Fact]
        public void ReciterChoiceTakesItsFilesAndWavePointsEvenMidRecitation()
        {
            board.displayMenu(board, 0, 0, 1, 1, 1, 1, 1, 1);
            // The reciter submenu (item 6) tags its children with reciter numbers.
            Assert.Equal(new[] { "0", "1" }, board.QuranMenu.MainMenu.findItem("6").child.Take(2).Select(c => c.Tag));
            Menu(1, 1, "Menu_SetReader", "1");
            Assert.Equal(1, QuranSetting.Default.ReciterID);
            Menu(2, 1, "Menu_Click", "3");   // reciter 1 has no basmala
            Assert.Equal("2:1 - 2:286 (286)", Span());
            Assert.Equal(File("sudes", "S2.wav"), Sound.soundItem[0].mediaSrc);

            // The item already playing keeps its file; from item 1 on the files are rebuilt for
            // reciter 0, and the queue length stays 286.
            Menu(2, 1, "Menu_SetReader", "0");   // taken at the next aya
            Assert.True(Until(() => Sound.cursoundItem == 1));
            Assert.Equal(286, Sound.nsoundItem);
            Assert.Equal(File("basit", "S2.wav"), Sound.soundItem[1].mediaSrc);
        }

        [Fact]
        public void PlayBarButtonsActOnTheQueue()
        {
            Menu(1, 1, "Menu_Click", "3");
            Bar(4);
            // Next moves to item 1 (1:2), which starts one second into S1.wav.
            Assert.Equal(1, Sound.cursoundItem);
            Assert.Equal(2, Quran.MouseClickAya);
            Assert.True(Sound.mplayer.CurrentPosition >= 1000);
            Bar(0);
            Bar(0);   // stays on the first
            // Prev stops at the first item instead of going below 0.
            Assert.Equal(0, Sound.cursoundItem);
            for (int i = 0; i < 8; i++)
                Bar(4);   // stays on the last
            // Eight Next presses stop at index 6, the last of 1:1 - 1:7.
            Assert.Equal(6, Sound.cursoundItem);
            Bar(2);
            ulong at = Sound.mplayer.CurrentPosition;
            Until(() => false, 300);
            // While paused, the position stays the same over 300 ms of pumped events.
            Assert.Equal(at, Sound.mplayer.CurrentPosition);
            Bar(1);
            Assert.True(Sound.mplayer.IsPlaying);
            board.nv.setSelect(2);   // the pressed look moves from play to pause
            Bitmap bar = (Bitmap)board.pictureBox2.Image;
            Assert.Equal(bar.GetPixel(139, 16), bar.GetPixel(58, 16));   // play looks as stop does
            Assert.NotEqual(bar.GetPixel(139, 16), bar.GetPixel(98, 16));
            board.nv.setSelect(1);
            // Stop ends reading and hides the bar, as the queue's end does.
            Bar(3);
            Assert.False(Quran.isReading);
            Assert.False(board.pictureBox2.Visible);

            // Back from 2:0 (besm.wav) to 1:7, the end of a run in S1.wav: S1.wav is opened again.
            Menu(1, 1, "Menu_longRead", "3");   // 1:1 - 2:141
            for (int i = 0; i < 7; i++)
                Bar(4);
            // Seven Next presses from 1:1 land on item 7, the basmala 2:0.
            Assert.Equal(File("basit", "besm.wav"), Sound.mplayer.FileName);
            Bar(0);
            Assert.Equal(File("basit", "S1.wav"), Sound.mplayer.FileName);
        }

        [Fact]
        public void StoredFavouritePlaysItsRangesWithTheirReciters()
        {
            // Sura 1 with reciter 1, then 2:1 - 2:5 with reciter 0 (suras stored from 0).
            QuranSetting.Default.favourite = "Mix@0;1;0;7;1|1;1;1;5;0#@_@#Split@0;1;0;3;1|0;4;0;7;0";
            try
            {
                Menu(1, 1, "Menu_Favorite", "1");
                // The reciter 0 range in sura 2 brings the basmala 2:0 before 2:1 - 2:5.
                Assert.Equal(Enumerable.Range(1, 7).Select(a => "1:" + a)
                    .Concat(Enumerable.Range(0, 6).Select(a => "2:" + a)), Queue());
                // Each range takes the files of its own reciter, whatever ReciterID is.
                Assert.Equal(File("sudes", "S1.wav"), Sound.soundItem[0].mediaSrc);
                Assert.Equal(File("basit", "besm.wav"), Sound.soundItem[7].mediaSrc);
                Assert.Equal(File("basit", "S2.wav"), Sound.soundItem[8].mediaSrc);
                // Playing a favourite leaves the chosen reciter unchanged.
                Assert.Equal(0, QuranSetting.Default.ReciterID);

                // 1:1 - 1:3 of reciter 1, 1:4 - 1:7 of reciter 0: two runs. Reciter 1 chosen while
                // they play takes the whole queue, which is then one run.
                Menu(1, 1, "Menu_Favorite", "2");
                // Item 3 (1:4) begins a new run because its reciter, and so its file, differs from
                // 1:3's.
                Assert.True(Sound.soundItem[3].isStart);
                Menu(1, 1, "Menu_SetReader", "1");
                // The new reciter takes effect from the item after the current one; by the time
                // item 2 plays, item 3 has been rebuilt.
                Assert.True(Until(() => Sound.cursoundItem == 2));
                Assert.Equal(File("sudes", "S1.wav"), Sound.soundItem[3].mediaSrc);
                Assert.False(Sound.soundItem[3].isStart);
            }
            finally
            {
                QuranSetting.Default.favourite = "";
            }
        }

        [Fact]
        public void SuraPastTheTrialShowsTheActivationMessageAndQueuesNothing()
        {
            // Tag 3 on sura 3 is refused as past the trial, and no bar is shown.
            AsksForActivation(() => Menu(3, 1, "Menu_Click", "3"));
            Assert.Equal(0, Sound.nsoundItem);
            Assert.False(board.pictureBox2.Visible);
        }

        [Fact]
        public void AddAyasQueuesBasmalasOnceRepeatsAyasAndSkipsBasmalaForSura1AndReciter1()
        {
            Sound.clsSound();
            // Sura 1 aya 6 to sura 2 aya 2, each aya twice; the basmala 2:0 is queued once.
            Sound.addAyas(1, 6, 2, 2, 2);
            Assert.Equal(new[] { "1:6", "1:6", "1:7", "1:7", "2:0", "2:1", "2:1", "2:2", "2:2" }, Queue());
            Sound.clsSound();
            // An end aya of -1 runs to the sura's end, 2:286.
            Sound.addAyas(2, 284, 2, -1);
            Assert.Equal(new[] { "2:284", "2:285", "2:286" }, Queue());
            Sound.clsSound();
            // Sura 0 queues nothing.
            Sound.addAyas(0, 1, 1, 7);
            Assert.Equal(0, Sound.nsoundItem);
            QuranSetting.Default.ReciterID = 1;   // Dispose sets reciter 0 back
            // With reciter 1 the basmala 2:0 is left out, so only 2:1 is queued.
            Sound.addAyas(2, 0, 2, 1);
            Assert.Equal(new[] { "2:1" }, Queue());
        }

        [Fact]
        public void SoundInitialStartsARunAtEachBreakInSuraAyaOrFile()
        {
            Sound.clsSound();
            Sound.addAyas(1, 6, 2, 1);   // 1:6 1:7 | 2:0 (besm.wav) | 2:1
            QuranSetting.Default.ReciterID = 1;
            Sound.addAya(2, 2);          // another reciter's file
            QuranSetting.Default.ReciterID = 0;
            Sound.addAya(2, 3);
            Sound.addAya(2, 3);          // the same aya again
            Sound.soundInitial();
            // Runs break at 2:0 and 2:1 (file changes), at 2:2 (reciter 1's file), at the first
            // 2:3 (back to reciter 0), and at the second 2:3 (the aya does not move on).
            Assert.Equal(new[] { true, false, true, true, true, true, true }, Sound.soundItem.Take(7).Select(m => m.isStart));
            Assert.All(new[] { 1, 2, 3, 4, 5, 6 }, i => Assert.True(Sound.soundItem[i].isEnd));
            // soundInitial leaves isInvalidate cleared.
            Assert.False(Sound.isInvalidate);
        }

        [Fact]
        public void MakeRepeatCopiesTheQueueAndTheWrapReopensTheFile()
        {
            Sound.clsSound();
            Sound.addAyas(1, 1, 1, 3);
            Sound.soundInitial();
            // Three copies of three items give nine; the array is sized to exactly nine.
            Sound.makeRepeat(3);
            Assert.Equal(new[] { "1:1", "1:2", "1:3", "1:1", "1:2", "1:3", "1:1", "1:2", "1:3" }, Queue());
            Assert.Equal(9, Sound.soundItem.Length);
            // The copies carry no run flags: a drop back in the aya number makes them be worked out.
            Sound.cursoundItem = 3;
            // Item 3 (1:1 after 1:3) is marked as a run start, so playback reopens the file near
            // its beginning and makes 1:1 current.
            Sound.startPlaySound();
            Assert.True(Sound.soundItem[3].isStart);
            Assert.True(Sound.mplayer.CurrentPosition < 500);
            Assert.Equal(1, Quran.MouseClickAya);
            Sound.makeRepeat(1);
            Sound.addAya(1, 4);
            Assert.Equal(10, Sound.nsoundItem);
            // Adding past a full array grows it to 509 slots while 10 are in use.
            Assert.Equal(509, Sound.soundItem.Length);
        }

        [Fact]
        public void SoundNamesFollowEachReciterFolderAndGetLastPads()
        {
            // Expected names for reciters 0 to 10, then a reciter 2 whose folder has no known
            // naming. Some names use the third argument (17), others the sura (2).
            string[] names = { "S2.wav", "S2.wav", "S2.mp3", "MN17.mp3", "hsr17.mp3", "htf17.mp3", "S2.mp3", "017.mp3", "17.mp3", "002.mp3", "msr17.mp3", "2.mp3" };
            string other = Quran.Reciter[2].location;
            try
            {
                for (int i = 0; i < names.Length; i++)
                {
                    if (i == 11)
                        Quran.Reciter[2].location = "other";   // a folder of no known naming
                    QuranSetting.Default.ReciterID = i == 11 ? 2 : i;
                    Assert.Equal(names[i], Sound.getSoundName(2, 5, 17));
                }
            }
            finally
            {
                Quran.Reciter[2].location = other;
            }
            Assert.Equal("007", Sound.getLast(7, 3));
            Assert.Equal("45", Sound.getLast(12345, 2));
            // getLast keeps the last digits and pads with zeros: 7 to width 3 is "007", 12345 to
            // width 2 is "45".
            Assert.Equal("0", Sound.getLast(0, 1));
        }

        [Fact]
        public void FileInfoTakesTheAyaLineOfTheWavePoints()
        {
            // getFileInfo is private and returns through its last three parameters; Invoke copies
            // those values back into args.
            MethodInfo info = typeof(sound).GetMethod("getFileInfo", BindingFlags.NonPublic | BindingFlags.Instance);
            Func<int, int, object[]> get = (s, a) =>
            {
                object[] args = { s, a, "", 0.0, 0.0 };
                info.Invoke(Sound, args);
                return args.Skip(2).ToArray();
            };
            // The points for 2:5 give seconds 4 to 5 of S2.wav.
            Assert.Equal(new object[] { File("basit", "S2.wav"), 4.0, 5.0 }, get(2, 5));   // line 8 + 4
            // The basmala plays its whole file, with 99999 as the end.
            Assert.Equal(new object[] { File("basit", "besm.wav"), 0.0, 99999.0 }, get(2, 0));
            string[] points = Sound.wavePoint;
            try
            {
                // A copy is edited so the shared points can be put back in finally.
                Sound.wavePoint = (string[])points.Clone();
                Sound.wavePoint[12] = "4.5,6.25,17";   // a third field numbers the file
                QuranSetting.Default.ReciterID = 4;   // hosari
                Assert.Equal(new object[] { File("hosari", "hsr17.mp3"), 4.5, 6.25 }, get(2, 5));
                QuranSetting.Default.ReciterID = 0;
                Sound.wavePoint = new[] { "0,2", "0,1" };   // too few lines: the whole file
                // With too few lines, both bounds are 0 and the whole file is used.
                Assert.Equal(new object[] { File("basit", "S1.wav"), 0.0, 0.0 }, get(1, 2));
            }
            finally
            {
                Sound.wavePoint = points;
            }
        }
    }
}
