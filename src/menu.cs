/*
 * Builds and runs the pop-up menu of a Quran reader. createMainMenu reads item definitions from
 * data\menu.ini and then fills submenus with suras, languages, styles, zoom steps, colour tones,
 * reciters, translations, navigation commands, favourites and bookmarks. It then hides items
 * according to the current style. Every item carries a text tag, and each click handler parses
 * that tag to decide what to do, so the numbering used while building a submenu must match the
 * numbering its handler decodes. Handlers act on curSura and curAya as captured at build time, and
 * favourites, bookmarks and tones live in QuranSetting.Default as delimited strings.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Drawing;
using static QuranNavigator.userMnu;
namespace QuranNavigator
{
    /// <summary>
    /// Owns the userMenu instance and every click handler attached to its items.
    /// </summary>
    public class menu
    {
        /// <summary>
        /// Sura and aya the menu was built for, copied from Quran.mnuSura and Quran.mnuAya.
        /// Handlers act on these copies rather than on the live position, and only a new call to
        /// createMainMenu refreshes them.
        /// </summary>
        public int curSura;
        public int curAya;
        public userMenu MainMenu;
        /// <summary>
        /// Read by myMnu_Closing: while this is true, a closing request is cancelled.
        /// </summary>
        public bool isNotCloseMenu = true;
        /// <summary>
        /// Builds the menu at once; if Quran.ready is still false at that moment, MainMenu stays
        /// null until createMainMenu is called again.
        /// </summary>
        public menu()
        {
            createMainMenu();
        }
        /// <summary>
        /// Rebuilds the whole menu. Later steps look up submenus by tag, so menu.ini must define
        /// items whose types include 6, 7, 12, 13, 33, 85, 86, 87, 88, 89, 97, 112 and 127, as well
        /// as every tag that is later hidden or given an icon.
        /// </summary>
        public void createMainMenu()
        {
            if (Quran.ready == false) return;

            string[] AllLines = File.ReadAllLines(Quran.proglocation +
                "data\\menu.ini");
                       
            if (MainMenu != null) MainMenu.CloseMenu();
            // An existing menu is closed, cleared and reused, so repeated rebuilds keep a single
            // menu object without duplicated entries.
            if (MainMenu == null) MainMenu = new userMenu();
            MainMenu.clearItem();

            curSura = Quran.mnuSura;
            curAya = Quran.mnuAya;
            
            for (int j = 0; j < AllLines.Length; j++)
            {
                // Each line is "text,type"; a line without a comma becomes a separator. The type
                // becomes the item's tag, and Menu_Click dispatches on it.
                string[] TextInfo = AllLines[j].Split(',');
                //Menu Value String : Type : Tag Data
                if (TextInfo.Length > 1)
                {
                    // Type 0 uses the file's text as is. Any other type takes Quran.allstring[type
                    // - 1], and types 2, 3 and 90 append the current aya, the sura title or the
                    // part name. For example, type 2 with curAya 5 gives allstring[1] + " : 5".
                    int typ = Convert.ToInt32(TextInfo[1]);
                    if (typ == 0)
                    {
                        MainMenu.addItem(TextInfo[0], typ.ToString(), new EventHandler(Menu_Click), false);
                    }
                    else
                        if (typ == 2)
                        {
                            MainMenu.addItem(Quran.allstring[typ - 1] + " : " + curAya.ToString(), typ.ToString(), new EventHandler(Menu_Click), false);
                        }
                        else
                            if (typ == 3)
                            {
                                MainMenu.addItem(Quran.allstring[typ - 1] + " : " + Quran.SuraTable[curSura - 1].strTitle + "       Shift+Click", typ.ToString(), new EventHandler(Menu_Click), false);
                            }
                            else
                                if (typ == 90)
                                {
                                    // Part names sit at allstring[part + 41], so part 1 maps to
                                    // index 42; movetoPart relies on the same layout when it lists
                                    // allstring[42] through allstring[71].
                                    MainMenu.addItem(Quran.allstring[typ - 1] + " : " + Quran.allstring[Quran.getPartFromAya(curSura, curAya) + 41].ToString(), typ.ToString(), new EventHandler(Menu_Click), false);
                                }
                                else
                                    MainMenu.addItem(Quran.allstring[typ - 1], typ.ToString(), new EventHandler(Menu_Click), false);
                }
                else
                {
                    MainMenu.addItem("-", "", null, false);
                }
            }
            // Help and, while Quran.ActiveOK is false, activation are appended after the
            // file-defined items with the fixed tags "133" and "134", independent of menu.ini.
            MainMenu.addItem(Quran.allstring[125], "133", new EventHandler(Menu_Help), false);
            if (Quran.ActiveOK == false)
                MainMenu.addItem("Activate...", "134", new EventHandler(Menu_Activation), false);

            // Add Sura Name under Quick Go
            int cnt = 0;
            // Sura children are tagged with the 1-based sura number, which Menu_OpenSura uses
            // directly and setChk(7, curSura) selects.
            menuitems t = MainMenu.findItem("7");
            for (int i = 0; i < Quran.SuraTable.Length; i++)
            {
                t.addChild((i + 1).ToString() + " " + Quran.SuraTable[i].strTitle, (i + 1).ToString(),
                    new EventHandler(Menu_OpenSura));
                t.isCheckStyle = true;
            }

            t = MainMenu.findItem("13");
            // Language children are tagged with their zero-based index into Quran.langInfo, which
            // Menu_MenuLanguage stores as LanguageID.
            for (int i = 0; i < Quran.langInfo.Length; i++)
            {
                t.addChild(Quran.langInfo[i].name, i.ToString(),
                    new EventHandler(Menu_MenuLanguage));
                t.isCheckStyle = true;
            }
            
            t = MainMenu.findItem("86");
            cnt = 0;
            // Six style entries are labelled 1 to 6 but tagged 0 to 5; Menu_Mode turns the tag
            // straight into the style byte, so label 1 means Style 0.
            for (int i = 1; i < 7; i++)
            {
                t.addChild(i.ToString(), cnt.ToString(), new EventHandler(Menu_Mode));
                t.isCheckStyle = true;
                cnt++;
            }
            t = MainMenu.findItem("87");
            cnt = 0;
            // Zoom steps start at 0.5 and add 0.1 while below 2.1, which gives 16 entries tagged 0
            // to 15. Menu_Zoom and setChk rerun this same loop to turn a tag back into a factor,
            // so the start, step and bound must stay identical in all three places.
            for (double z = 0.5; z < 2.1; z += 0.1)
            {
                t.addChild((z * 100).ToString() + " %", cnt.ToString(), new EventHandler(Menu_Zoom));
                t.isCheckStyle = true;
                cnt++;
            }
            t = MainMenu.findItem("88");
            cnt = 0;
            // ToneString holds one colour tone per CRLF-separated line, and each line holds
            // colon-separated "r,g,b" groups.
            string[] l1 = QuranSetting.Default.ToneString.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            for (int i = -1; i < l1.Length; i++)
            {
                if (i == -1)
                {
                    //Write Built Tone
                    menuitems tt = new menuitems();
                    tt.Text = Quran.allstring[129];
                    tt.Tag = cnt.ToString();
                    tt.ClickEventHandler = new EventHandler(Menu_Tone);
                    t.useChildColor = false;
                    t.addChild(tt);
                    cnt++;
                    menuitems ss = new menuitems();
                    ss.Text = "-";
                    t.addChild(ss);

                }
                else
                {
                    // Only groups 0, 1 and 6 are used here, for the sample's background, text and
                    // bar colour. Menu_Tone reads nine groups, so each line needs at least nine.
                    string[] l2 = l1[i].Split(":".ToCharArray());

                    string[] l3 = l2[0].Split(",".ToCharArray());
                    string[] l4 = l2[1].Split(",".ToCharArray());
                    string[] l5 = l2[6].Split(",".ToCharArray());
                    Color _BackColor = Color.FromArgb(val(l3[0]), val(l3[1]), val(l3[2]));
                    Color _ForeColor = Color.FromArgb(val(l4[0]), val(l4[1]), val(l4[2]));
                    Color selectColor = Color.FromArgb(val(l5[0]), val(l5[1]), val(l5[2]));

                    menuitems tt = new menuitems();
                    tt.Text = "       ما لونها";
                    tt.Font = new Font("Tahoma", 10, FontStyle.Bold);
                    tt.Tag = cnt.ToString();
                    tt.ClickEventHandler = new EventHandler(Menu_Tone);
                    tt.BackColor = _BackColor;
                    tt.ForeColor = _ForeColor;
                    tt.barVisible = true;
                    tt.barColor = selectColor;
                    t.addChild(tt);
                    // useChildColor is off for the built-in entry and switched on after each
                    // stored tone, so each sample can show its own colours.
                    t.useChildColor = true;

                    cnt++;
                }
            }
            t = MainMenu.findItem("89");
            cnt = 0;
            // Long-read entries take labels allstring[90] to allstring[94] and tags 0 to 4,
            // matching the branches in Menu_longRead.
            for (int i = 90; i < 95; i++)
            {
                t.addChild(Quran.allstring[i], cnt.ToString(),
                    new EventHandler(Menu_longRead));
                cnt++;
            }

            t = MainMenu.findItem("6");
            cnt = 0;
            // Slot i is labelled allstring[index[i]] and appears only when Quran.installReciter[i]
            // is true, so installReciter needs at least as many entries as index. The tag keeps
            // the slot number, while the visible number counts only installed reciters. For
            // example, if slot 1 is missing, slot 2 shows as "2- ..." with tag "2".
            int[] index = new int[] {13,14,15,16,17,109,110,117,120,121,118};
            for (int i = 0; i < index.Length; i++)
            {
                if (Quran.installReciter[i] == true)
                {
                    t.addChild((cnt + 1).ToString() + "- " + Quran.allstring[index[i]], i.ToString(), 
                        new EventHandler(Menu_SetReader));
                    t.isCheckStyle = true;
                    cnt++;
                }
            }
            t = MainMenu.findItem("12");
            cnt = 0;
            // Translation entries are tagged with their index into Quran.translationInfo, which
            // Menu_SetMeaning stores as TranslationID.
            for (int i = 0; i < Quran.translationInfo.Length; i++)
            {
                t.addChild((cnt + 1).ToString() + "- " + Quran.translationInfo[i].name, cnt.ToString(),
                    new EventHandler(Menu_SetMeaning));
                t.isCheckStyle = true;
                cnt++;
            }
            t = MainMenu.findItem("97");
            cnt = 0;
            // Ten navigation commands are labelled allstring[97] to allstring[106] and tagged 0 to
            // 9. A separator follows each odd i below 107 (99, 101, 103 and 105), so the entries
            // appear in pairs: tags 0-1, 2-3, 4-5, 6-7 and 8-9.
            for (int i = 98; i < 108; i++)
            {
                t.addChild(Quran.allstring[i-1], cnt.ToString(),
                    new EventHandler(Menu_Navigator));
                cnt++;
                if (i % 2 > 0 && i < 107)
                {
                    t.addChild("-", "", null);
                }
            }
            // The About entry is built as an item object without a tag and appended after a
            // separator.
            menuitems mm = new menuitems();
            mm.Text = Quran.allstring[119];
            mm.ClickEventHandler = new EventHandler(menu_about);
            MainMenu.addItem("-", "", null, false);
            MainMenu.addItem(mm);

            t = MainMenu.findItem("85");
            cnt = 0;
            // Favourite tag 0 opens the favourites dialog, and saved entries follow a separator
            // with tags counting from 1. Records are separated by "#@_@#", and the first '@' field
            // of each record is the name shown.
            t.addChild(Quran.allstring[108], "0", new EventHandler(Menu_Favorite));

            t.addChild("-", "", null);
            string fav = QuranSetting.Default.favourite;
            // The empty check matters because splitting "" would still give one blank record.
            if (fav != "")
            {
                string[] f1 = fav.Split(new string[] { "#@_@#" }, StringSplitOptions.None);
                foreach (string fstr in f1)
                {
                    cnt++;
                    string[] f2 = fstr.Split(('@'));
                    t.addChild(f2[0],cnt.ToString(),new EventHandler(Menu_Favorite));
                }
            }

            #region BOOKMARK
            //Bookmark
            t = MainMenu.findItem("127");
            // Tag 0 adds a bookmark and tag 1 opens the bookmark dialog. Saved bookmarks start at
            // tag 2 because cnt is incremented before each use, and Menu_Bookmark subtracts 2 to
            // find the record.
            cnt = 1;
            t.addChild(Quran.allstring[127], "0", new EventHandler(Menu_Bookmark));
            t.addChild(Quran.allstring[128], "1", new EventHandler(Menu_Bookmark));
            t.addChild("-", "", null);
            string bookmark = QuranSetting.Default.bookmark;
            if (bookmark != "")
            {
                string[] f1 = bookmark.Split(new string[] { "#@_@#" }, StringSplitOptions.None);
                foreach (string fstr in f1)
                {
                    cnt++;
                    string[] f2 = fstr.Split(('@'));
                    t.addChild(f2[0], cnt.ToString(), new EventHandler(Menu_Bookmark));
                }
            }
            #endregion
            //Hide/Show Menu
            
            if (QuranSetting.Default.Style < 2)
            {
                // Styles 0 and 1 hide tags 12 and 96, and styles 4 and 5 hide their own sets.
                // Style 2, and any style other than 0, 1, 4 or 5, hides nothing here.
                setUnvisible(new int[] { 12, 96 });
            }
            else
            {
                if (QuranSetting.Default.Style ==2 ) { }
                else
                    if (QuranSetting.Default.Style == 4)
                {
                    setUnvisible(new int[] { 1,2,3,4,5,6,12,89,90,85 });
                }
                else
                    if (QuranSetting.Default.Style == 5)
                    {
                        setUnvisible(new int[] { 78, 79, 80, 97, 33, 112, 9,96,90,88,10 });
                    }
            }


            // The item tagged 9 is hidden whenever Quran.installTafseer is false, whatever the
            // style.
            if (Quran.installTafseer == false)
            {
                setUnvisible(new int[] { 9 });
            }
            MainMenu.findItem("33").Icon = Properties.Resources.search;
            MainMenu.findItem("85").Icon = Properties.Resources.Favorite;
            MainMenu.findItem("112").Icon = Properties.Resources.index;
            MainMenu.findItem("86").Icon = Properties.Resources.style;
            MainMenu.findItem("88").Icon = Properties.Resources.tone;
            MainMenu.findItem("6").Icon = Properties.Resources.reciter;
            MainMenu.findItem("9").Icon = Properties.Resources.tafseer;

        }


        /// <summary>
        /// Closes the menu, then shows the about box modally in the current colours and disposes it
        /// when it returns.
        /// </summary>
        private void menu_about(object sender, EventArgs e)
        {
            Quran.frmBoard.closeMenu();
            AboutBox1 frm = new AboutBox1();
            frm.BackColor = QuranSetting.Default.BackColor;
            frm.ForeColor = QuranSetting.Default.ForeColor;
            frm.ShowDialog(Quran.frmBoard);
            frm.Dispose();
        }
        /// <summary>
        /// Turns each numeric id into its text tag and hides the matching item; each id must exist
        /// as a tag in the built menu.
        /// </summary>
        private void setUnvisible(int[] tagid)
        {
            for (int i = 0; i < tagid.Length; i++)
            {
                MainMenu.findItem(tagid[i].ToString()).Visible = false;
            }
        }
        private void Menu_Bookmark(object sender, EventArgs e)
        {
            Quran.frmBoard.closeMenu();
            // Pumping pending messages lets the menu finish closing before a modal dialog appears.
            Application.DoEvents();
            menuitems ss = (menuitems)sender;
            int Tg = Convert.ToInt32(ss.Tag);
            if (Tg == 0)
            {
                frmInput f1 = new frmInput();
                f1.label1.Text = "Enter bookmark name";
                if (f1.ShowDialog() == DialogResult.OK)
                {
                    string books = QuranSetting.Default.bookmark;
                    if (books.Trim() == "")
                        books = f1.textBox1.Text + "@" + curSura.ToString() + "@" + curAya.ToString();
                    else
                        books = books + "#@_@#" + f1.textBox1.Text + "@" + curSura.ToString() + "@" + curAya.ToString();
                    QuranSetting.Default.bookmark = books;
                    QuranSetting.Default.Save();
                }
                f1.Dispose();
                return;
            }
            if (Tg == 1)
            {
                frmBookmark f1 = new frmBookmark();
                f1.ShowDialog();
                f1.Dispose();
                return;
            }
            // For example, with "A@2@255#@_@#B@18@10", tag 3 reads record 1, "B@18@10", and
            // displays sura 18, aya 10. This relies on the setting still holding the records in
            // the order createMainMenu listed them.
            string bookmark = QuranSetting.Default.bookmark;
            if (bookmark.Trim() == "") return;

            string[] f1s = bookmark.Split(new string[] { "#@_@#" }, StringSplitOptions.None);
            string fstr = f1s[Tg - 2];
            string[] f2 = fstr.Split(('@'));
            // A record with an empty sura field is skipped; val turns any other non-numeric field
            // into 0.
            if (f2[1] == "") return;
            Quran.frmBoard.displayAya(val(f2[1]), val(f2[2]));
        }
        /// <summary>
        /// Closes the menu and shows the activation dialog modally; the using block disposes it
        /// afterwards.
        /// </summary>
        private void Menu_Activation(object sender, EventArgs e)
        {
            Quran.frmBoard.closeMenu();
            Application.DoEvents();
            using (QPages.frmActivate frm = new QPages.frmActivate())
                frm.ShowDialog(Quran.frmBoard);
        }
        /// <summary>
        /// Tag 0 opens the favourites dialog; any other tag picks record Tg - 1 and queues its
        /// ranges for playback.
        /// </summary>
        private void Menu_Favorite(object sender, EventArgs e)
        {
            Quran.frmBoard.closeMenu();
            Application.DoEvents();
            menuitems ss = (menuitems)sender;
            int Tg = Convert.ToInt32(ss.Tag);
            if (Tg == 0)
            {
                new frmFavorite();
                frmFavorite frm = new frmFavorite();
                frm.ShowDialog(Quran.frmBoard);
                frm.Dispose();
                return;
            }
            // Each record is "name@ranges", where ranges are '|'-separated groups of
            // "startSura;startAya;endSura;endAya;reader". Suras are stored zero-based, so a stored
            // 0 becomes sura 1.
            string fav = QuranSetting.Default.favourite;
            string[] f1 = fav.Split(new string[] { "#@_@#" }, StringSplitOptions.None);
            string fstr = f1[Tg - 1];
            string[] f2 = fstr.Split(('@'));
            if (f2[1] == "") return;
            string[] f3 = f2[1].Split(('|'));
            // The sound item counters are zeroed before any range is added.
            Quran.frmBoard.QuranSound.isInvalidate = true;
            Quran.frmBoard.QuranSound.nsoundItem = 0;
            Quran.frmBoard.QuranSound.cursoundItem = 0;
            string[] f4;
            int i, startSura, startAya, endSura, endAya;
            for (i = 0; i < f3.Length; i++)
            {
                if (f3[i].Trim() != "")
                {
                    f4 = f3[i].Split((';'));
                    startSura = val(f4[0]) + 1;
                    startAya = val(f4[1]);
                    endSura = val(f4[2]) + 1;
                    endAya = val(f4[3]);
                    int readerid = val(f4[4]);
                    // A startAya below 2 becomes 0 and an endAya below 1 becomes -1. For example,
                    // "1;1;1;0;3" sets reader 3 and then queues sura 2, aya 0 to sura 2, aya -1.
                    if (startAya < 2) startAya = 0;
                    if (endAya < 1) endAya = -1;
                    // The reader is set before each range, so ranges within one favourite may use
                    // different readers; ReaderMustChange is cleared only after every range is
                    // queued.
                    Quran.frmBoard.setReader(readerid);
                    Quran.frmBoard.QuranSound.addAyas(startSura, startAya, endSura, endAya);
                }
            }
            Quran.frmBoard.QuranSound.ReaderMustChange = false;
            Quran.frmBoard.QuranSound.startPlaySound();
        }
        /// <summary>
        /// Cancels the drop-down's closing request while isNotCloseMenu is true.
        /// </summary>
        private void myMnu_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            e.Cancel = this.isNotCloseMenu;
        }
        /// <summary>
        /// Reads the string value KEY under HKCU\UserSettings\SECTION. It returns "" if either key
        /// or the value is absent, and closes each opened key before returning.
        /// </summary>
        public string GetSetting(string SECTION, string KEY)
        {
            string returnString;
            Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("UserSettings");
            if (registryKey == null)
            {
                return "";
            }
            Microsoft.Win32.RegistryKey k2 = registryKey.OpenSubKey(SECTION);
            registryKey.Close();
            if (k2 == null)
            {
                return "";
            }
            if (k2.GetValue(KEY) == null)
            {
                k2.Close();
                return "";
            }
            returnString = k2.GetValue(KEY).ToString();
            k2.Close();
            if (returnString == null)
            {
                return "";
            }
            return returnString;
        }
        /// <summary>
        /// Marks the current reciter, sura, language, style, zoom and translation using the integer
        /// overload, which selects by tag.
        /// </summary>
        public void setChk()
        {
            clearMenuAndChk(6, QuranSetting.Default.ReciterID);
            clearMenuAndChk(7, curSura);
            clearMenuAndChk(13, QuranSetting.Default.LanguageID);
            clearMenuAndChk(86, QuranSetting.Default.Style);
            int cnt = 0;
            // Recomputes the same zoom sequence used to build the submenu. Only a step whose float
            // value equals the saved zoom exactly is passed on; if none matches, no zoom entry is
            // selected here.
            for (double z = 0.5; z < 2.1; z += 0.1)
            {
                if (QuranSetting.Default.zoom == (float)z)
                {
                    clearMenuAndChk(87, cnt);
                }
                cnt++;
            }
            clearMenuAndChk(12, QuranSetting.Default.TranslationID);
        }
        /// <summary>
        /// Selects every child whose Text equals text and deselects the rest, so duplicate labels
        /// would all be marked.
        /// </summary>
        private void clearMenuAndChk(int master, string text)
        {
            menuitems t = MainMenu.findItem(master.ToString());
            for (int i = 0; i < t.childcount; i++)
            {
                menuitems s = t.child[i];
                if (s.Text == text)
                {
                    s.Selected = true;
                }
                else
                {
                    s.Selected = false;
                }
            }
        }
        /// <summary>
        /// Passes the index in the same text form as the numeric tags assigned in createMainMenu.
        /// </summary>
        private void clearMenuAndChk(int master, int index)
        {
            menuitems t = MainMenu.findItem(master.ToString());
            t.selectChild(index.ToString());
        }
        ///////////////////////////////////        
        //////                       //////                
        //////     Menu Click        //////
        //////  Function Execute     //////
        //////                       //////
        ///////////////////////////////////
        private void Menu_Help(object sender, EventArgs e)
        {
            // Opens help\<language folder>\help.htm for the current LanguageID, falling back to
            // help\en\help.htm when that file is missing. The shell opens it with the default
            // handler, and any failure is silently ignored.
            Quran.frmBoard.closeMenu();
            Application.DoEvents();
            try
            {
                string defloc = Quran.proglocation + "help\\en\\help.htm";
                string location = Quran.proglocation + "help\\" + Quran.langInfo[QuranSetting.Default.LanguageID].location + "\\help.htm";
                if (File.Exists(location) == false) location = defloc;
                System.Diagnostics.Process proc = new System.Diagnostics.Process();
                System.Diagnostics.ProcessStartInfo ss = new System.Diagnostics.ProcessStartInfo(location);
                ss.UseShellExecute = true;
                ss.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                proc.StartInfo = ss;
                proc.Start();
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Dispatches items defined in menu.ini by their type tag. The tags are distinct, so at
        /// most one branch runs per click, and a tag with no branch only closes the menu. Most
        /// dialog branches stop playback first.
        /// </summary>
        private void Menu_Click(object sender, EventArgs e)
        {
            menuitems ss = (menuitems)sender;
            int Tg = Convert.ToInt32(ss.Tag);
            Quran.frmBoard.closeMenu();
            Application.DoEvents();
            if (Tg == 4) Quran.frmBoard.QuranSound.stopSound();
            if (Tg == 5) //read setting
            {
                Quran.frmBoard.QuranSound.stopSound();
                ReadSetting f1 = new ReadSetting();
                f1.BackColor = QuranSetting.Default.BackColor;
                f1.ForeColor = QuranSetting.Default.ForeColor;
                f1.curSura = curSura;
                f1.curAya = curAya;
                f1.label7.BackColor = QuranSetting.Default.BackColor;
                f1.label7.ForeColor = QuranSetting.Default.ForeColor;
                f1.label9.BackColor = QuranSetting.Default.BackColor;
                f1.label9.ForeColor = QuranSetting.Default.ForeColor;
                // LanguageID 0 gets a right-to-left layout; the same check is made for frmTabweeb2
                // below.
                if (QuranSetting.Default.LanguageID == 0)
                {
                    f1.RightToLeft = RightToLeft.Yes;
                    f1.RightToLeftLayout = true;
                }
                f1.ShowDialog(Quran.frmBoard);
                f1.Dispose();
            }
            if (Tg == 9)
            {
                Quran.frmBoard.QuranSound.stopSound();
                frmTafseer frm = new frmTafseer();
                // The dialog is scaled by the saved zoom factor so that it matches the main
                // board's size.
                frm.Scale(new SizeF(QuranSetting.Default.zoom, QuranSetting.Default.zoom));
                frm.curSura = curSura;
                frm.curAya = curAya;
                frm.ShowDialog();
                frm.Dispose();
            }
            if (Tg == 10)
            {
                Quran.frmBoard.QuranSound.stopSound();
                frmCopy frm = new frmCopy();
                frm.BackColor = QuranSetting.Default.BackColor;
                frm.ForeColor = QuranSetting.Default.ForeColor;
                frm.label1.BackColor = QuranSetting.Default.BackColor;
                frm.label1.ForeColor = QuranSetting.Default.ForeColor;
                frm.label2.BackColor = QuranSetting.Default.BackColor;
                frm.label2.ForeColor = QuranSetting.Default.ForeColor;
                frm.label3.BackColor = QuranSetting.Default.BackColor;
                frm.label3.ForeColor = QuranSetting.Default.ForeColor;
                frm.comboBox1.BackColor = QuranSetting.Default.BackColor;
                frm.comboBox1.ForeColor = QuranSetting.Default.ForeColor;
                frm.comboBox2.BackColor = QuranSetting.Default.BackColor;
                frm.comboBox2.ForeColor = QuranSetting.Default.ForeColor;
                frm.comboBox3.BackColor = QuranSetting.Default.BackColor;
                frm.comboBox3.ForeColor = QuranSetting.Default.ForeColor;
                frm.comboBox4.BackColor = QuranSetting.Default.BackColor;
                frm.comboBox4.ForeColor = QuranSetting.Default.ForeColor;
                frm.label1.Text = Quran.allstring[6];
                frm.label2.Text = Quran.allstring[25];
                frm.label3.Text = Quran.allstring[22];
                frm.Scale(new SizeF(QuranSetting.Default.zoom, QuranSetting.Default.zoom));
                frm.curSura = curSura;
                frm.curAya = curAya;
                frm.ShowDialog(Quran.frmBoard);
                frm.Dispose();
            }
            if (Tg == 2)//read this aya
            {
                Quran.frmBoard.QuranSound.readThisAya(this.curSura, this.curAya);
            }
            if (Tg == 3)//read this sura
            {
                Quran.frmBoard.QuranSound.readThisSura(this.curSura);
            }
            if (Tg == 78)//Move to aya
            {
                Quran.frmBoard.QuranSound.stopSound();
                movetoAya();
            }
            if (Tg == 79)//Move to part
            {
                Quran.frmBoard.QuranSound.stopSound();
                movetoPart();
            }
            if (Tg == 80)//Move to page
            {
                Quran.frmBoard.QuranSound.stopSound();
                movetoPage();
            }
            if (Tg == 90)//Read this part
            {
                Quran.frmBoard.QuranSound.readThisPart(this.curSura, this.curAya);
            }
            // Any earlier translation-list window is disposed before a new modeless one is shown,
            // so Quran.frmTransList refers to at most one live window.
            if (Tg == 96)//Translation list
            {
                if (Quran.frmTransList != null)
                {
                    if (Quran.frmTransList.IsDisposed == false)
                        Quran.frmTransList.Dispose();
                    Quran.frmTransList = null;
                }
                Quran.frmTransList = new frmTranslationList();
                Quran.frmTransList.Show(Quran.frmBoard);
            }
            if (Tg == 33)
            {
                Quran.frmBoard.QuranSound.stopSound();
                frmSearch f1 = new frmSearch();
                f1.Scale(new SizeF(QuranSetting.Default.zoom, QuranSetting.Default.zoom));
                f1.Show();
            }
            if (Tg == 112)//frmTabweeb
            {
                Quran.frmBoard.QuranSound.stopSound();
                frmTabweeb2 f1 = new frmTabweeb2();
                f1.Scale(new SizeF(QuranSetting.Default.zoom, QuranSetting.Default.zoom));
                f1.BackColor = QuranSetting.Default.BackColor;
                if (QuranSetting.Default.LanguageID == 0)
                {
                    f1.RightToLeft = RightToLeft.Yes;
                    f1.RightToLeftLayout = true;
                    f1.treeView1.RightToLeftLayout = true;
                }
                f1.ShowDialog();
                f1.Dispose();
            }
            // Calling Menu_Tone with a null sender gives toneLine -1, which opens the tone dialog.
            if (Tg == 88)//Tone Function
            {
                Menu_Tone(null, null);
            }
        }
        /// <summary>
        /// Finds the part holding the current aya, clamped to 1..30, and that part's top and bottom
        /// positions. Then it moves by tag: 0 to the sura start, 1 to the sura's last aya, 2 and 3
        /// to the next and previous sura, 4 and 5 to the part's top and bottom, 6 and 7 to the next
        /// and previous part, 8 to sura 1 and 9 to sura 114.
        /// </summary>
        private void Menu_Navigator(object sender, EventArgs e)
        {
            menuitems ss = (menuitems)sender;
            int Tg = val(ss.Tag);
            Quran.frmBoard.closeMenu();
            Quran.frmBoard.QuranSound.stopSound();
            Application.DoEvents();
            //Top
            int _tpsura = 0; int _tpaya = 0; int _btsura = 0; int _btaya = 0;
            //get part of aya
            int tpart = Quran.getPartFromAya(curSura, curAya);
            if (tpart < 1) tpart = 1; if (tpart > 30) tpart = 30;
            //get part info
            Quran.loadPartInfo(tpart, ref _tpsura, ref _tpaya, ref _btsura, ref _btaya);
            if (Tg == 0)
            {
                Quran.frmBoard.displayAya(curSura, 0);
            }
            if (Tg == 1)
            {
                Quran.frmBoard.displayAya(curSura, Quran.SuraTable[curSura - 1].ayaCount);
            }
            if (Tg == 2)
            {
                Quran.frmBoard.displayAya(curSura + 1, 0);
            }
            if (Tg == 3)
            {
                Quran.frmBoard.displayAya((curSura - 1), 0);
            }
            if (Tg == 4)
            {
                Quran.frmBoard.displayAya(_tpsura, _tpaya);
            }
            if (Tg == 5)
            {
                Quran.frmBoard.displayAya(_btsura, _btaya);
            }
            if (Tg == 6)
            {
                // Part 30 becomes 31 and is clamped back to 30, so "next part" stays at the top of
                // part 30.
                tpart++;
                if (tpart > 29) tpart = 30;
                Quran.loadPartInfo(tpart, ref _tpsura, ref _tpaya, ref _btsura, ref _btaya);
                Quran.frmBoard.displayAya(_tpsura, _tpaya);
            }
            if (Tg == 7)
            {
                // Part 1 becomes 0 and is clamped back to 1.
                tpart--;
                if (tpart < 2) tpart = 1;
                Quran.loadPartInfo(tpart, ref _tpsura, ref _tpaya, ref _btsura, ref _btaya);
                Quran.frmBoard.displayAya(_tpsura, _tpaya);
            }
            if (Tg == 8)
            {
                Quran.frmBoard.displayAya(1, 0);
            }
            if (Tg == 9)
            {
                Quran.frmBoard.displayAya(114, 0);
            }
        }
        /// <summary>
        /// The tag is the sura number. In Style 5 choosing a sura plays it; otherwise the board
        /// displays it from aya 0.
        /// </summary>
        private void Menu_OpenSura(object sender, EventArgs e)
        {
            menuitems ss = (menuitems)sender;
            Quran.frmBoard.closeMenu();
            Application.DoEvents();
            if (QuranSetting.Default.Style == 5)
            {
                Quran.frmBoard.QuranSound.readThisSura(val(ss.Tag));
            }
            else
            {
                Quran.frmBoard.displayAya(Convert.ToInt32(ss.Tag), 0);
            }
        }
        /// <summary>
        /// Stores the chosen language, reloads through Quran.loadSura and then saves the settings.
        /// </summary>
        private void Menu_MenuLanguage(object sender, EventArgs e)
        {
            menuitems ss = (menuitems)sender;
            QuranSetting.Default.LanguageID = Convert.ToInt32(ss.Tag);
            Quran.frmBoard.closeMenu();
            Application.DoEvents();
            Quran.loadSura();
            QuranSetting.Default.Save();
        }
        /// <summary>
        /// Tags 0 to 5 become the board's Style byte. Unlike most handlers, this one does not close
        /// the menu.
        /// </summary>
        private void Menu_Mode(object sender, EventArgs e)
        {
            menuitems ss = (menuitems)sender;
            Application.DoEvents();
            Quran.frmBoard.Style = (byte)val(ss.Tag);
            QuranSetting.Default.Save();
            Quran.frmBoard.refresh();
        }
        /// <summary>
        /// Rebuilds the 16 zoom factors in a 20-slot array, and tag n picks the nth factor. For
        /// example, tag 0 gives 0.5 and tag 5 gives about 1.0.
        /// </summary>
        private void Menu_Zoom(object sender, EventArgs e)
        {
            menuitems ss = (menuitems)sender;
            int Tg = val(ss.Tag);
            float[] z1 = new float[20];
            int cnt = 0;
            for (double z = 0.5; z < 2.1; z += 0.1)
            {
                z1[cnt] = (float)z;
                cnt++;
            }
            Quran.frmBoard.setSize(z1[Tg]);
            QuranSetting.Default.Save();
            Quran.frmBoard.refresh();
        }
        /// <summary>
        /// The tag is the reciter slot number, not the visible position in the list.
        /// </summary>
        private void Menu_SetReader(object sender, EventArgs e)
        {
            menuitems ss = (menuitems)sender;
            Quran.frmBoard.closeMenu();
            Application.DoEvents();
            Quran.frmBoard.setReader(val(ss.Tag));
        }
        /// <summary>
        /// Tags 0 to 4 queue audio from the current position through the matching QuranSound
        /// method; any other tag does nothing.
        /// </summary>
        private void Menu_longRead(object sender, EventArgs e)
        {
            menuitems ss = (menuitems)sender;
            Quran.frmBoard.closeMenu();
            Application.DoEvents();
            if (ss.Tag == "0")
            {
                Quran.frmBoard.QuranSound.addFromThisAyaToEndSura(curSura, curAya);
                return;
            }
            if (ss.Tag == "1")
            {
                Quran.frmBoard.QuranSound.addFromThisAyaToEndPart(curSura, curAya);
                return;
            }
            if (ss.Tag == "2")
            {
                Quran.frmBoard.QuranSound.addFromThisAya(curSura, curAya);
                return;
            }
            if (ss.Tag == "3")
            {
                Quran.frmBoard.QuranSound.addFromThisSuraToEndPart(curSura, curAya);
                return;
            }
            if (ss.Tag == "4")
            {
                Quran.frmBoard.QuranSound.addFromThisSura(curSura);
            }
        }
        /// <summary>
        /// A tag of 0 or a null sender opens the tone dialog. Any other tag applies tone line tag -
        /// 1, parsing nine "r,g,b" groups into background, text, mouse-on, reciting, sign, aya,
        /// title bar, bar move and bar select colours, and then saves. setcolor runs in both cases,
        /// so colours are reapplied after the dialog closes too.
        /// </summary>
        private void Menu_Tone(object sender, EventArgs e)
        {
            menuitems ss = (menuitems)sender;
            int toneLine = ss == null ? -1 : val(ss.Tag) - 1;
            if (toneLine == -1)
            {
                Quran.frmBoard.closeMenu();
                Application.DoEvents();
                frmTone f1 = new frmTone();
                f1.ShowDialog(Quran.frmBoard);
                f1.Dispose();
            }
            else
            {
                string tone = QuranSetting.Default.ToneString;
                string[] l1 = tone.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                string[] l2 = l1[toneLine].Split(":".ToCharArray());
                string[] l3 = l2[0].Split((",").ToCharArray());
                string[] l4 = l2[1].Split((",").ToCharArray());
                string[] l5 = l2[2].Split((",").ToCharArray());
                string[] l6 = l2[3].Split((",").ToCharArray());
                string[] l7 = l2[4].Split((",").ToCharArray());
                string[] l8 = l2[5].Split((",").ToCharArray());
                string[] l9 = l2[6].Split((",").ToCharArray());
                string[] l10 = l2[7].Split((",").ToCharArray());
                string[] l11 = l2[8].Split((",").ToCharArray());

                QuranSetting.Default.BackColor = Color.FromArgb(val(l3[0]), val(l3[1]), val(l3[2]));
                QuranSetting.Default.ForeColor = Color.FromArgb(val(l4[0]), val(l4[1]), val(l4[2]));
                QuranSetting.Default.MouseOnColor = Color.FromArgb(val(l5[0]), val(l5[1]), val(l5[2]));
                QuranSetting.Default.RecitingColor = Color.FromArgb(val(l6[0]), val(l6[1]), val(l6[2]));
                QuranSetting.Default.SignColor = Color.FromArgb(val(l7[0]), val(l7[1]), val(l7[2]));
                QuranSetting.Default.AyaColor = Color.FromArgb(val(l8[0]), val(l8[1]), val(l8[2]));
                QuranSetting.Default.TitleBarColor = Color.FromArgb(val(l9[0]), val(l9[1]), val(l9[2]));
                QuranSetting.Default.BarMoveColor = Color.FromArgb(val(l10[0]), val(l10[1]), val(l10[2]));
                QuranSetting.Default.BarSelectColor = Color.FromArgb(val(l11[0]), val(l11[1]), val(l11[2]));
                QuranSetting.Default.Save();
            }
            Quran.frmBoard.setcolor();
        }
        /// <summary>
        /// Stores the translation index, reopens the translation page and then saves the settings.
        /// </summary>
        private void Menu_SetMeaning(object sender, EventArgs e)
        {
            menuitems ss = (menuitems)sender;
            QuranSetting.Default.TranslationID = Convert.ToInt32(ss.Tag);
            Quran.frmBoard.closeMenu();
            Application.DoEvents();
            Quran.frmBoard.QuranTranslation.OpenPage();
            QuranSetting.Default.Save();
        }
        //////////////////////////////////////////
        //                                      //
        //          Navigate Functions          //
        //                                      //
        //////////////////////////////////////////
        private void movetoPage()
        {
            // Shows the page dialog modally over the board and disposes it afterwards.
            frmMoveToPage frm = new frmMoveToPage();
            frm.ShowDialog(Quran.frmBoard);
            frm.Dispose();
        }
        private void movetoPart()
        {
            // The list holds the 30 part names at allstring[42] to allstring[71], the same layout
            // the part label in createMainMenu uses.
            string PartRange = Quran.allstring[76] + "\n1 - 30";
            frmMoveToPart frm = new frmMoveToPart();
            frm.label1.Text = PartRange;
            for (int i = 0; i < 30; i++)
            {
                frm.listBox1.Items.Add(Quran.allstring[42 + i]);
            }
            frm.BackColor = QuranSetting.Default.BackColor;
            frm.ForeColor = QuranSetting.Default.ForeColor;
            frm.listBox1.BackColor = QuranSetting.Default.BackColor;
            frm.listBox1.ForeColor = QuranSetting.Default.ForeColor;
            frm.ShowDialog(Quran.frmBoard);
            frm.Dispose();
        }
        private void movetoAya()
        {
            // The current position is passed in so that the dialog can start from it.
            string AyaRange = Quran.allstring[74] + "\n1 - 114";
            frmMoveToAya frm = new frmMoveToAya();
            frm.label1.Text = AyaRange;
            frm.BackColor = QuranSetting.Default.BackColor;
            frm.ForeColor = QuranSetting.Default.ForeColor;
            frm.comboBox1.BackColor = QuranSetting.Default.BackColor;
            frm.comboBox1.ForeColor = QuranSetting.Default.ForeColor;
            frm.comboBox2.BackColor = QuranSetting.Default.BackColor;
            frm.comboBox2.ForeColor = QuranSetting.Default.ForeColor;
            frm.curSura = curSura;
            frm.curAya = curAya;
            frm.ShowDialog(Quran.frmBoard);
            frm.Dispose();
        }

        //Safe Values
        public static int val(string txt)
        {
            // Converts text to an int and returns 0 on any conversion failure instead of throwing;
            // "abc" and "" both give 0, so malformed stored fields quietly become 0.
            int r1 = 0;
            try
            {
                r1 = Convert.ToInt32(txt);
            }
            catch
            {
                r1 = 0;
            }
            return r1;
        }
    }
}
