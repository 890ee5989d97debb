/*
 * Lays out one page, or a pair of pages, of glyphs drawn in per-page fonts, paints them onto the
 * shared board bitmap, and maps mouse positions back to sura and aya numbers. openPage loads the
 * page fonts and then runs open() once per page. open() reads that page's data files into the
 * scratch array myChar, marks signs, text, line ends and verse numbers, and measures glyph
 * rectangles in CalcImage. openPage then copies the result into pageChar and the titles into
 * PageSuraTitle, shifted to board coordinates. clearColor, paintBlock and the mouse and selection
 * methods work only on pageChar and PageSuraTitle.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace QuranNavigator
{
    /// <summary>
    /// Quran Font Draw
    /// support Uthman Taha Font for Quran Scripts
    /// </summary>
    /// 
    public class qsd_font
    {
        /// <summary>
        /// One drawable glyph with its source data; RC is relative to the 420-pixel page while in
        /// myChar and in board coordinates once copied into pageChar.
        /// </summary>
        public struct _myChar
        {
            public string chr;      // chracter to display (font dependent)
            public string arb;      // corespond arebic letters (if signID = 0, "" other)
            public string arbH;      // corespond arebic letters (if signID = 0, "" other)
            public double chrSize;  // character size
            /// <summary>
            /// The code here sets only 0 or 1; chkSign decides it, and clearColor treats any value
            /// above 0 as a sign.
            /// </summary>
            public Int32 signID;    // is it seal ? (0 = no, 1 = maybe, 2 = >1)
            /// <summary>
            /// Set by addNewLine; getEndChar closes a layout line at a glyph with this flag.
            /// </summary>
            public bool EndWithNewLine;
            public bool EndWithNewLine2;
            public RectangleF RC;
            public Int32 sura;
            public Int32 aya;
            /// <summary>
            /// 1-based count of verses on the page, advanced after each glyph whose arb is "x"; in
            /// double-page mode the second page continues the first page's count.
            /// </summary>
            public Int32 ayaInPage;
            public bool visible;
            public Color color;
            public Font font;
        }
        //-------------------------------------------------------
        public Int32 selectedSura = 0;
        /// <summary>
        /// Holds an ayaInPage number, not an aya number; 0 or -1 matches no glyph, because
        /// ayaInPage starts at 1.
        /// </summary>
        public Int32 selectedAya = 0;
        public Int32 selectedPage = 0;
        /// <summary>
        /// Read only by isSelectedWord; null means no word is selected.
        /// </summary>
        public Int32[] selectedWord;
        /// <summary>
        /// Scratch glyphs for the page open() is building; openPage copies them into pageChar and
        /// sets this to null.
        /// </summary>
        public _myChar[] myChar;
        /// <summary>
        /// Measuring surface for CalcImage, created, disposed and set to null within each call.
        /// </summary>
        public Bitmap HDC;
        /// <summary>
        /// Glyphs on display for one or two pages, in board coordinates; hit testing, colouring and
        /// drawing all read this array.
        /// </summary>
        public _myChar[] pageChar;
        //-----------------------------
        public bool FrameVisible = true;
        // Variable declaration
        private PictureBox pBox;
        // Path
        private string AppDataPath = Application.StartupPath + "\\binary\\";
        /// <summary>
        /// Entries 0 and 1 hold the title fonts, and entry N holds the font for page N (see
        /// loadFont).
        /// </summary>
        private string fontPath = Application.StartupPath + "\\binary\\gdi.rom";
        private string dataPath = Application.StartupPath + "\\data\\";

        /// <summary>
        /// Per-page lines filled by initData and set to null at the end of open().
        /// </summary>
        private string[] Chr;
        private double[] ChrSize;
        private string[] Arb;
        private string[] ArbH;
        private String[] AyaPos;

        /// <summary>
        /// Glyph indices that get a sura title above them; the value 9999 asks for a title after
        /// the last glyph (see addHeadTitle).
        /// </summary>
        private Int32[] _header;
        /// <summary>
        /// Glyph indices that get a bismillah line inserted above them.
        /// </summary>
        private Int32[] bismalla;
        // Font variables -------------------------------------
        PrivateFontCollection myFont;
        /// <summary>
        /// Slots 0 and 1 hold the title fonts from the constructor; slot 2 holds the even or single
        /// page's font, slot 3 the odd page's font in double-page mode; curpageFont chooses between
        /// 2 and 3.
        /// </summary>
        FontFamily[] pageFont = new FontFamily[4];
        /// <summary>
        /// Unmanaged font bytes behind pageFont, by the same index; slots 2 and 3 are freed and
        /// replaced by each loadFont.
        /// </summary>
        IntPtr[] MemFont = new IntPtr[4];
        /// <summary>
        /// Verse under the mouse, set by chkMouseOver and 0 when no glyph is hovered; lastSura and
        /// lastAya keep the last hovered verse after the mouse leaves.
        /// </summary>
        public Int32 curSura;
        public Int32 curAya;
        public Int32 lastSura = -1;
        public Int32 lastAya = -1;
        public Int32 firstSura = 1;
        public Int32 firstAya = 1;
        /// <summary>
        /// Colon-separated glyph indices from the page's "save" entry; chkSign flips the sign flag
        /// of each listed glyph.
        /// </summary>
        string signAddOn = "";

        /// <summary>
        /// Index into pageChar of the glyph under the mouse, or -1.
        /// </summary>
        int curblock = -1;
        public bool doublepage = true;
        /// <summary>
        /// Offsets added to page-local rectangles, with Left2 added as well for the second page; a
        /// glyph at X=100 on the odd page is drawn at 100+500+30=630.
        /// </summary>
        int Top = 25;
        int Left = 30;
        int Left2 = 500;

        // page font
        PrivateFontCollection myFont2 = null;
        /// <summary>
        /// Scratch arrays filled by CalcImage; open() appends bismillah to myChar, and openPage
        /// moves suratitle into PageSuraTitle.
        /// </summary>
        qsd_font._myChar[] bismillah;
        qsd_font._myChar[] suratitle;

        /// <summary>
        /// Stored in pairs: an even index holds the size-36 frame glyph, the following odd index
        /// holds the size-22 name glyph; clearColor depends on this pairing.
        /// </summary>
        qsd_font._myChar[] PageSuraTitle;

        /// <summary>
        /// Inclusive glyph range of the line CalcImage is laying out.
        /// </summary>
        Int32 startID = -1;
        Int32 endID = -1;
        bool bRet;
        /// <summary>
        /// Background areas paintBlock clears; the second is cleared only in double-page mode.
        /// </summary>
        Rectangle[] PageRect = new Rectangle[2];
        /// <summary>
        /// Page being built or shown; after a double-page openPage it holds the odd page. _lastpage
        /// is the page CalcImage last laid out.
        /// </summary>
        int _page = 3;
        int _lastpage = -1;
        /// <summary>
        /// Index into pageFont used by open() and CalcImage.
        /// </summary>
        int curpageFont = 2;
        int fontSize = 20;
        /// <summary>
        /// Vertical step between layout lines; titles and bismillah lines each add one step.
        /// </summary>
        int linePixel = 42;
        /// <summary>
        /// 1-based line counter in CalcImage; getRectPage uses it to pick fixed rows on pages 1 and
        /// 2.
        /// </summary>
        int curUserLine = 0;
        int addSizeFont = 6;
        /// <summary>
        /// ayaInPage last highlighted under the mouse; chkMouseOver repaints only when the hovered
        /// verse changes.
        /// </summary>
        int lastAyaMouseOn = -1;
        /// <summary>
        /// Quran font draw -->
        /// This class only work with specific font
        /// </summary>
        /// <param name="picturebox"></param>
        public qsd_font(PictureBox picturebox)
        {
            //===init page rect
            PageRect[0] = new Rectangle(35, 30, 420, 630);
            // Left page at x=35 and right page at x=525, each 420 wide to match the layout bitmap
            // in CalcImage.
            PageRect[1] = new Rectangle(525, 30, 420, 630);
            //===init others
            pBox = picturebox;
            // The two title fonts are loaded once here; page fonts are loaded per page by
            // loadFont.
            myFont = new PrivateFontCollection();
            byte[] exportpage2 = exportFile(fontPath, 0);
            byte[] exportpage1 = exportFile(fontPath, 1);
            // The font bytes are copied to memory the garbage collector does not move; the title
            // fonts are used as long as this object lives, so the memory is kept with it.
            MemFont[0] = fixedCopy(exportpage2);
            MemFont[1] = fixedCopy(exportpage1);
            myFont.AddMemoryFont(MemFont[0], exportpage2.Length);
            myFont.AddMemoryFont(MemFont[1], exportpage1.Length);
            // pageFont[0] draws titles and most bismillah lines; pageFont[1] draws the bismillah
            // on page 2.
            pageFont[0] = myFont.Families[0];
            pageFont[1] = myFont.Families[1];
        }
        /// <summary>
        /// Copies font bytes to memory the garbage collector does not move, where AddMemoryFont
        /// reads them for as long as the collection lives; freed with Marshal.FreeCoTaskMem.
        /// </summary>
        internal static IntPtr fixedCopy(byte[] bytes)
        {
            IntPtr mem = Marshal.AllocCoTaskMem(bytes.Length);
            Marshal.Copy(bytes, 0, mem, bytes.Length);
            return mem;
        }
        /// <summary>
        /// Asks Cab for the raw bytes of entry fileno in compactfile, using a new Cab on each call;
        /// callers read the result's Length directly.
        /// </summary>
        public byte[] exportFile(string compactfile, Int32 fileno)
        {
            Cab lib = new Cab();
            Cab.CabInfo ci = lib.getCabInfo(compactfile, "CAB_PASSWORD_PLACEHOLDER");
            byte[] b = lib.ExportRawString(ci, fileno);
            lib = null;
            return b;
        }
        /// <summary>
        /// Setting the page runs openPage; reading it returns _page, which is the page open() is
        /// building while a page opens.
        /// </summary>
        public int Page
        {
            get { return _page; }
            set { openPage(value); }
        }

        /// <summary>
        /// Clamps the number, loads fonts, builds each page with open(), merges the results into
        /// pageChar and PageSuraTitle in board coordinates, and then recolours and draws.
        /// </summary>
        public void openPage(int NewPageNo)
        {
            // Page numbers are kept within 1..604.
            if (NewPageNo < 1) { NewPageNo = 1; }
            if (NewPageNo > 604) { NewPageNo = 604; }
            // In double-page mode an odd number is moved up, so 5 becomes 6 and pages 6 and 5 are
            // shown together.
            if (doublepage && NewPageNo % 2 != 0)
            {
                NewPageNo = NewPageNo + 1;
            }
            _page = NewPageNo;
            Quran.frmBoard.lblPageNumber.Text = _page.ToString();
            Quran.frmBoard.lblPageNumberOdd.Text = _page.ToString();
            // The page labels are updated before this early return, so they still show the
            // requested number.
            if (_page == _lastpage) { return; }
            // Must run before open(), since CalcImage lays out with pageFont[2] or [3].
            loadFont();


            // The even or single page is built with the font in slot 2.
            curpageFont = 2;
            open();
            // Each glyph is copied field by field and its rectangle moved by Left and Top into
            // board coordinates.
            pageChar = new _myChar[myChar.Length];

            for (int i = 0; i < myChar.Length; i++)
            {
                pageChar[i].arb = myChar[i].arb;
                pageChar[i].arbH = myChar[i].arbH;
                pageChar[i].aya = myChar[i].aya;
                pageChar[i].ayaInPage = myChar[i].ayaInPage;
                pageChar[i].chr = myChar[i].chr;
                pageChar[i].chrSize = myChar[i].chrSize;
                pageChar[i].color = myChar[i].color;
                pageChar[i].EndWithNewLine = myChar[i].EndWithNewLine;
                pageChar[i].EndWithNewLine2 = myChar[i].EndWithNewLine2;
                pageChar[i].font = myChar[i].font;
                pageChar[i].RC = myChar[i].RC;
                pageChar[i].RC.X += this.Left;
                pageChar[i].RC.Y += this.Top;
                pageChar[i].signID = myChar[i].signID;
                pageChar[i].sura = myChar[i].sura;
                pageChar[i].visible = myChar[i].visible;
            }
            PageSuraTitle = null;
            if (suratitle != null)
            {
                PageSuraTitle = new _myChar[suratitle.Length];
                for (int i = 0; i < suratitle.Length; i++)
                {
                    PageSuraTitle[i].sura = suratitle[i].sura;
                    PageSuraTitle[i].aya = suratitle[i].aya;
                    PageSuraTitle[i].chr = suratitle[i].chr;
                    PageSuraTitle[i].color = suratitle[i].color;
                    PageSuraTitle[i].font = suratitle[i].font;
                    PageSuraTitle[i].RC = suratitle[i].RC;
                    PageSuraTitle[i].RC.X += this.Left;
                    PageSuraTitle[i].RC.Y += this.Top;
                }
            }
            suratitle = null;

            // sura is 1-based, so the first glyph's sura selects SuraTable[sura - 1] for the
            // label.
            Quran.frmBoard.lblSuraName.Text = Quran.SuraTable[pageChar[0].sura - 1].strTitle;
            myChar = null;

            // The second page is built with _page lowered by one, so _page stays on the odd page
            // afterwards.
            if (doublepage)
            {
                _page = _page - 1;
                Quran.frmBoard.lblPageNumberOdd.Text = _page.ToString();
                curpageFont = 3;
                open();
                //mixing all arrays - become 1 array
                Int32 len = pageChar.Length;
                // The first page's last verse number is added to the second page's numbers; if the
                // first ends at 7, the second page's verse 1 becomes 8.
                Int32 ayaInPage = pageChar[len - 1].ayaInPage;

                Array.Resize<_myChar>(ref pageChar, pageChar.Length + myChar.Length);
                for (int i = 0; i < myChar.Length; i++)
                {
                    pageChar[len + i].arb = myChar[i].arb;
                    pageChar[len + i].arbH = myChar[i].arbH;
                    pageChar[len + i].aya = myChar[i].aya;
                    pageChar[len + i].ayaInPage = myChar[i].ayaInPage + ayaInPage;
                    pageChar[len + i].chr = myChar[i].chr;
                    pageChar[len + i].chrSize = myChar[i].chrSize;
                    pageChar[len + i].color = myChar[i].color;
                    pageChar[len + i].EndWithNewLine = myChar[i].EndWithNewLine;
                    pageChar[len + i].EndWithNewLine2 = myChar[i].EndWithNewLine2;
                    pageChar[len + i].font = myChar[i].font;
                    pageChar[len + i].RC = myChar[i].RC;
                    // The second page sits Left2 further right on top of the shared Left offset.
                    pageChar[len + i].RC.X += this.Left2;
                    pageChar[len + i].RC.X += this.Left;
                    pageChar[len + i].RC.Y += this.Top;
                    pageChar[len + i].signID = myChar[i].signID;
                    pageChar[len + i].sura = myChar[i].sura;
                    pageChar[len + i].visible = myChar[i].visible;
                }
                myChar = null;
                // The second page's titles are appended after any from the first page, keeping the
                // frame/name pairs aligned.
                if (suratitle != null)
                {
                    Int32 titleCount;
                    if (PageSuraTitle != null)
                    {
                        titleCount = PageSuraTitle.Length;
                        Array.Resize<_myChar>(ref PageSuraTitle, PageSuraTitle.Length + suratitle.Length);
                    }
                    else
                    {
                        titleCount = 0;
                        Array.Resize<_myChar>(ref PageSuraTitle, titleCount + suratitle.Length);
                    }
                    for (int i = 0; i < suratitle.Length; i++)
                    {
                        PageSuraTitle[titleCount + i].sura = suratitle[i].sura;
                        PageSuraTitle[titleCount + i].aya = suratitle[i].aya;
                        PageSuraTitle[titleCount + i].chr = suratitle[i].chr;
                        PageSuraTitle[titleCount + i].color = suratitle[i].color;
                        PageSuraTitle[titleCount + i].font = suratitle[i].font;
                        PageSuraTitle[titleCount + i].RC = suratitle[i].RC;
                        PageSuraTitle[titleCount + i].RC.X += this.Left2;
                        PageSuraTitle[titleCount + i].RC.X += this.Left;
                        PageSuraTitle[titleCount + i].RC.Y += this.Top;
                    }
                    suratitle = null;
                }
            }

            // Draws onto the board bitmap shared with QuranDisplay, after resetting colours for
            // the new glyphs.
            pBox.Image = Quran.frmBoard.QuranDisplay.hBoard;
            clearColor();
            paintBlock();
            // The first glyph of the even or single page; chkMouseUp passes these to the context
            // menu.
            firstSura = pageChar[0].sura;
            firstAya = pageChar[0].aya;
        }
        bool savePDF(Bitmap bt2, string sFilePDF)
        {
            return true;
        }


        /// <summary>
        /// Replaces the page font collection with fonts for _page and, in double-page mode, _page -
        /// 1.
        /// </summary>
        void loadFont()
        {
            // Destroy font
            if (myFont2 != null) { myFont2.Dispose(); myFont2 = null; Marshal.FreeCoTaskMem(MemFont[2]); Marshal.FreeCoTaskMem(MemFont[3]); }
            myFont2 = new PrivateFontCollection();
            if (doublepage)
            {
                // Entry _page goes to MemFont[2] and entry _page - 1 to MemFont[3].
                byte[] exportpage1 = exportFile(fontPath, _page);
                byte[] exportpage2 = exportFile(fontPath, _page - 1);
                MemFont[2] = fixedCopy(exportpage1);
                MemFont[3] = fixedCopy(exportpage2);
                myFont2.AddMemoryFont(MemFont[2], exportpage1.Length);
                myFont2.AddMemoryFont(MemFont[3], exportpage2.Length);
                // second font
                pageFont[2] = null;
                pageFont[3] = null;
                // Slot 2 takes Families[1] and slot 3 takes Families[0]; open() builds the even
                // page with slot 2 and the odd page with slot 3.
                pageFont[2] = myFont2.Families[1];
                pageFont[3] = myFont2.Families[0];
            }
            else
            {
                byte[] exportpage1 = exportFile(fontPath, _page);
                MemFont[2] = fixedCopy(exportpage1);
                myFont2.AddMemoryFont(MemFont[2], exportpage1.Length);
                pageFont[2] = null;
                pageFont[2] = myFont2.Families[0];
            }
            // Forces a collection after the old font memory has been released.
            GC.Collect();
        }

        /// <summary>
        /// Builds myChar for _page; the order matters, because each step reads what the previous
        /// one set.
        /// </summary>
        void open()
        {
            suratitle = null;
            bismillah = null;
            selectedAya = 0;
            // initData allocates myChar and reads signAddOn, chkSign needs both, addArb needs
            // signID, addAyaInPage needs the "x" markers from addArb, and addSuraAya needs
            // ayaInPage.
            initData();
            loadHeader();
            loadBisml();
            chkSign();
            addArb();
            addNewLine();
            addAyaInPage();
            addSuraAya();
            // CalcImage needs EndWithNewLine, the header and bismillah lists, and sura numbers.
            CalcImage();
            // Bismillah lines are appended after the page glyphs and numbered after the last
            // verse; if the last glyph has ayaInPage 7, the bismillah lines get 8, 9 and so on.
            if (bismillah != null)
            {
                Int32 i = myChar.Length;
                Int32 aya = (myChar[myChar.Length - 1].ayaInPage + 1);
                Array.Resize<_myChar>(ref myChar, myChar.Length + bismillah.Length);
                for (int j = 0; j < bismillah.Length; j++)
                {
                    myChar[i].chr = bismillah[j].chr;
                    myChar[i].font = bismillah[j].font;
                    myChar[i].color = bismillah[j].color;
                    // Shifted 5 pixels right and narrowed by 20.
                    myChar[i].RC = bismillah[j].RC; myChar[i].RC.X += 5.0F; myChar[i].RC.Width -= 20.0F;
                    myChar[i].ayaInPage = aya++;
                    myChar[i].sura = bismillah[j].sura;
                    myChar[i].aya = bismillah[j].aya;
                    myChar[i].visible = true;
                    i = i + 1;
                }
            }
            // The per-page source arrays are dropped once myChar is complete.
            bismillah = null;
            Chr = null;
            ChrSize = null;
            Arb = null;
            ArbH = null;
            AyaPos = null;
            _header = null;
            bismalla = null;
        }

        /// <summary>
        /// Reads the glyph, text, vowelled text, verse position and size lists, each from an entry
        /// named "&lt;page&gt;.txt", and fills myChar with defaults.
        /// </summary>
        void initData()
        // reading binary file
        {
            string fname = _page.ToString() + ".txt";
            Chr = getFile(AppDataPath + "text", fname);
            Arb = getFile(AppDataPath + "textarab", fname);
            ArbH = getFile(AppDataPath + "textarabHara", fname);
            AyaPos = getFile(AppDataPath + "page", fname);
            string[] ss = getFile(AppDataPath + "size", fname);
            ChrSize = new double[ss.Length];
            for (int i = 0; i < ss.Length; i++)
            {
                ChrSize[i] = Convert.ToDouble(ss[i]);
            }
            // A length mismatch only shows a message and carries on; a character without a size
            // keeps 0.
            if (Chr.Length != ChrSize.Length)
            {
                MessageBox.Show("Some Error occured, Chr & ChrSize is not Equal\n" + Chr.Length.ToString() + " : " + ChrSize.Length.ToString(), "initData function");
            }
            // allocate
            myChar = new _myChar[Chr.Length];
            for (int i = 0; i < Chr.Length; i++)
            {
                myChar[i].chr = Chr[i];
                if (i < ChrSize.Length) { myChar[i].chrSize = ChrSize[i]; }
                myChar[i].signID = 0;
                myChar[i].arb = "";
                myChar[i].aya = 0;
                myChar[i].sura = 0;
                myChar[i].ayaInPage = 0;
                myChar[i].visible = true;
            }
            signAddOn = "";
            // A missing "save" entry leaves signAddOn empty, so chkSign toggles nothing.
            string s = getFileContent(AppDataPath + "save", fname);
            if (s != null)
            {
                signAddOn = s;
            }
        }
        /// <summary>
        /// Writes the entry's bytes to a temp file, reads them back as lines and deletes the file;
        /// returns null when the entry is missing.
        /// </summary>
        public String[] getFile(string compactfile, string filename)
        {
            Cab lib = new Cab();
            Cab.CabInfo ci = lib.getCabInfo(compactfile, "CAB_PASSWORD_PLACEHOLDER");
            byte[] b = lib.ExportRawString(ci, filename);

            if (b == null)// no such file, pass null
            {
                return null;
            }
            string sTempFile = Path.GetTempFileName();
            File.WriteAllBytes(sTempFile, b);
            string[] s = File.ReadAllLines(sTempFile);
            File.Delete(sTempFile);
            return s;
        }
        /// <summary>
        /// Same as getFile but returns the whole text as one string.
        /// </summary>
        public string getFileContent(string compactfile, string filename)
        {
            Cab lib = new Cab();
            Cab.CabInfo ci = lib.getCabInfo(compactfile, "CAB_PASSWORD_PLACEHOLDER");
            byte[] b = lib.ExportRawString(ci, filename);

            if (b == null)// no such file, pass null
            {
                return null;
            }
            string sTempFile = Path.GetTempFileName();
            File.WriteAllBytes(sTempFile, b);
            string s = File.ReadAllText(sTempFile);
            File.Delete(sTempFile);
            return s;
        }
        /// <summary>
        /// Reads the page's title positions, such as "1:15" giving [1, 15]; null when there is no
        /// entry.
        /// </summary>
        void loadHeader()
        {
            string s = getFileContent(AppDataPath + "head", _page.ToString() + ".txt");
            // Page 207 always gets a single title after its last glyph.
            if (_page == 207) { s = "9999"; }// skip
            if (s != null)
            {
                _header = ((from n in s.Split((":").ToCharArray())
                            select new { i = Convert.ToInt32(n) }).ToArray()).Select(c => c.i).ToArray();
            }
            else
            {
                _header = null;
            }
        }
        /// <summary>
        /// Reads the glyph indices that have a bismillah above them; page 207 gets none and page
        /// 208 gets one above glyph 0.
        /// </summary>
        void loadBisml()
        {
            string s = getFileContent(AppDataPath + "bism", _page.ToString() + ".txt");
            if (_page == 207) { s = null; }// skip
            if (_page == 208) { s = "0"; }
            if (s != null)
            {
                bismalla = ((from n in s.Split((":").ToCharArray())
                             select new { i = Convert.ToInt32(n) }).ToArray()).Select(c => c.i).ToArray();
            }
            else
            {
                bismalla = null;
            }

        }
        /// <summary>
        /// Resets the derived fields, flags every glyph smaller than 15 as a sign, and then toggles
        /// each index listed in signAddOn.
        /// </summary>
        void chkSign()
        {
            clsSign();
            for (int i = 0; i < myChar.Length; i++)
            {
                if (myChar[i].chrSize < 15)
                {
                    myChar[i].signID = 1;
                }
            }
            string s = signAddOn;
            if (s == "") { return; }
            // A trailing colon is stripped; "3:10:" flips glyphs 3 and 10, so a small glyph that
            // is listed becomes a non-sign.
            if (s.EndsWith(":")) { s = s.Substring(0, s.Length - 1); }
            foreach (string n in s.Split((":").ToCharArray()))
            {
                int i = Convert.ToInt32(n);
                if (myChar[i].signID == 0)
                {
                    myChar[i].signID = 1;
                }
                else
                {
                    myChar[i].signID = 0;
                }
            }
        }
        /// <summary>
        /// Clears every derived field, RC included, so each page starts from empty values.
        /// </summary>
        void clsSign()
        {
            for (int i = 0; i < myChar.Length; i++)
            {
                myChar[i].signID = 0;
                myChar[i].arb = "";
                myChar[i].EndWithNewLine = false;
                myChar[i].EndWithNewLine2 = false;
                myChar[i].RC = new RectangleF();
                myChar[i].sura = 0;
                myChar[i].aya = 0;
                myChar[i].ayaInPage = 0;
            }
        }
        void addArb()
        {
            Int32 j = -1;
            for (int i = 0; i < myChar.Length; i++)
            {
                if (myChar[i].signID == 0)
                {
                    j += 1;
                    if (j < Arb.Length)
                    {
                        myChar[i].arb = Arb[j];
                        myChar[i].arbH = ArbH[j].Replace(Convert.ToString((Char)1600), "");//remove Tatweel
                    }
                }
            }
        }
        /// <summary>
        /// Each line of the entry is a glyph index after which a layout line ends; a missing entry
        /// leaves the page as one run.
        /// </summary>
        void addNewLine()
        {
            string[] list = getFile(AppDataPath + "savenewline", _page.ToString() + ".txt");
            if (list != null)
            {
                Int32 count = list.Length;
                if (count > 0)
                {
                    Int32[] linePos = new Int32[count];
                    for (int i = 0; i < count; i++)
                    {
                        linePos[i] = Convert.ToInt32(list[i]);
                    }
                    for (int i = 0; i < count; i++)
                    {
                        myChar[linePos[i]].EndWithNewLine = true;
                    }
                }
            }
        }
        /// <summary>
        /// The "x" glyph belongs to the verse it closes, and the count rises after it: glyphs a, b,
        /// x, c get 1, 1, 1, 2.
        /// </summary>
        void addAyaInPage()
        {
            Int32 i = 1;
            for (int j = 0; j < myChar.Length; j++)
            {
                myChar[j].ayaInPage = i;
                if (myChar[j].arb == "x") { i += 1; }
            }
        }
        /// <summary>
        /// Line k of AyaPos ("sura:aya") gives the verse numbered k+1 on the page.
        /// </summary>
        void addSuraAya()
        {
            Int32[] suraList = new Int32[AyaPos.Length];
            Int32[] ayaList = new Int32[suraList.Length];
            for (int i = 0; i < AyaPos.Length; i++)
            {
                string[] tmp = AyaPos[i].Split((":").ToCharArray());
                suraList[i] = Int32.Parse(tmp[0]);
                ayaList[i] = Int32.Parse(tmp[1]);
            }
            for (int i = 0; i < myChar.Length; i++)
            {
                // Glyphs after the last listed verse take the last entry; with lines "2:5" and
                // "2:6", ayaInPage 3 maps to 2:6.
                if (myChar[i].ayaInPage > suraList.Length)
                {
                    myChar[i].sura = suraList[suraList.Length - 1];
                    myChar[i].aya = ayaList[ayaList.Length - 1];
                }
                else
                {
                    myChar[i].sura = suraList[myChar[i].ayaInPage - 1];
                    myChar[i].aya = ayaList[myChar[i].ayaInPage - 1];
                }
            }
        }
        /// <summary>
        /// Joins every pageChar glyph, appended bismillah lines included, with a newline after each
        /// line-ending glyph.
        /// </summary>
        public string Text
        {
            get
            {
                string s = "";
                for (int i = 0; i < pageChar.Length; i++)
                {
                    s += pageChar[i].chr;
                    if (pageChar[i].EndWithNewLine) { s += "\n"; }
                }
                return s;
            }
        }


        //===================
        public void CalcImage()
        {
            HDC = new Bitmap(420, 650);
            // With no PictureBox the new bitmap is kept and no layout is done.
            if (pBox == null)
            {
                return;
            }
            Graphics hdc = Graphics.FromImage(HDC);
            hdc.Clear(QuranSetting.Default.BackColor);
            hdc.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            // The line layout runs only when this page differs from the last one laid out.
            if (_lastpage != _page)
            {
                //new line distribution
                //outlining

                startID = -1;
                endID = -1;
                string str = "";
                // Lines are measured in a 500-wide box starting at y=5; pages 1 and 2 start 100
                // lower and add 20 between lines.
                Rectangle layoutRect = new Rectangle(0, 5, 500, 300);
                int sizeDecrease = 0;
                int LinespaceAdd = 0;
                if (_page < 3)// diminished size for name diwan page size
                {
                    layoutRect.Y += 100;
                    LinespaceAdd = 20;
                }
                curUserLine = 0;
                // Each pass takes the glyphs from endID+1 to the next line end; a title or
                // bismillah above the first glyph pushes the line down by linePixel. Ten glyphs
                // with a break at 4 give passes 0..4, 5..9, and a third pass where getEndChar
                // returns -1, which ends the loop.
                do
                {
                    curUserLine++;
                    startID = endID + 1;
                    endID = getEndChar(startID, ref str);
                    if (addHeader(startID) > -1) { layoutRect.Y += linePixel; }
                    if (addBisml(startID)) { layoutRect.Y += linePixel; }
                    Font lineFont = new Font(pageFont[curpageFont], fontSize + sizeDecrease);
                    RectangleF[] val = getOutletAya(str, layoutRect, lineFont, hdc);
                    lineFont.Dispose();
                    Int32 j = 0;
                    if (endID > -1)
                    {
                        if (val.Length > 0)
                        {
                            // The j-th rectangle goes to the j-th glyph of the line.
                            for (int i = startID; i <= endID; i++)
                            {
                                myChar[i].RC = val[j++];
                            }
                        }
                    }
                    layoutRect.Y += linePixel + LinespaceAdd;
                } while (endID > 0);
            }
            // Second pass over all glyphs: titles, bismillah entries and per-glyph fonts.
            int headerIndex = -1;
            for (int i = 0; i < myChar.Length; i++)
            {
                headerIndex = addHeader(i);// get header index
                if (headerIndex > -1)
                {
                    addHeadTitle(i, headerIndex, HDC, hdc);
                }
                if (addBisml(i))
                {
                    //inserting
                    int bismIndex = 0;
                    if (bismillah != null) { bismIndex = bismillah.Length; }
                    Array.Resize<_myChar>(ref bismillah, bismIndex + 1);
                    // Page 2 uses a longer bismillah sequence in the enlarged pageFont[1]; other
                    // pages use pageFont[0] at fontSize.
                    if (this.Page == 2)
                    {
                        bismillah[bismIndex].chr = Encoding.Unicode.GetString(new Byte[] { 81, 251, 82, 251, 83, 251, 84, 251 });
                        bismillah[bismIndex].font = new Font(pageFont[1], fontSize + this.addSizeFont);
                    }
                    else
                    {
                        bismillah[bismIndex].chr = Encoding.Unicode.GetString(new Byte[] { 81, 251, 82, 251, 83, 251 });
                        bismillah[bismIndex].font = new Font(pageFont[0], fontSize);
                    }
                    SizeF fontlen = hdc.MeasureString(bismillah[bismIndex].chr, bismillah[bismIndex].font);
                    bismillah[bismIndex].color = QuranSetting.Default.ForeColor;
                    // Centred on the 420-wide bitmap, so a 200-pixel string gets X=110, and placed
                    // one line above the glyph it precedes.
                    bismillah[bismIndex].RC.X = (Int32)((HDC.Width - fontlen.Width) / 2); bismillah[bismIndex].RC.Y = myChar[i].RC.Y - this.linePixel;

                    bismillah[bismIndex].RC.Width = fontlen.Width;
                    bismillah[bismIndex].RC.Height = fontlen.Height;

                    bismillah[bismIndex].sura = myChar[i].sura;
                    bismillah[bismIndex].aya = 0;
                }
                RectangleF cr = myChar[i].RC;
                cr.X = cr.X - 5;
                cr.Width = cr.Width + 30;
                Font f;
                // Each glyph gets its own Font; pages 1 and 2 use size 26 instead of 20.
                if (this.Page < 3) { f = new Font(pageFont[curpageFont], fontSize + this.addSizeFont); }
                else { f = new Font(pageFont[curpageFont], fontSize); }
                myChar[i].font = f;
            }
            // 9999 in _header asks for a title below the last glyph.
            headerIndex = addHeader(9999);// get header index
            if (headerIndex > -1)
            {
                addHeadTitle(9999, headerIndex, HDC, hdc);
            }
            _lastpage = _page;
            hdc.Dispose();
            HDC.Dispose();
            HDC = null;
        }

        /// <summary>
        /// Parses "x,y,w,h"; a string without a comma, such as the empty last row, gives an empty
        /// rectangle.
        /// </summary>
        RectangleF getRectFromString(string txt)
        {
            string[] s = txt.Split((",").ToCharArray());
            if (s.Length > 1)
            {
                return new RectangleF(val(s[0].Trim()), val(s[1].Trim()), val(s[2].Trim()), val(s[3].Trim()));
            }
            return new RectangleF();
        }
        /// <summary>
        /// Any value that does not convert gives 0.
        /// </summary>
        Int32 val(string txt)// safe parsing ONLY in THIS CLASS
        {
            try { return Convert.ToInt32(txt); } catch { return 0; }
        }
        /// <summary>
        /// Returns fixed "x,y,w,h" rectangles for the given 1-based line of page 1 or 2, separated
        /// by "|"; any other page gets an empty array.
        /// </summary>
        RectangleF[] getRectPage(int pageno, int line)
        {
            string[] pg1line = new String[]{"298,175,49,58|277,175,21,58|236,175,41,58|186,175,50,58|152,175,196,58",// 1
                "322,237,66,58|301,237,21,58|253,237,48,58|145,237,108,58|112,237,33,58",// 2
                "356,299,61,58|291,299,65,58|257,299,34,58|206,299,51,58|177,299,29,58|116,299,61,58|83,299,33,58",// 3
                "375,361,37,58|328,361,47,58|274,361,54,58|175,361,99,58|142,361,33,58|88,361,54,58",// 4
                "350,423,64,58|269,423,81,58|235,423,34,58|184,423,51,58|143,423,41,58|86,423,57,58",// 5
                "321,485,48,58|291,485,30,58|185,485,106,58|131,485,54,58",// 6
                "290,547,30,58|214,547,76,58|180,547,34,58",// 7
                ""};

            string[] pg2line = new String[]{"371,217,31,58|337,217,34,58|297,217,40,58|216,217,81,58|202,217,14,58|167,217,35,58|166,217,1,58|139,217,27,58|138,217,1,58|98,217,40,58",
                "360,279,53,58|326,279,34,58|288,279,38,58|237,279,51,58|186,279,51,58|134,279,52,58|87,279,47,58",
                "387,341,29,58|332,341,55,58|277,341,55,58|243,341,34,58|192,341,51,58|139,341,53,58|116,341,23,58|84,341,32,58",
                "373,403,43,58|344,403,29,58|314,403,30,58|292,403,22,58|250,403,42,58|188,403,62,58|168,403,20,58|117,403,51,58|84,403,33,58",
                "324,465,51,58|295,465,29,58|251,465,44,58|227,465,24,58|190,465,37,58|188,465,2,58|125,465,63,58",
                "299,527,29,58|205,527,94,58|172,527,33,58",
                ""};

            if (pageno == 1)
            {
                string[] s = pg1line[line - 1].Split(("|").ToCharArray());
                RectangleF[] rc = new RectangleF[s.Length];
                for (int i = 0; i < rc.Length; i++)
                {
                    rc[i] = getRectFromString(s[i]);
                }
                return rc;
            }
            else if (pageno == 2)
            {
                string[] s = pg2line[line - 1].Split(("|").ToCharArray());
                RectangleF[] rc = new RectangleF[s.Length];
                for (int i = 0; i < rc.Length; i++)
                {
                    rc[i] = getRectFromString(s[i]);
                }
                return rc;
            }
            else { return new RectangleF[0]; }
        }
        //Global Function
        Int32 getEndChar(Int32 startpos, ref string str)
        {
            str = "";
            if (startpos < myChar.Length)
            {
                for (int i = startpos; i < myChar.Length; i++)
                {
                    str = str + myChar[i].chr;
                    if (myChar[i].EndWithNewLine == true || i == myChar.Length - 1)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// Returns one rectangle per character: fixed table rows on pages below 3, otherwise
        /// centred measurements; both are moved 40 pixels left, so a measured X of 140 becomes 100.
        /// </summary>
        RectangleF[] getOutletAya(string str, Rectangle layoutRectA, Font font, Graphics g)
        {
            RectangleF[] cra;
            if (_page < 3)
            {
                cra = getRectPage(_page, curUserLine);
                for (int i = 0; i < cra.Length; i++)
                {
                    cra[i].X -= 40;
                }
                return cra;
            }
            System.Drawing.StringFormat S = new StringFormat();
            CharacterRange[] CR = new CharacterRange[str.Length];
            for (int i = 0; i < str.Length; i++)
            {
                CR[i] = new CharacterRange(i, 1);
            }
            S.Alignment = StringAlignment.Center;
            S.SetMeasurableCharacterRanges(CR);
            // One range per character lets MeasureCharacterRanges return a separate region for
            // each.
            Region[] r = g.MeasureCharacterRanges(str, font, layoutRectA, S);
            RectangleF[] cr = new RectangleF[r.Length];
            for (int i = 0; i < r.Length; i++)
            {
                cr[i] = r[i].GetBounds(g);
                cr[i].X -= 40;
                r[i].Dispose();
            }
            S.Dispose();
            return cr;
        }
        /// <summary>
        /// True when a bismillah is listed above glyph id.
        /// </summary>
        bool addBisml(Int32 id)
        {
            if (bismalla != null)
            {
                for (int i = 0; i < bismalla.Length; i++)
                {
                    if (bismalla[i] == id) { return true; }
                }
            }
            return false;
        }
        /// <summary>
        /// When id is a title position, reads data\head.txt on each call and returns the position
        /// of the token "&lt;page&gt;_&lt;id&gt;" in its colon list, such as "50_12"; returns -1
        /// otherwise.
        /// </summary>
        Int32 addHeader(Int32 id)
        {
            if (_header != null)
            {
                for (int i = 0; i < _header.Length; i++)
                {
                    if (_header[i] == id)
                    {
                        //check label
                        string txt = System.IO.File.ReadAllText(dataPath + "head.txt");
                        string[] s = txt.Split((":").ToCharArray());
                        for (int j = 0; j < s.Length; j++)
                        {
                            if (s[j] == Page.ToString() + "_" + id.ToString())
                            {
                                return j;
                            }
                        }
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// Appends a title pair to suratitle: the frame glyph centred 8 pixels right at size 36,
        /// then the name glyph at size 22.
        /// </summary>
        void addHeadTitle(Int32 id, Int32 headid, Bitmap hdc, Graphics g)
        {
            string str = getHeaderString(headid);
            string str2 = getHeaderString(9999);
            int fsize1 = 22;
            int fsize2 = 36;
            SizeF szf = g.MeasureString(str, new Font(pageFont[0], fontSize));
            SizeF szf2 = g.MeasureString(str2, new Font(pageFont[0], fsize2));
            Int32 X = (Int32)(HDC.Width - szf.Width) / 2;
            Int32 X2 = (Int32)(HDC.Width - szf2.Width) / 2 + 8;
            Int32 add = 0;
            if (addBisml(id)) { add = this.linePixel; }
            float Y;
            float Y2;
            // A closing title goes one line below the last glyph, with headid 46 moved 40 higher.
            if (id == 9999)
            {
                Y = myChar[myChar.Length - 1].RC.Y + this.linePixel - 18;
                Y2 = myChar[myChar.Length - 1].RC.Y + this.linePixel;

                if (headid == 46)
                {
                    Y -= 40;
                    Y2 = Y + 18;
                }
            }
            else
            {
                // Otherwise the title sits one line above glyph id, plus one more line when a
                // bismillah sits between; at glyph Y=300 with a bismillah, Y=300-42-42-17=199 and
                // Y2=220.
                Y = myChar[id].RC.Y - this.linePixel - add - 17;
                Y2 = myChar[id].RC.Y - this.linePixel - add + 4;
            }
            Int32 o = 0;
            if (suratitle != null) { o = suratitle.Length; }
            Array.Resize<_myChar>(ref suratitle, o + 2);
            //---compare sura
            suratitle[o].chr = str2;
            suratitle[o + 1].chr = str;
            suratitle[o].font = new Font(pageFont[0], fsize2);
            suratitle[o + 1].font = new Font(pageFont[0], fsize1);
            suratitle[o].color = QuranSetting.Default.TitleBarColor;
            suratitle[o + 1].color = QuranSetting.Default.ForeColor;
            suratitle[o].RC.X = X2;
            suratitle[o + 1].RC.X = X;
            suratitle[o].RC.Y = Y;
            suratitle[o + 1].RC.Y = Y2;
        }
        /// <summary>
        /// Builds a sequence of 37+45+60=142 glyphs from three code ranges and returns a prefix
        /// glyph plus the id-th one; id 0 gives the first of the first range and id 37 the first of
        /// the second range.
        /// </summary>
        string getHeaderString(Int32 id)
        {
            string str = "";
            Byte[] arr = new Byte[] { 140, 251 };
            string glyphs = "";
            string pre_str = Encoding.Unicode.GetString(arr);
            for (int ia = 141; ia < 178; ia++)
            {
                arr[0] = (byte)ia;
                str = Encoding.Unicode.GetString(arr);
                glyphs = glyphs + str;
            }
            for (int ib = 211; ib < 256; ib++)
            {
                arr[0] = (byte)ib;
                str = Encoding.Unicode.GetString(arr);
                glyphs = glyphs + str;
            }
            for (int ic = 0; ic < 60; ic++)
            {
                arr[0] = (byte)ic; arr[1] = 252;
                str = Encoding.Unicode.GetString(arr);
                glyphs = glyphs + str;
            }
            if (id == 9999)// 9999 = basmalah
            {
                return Encoding.Unicode.GetString(new Byte[] { 32, 252 });
            }
            else
            {
                return (pre_str + glyphs.Substring(id, 1));
            }
        }
        /// <summary>
        /// Sign colour first, then verse-marker colour for "x", then the fore colour; an index past
        /// the end also gets the fore colour.
        /// </summary>
        Color getColor(Int32 index)
        {
            Color x = QuranSetting.Default.ForeColor;
            if (index > myChar.Length - 1) { return x; }
            if (myChar[index].signID == 1)
            {
                x = QuranSetting.Default.SignColor;
            }
            else if (myChar[index].arb == "x")
            {
                x = QuranSetting.Default.AyaColor;
            }
            return x;
        }
        bool isSelectedWord(Int32 id)
        {
            if (selectedWord == null) { return false; }
            for (int i = 0; i < selectedWord.Length; i++)
            {
                if (id == selectedWord[i]) { return true; }
            }
            return false;
        }
        public void setMouseOnAya(Int32 ayaNo)
        {
        }
        /// <summary>
        /// A verse that is not on the page gives -1, so no glyph is highlighted.
        /// </summary>
        public void Focus(Int32 sura, Int32 aya)
        {
            // get relevant Aya in page first before setSelectAya
            Int32 ayaNo = getAyaInPage(sura, aya);
            setSelectAya(ayaNo);
        }
        /// <summary>
        /// Recolours pageChar with the new selection, redraws the board and invalidates the
        /// PictureBox.
        /// </summary>
        public void setSelectAya(Int32 ayaNo)
        {
            selectedAya = ayaNo;
            clearColor();
            paintBlock();
            pBox.Invalidate();
        }
        /// <summary>
        /// Returns the ayaInPage of the first glyph matching sura and aya, or -1.
        /// </summary>
        public Int32 getAyaInPage(Int32 surano, Int32 ayano)
        {
            for (int i = 0; i < pageChar.Length; i++)
            {
                if (pageChar[i].sura == surano && pageChar[i].aya == ayano)
                {
                    return pageChar[i].ayaInPage;
                }
            }
            return -1;
        }
        /// <summary>
        /// Leaves surano and ayano unchanged when no glyph has that number.
        /// </summary>
        public bool getSuraAyaFromAyaInPage(Int32 ayaInPage, ref Int32 surano, ref Int32 ayano)
        {
            for (int i = 0; i < pageChar.Length; i++)
            {
                if (pageChar[i].ayaInPage == ayaInPage)
                {
                    surano = pageChar[i].sura;
                    ayano = pageChar[i].aya;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Collects the verse's glyphs, wraps them into lines no wider than margin.Width - 10, and
        /// draws them on a new bitmap that is linePixel tall per line.
        /// </summary>
        public Bitmap getAyaBlock(Int32 surano, Int32 ayano, Size margin, Color textColor, Color backgroundColor)
        {
            string strblock = "";
            // The aya is read from the opened page(s) and drawn in the font of its page.
            FontFamily family = pageFont[curpageFont];
            for (int i = 0; i < pageChar.Length; i++)
            {
                if (pageChar[i].sura == surano && pageChar[i].aya == ayano)
                {
                    strblock += pageChar[i].chr;
                    family = pageChar[i].font.FontFamily;
                    // Spaces stand in for the page's line breaks.
                    if (pageChar[i].EndWithNewLine) { strblock += "       "; }
                }
            }
            // Holds at most 50 wrapped lines.
            string[] ls = new string[50];
            string otxt = strblock;
            string str = "";
            string str2 = "";
            Graphics g = Graphics.FromImage(Quran.frmBoard.QuranDisplay.hBoard);
            Int32 linetotal = 0;
            Font fc = new Font(family, fontSize);
            SizeF len;
            if (otxt.Length > 0)
            {
                do
                {
                    str += otxt.Substring(0, 1);
                    otxt = otxt.Substring(1);
                    len = g.MeasureString(str, fc);
                    // When adding a character overflows, it moves to the next line, unless it is
                    // narrower than 30 pixels, in which case it stays on the full line.
                    if (len.Width > (margin.Width - 10))
                    {
                        str2 = str.Substring(0, str.Length - 1);
                        str = str.Substring(str.Length - 1);
                        len = g.MeasureString(str, fc);
                        if (len.Width < 30)
                        {
                            str2 += str;
                            str = "";
                        }
                        linetotal += 1;
                        ls[linetotal - 1] = str2;
                    }
                } while (otxt.Length > 0);
                if (str.Length > 0)
                {
                    linetotal += 1;
                    ls[linetotal - 1] = str;
                }
            }

            Bitmap returnbmp = new Bitmap(margin.Width, (linetotal) * this.linePixel);
            Graphics g2 = Graphics.FromImage(returnbmp);
            g2.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g2.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g2.Clear(backgroundColor);
            for (Int32 i = 0; i < linetotal; i++)
            {
                string strwrite = ls[i];
                Rectangle layoutRect = new Rectangle(0, (i) * this.linePixel, margin.Width - 10, 500);
                // Uses getOutletAya, so it follows the same _page rule: below page 3 it returns
                // fixed table positions for curUserLine instead of measurements.
                RectangleF[] val = getOutletAya(strwrite, layoutRect, fc, g2);
                if (val.Length > 0)
                {
                    for (Int32 h = 0; h < val.Length; h++)
                    {
                        using (SolidBrush brush = new SolidBrush(textColor)) { g2.DrawString(strwrite.Substring(h, 1), fc, brush, val[h].X, val[h].Y); }
                    }
                }
            }
            g.Dispose();
            g2.Dispose();
            fc.Dispose();
            return returnbmp;
        }
        //------ END -----
        public void paintBlock()
        {
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(Quran.frmBoard.QuranDisplay.hBoard);
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            System.Drawing.Rectangle pagebg1 = new Rectangle(PageRect[0].X, PageRect[0].Y, PageRect[0].Width, PageRect[0].Height + 10);
            System.Drawing.Rectangle pagebg2 = new Rectangle(PageRect[1].X, PageRect[1].Y, PageRect[1].Width, PageRect[1].Height + 10);
            using (SolidBrush back = new SolidBrush(QuranSetting.Default.BackColor)) { g.FillRectangle(back, pagebg1); }
            if (doublepage)
            {
                using (SolidBrush back = new SolidBrush(QuranSetting.Default.BackColor)) { g.FillRectangle(back, pagebg2); }
            }

            System.Drawing.RectangleF cr;
            for (int i = 0; i < pageChar.Length; i++)
            {
                if (pageChar[i].visible)
                {
                    cr = pageChar[i].RC;
                    // Each glyph is drawn in a box widened 5 pixels to the left and 20 in total.
                    cr.X = cr.X - 5;
                    cr.Width = cr.Width + 20;
                    using (SolidBrush brush = new SolidBrush(pageChar[i].color)) { g.DrawString(pageChar[i].chr, pageChar[i].font, brush, cr); }
                }
            }
            if (PageSuraTitle != null)
            {
                for (int i = 0; i < PageSuraTitle.Length; i++)
                {
                    cr = PageSuraTitle[i].RC;
                    // Titles are drawn in a 400 by 70 box from their stored corner.
                    cr.Width = 400;
                    cr.Height = 70;
                    using (SolidBrush brush = new SolidBrush(PageSuraTitle[i].color)) { g.DrawString(PageSuraTitle[i].chr, PageSuraTitle[i].font, brush, cr); }
                }
            }
            pBox.Image = Quran.frmBoard.QuranDisplay.hBoard;
            g.Dispose();
            GC.Collect();
        }
        /// <summary>
        /// adding color into able to freeze surah 
        /// </summary>
        public void clearColor()
        {
            for (int i = 0; i < pageChar.Length; i++)
            {
                if (pageChar[i].signID > 0)
                {
                    pageChar[i].color = QuranSetting.Default.SignColor;
                }
                else if (pageChar[i].ayaInPage == selectedAya)
                {
                    pageChar[i].color = QuranSetting.Default.RecitingColor;
                }
                else if (pageChar[i].arb == "x")
                {
                    pageChar[i].color = QuranSetting.Default.AyaColor;
                }
                else
                {
                    pageChar[i].color = QuranSetting.Default.ForeColor;
                }
            }
            if (PageSuraTitle != null)
            {
                for (int i = 0; i < PageSuraTitle.Length; i += 2)
                {
                    PageSuraTitle[i].color = QuranSetting.Default.TitleBarColor;
                    PageSuraTitle[i + 1].color = QuranSetting.Default.ForeColor;
                }
            }
        }
        /// <summary>
        /// Gives MouseOnColor to glyphs of the hovered verse, leaving the selected verse and signs
        /// as they are.
        /// </summary>
        public void setMouseOn(Int32 aya)
        {
            for (int i = 0; i < pageChar.Length; i++)
            {
                if (pageChar[i].ayaInPage == aya && (pageChar[i].ayaInPage != selectedAya) && pageChar[i].signID != 1)
                {
                    if (pageChar[i].arb == "x")
                    {
                        pageChar[i].color = QuranSetting.Default.MouseOnColor;
                    }
                    else
                    {
                        pageChar[i].color = QuranSetting.Default.MouseOnColor;
                    }
                }
            }
        }
        /// <summary>
        /// A right click opens the menu at the screen point; a left click plays audio for the
        /// hovered verse: xtraKey 1 plays from here, 2 plays the whole sura.
        /// </summary>
        public void chkMouseUp(Point e, bool rightclick, Int32 xtraKey)
        {
            if (rightclick)
            {
                Point at = pBox.PointToScreen(e);
                Quran.frmBoard.displayMenu(pBox, at.X, at.Y, curSura, curAya, this.lastSura, this.lastAya, firstSura, firstAya);
            }
            else
            {
                Quran.frmBoard.closeMenu();
                if (curSura > 0)
                {
                    if (xtraKey == 1)
                    {
                        Quran.frmBoard.QuranSound.addFromThisAya(curSura, curAya);
                    }
                    else if (xtraKey == 2)
                    {
                        Quran.frmBoard.QuranSound.readThisSura(curSura);
                    }
                    else
                    {
                        // Sura 1 verse 1, or verse 0, which is the value bismillah entries carry,
                        // plays the whole sura.
                        if ((curSura == 1 && curAya == 1) || (curSura > 1 && curAya == 0))
                        {
                            Quran.frmBoard.QuranSound.readThisSura(curSura);
                        }
                        else
                        {
                            Quran.frmBoard.QuranSound.readThisAya(curSura, curAya);
                        }
                    }
                }
                else
                {
                    Quran.frmBoard.closeMenu();
                }
            }
        }
        /// <summary>
        /// Finds the first glyph whose rectangle holds the point (edges included), updates the
        /// cursor, and recolours and redraws only when the hovered verse changes.
        /// </summary>
        public void chkMouseOver(Point e)
        {
            curblock = -1;
            if (pageChar != null)
            {
                for (int i = 0; i < pageChar.Length; i++)
                {
                    if (e.X >= pageChar[i].RC.X && e.X <= (pageChar[i].RC.X + pageChar[i].RC.Width) && e.Y >= pageChar[i].RC.Y && e.Y <= (pageChar[i].RC.Y + pageChar[i].RC.Height))
                    {
                        curblock = i;
                        break;
                    }
                }
            }
            int newAyaMouseOn = -1;
            if (curblock > -1)
            {
                pBox.Cursor = Cursors.Hand;
                newAyaMouseOn = pageChar[curblock].ayaInPage;

            }
            else
            {
                pBox.Cursor = Cursors.Default;
            }
            if (lastAyaMouseOn != newAyaMouseOn)
            {
                clearColor();
                if (newAyaMouseOn > -1)
                {
                    setMouseOn(newAyaMouseOn);
                    // Fills curSura and curAya from the hovered verse number; lastSura and lastAya
                    // keep these after the mouse leaves.
                    getSuraAyaFromAyaInPage(newAyaMouseOn, ref curSura, ref curAya);
                    lastSura = curSura;
                    lastAya = curAya;
                    Quran.frmBoard.lblSuraName.Text = Quran.SuraTable[lastSura - 1].strTitle;
                }
                else
                {
                    curSura = 0; curAya = 0;
                }
                lastAyaMouseOn = newAyaMouseOn;
                paintBlock();
                pBox.Invalidate();
            }
        }

    }
}
