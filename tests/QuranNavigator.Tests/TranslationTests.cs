/*
 * Drives the board through the translation styles, menus, translation list and page navigation
 * codes, then checks the HTML it writes, the settings it stores and the sound queue it fills.
 * Built wraps each page-changing action, and Open sets a style and makes sure a page is built.
 * Every test shares QuranSetting.Default and the board, so the finally blocks put back the style,
 * translation, language or list they changed before the next test runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using QuranNavigator;
using Xunit;
using static QuranNavigator.Tests.Board;

namespace QuranNavigator.Tests
{
    /// <summary>
    /// The translation views (styles 2, 3, 4), the translation and language menus, the translation
    /// list and the codes the translation page sends back. The page itself is read from the copy
    /// translation.SendHTMLString writes to the temp folder (Mono's WebBrowser keeps no text).
    /// </summary>
    public class TranslationTests
    {
        /// <summary>
        /// Read through Board.Open at every use rather than kept in a field.
        /// </summary>
        private static TestBoard B { get { return Board.Open(); } }
        /// <summary>
        /// Settings are shared by all tests and persist between them, which is why each test
        /// restores what it changes.
        /// </summary>
        private static QuranSetting S { get { return QuranSetting.Default; } }

        // The page the view builds while run runs: the newest temp copy whose first aya is firstAya.
        private static string Built(Action run, string firstAya)
        {
            string tmp = Path.GetTempPath();
            // Files already in the temp folder are noted first so that only copies written by run
            // are searched and deleted.
            HashSet<string> before = new HashSet<string>(Directory.GetFiles(tmp, "*.htm"));
            run();
            // New copies are ordered by write time so Last takes the most recent page with the
            // wanted first aya; if none has it, Last throws and the test fails.
            string[] mine = Directory.GetFiles(tmp, "*.htm").Where(f => !before.Contains(f))
                .OrderBy(f => File.GetLastWriteTimeUtc(f)).ToArray();
            string html = mine.Select(f => File.ReadAllText(f))
                .Last(h => h.Contains("var firstaya = '" + firstAya + "';"));
            // Every new copy is removed, matching or not, so repeated builds do not pile up in the
            // temp folder.
            foreach (string f in mine)
                File.Delete(f);
            return html;
        }

        private static string Tran(int line) { return translation.QuranTranslation[line]; }

        private static void Open(int style, int page)
        {
            B.Style = style;
            // When the board is already on the page, refresh is used instead of setting Page, so a
            // new copy is written either way and Built can find it.
            if (S.Page == page)
                B.refresh();
            else
                B.Page = page;
        }

        [Fact]
        public void Style2And3HoldEveryAyaOfThePageWithTitlesAndBasmala()
        {
            try
            {
                // Page 2's built page is recognised by its first aya marker s2_a1.
                string html = Built(() => Open(2, 2), "s2_a1");
                // Page 2 holds 2:1-2:5: the sura title of the translation, the basmala row, the ayas.
                Assert.Contains("class='fHeader'>The Cow</td>", html);
                // The s2_a0 table is the basmala row; the page code s2_a0 in
                // PageCodesDecodeToTheActionsTheyName recites the whole sura from it.
                Assert.Contains("<table id='s2_a0'", html);
                Assert.Contains("class='fBism'>" + Tran(0) + "</td>", html);
                for (int aya = 1; aya <= 5; aya++)
                    Assert.Contains("<td id='s2_a" + aya + "' bgColor='' class='fNormal'>" + Tran(Quran.LineFromAya(2, aya)) + "</td>", html);
                // The trailing quote keeps this from matching longer ids such as s2_a60.
                Assert.DoesNotContain("s2_a6'", html);
                Assert.DoesNotContain("class='fArab'", html);

                // Turning the page rebuilds it.
                html = Built(() => B.Page = 3, "s2_a6");
                Assert.Contains("<td id='s2_a6' bgColor=''", html);
                Assert.DoesNotContain("s2_a5'", html);
                // Page 3 starts in the middle of sura 2, so it carries no sura header.
                Assert.DoesNotContain("fHeader'>", html);

                // Style 3 adds the Arabic text, its sura title and basmala.
                html = Built(() => Open(3, 2), "s2_a1");
                Assert.Contains("class='fHeaderArab'>سورة البقرة</td>", html);
                // The expected Arabic text widens each space, to six spaces in the basmala and
                // nine in the ayas.
                Assert.Contains("class='fBismArab'>" + translation.QuranText[0].Replace(" ", "      ") + "</td>", html);
                for (int aya = 1; aya <= 5; aya++)
                    Assert.Contains("class='fArab' dir='rtl'>" + translation.QuranText[Quran.LineFromAya(2, aya)].Replace(" ", "         ") + "</td>", html);
                Assert.Contains("class='fNormal'>" + Tran(Quran.LineFromAya(2, 5)) + "</td>", html);
            }
            finally
            {
                // Going back to style 1 leaves the plain view for the next test.
                B.Style = 1;
            }
        }

        [Fact]
        public void Menu12StoresTheTranslationAndWritesItInItsDirection()
        {
            try
            {
                Open(2, 1);
                // Translation 9 reads tran/ur.txt and its rows are written right to left. Index 7
                // is aya 7 of sura 1, because line n holds aya 1:n after the basmala line.
                string html = Built(() => Menu("Menu_SetMeaning", "9"), "s1_a1");
                Assert.Equal(9, S.TranslationID);
                Assert.Contains("<tr dir='rtl' ><td valign='top' width='25' class='fNormal'>7</td><td id='s1_a7' bgColor='' class='fNormal'>"
                    + File.ReadAllLines(Quran.proglocation + "tran/ur.txt")[7] + "</td></tr>", html);
                // Translation 0 writes its rows without a dir attribute, so no rtl appears
                // anywhere in the page.
                html = Built(() => Menu("Menu_SetMeaning", "0"), "s1_a1");
                Assert.Equal(0, S.TranslationID);
                Assert.Contains("<tr><td valign='top' width='25' class='fNormal'>7</td>", html);
                Assert.DoesNotContain("dir='rtl'", html);
            }
            finally
            {
                S.TranslationID = 0;
                B.Style = 1;
            }
        }

        [Fact]
        public void Menu96ListPicksTheSingleTranslation()
        {
            try
            {
                Open(2, 1);
                // Item 96 opens the list in single-choice mode: the plain list box is shown and
                // the checked list is hidden.
                Menu("Menu_Click", "96");
                frmTranslationList list = Quran.frmTransList;
                Assert.True(list.listBox1.Visible);
                Assert.False(list.checkedListBox1.Visible);
                Assert.Equal(Quran.translationInfo.Length, list.listBox1.Items.Count);
                // The initial selection mirrors the stored translation ID, with one list item per
                // translationInfo entry.
                Assert.Equal(S.TranslationID, list.listBox1.SelectedIndex);

                string html = Built(() => list.listBox1.SelectedIndex = 3, "s1_a1");
                Assert.Equal(3, S.TranslationID);
                Assert.Contains("class='fNormal'>" + File.ReadAllLines(Quran.proglocation + "tran/fr.txt")[2] + "</td>", html);
                list.listBox1.SelectedIndex = 0;
            }
            finally
            {
                S.TranslationID = 0;
                // Disposing the list form lets the next test open a fresh one.
                Quran.frmTransList.Dispose();
                B.Style = 1;
            }
        }

        [Fact]
        public void Style4ListChecksTheBitsAndEachCheckedTranslationFollowsEveryAya()
        {
            // TranslationXtra is a bit mask in which bit 0 is Arabic and list item i is bit i+1.
            // The value 3 therefore means Arabic and English, the latter being item 0.
            S.TranslationXtra = 3;
            try
            {
                Open(1, 2);
                // Style 4 opens the check list: item i is bit i+1; bit 0 (Arabic) is not listed.
                B.Style = 4;
                CheckedListBox list = Quran.frmTransList.checkedListBox1;
                Assert.True(list.Visible);
                // Value 3 checks only item 0, because bit 0 has no item in the list.
                Assert.Equal(new[] { 0 }, list.CheckedIndices.Cast<int>().ToArray());

                // Checking French and selecting it (a click) stores 1 + 2 + 16 and rebuilds.
                string html = Built(() => { list.SetItemChecked(3, true); list.SelectedIndex = 3; }, "s2_a1");
                Assert.Equal(19L, S.TranslationXtra);
                string[] fr = File.ReadAllLines(Quran.proglocation + "tran/fr.txt");
                for (int aya = 1; aya <= 5; aya++)
                {
                    int line = Quran.LineFromAya(2, aya);
                    // Each aya's rows are cut out from its own id to the next aya's id (the last
                    // aya runs to the end of the page), so every assertion below sees only that
                    // aya's rows.
                    int at = html.IndexOf("id='s2_a" + aya + "'");
                    int next = aya < 5 ? html.IndexOf("id='s2_a" + (aya + 1) + "'") : html.Length;
                    string rows = html.Substring(at, next - at);
                    Assert.Contains("class='fArabColor' dir='rtl'>", rows);
                    Assert.Contains(">English&nbsp;&nbsp;</td><td valign='top' class='fNormalTEXTColor'>" + Tran(line) + "</td>", rows);
                    // The expected French line is trimmed, matching how the page writes it.
                    Assert.Contains(">French&nbsp;&nbsp;</td><td valign='top' class='fNormalTEXTColor'>" + fr[line].Trim() + "</td>", rows);
                    Assert.DoesNotContain(">Bengali", rows);
                }
                // Page 2 starts sura 2, so the Arabic basmala header is present.
                Assert.Contains("class='fHeaderArab' align='center'>بِسْمِ", html);

                // Unchecking English leaves French alone.
                html = Built(() => { list.SetItemChecked(0, false); list.SelectedIndex = 0; }, "s2_a1");
                Assert.Equal(17L, S.TranslationXtra);
                Assert.DoesNotContain(">English&nbsp;", html);
                Assert.Contains(">French&nbsp;", html);

                // Checking the selected item again (a second click, or space) stores and rebuilds too.
                html = Built(() => { list.SetItemChecked(0, true); Application.DoEvents(); }, "s2_a1");
                Assert.Equal(19L, S.TranslationXtra);
                Assert.Contains(">English&nbsp;", html);
            }
            finally
            {
                B.Style = 1;
                S.TranslationXtra = 3;
            }
            // Once the style is back to 1, the list form is gone and Quran.frmTransList reads
            // null.
            Assert.Null(Quran.frmTransList);
        }

        [Fact]
        public void Menu13SwitchesSuraTitlesMenuCaptionsAndTheSuraLabel()
        {
            try
            {
                Open(1, 2);
                // Language 0 switches the sura titles in SuraTable, which is zero-based, so entry
                // 1 is sura 2.
                Menu("Menu_MenuLanguage", "0");
                Assert.Equal(0, S.LanguageID);
                Assert.Equal("البقرة", Quran.SuraTable[1].strTitle);
                // The label takes the new title at the next page (or hover).
                B.Page = 3;
                Assert.Equal("البقرة", B.lblSuraName.Text);
                // The menu is opened so its captions can be read in the new language.
                B.displayMenu(B, 10, 10, 2, 3, 2, 3, 2, 1);
                Assert.Equal("الترجمة", B.QuranMenu.MainMenu.findItem("12").Text);
                // Child 1 of item 7 shows sura 2 as its number followed by its title.
                Assert.Equal("2 البقرة", B.QuranMenu.MainMenu.findItem("7").child[1].Text);
                B.closeMenu();

                Menu("Menu_MenuLanguage", "1");
                Assert.Equal("Al-Baqarah", Quran.SuraTable[1].strTitle);
                B.Page = 2;
                Assert.Equal("Al-Baqarah", B.lblSuraName.Text);
                // Language 1 brings back the English transliterated titles and the English string
                // table.
                Assert.Equal("Translation", Quran.allstring[11]);
            }
            finally
            {
                B.closeMenu();
                S.LanguageID = 1;
                // loadSura reloads the titles for language 1, which was restored just above.
                Quran.loadSura();
            }
        }

        // The codes the page's script sends (location.href relative to about:blank).
        private static bool Navigate(string code)
        {
            // The code is appended to about:blank, as the page's script does with location.href,
            // and the navigating handler is called directly with the translation browser as
            // sender.
            WebBrowserNavigatingEventArgs e = new WebBrowserNavigatingEventArgs(new Uri("about:blank" + code), "");
            Call(typeof(FrmBoard), B, "webBrowser1_Navigating", B.QuranTranslation.Web, e);
            // A true result means the handler took the code and cancelled the navigation.
            return e.Cancel;
        }

        [Fact]
        public void PageCodesDecodeToTheActionsTheyName()
        {
            sound snd = B.QuranSound;
            try
            {
                Open(2, 2);
                // A click on an aya recites it; on the basmala row the whole sura.
                Assert.True(Navigate("s2_a4_s2_a4_120_30"));
                Assert.Equal(1, snd.nsoundItem);
                Assert.Equal(2, snd.soundItem[0].sura);
                Assert.Equal(4, snd.soundItem[0].aya);
                snd.stopSound();
                Navigate("s2_a0_s2_a0_120_30");
                // A click on the basmala row queues 287 items, aya 0 first: the basmala plus the
                // 286 ayas of sura 2.
                Assert.Equal(287, snd.nsoundItem);
                Assert.Equal(0, snd.soundItem[0].aya);
                snd.stopSound();
                // A click off any aya does nothing.
                snd.clsSound();
                // An s0_a0 id marks a click that landed on no aya.
                Assert.True(Navigate("s0_a0_s2_a3_5_5"));
                Assert.Equal(0, snd.nsoundItem);

                // The hover names the sura on the label.
                B.lblSuraName.Text = "";
                // The m; prefix is a hover, which writes the sura title onto the label.
                Assert.True(Navigate("m;s2_a3"));
                Assert.Equal(Quran.SuraTable[1].strTitle, B.lblSuraName.Text);

                // A right click opens the menu on the last hovered aya.
                Assert.True(Navigate("[right]s0_a0_s2_a3_s2_a1_40_50"));
                Assert.Equal(2, Quran.mnuSura);
                Assert.Equal(3, Quran.mnuAya);
                Assert.True(B.QuranMenu.MainMenu.frmMenu.Visible);
                // Item 2 stays hidden but its caption already names aya 3.
                Assert.False(B.QuranMenu.MainMenu.findItem("2").Visible);
                Assert.Equal("Read this aya : 3", B.QuranMenu.MainMenu.findItem("2").Text);
            }
            finally
            {
                B.closeMenu();
                snd.stopSound();
                B.Style = 1;
            }
        }

        [Fact]
        public void LoadLineReadsTheFirstAndLastLineWithoutBreaks()
        {
            // A unique temp name keeps parallel runs apart.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            // The file has CRLF breaks, no BOM and a multi-byte Arabic middle line, so the offsets
            // must count bytes correctly.
            File.WriteAllText(file, "first\r\nشطر\r\nlast", new UTF8Encoding(false));
            try
            {
                int[] info = translation.loadTextFileInfo(file);
                // One entry per line; the last line has no trailing break yet is still counted.
                Assert.Equal(3, info.Length);
                Assert.Equal("first", translation.loadLine(file, 0, info, Encoding.UTF8));
                Assert.Equal("شطر", translation.loadLine(file, 1, info, Encoding.UTF8));
                Assert.Equal("last", translation.loadLine(file, 2, info, Encoding.UTF8));
            }
            finally
            {
                File.Delete(file);
            }
            file = Quran.proglocation + "tran/en.txt";
            int[] en = translation.loadTextFileInfo(file);
            string[] lines = File.ReadAllLines(file);
            Assert.Equal(6237, en.Length);
            Assert.Equal(lines[0], translation.loadLine(file, 0, en, Encoding.UTF8));
            Assert.Equal(lines[6236], translation.loadLine(file, 6236, en, Encoding.UTF8));
        }

        [Fact]
        public void GetTranslationGivesTheBasmalaForAya0AndDropsMarksAndNotes()
        {
            translation t = B.QuranTranslation;
            string[] en = File.ReadAllLines(Quran.proglocation + "tran/en.txt");
            Assert.Equal(en[0], t.getTranslation(2, 0));
            Assert.Equal(en[0], t.getTranslation(114, 0));
            Assert.Equal(en[1], t.getTranslation(1, 1));
            Assert.Equal(en[Quran.LineFromAya(2, 1)], t.getTranslation(2, 1));
            Assert.Equal(en[6236], t.getTranslation(114, 6));
        }

        [Fact]
        public void FormatStringMakesMarksSuperscriptAndNumbersTheFootnotes()
        {
            // FormatString is private, so it is reached through reflection.
            MethodInfo format = typeof(translation).GetMethod("FormatString", BindingFlags.NonPublic | BindingFlags.Instance);
            // Marks (*1), (2*) and (*12*) all become superscript [n]. After the single <bookmark>,
            // the notes (1), (2) and (12) become [1], [2] and [12] in an fBookmark paragraph, with
            // <br> written as <br />.
            string html = (string)format.Invoke(B.QuranTranslation,
                new object[] { "Text (*1) and (2*) and (*12*)<bookmark>(1) one<br>(2) two (12) twelve" });
            Assert.StartsWith("<p style='text-align: justify; direction: ltr;'>Text <font class='fsupscript'><sup>[1]</sup></font> and "
                + "<font class='fsupscript'><sup>[2]</sup></font> and <font class='fsupscript'><sup>[12]</sup></font></p>", html);
            Assert.EndsWith("<td>&nbsp;</td><td><p class='fBookmark' style='margin-left: 10px;text-align: justify; direction: ltr;'>"
                + "[1] one<br />[2] two <br />[12] twelve</p>", html);

            // With two note markers the notes are left as written.
            html = (string)format.Invoke(B.QuranTranslation, new object[] { "A (*1*)<bookmark>(1) x<bookmark>(2) y" });
            Assert.Contains("<sup>[1]</sup>", html);
            Assert.EndsWith(">(1) x</p>", html);
        }
    }
}
