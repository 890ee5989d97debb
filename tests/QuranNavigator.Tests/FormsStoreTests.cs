/*
 * Drives the bookmark, favourite, tone and topic forms through their own buttons, then checks the
 * strings they write into QuranSetting.Default and what the board and menu handlers do with those
 * strings. Each test opens the shared board with Board.Open and finds controls by their designer
 * names through Board.Get. It presses buttons with PerformClick and calls menu handlers through
 * Board.Menu with a tag. Settings are shared between tests, so the tests that change the bookmark,
 * favourite or tone settings leave them empty or restored. The topic tests read the tree and HTML
 * that frmTabweeb2 builds, and invoke its navigation handler by reflection.
 */
using System.Collections.Generic;
using System;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using QuranNavigator;
using Xunit;
using static QuranNavigator.Tests.Board;

namespace QuranNavigator.Tests
{
    /// <summary>
    /// Bookmarks, favourites, tones and the topic index: what the forms store is what menu.cs
    /// reads back.
    /// </summary>
    public class FormsStoreTests
    {
        /// <summary>
        /// Matches public and non-public instance members, so that the private
        /// webBrowser1_Navigating handler can be found.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Looks the button up by its designer name, then raises its Click event with PerformClick
        /// so that the form's own handler runs.
        /// </summary>
        static void Click(Form f, string button)
        {
            Get<Button>(f, button).PerformClick();
        }

        [Fact]
        public void BookmarkManagerRenamesDeletesAndGoesTo()
        {
            Board.Open();
            // Records are joined by "#@_@#" and each one is name@sura@aya: here a at 1:3, b at
            // 2:10 and c at 2:255.
            QuranSetting.Default.bookmark = "a@1@3#@_@#b@2@10#@_@#c@2@255";
            frmBookmark f = new frmBookmark();
            f.Show();
            ListBox list = Get<ListBox>(f, "listBox1");
            Assert.Equal(3, list.Items.Count);

            list.SelectedIndex = 1;
            // button2 renames the selected record, and the stored name loses its '@': "Cow@10" is
            // written as "Cow10", while the record's sura and aya stay 2 and 10.
            Get<TextBox>(f, "textBox1").Text = "Cow@10";
            Click(f, "button2");
            Assert.Equal("a@1@3#@_@#Cow10@2@10#@_@#c@2@255", QuranSetting.Default.bookmark);

            list.SelectedIndex = 0;
            // button3 deletes the selected record: index 0 removes "a", which leaves two records.
            Click(f, "button3");
            Assert.Equal("Cow10@2@10#@_@#c@2@255", QuranSetting.Default.bookmark);

            // menu.cs lists stored bookmarks from tag 2: tag 3 is the second one.
            Menu("Menu_Bookmark", "3");
            Assert.Equal(2, Quran.MouseClickSura);
            Assert.Equal(255, Quran.MouseClickAya);
            Assert.Equal(Quran.getPageID(2, 255), Quran.frmBoard.Page);

            list.SelectedIndex = 0;
            // button1 goes to the selected record (Cow10 at 2:10) and closes the form, so the form
            // is disposed afterwards.
            Click(f, "button1");
            Assert.Equal(10, Quran.MouseClickAya);
            Assert.Equal(Quran.getPageID(2, 10), Quran.frmBoard.Page);
            Assert.True(f.IsDisposed);
            // Clears the setting so that no other test sees these bookmarks.
            QuranSetting.Default.bookmark = "";
        }

        [Fact]
        public void FavouriteMadeInTheFormIsQueuedByMenuFavorite()
        {
            FrmBoard board = Board.Open();
            // Starts with no favourites, so the stored string holds exactly the two ranges added
            // below.
            QuranSetting.Default.favourite = "";
            frmFavorite f = new frmFavorite();
            f.Show();
            ComboBox reciter = Get<ComboBox>(f, "comboBox3");
            Assert.True(reciter.Items.Count > 0);
            // The private reciters list holds reciter ids in the same order as comboBox3's items;
            // the first id is the one written into each range.
            int rid = Get<System.Collections.Generic.List<int>>(f, "reciters")[0];

            // The name is saved without its '@', so the stored record begins with "Dawnread".
            Get<TextBox>(f, "textBox1").Text = "Dawn@read";
            Get<ComboBox>(f, "comboBox1").SelectedIndex = 0;
            Get<ComboBox>(f, "comboBox2").SelectedIndex = 0;
            Assert.Equal(7, Get<NumericUpDown>(f, "numericUpDown2").Value);
            // button1 adds a range stored as
            // startSuraIndex;startAya;endSuraIndex;endAya;reciterId, so this one is 0;1;0;7, that
            // is 1:1 to 1:7.
            Click(f, "button1");
            Get<ComboBox>(f, "comboBox1").SelectedIndex = 1;
            Get<NumericUpDown>(f, "numericUpDown1").Value = 3;
            Get<ComboBox>(f, "comboBox2").SelectedIndex = 1;
            Get<NumericUpDown>(f, "numericUpDown2").Value = 5;
            // The second range, 1;3;1;5, covers 2:3 to 2:5; ranges are joined by '|' after the
            // name and '@'.
            Click(f, "button1");
            // button2 saves the favourite into the setting.
            Click(f, "button2");
            string stored = "Dawnread@0;1;0;7;" + rid + "|1;3;1;5;" + rid;
            Assert.Equal(stored, QuranSetting.Default.favourite);

            // Stored favourites follow the manager item: tag 1 is the first.
            Menu("Menu_Favorite", "1");
            // Playing the favourite queues its ayas in the board's sound object; stopSound stops
            // playback, but the queue stays and can still be checked.
            sound s = board.QuranSound;
            Assert.True(Quran.isReading);
            s.stopSound();
            Assert.Equal(rid, QuranSetting.Default.ReciterID);
            // The first range gives 7 ayas and 2:3 to 2:5 gives 3, so there are 10 items; index 7
            // is 2:3, the first aya of the second range, and index 9 is 2:5.
            Assert.Equal(7 + 3, s.nsoundItem);
            Assert.Equal(1, s.soundItem[0].sura);
            Assert.Equal(1, s.soundItem[0].aya);
            Assert.Equal(2, s.soundItem[7].sura);
            Assert.Equal(3, s.soundItem[7].aya);
            Assert.Equal(5, s.soundItem[9].aya);

            Get<ListBox>(f, "listBox1").SelectedIndex = 0;
            // Deleting the only favourite leaves the setting empty.
            Click(f, "button3");
            Assert.Equal("", QuranSetting.Default.favourite);
            f.Close();
        }

        /// <summary>
        /// The nine colour setting names, in the order of the triples in a tone line and of the
        /// swatch panels.
        /// </summary>
        static readonly string[] colour = { "BackColor", "ForeColor", "MouseOnColor", "RecitingColor",
            "SignColor", "AyaColor", "TitleBarColor", "BarMoveColor", "BarSelectColor" };
        /// <summary>
        /// One tone line: nine r,g,b triples joined by ':'.
        /// </summary>
        const string Tone0 = "255,255,240:0,0,0:0,128,0:192,0,0:128,0,128:0,0,160:0,96,96:96,160,160:0,64,64";

        [Fact]
        public void SavedToneIsReadBackByMenuTone()
        {
            Board.Open();
            QuranSetting s = QuranSetting.Default;
            string before = s.ToneString;
            // Keeps the current colours, read through the settings indexer, so that they can be
            // put back at the end.
            object[] old = Array.ConvertAll(colour, c => s[c]);
            // A trailing line break must not leave an empty line behind.
            s.ToneString = Tone0 + "\r\n";
            frmTone f = new frmTone();
            f.Show();
            Panel[] swatch = Get<Panel[]>(f, "swatch");
            for (int i = 0; i < 9; i++)
                swatch[i].BackColor = Color.FromArgb(10 + i, 20 + i, 30 + i);

            // button2 appends a line built from the swatches, where swatch i is (10+i, 20+i,
            // 30+i), so the fifth triple is 14,24,34.
            Click(f, "button2");
            Assert.Equal(Tone0 + "\r\n10,20,30:11,21,31:12,22,32:13,23,33:14,24,34:15,25,35:16,26,36:17,27,37:18,28,38", s.ToneString);
            // Rebuilds the main menu so that item 88 lists the lines now held in ToneString.
            Quran.frmBoard.QuranMenu.createMainMenu();
            // The built-in entry and a separator come before the two tones.
            Assert.Equal(4, Quran.frmBoard.QuranMenu.MainMenu.findItem("88").childcount);

            // button1 applies the swatch colours to the settings; swatch[4] goes to SignColor, the
            // fifth name in the colour array.
            Click(f, "button1");
            Assert.Equal(swatch[4].BackColor.ToArgb(), s.SignColor.ToArgb());
            f.Close();

            // Tag 1 applies the first stored line, whose first triple 255,255,240 becomes
            // BackColor; tag 2 applies the line saved above.
            Menu("Menu_Tone", "1");
            Assert.Equal(Color.FromArgb(255, 255, 240).ToArgb(), s.BackColor.ToArgb());
            Menu("Menu_Tone", "2");
            for (int i = 0; i < 9; i++)
                Assert.Equal(swatch[i].BackColor.ToArgb(), ((Color)s[colour[i]]).ToArgb());

            // Puts the tone lines and colours back and saves them, so the settings file keeps its
            // earlier values.
            s.ToneString = before;
            for (int i = 0; i < 9; i++)
                s[colour[i]] = old[i];
            s.Save();
        }

        static TreeNode Find(TreeView tree, string title)
        {
            // TreeNodeCollection.Find matches node Name keys and searches children as well, so
            // nodes are found by their title; indexing [0] throws when nothing matches.
            return tree.Nodes.Find(title, true)[0];
        }

        [Fact]
        public void TopicLeafLinksItsAyas()
        {
            Board.Open();
            frmTabweeb2 f = new frmTabweeb2();
            f.Show();
            Assert.Equal("Faith", f.treeView1.Nodes[0].Text);
            // A leaf has no child nodes; its Tag is the key that HTMLString turns into a page.
            TreeNode leaf = Find(f.treeView1, "The Throne verse");
            Assert.Empty(leaf.Nodes);
            f.treeView1.SelectedNode = leaf;

            string html = Get<sTitle>(f, "st").HTMLString(leaf.Tag.ToString());
            // Reads the Arabic text of 2:255 from arb.txt in code page 1256; LineFromAya gives the
            // index of its line, and the link's text must be exactly that line.
            string arb = Quran.ReadAllLines(Quran.proglocation + "tran\\arb.txt", Encoding.GetEncoding(1256))[Quran.LineFromAya(2, 255)];
            Assert.Contains("<a href=\"x2:255\">" + arb + "</a>", html);
            Assert.Contains("The Throne verse", html);

            // frmTabweeb2 reads the link back into sura and aya.
            typeof(frmTabweeb2).GetMethod("webBrowser1_Navigating", Any).Invoke(f,
                new object[] { null, new WebBrowserNavigatingEventArgs(new Uri("x2:255"), "") });
            Assert.Equal(2, Quran.MouseClickSura);
            Assert.Equal(255, Quran.MouseClickAya);

            // The links of this topic are a list of single ayas and not a range: 2:145 and 2:149
            // are linked, but 2:146 is not.
            html = Get<sTitle>(f, "st").HTMLString(Find(f.treeView1, "The direction of prayer").Tag.ToString());
            Assert.Contains("href=\"x2:145\"", html);
            Assert.Contains("href=\"x2:149\"", html);
            Assert.DoesNotContain("href=\"x2:146\"", html);
            f.Close();
        }

        [Fact]
        public void TopicSearchListsMatchingTitles()
        {
            Board.Open();
            frmTabweeb2 f = new frmTabweeb2();
            f.Show();
            f.textBox1.Text = "god";
            // Board.Unattended runs the click and returns what was shown: here a MessageBoxForm,
            // then its text, where each matching title is followed by a newline. The lower-case
            // "god" matches "God" in the titles.
            List<string> shown = Board.Unattended(() => f.button1.PerformClick());
            Assert.Equal(new[] { "MessageBoxForm", "Praise of God, Lord of the worlds" + Environment.NewLine + "God is near" + Environment.NewLine + "Spending in the way of God" + Environment.NewLine }, shown);
            f.Close();
        }
    }
}
