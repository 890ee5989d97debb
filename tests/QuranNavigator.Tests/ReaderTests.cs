/*
 * Exercises the reading window through FrmBoard's private handlers, invoked by name, and through
 * menu handlers after displayMenu has built the main menu on an aya. The constructor and Dispose
 * both set zoom 1, style 1 and page 1, so each test starts from a two-page open of page 1 and
 * leaves the board that way; Dispose also closes any open menu. Several tests show the trial
 * ending after page 49: going further shows a message and returns the board to page 1. The last
 * tests check the static page, part and line tables at their edges, and how qsd_font numbers
 * glyphs and ayas across a two-page open.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static QuranNavigator.Tests.Board;

namespace QuranNavigator.Tests
{
    /// <summary>
    /// The reading window through the program's own handlers; then the page, part and line tables
    /// at their edges and qsd_font's numbering on a two-page open.
    /// </summary>
    public class ReaderTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so the constructor and Dispose run around
        /// every test, while Board.Open returns the shared board.
        /// </summary>
        private readonly TestBoard board;

        public ReaderTests()
        {
            board = Board.Open();
            // Calls setSize only when a test left another zoom, which avoids a needless resize.
            if (QuranSetting.Default.zoom != 1f)
                board.setSize(1f);
            board.Style = 1;
            board.Page = 1;
        }

        public void Dispose()
        {
            board.closeMenu();
            if (QuranSetting.Default.zoom != 1f)
                board.setSize(1f);
            board.Style = 1;
            board.Page = 1;
        }

        private void OnBoard(string handler, EventArgs e = null)
        {
            // Board.Call runs the named FrmBoard member on this board with a null sender and the
            // given arguments, or EventArgs.Empty.
            Call(typeof(FrmBoard), board, handler, null, e ?? EventArgs.Empty);
        }

        // Opens the main menu on an aya, as a right click on it does.
        private void MenuOn(int sura, int aya)
        {
            // The same sura and aya are passed for all three of displayMenu's sura and aya pairs.
            board.displayMenu(board, 0, 0, sura, aya, sura, aya, sura, aya);
        }

        private static MouseEventArgs Mouse(MouseButtons b, float x, float y)
        {
            // A single click with no wheel delta; the coordinates are truncated to whole pixels.
            return new MouseEventArgs(b, 1, (int)x, (int)y, 0);
        }

        /// <summary>
        /// The qsd_font behind the display, whose pageChar array holds one entry per glyph with its
        /// place, colour and aya.
        /// </summary>
        private qsd_font Qsd { get { return board.QuranDisplay.qsd; } }

        [Fact]
        public void StylesLayOutTheStoredPage()
        {
            board.Page = 3;
            // Mode 0 lays out one page 490 wide; every glyph must belong to page 3, and Math.Max
            // maps aya 0 to 1 so that getPageID gets a real aya.
            Menu("Menu_Mode", "0");
            Assert.False(Qsd.doublepage);
            Assert.Equal(490, board.QuranDisplay.hBoard.Width);
            Assert.Equal("3", board.lblPageNumber.Text);
            Assert.False(board.lblPageNumberOdd.Visible);
            Assert.All(Qsd.pageChar, c => Assert.Equal(3, Quran.getPageID(c.sura, Math.Max(c.aya, 1))));

            // Mode 1 opens two pages: page 3 opens 4 and 3, with the main label showing 4 and the
            // odd label showing 3.
            Menu("Menu_Mode", "1");
            Assert.True(Qsd.doublepage);
            Assert.Equal(3, board.Page);
            Assert.Equal("4", board.lblPageNumber.Text);
            Assert.Equal("3", board.lblPageNumberOdd.Text);
            Assert.Equal(new[] { 3, 4 }, Qsd.pageChar.Select(c => Quran.getPageID(c.sura, Math.Max(c.aya, 1))).Distinct().OrderBy(p => p));
            Assert.Equal(Quran.SuraTable[1].strTitle, board.lblSuraName.Text);

            // Mode 2 is single-page again, 980 wide, and shows a WebBrowser on the board.
            Menu("Menu_Mode", "2");
            Assert.False(Qsd.doublepage);
            Assert.Equal(980, board.QuranDisplay.hBoard.Width);
            Assert.Equal("3", board.lblPageNumber.Text);
            Assert.True(Quran.frmBoard.Controls.OfType<WebBrowser>().Single().Visible);
        }

        [Fact]
        public void ArrowsTurnOneOrTwoPagesAndStopAtTheTrialEnd()
        {
            // In a two-page open, label2 moves forward by two pages (1 to 3) and label3 moves back
            // (3 to 1).
            OnBoard("label2_Click");
            Assert.Equal(3, board.Page);
            Assert.Equal("4", board.lblPageNumber.Text);
            OnBoard("label3_Click");
            Assert.Equal(1, board.Page);

            // On a single page the arrows move by one, 48 to 49; one more step past 49 shows a
            // message and returns the board to page 1.
            board.Style = 0;
            board.Page = 48;
            OnBoard("label2_Click");
            Assert.Equal(49, board.Page);
            Assert.Equal("49", board.lblPageNumber.Text);
            Assert.NotEmpty(Board.Unattended(() => OnBoard("label2_Click")));
            Assert.Equal(1, board.Page);
            Assert.Equal("1", board.lblPageNumber.Text);
        }

        [Fact]
        public void PageNumberLabelAndMenu80OpenTheGoToPageForm()
        {
            board.Page = 5;
            // Both the page label and menu item 80 open frmMoveToPage; Unattended closes it, so
            // the page stays 5 and no menu remains open.
            Assert.Equal(new[] { "frmMoveToPage" }, Board.Unattended(() => OnBoard("lblPageNumber_Click")));
            MenuOn(2, 30);
            Assert.Equal(new[] { "frmMoveToPage" }, Board.Unattended(() => Menu("Menu_Click", "80")));
            Assert.Equal(5, board.Page);
            Assert.Equal(0, Quran.menuCount);
        }

        [Fact]
        public void SuraLabelAndSuraMenuGoToTheSura()
        {
            Assert.Equal(new[] { "frmSuralist" }, Board.Unattended(() => OnBoard("lblSuraName_Click")));
            MenuOn(1, 1);
            // Item 7 has one child per sura, with the text "number title" and the sura number as
            // its Tag; only the sura of the menu's aya is Selected.
            userMnu.menuitems suras = board.QuranMenu.MainMenu.findItem("7");
            Assert.Equal(114, suras.childcount);
            Assert.Equal("2 " + Quran.SuraTable[1].strTitle, suras.child[1].Text);
            Assert.Equal("1", suras.child.Single(c => c.Selected).Tag);
            Menu("Menu_OpenSura", "2");
            Assert.Equal(0, Quran.menuCount);
            Assert.Equal(2, board.Page);
            Assert.Equal(Quran.SuraTable[1].strTitle, board.lblSuraName.Text);
            MenuOn(2, 1);
            Assert.Equal("2", board.QuranMenu.MainMenu.findItem("7").child.Single(c => c.Selected).Tag);
            // Sura 3 starts on page 50, past the trial, so a message is shown and the board
            // returns to page 1.
            Assert.NotEmpty(Board.Unattended(() => Menu("Menu_OpenSura", "3")));
            Assert.Equal(1, board.Page);
        }

        [Theory]
        [InlineData("0", 2, 0, 2)]      // start of the sura
        [InlineData("1", 2, 286, 49)]   // end of the sura
        [InlineData("3", 1, 0, 1)]      // previous sura
        [InlineData("4", 1, 1, 1)]      // start of the part
        [InlineData("5", 2, 141, 21)]   // end of the part
        [InlineData("6", 2, 142, 22)]   // next part
        [InlineData("7", 1, 1, 1)]      // previous part, held at part 1
        [InlineData("8", 1, 0, 1)]      // first sura
        public void NavigatorGoesWhereItsItemsSay(string tag, int sura, int aya, int page)
        {
            // Every case starts from 2:100 on page 9. For example, tag 5 goes to 2:141, the last
            // aya of part 1, on page 21.
            board.Page = 9;
            MenuOn(2, 100);
            Assert.Equal(14, board.QuranMenu.MainMenu.findItem("97").childcount);
            Menu("Menu_Navigator", tag);
            Assert.Equal(page, board.Page);
            Assert.Equal(sura, Quran.MouseClickSura);
            Assert.Equal(aya, Quran.MouseClickAya);
            // getAyaInPage gives the aya's number among the ayas on the page, or -1 when the aya
            // is not there.
            int inPage = Qsd.getAyaInPage(sura, aya);
            if (sura == 1 && aya == 0)
            {
                Assert.Equal(-1, inPage);   // sura 1 has no basmala line of its own: nothing selected
                return;
            }
            Assert.Equal(inPage, Qsd.selectedAya);
            // Only glyphs with signID 0 of the chosen aya must take the reciting colour.
            Assert.All(Qsd.pageChar.Where(c => c.ayaInPage == inPage && c.signID == 0),
                c => Assert.Equal(QuranSetting.Default.RecitingColor, c.color));
        }

        [Theory]
        [InlineData("2")]   // next sura: 3 starts on page 50
        [InlineData("9")]   // last sura
        public void NavigatorPastTheTrialShowsTheActivationMessage(string tag)
        {
            board.Page = 9;
            MenuOn(2, 100);
            Assert.NotEmpty(Board.Unattended(() => Menu("Menu_Navigator", tag)));
            Assert.Equal(1, board.Page);
        }

        [Fact]
        public void WordsOfALaterPageRunRightToLeft()
        {
            board.Style = 0;
            board.Page = 3;
            qsd_font._myChar[] pc = Qsd.pageChar;
            int lines = 0;
            // EndWithNewLine marks the last glyph of a line; within a line, each glyph must lie
            // wholly to the left of the one before it.
            for (int i = 1; i < pc.Length; i++)
                if (pc[i - 1].EndWithNewLine)
                    lines++;
                else
                    Assert.True(pc[i].RC.Right <= pc[i - 1].RC.Left, "glyph " + i + " of line " + lines);
            Assert.True(lines > 10);
        }

        [Fact]
        public void HoverColoursTheAyaAndLeavingRestoresIt()
        {
            board.Page = 2;   // pages 2 and 1: fixed word boxes
            // Moving to (1,1) first clears any earlier hover, so the colours saved below are the
            // resting ones.
            OnBoard("pictureBox1_MouseMove", Mouse(MouseButtons.None, 1, 1));
            int i = Array.FindIndex(Qsd.pageChar, c => c.sura == 1 && c.aya == 3);
            RectangleF r = Qsd.pageChar[i].RC;
            Color[] before = Qsd.pageChar.Select(c => c.color).ToArray();
            // Hovering at the centre of a glyph of 1:3 gives every non-sign glyph of that aya
            // MouseOnColor and leaves all others unchanged.
            OnBoard("pictureBox1_MouseMove", Mouse(MouseButtons.None, r.X + r.Width / 2, r.Y + r.Height / 2));
            int aya = Qsd.pageChar[i].ayaInPage;
            for (int j = 0; j < Qsd.pageChar.Length; j++)
                Assert.Equal(Qsd.pageChar[j].ayaInPage == aya && Qsd.pageChar[j].signID == 0
                    ? QuranSetting.Default.MouseOnColor : before[j], Qsd.pageChar[j].color);
            Assert.Equal(Quran.SuraTable[0].strTitle, board.lblSuraName.Text);
            Assert.Equal(1, Qsd.lastSura);
            Assert.Equal(3, Qsd.lastAya);

            // Moving off the words restores every colour and resets curSura to 0.
            OnBoard("pictureBox1_MouseMove", Mouse(MouseButtons.None, 1, 1));
            Assert.Equal(before, Qsd.pageChar.Select(c => c.color).ToArray());
            Assert.Equal(0, Qsd.curSura);
        }

        [Fact]
        public void MainMenuOpensFromTheButtonAndRightClickAndClosesByItself()
        {
            board.Style = 0;   // a new page layout: no aya hovered yet
            board.Page = 3;
            // button1 opens the main menu on the first aya of the page, which is 2:6 for page 3
            // according to the page table.
            OnBoard("button1_Click");
            userMnu.userMenu main = board.QuranMenu.MainMenu;
            Assert.Equal(new[] { 2, 6 }, new[] { Quran.mnuSura, Quran.mnuAya });   // the page's first aya
            Assert.Equal(1, Quran.menuCount);
            Assert.True(main.frmMenu.Visible);
            Assert.True(board.timer2.Enabled);
            // The main menu holds one item per line of menu.ini plus four more.
            Assert.Equal(File.ReadAllLines(Quran.proglocation + "data/menu.ini").Length + 4, main.nmyMenu);
            Assert.Equal(Quran.allstring[79], main.findItem("80").Text);
            Assert.False(main.findItem("2").Visible);

            int nav = Array.FindIndex(main.myMenu, m => m != null && m.Tag == "97");
            main.showSubMenu(nav, main.frmMenu.Right, main.frmMenu.Top);
            Assert.Equal(2, Quran.menuCount);

            Cursor.Position = new Point(1, 1);
            // With the cursor away from the menus, CloseMenuTick - 1 ticks keep both menus open;
            // the next tick closes all of them and stops the timer.
            for (int t = 1; t < Quran.CloseMenuTick; t++)
                board.timer2_Tick(null, EventArgs.Empty);
            Assert.Equal(2, Quran.menuCount);
            board.timer2_Tick(null, EventArgs.Empty);
            Assert.Equal(0, Quran.menuCount);
            Assert.False(board.timer2.Enabled);

            Point at = board.Location;
            // Moves the board so that a menu opened at the clicked point fits on the screen around
            // that point.
            board.Location = new Point(500, 300);   // away from the screen's corner
            OnBoard("pictureBox1_MouseUp", Mouse(MouseButtons.Right, 100, 100));
            Assert.Equal(1, Quran.menuCount);
            Assert.True(Quran.menuMain.Contains(board.QuranDisplay.pictureBox1.PointToScreen(new Point(100, 100))), Quran.menuMain.ToString());
            board.Location = at;
            // A left click closes the menu without starting to read.
            OnBoard("pictureBox1_MouseUp", Mouse(MouseButtons.Left, 1, 1));
            Assert.Equal(0, Quran.menuCount);
            Assert.False(Quran.isReading);
        }

        [Fact]
        public void ASubmenuKeepsOneFormAndIsDrawnWholeWhenShownAgainWithMoreRows()
        {
            MenuOn(1, 1);
            userMnu.userMenu main = board.QuranMenu.MainMenu;
            // Built on its item and shown, as showSubMenu does.
            userMnu.userMenu sub = new userMnu.userMenu(main.findItem("97"));
            Form built = sub.frmMenu;
            sub.ShowMenu(main.frmMenu.Right, main.frmMenu.Top);
            // Showing the submenu either keeps the form built by the constructor or replaces it
            // and disposes the old one.
            Assert.True(built == sub.frmMenu || built.IsDisposed);
            sub.CloseMenu();
            sub.doRefresh(main.findItem("7"));   // 114 suras: more rows
            sub.ShowMenu(main.frmMenu.Right, main.frmMenu.Top);
            // After the same submenu is refilled with 114 rows, its private bitmap must match the
            // form width and the new menuHeight, so the whole menu is drawn.
            Assert.Equal(new Size(sub.frmMenu.Width, Get<int>(sub, "menuHeight")), Get<Bitmap>(sub, "bt").Size);
            sub.CloseMenu();
        }

        [Fact]
        public void ZoomScalesTheWindowAndIsCheckedNextTime()
        {
            MenuOn(1, 1);
            // Tag 3 sets zoom 0.8: the window becomes 784 + 16 by 556 + 42, and the widest picture
            // box becomes 784.
            Menu("Menu_Zoom", "3");
            float z = QuranSetting.Default.zoom;
            Assert.Equal(0.8f, z, 3);
            Assert.Equal(new Size((int)(980 * z) + 16, (int)(695 * z) + 42), board.Size);
            Assert.Equal((int)(980 * z), board.Controls.OfType<PictureBox>().Max(p => p.Width));
            MenuOn(1, 1);
            Assert.Equal("3", board.QuranMenu.MainMenu.findItem("87").child.Single(c => c.Selected).Tag);
            Menu("Menu_Zoom", "5");
            // Tag 5 is the entry for 100 %.
            Assert.Equal(1f, QuranSetting.Default.zoom);   // the 100 % entry
        }

        [Fact]
        public void PageTablesAtTheirEdges()
        {
            // A page holds its first and last aya: page 2 ends at 2:5, and 2:6 begins page 3.
            Assert.Equal(1, Quran.getPageID(1, 7));
            Assert.Equal(2, Quran.getPageID(2, 5));
            Assert.Equal(3, Quran.getPageID(2, 6));
            Assert.Equal(49, Quran.getPageID(2, 286));
            Assert.Equal(50, Quran.getPageID(3, 0));
            Assert.Equal(604, Quran.getPageID(114, 6));
            // Each row is page, first sura, first aya, last sura, last aya.
            foreach (int[] p in new[] { new[] { 1, 1, 1, 1, 7 }, new[] { 2, 2, 1, 2, 5 }, new[] { 49, 2, 283, 2, 286 },
                new[] { 50, 3, 1, 3, 9 }, new[] { 604, 112, 1, 114, 6 } })
            {
                Quran.ayainfo first = new Quran.ayainfo(), last = new Quran.ayainfo();
                Quran.getAyaFromPage(p[0], ref first, ref last);
                Assert.Equal(new[] { p[1], p[2], p[3], p[4] }, new[] { first.sura, first.aya, last.sura, last.aya });
            }
        }

        [Fact]
        public void PartTablesAtTheirEdges()
        {
            Assert.Equal(1, Quran.getPartFromAya(1, 0));
            Assert.Equal(1, Quran.getPartFromAya(2, 141));
            Assert.Equal(2, Quran.getPartFromAya(2, 142));
            Assert.Equal(29, Quran.getPartFromAya(77, 50));
            Assert.Equal(30, Quran.getPartFromAya(114, 6));
            // Each row is part, start sura, start aya, end sura, end aya.
            foreach (int[] p in new[] { new[] { 1, 1, 1, 2, 141 }, new[] { 2, 2, 142, 2, 252 }, new[] { 14, 15, 1, 16, 128 },
                new[] { 30, 78, 1, 114, 6 } })
            {
                int s1 = 0, a1 = 0, s2 = 0, a2 = 0;
                Quran.loadPartInfo(p[0], ref s1, ref a1, ref s2, ref a2);
                Assert.Equal(new[] { p[1], p[2], p[3], p[4] }, new[] { s1, a1, s2, a2 });
            }
        }

        [Fact]
        public void LinesAndAyasAtSuraEdges()
        {
            int[][] cases = { new[] { 1, 1, 1 }, new[] { 1, 7, 7 }, new[] { 2, 1, 8 }, new[] { 2, 286, 293 },
                new[] { 3, 1, 294 }, new[] { 114, 6, 6236 } };
            foreach (int[] c in cases)
            {
                Assert.Equal(c[2], Quran.LineFromAya(c[0], c[1]));
                int sura = 0, aya = 0;
                Quran.AyaFromLine(c[2], ref sura, ref aya);
                Assert.Equal(new[] { c[0], c[1] }, new[] { sura, aya });
            }
            int s0 = 0, a0 = -1;
            Quran.AyaFromLine(0, ref s0, ref a0);
            Assert.Equal(new[] { 1, 0 }, new[] { s0, a0 });   // line 0: the basmala
            Assert.Equal(6236, File.ReadAllLines(Quran.proglocation + "tran/en.txt").Length - 1);
        }

        [Fact]
        public void TwoPageOpenNumbersLinesAndAyasAcrossBothPages()
        {
            board.refresh();   // page 1: opens 2 (left) and 1 (right)
            qsd_font._myChar[] pc = Qsd.pageChar;
            // The glyphs of the left page, page 2 (sura 2), come first; the first glyph of sura 1
            // marks where page 1 begins.
            int split = Array.FindIndex(pc, c => c.sura == 1);
            Assert.True(split > 0);
            Assert.All(pc.Take(split), c => Assert.Equal(2, c.sura));
            Assert.All(pc.Skip(split), c => Assert.Equal(1, c.sura));

            // Aya-in-page numbers run on from the left page into the right one, one number an aya.
            Assert.Equal(pc[split - 1].ayaInPage + 1, pc[split].ayaInPage);
            for (int i = 1; i < pc.Length; i++)
                Assert.True(pc[i].ayaInPage == pc[i - 1].ayaInPage || pc[i].ayaInPage == pc[i - 1].ayaInPage + 1);
            // Each aya-in-page number belongs to exactly one sura and aya; sura * 1000 + aya is a
            // unique key because no aya number reaches 1000.
            foreach (var g in pc.GroupBy(c => c.ayaInPage))
                Assert.Single(g.Select(c => c.sura * 1000 + c.aya).Distinct());
            Assert.Equal(Enumerable.Range(1, 7), pc.Where(c => c.sura == 1).Select(c => c.aya).Distinct().OrderBy(a => a));
            // aya > 0 leaves out the glyphs with aya 0 on page 2.
            Assert.Equal(Enumerable.Range(1, 5), pc.Where(c => c.sura == 2 && c.aya > 0).Select(c => c.aya).Distinct().OrderBy(a => a));

            // Lines of pages 1 and 2 take getRectPage's word boxes: each line's glyphs fill its row.
            int[] page2 = { 10, 7, 8, 9, 7 }, page1 = { 5, 5, 7, 6, 6, 4, 3 };
            Assert.Equal(page2, LineLengths(pc.Take(split).Where(c => c.aya > 0).ToArray()));
            Assert.Equal(page1, LineLengths(pc.Skip(split).ToArray()));
            // The first glyph of each page must sit at its fixed position; the right page's box is
            // shifted by 500 more than the left one.
            Assert.Equal(new RectangleF(371 - 40 + 30, 217 + 25, 31, 58), pc[0].RC);
            Assert.Equal(new RectangleF(298 - 40 + 500 + 30, 175 + 25, 49, 58), pc[split].RC);
        }

        [Fact]
        public void TextAndAyaBlockReadTheOpenedPages()
        {
            board.Page = 3;   // opens 4 and 3
            string text = Qsd.Text;
            // Text starts with the first glyph and has one '\n' for each glyph that ends a line.
            Assert.StartsWith(Qsd.pageChar[0].chr, text);
            Assert.Equal(Qsd.pageChar.Count(c => c.EndWithNewLine), text.Count(ch => ch == '\n'));
            // 2:6 opens page 3: a block as wide as the margin, a row of 42 pixels a line.
            using (Bitmap block = Qsd.getAyaBlock(2, 6, new Size(400, 0), Color.Black, Color.White))
            {
                Assert.Equal(400, block.Width);
                Assert.True(block.Height > 0 && block.Height % 42 == 0, block.Height.ToString());
            }
        }

        /// <summary>
        /// Counts the glyphs in each row: it keeps only glyphs 58 high, groups them by their Y, and
        /// returns the counts in the order in which the rows first appear.
        /// </summary>
        private static int[] LineLengths(qsd_font._myChar[] chars)
        {
            return chars.Where(c => c.RC.Height == 58).GroupBy(c => c.RC.Y).Select(g => g.Count()).ToArray();
        }
    }
}
