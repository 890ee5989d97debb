using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace QuranNavigator
{
    /// <summary>
    /// Shared state and tables of the program: the main form, the locations of the data, the
    /// sura, page and part tables, captions, languages, translations, reciters and the licence
    /// state.
    /// </summary>
    public static class Quran
    {
        public struct Sura
        {
            public string strTitle;
            public int ayaCount;
            // Text line of aya 1 in tran\*.txt; line 0 is the basmala.
            public int line;
        }

        public struct ayainfo
        {
            public int sura;
            public int aya;
        }

        public struct LanguageInfo
        {
            public string name;
            public string location;
        }

        public struct TranslationInfo
        {
            public string name;
            public string location;
            public Encoding encoding;
            public bool rightdir;
        }

        public struct ReciterInfo
        {
            public string location;
        }

        public static FrmBoard frmBoard;
        public static frmTranslationList frmTransList;
        public static string proglocation = Application.StartupPath + Path.DirectorySeparatorChar;
        public static string soundlocation = "";

        public static Sura[] SuraTable = new Sura[114];
        public static string[] allstring = new string[0];
        public static LanguageInfo[] langInfo;
        public static TranslationInfo[] translationInfo;
        public static ReciterInfo[] Reciter;
        public static bool[] installReciter;
        public static bool installTafseer;

        // First aya of each page (604) and of each part (30), from data\pages.txt and data\parts.txt.
        private static ayainfo[] pageStart;
        private static ayainfo[] partStart;

        private static readonly int[] ayaCounts = {
            7, 286, 200, 176, 120, 165, 206, 75, 129, 109, 123, 111, 43, 52, 99, 128, 111, 110, 98, 135,
            112, 78, 118, 64, 77, 227, 93, 88, 69, 60, 34, 30, 73, 54, 45, 83, 182, 88, 75, 85,
            54, 53, 89, 59, 37, 35, 38, 29, 18, 45, 60, 49, 62, 55, 78, 96, 29, 22, 24, 13,
            14, 11, 11, 18, 12, 12, 30, 52, 52, 44, 28, 28, 20, 56, 40, 31, 50, 40, 46, 42,
            29, 19, 36, 25, 22, 17, 19, 26, 30, 20, 15, 21, 11, 8, 8, 19, 5, 8, 8, 11,
            11, 8, 3, 9, 5, 4, 7, 3, 6, 3, 5, 4, 5, 6 };

        // Folder names under Sound\, in the order of the reciter captions of menu.cs.
        private static readonly string[] reciterLocations = {
            "basit", "sudes", "saadghamidi", "menshawy", "hosari", "huthi", "ajmi", "basfar",
            "qahtani", "thubaiti", "mishari" };

        // Clicked or recited aya; 0 when none.
        public static int MouseClickSura = 0;
        public static int MouseClickAya = 0;
        // Aya the menu was opened on.
        public static int mnuSura = 1;
        public static int mnuAya = 1;
        public static bool isReading = false;
        public static bool ready = false;

        // Screen rectangles of the open main menu and sub menu, how many are open, and the
        // countdown (in timer2 ticks of a second) before an unattended menu closes.
        public static Rectangle menuMain;
        public static Rectangle menuSub;
        public static int menuCount = 0;
        public static int menuFrom = 0;
        public static int CloseMenuID = 0;
        public static int CloseMenuTick = 3;

        public static bool SerialOK = false;
        public static bool ActiveOK = false;

        [DllImport("user32.dll", EntryPoint = "GetCursorPos")]
        public static extern bool GetCursorPos(ref Point lpPoint);

        /// <summary>
        /// Locations and tables; path is the program folder.
        /// </summary>
        public static void Init(string path)
        {
            proglocation = path.EndsWith("\\") || path.EndsWith("/") ? path : path + Path.DirectorySeparatorChar;
            soundlocation = proglocation + "Sound\\";

            int line = 1;
            for (int i = 0; i < SuraTable.Length; i++)
            {
                SuraTable[i].ayaCount = ayaCounts[i];
                SuraTable[i].line = line;
                line += ayaCounts[i];
            }
            pageStart = loadAyaList(proglocation + "data\\pages.txt");
            partStart = loadAyaList(proglocation + "data\\parts.txt");

            langInfo = new LanguageInfo[] {
                new LanguageInfo { name = "العربية", location = "ar" },
                new LanguageInfo { name = "English", location = "en" } };

            string[,] tran = {
                { "English", "en" }, { "Bengali", "bn" }, { "Chinese", "zh" }, { "French", "fr" },
                { "Indonesian", "id" }, { "Russian", "ru" }, { "Spanish", "es" }, { "Swedish", "sv" },
                { "Turkish", "tr" }, { "Urdu", "ur" } };
            translationInfo = new TranslationInfo[tran.GetLength(0)];
            for (int i = 0; i < translationInfo.Length; i++)
            {
                translationInfo[i].name = tran[i, 0];
                translationInfo[i].location = tran[i, 1];
                translationInfo[i].encoding = Encoding.UTF8;
                translationInfo[i].rightdir = tran[i, 1] == "ur";
            }

            Reciter = new ReciterInfo[reciterLocations.Length];
            installReciter = new bool[reciterLocations.Length];
            for (int i = 0; i < Reciter.Length; i++)
            {
                Reciter[i].location = reciterLocations[i];
                installReciter[i] = Directory.Exists(soundlocation + reciterLocations[i]);
            }
            installTafseer = File.Exists(proglocation + "tafseer\\tafseer.txt");

            loadSura();
        }

        private static ayainfo[] loadAyaList(string file)
        {
            string[] lines = File.ReadAllLines(file);
            ayainfo[] list = new ayainfo[lines.Length];
            for (int i = 0; i < lines.Length; i++)
            {
                string[] sa = lines[i].Split(':');
                list[i].sura = val(sa[0]);
                list[i].aya = val(sa[1]);
            }
            return list;
        }

        /// <summary>
        /// Sura titles and captions of the chosen language.
        /// </summary>
        public static void loadSura()
        {
            string folder = proglocation + "lang\\" + langInfo[QuranSetting.Default.LanguageID].location + "\\";
            string[] titles = ReadAllLines(folder + "chapters.inf", Encoding.Unicode);
            for (int i = 0; i < SuraTable.Length; i++)
                SuraTable[i].strTitle = titles[i];
            allstring = ReadAllLines(folder + "strings.txt", Encoding.UTF8);
        }

        public static string[] ReadAllLines(string file, Encoding encoding)
        {
            return File.ReadAllLines(file, encoding);
        }

        public static int val(string txt)
        {
            return FrmBoard.val(txt);
        }

        private static int compare(int sura1, int aya1, int sura2, int aya2)
        {
            return sura1 != sura2 ? sura1 - sura2 : aya1 - aya2;
        }

        // Index of the last entry of list that starts at or before the aya (aya 0 counts as aya 1).
        private static int findStart(ayainfo[] list, int sura, int aya)
        {
            if (aya < 1) aya = 1;
            int i = list.Length - 1;
            while (i > 0 && compare(list[i].sura, list[i].aya, sura, aya) > 0)
                i--;
            return i;
        }

        // The aya before the start of entry index of list, or the last aya of the Quran.
        private static ayainfo endBefore(ayainfo[] list, int index)
        {
            ayainfo last = new ayainfo();
            if (index >= list.Length)
            {
                last.sura = 114;
                last.aya = SuraTable[113].ayaCount;
            }
            else if (list[index].aya > 1)
            {
                last.sura = list[index].sura;
                last.aya = list[index].aya - 1;
            }
            else
            {
                last.sura = list[index].sura - 1;
                last.aya = SuraTable[last.sura - 1].ayaCount;
            }
            return last;
        }

        public static int getPageID(int sura, int aya)
        {
            return findStart(pageStart, sura, aya) + 1;
        }

        public static void getAyaFromPage(int page, ref ayainfo first, ref ayainfo last)
        {
            first = pageStart[page - 1];
            last = endBefore(pageStart, page);
        }

        public static int getPartFromAya(int sura, int aya)
        {
            return findStart(partStart, sura, aya) + 1;
        }

        public static void loadPartInfo(int part, ref int sura1, ref int aya1, ref int sura2, ref int aya2)
        {
            sura1 = partStart[part - 1].sura;
            aya1 = partStart[part - 1].aya;
            ayainfo last = endBefore(partStart, part);
            sura2 = last.sura;
            aya2 = last.aya;
        }

        public static int LineFromAya(int sura, int aya)
        {
            return SuraTable[sura - 1].line + aya - 1;
        }

        public static void AyaFromLine(int line, ref int sura, ref int aya)
        {
            sura = 1;
            while (sura < 114 && SuraTable[sura].line <= line)
                sura++;
            aya = line - SuraTable[sura - 1].line + 1;
        }

        /// <summary>
        /// Show the play bar while reciting.
        /// </summary>
        public static void loadNavigator()
        {
            frmBoard.pictureBox2.Visible = true;
            frmBoard.pictureBox2.BringToFront();
            // The bar's buttons depend on the queue (prev and next only with more than one item).
            frmBoard.nv.refresh();
        }

        public static void unloadNavigator()
        {
            frmBoard.pictureBox2.Visible = false;
        }

        /// <summary>
        /// Licence check: stores this computer's id, checks the stored serial and compares the
        /// stored activation number with the one of this serial and computer. Returns 0 without a
        /// valid serial.
        /// </summary>
        public static int chkSerial()
        {
            regme reg = new regme();
            QuranSetting.Default.ComputerID = reg.convertCPUid(reg.getupcid());
            QuranSetting.Default.Save();
            SerialOK = reg.chkValidID(QuranSetting.Default.SerialNumber);
            ActiveOK = false;
            if (!SerialOK)
                return 0;
            string activation = QuranSetting.Default.ActivationNumber.ToLower();
            ActiveOK = activation != "" &&
                activation == reg.getvatid(QuranSetting.Default.SerialNumber, QuranSetting.Default.ComputerID).ToLower();
            return 1;
        }

        public static void showMessageActivateRequired()
        {
            MessageBox.Show("This part of the Qur'an needs activation. Choose \"Activate...\" in the menu.",
                frmBoard != null ? frmBoard.Text : "", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
