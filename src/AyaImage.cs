/*
 * Builds, for one page at a time, a table of glyph entries with their layout rectangles, Arabic
 * letters and sura/aya numbers, and renders a chosen aya as an outlined image. Setting Page, or
 * calling loadpage, loads that page's font from an archive into a private font collection and
 * reads the page's text tables through getFile. It then runs a fixed chain of passes over myChar:
 * reset and sign marking, letter assignment, line breaks, aya numbering, sura/aya lookup and
 * finally layout in CalcImage. Each pass reads fields written by the passes before it, so their
 * order matters. getBlock loads the page for a verse, calls CalcSize to mark that verse's entries
 * visible, and turns their glyphs into a filled path.
 */
using System;
using System.Drawing.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Resources;
using System.IO;

namespace QuranNavigator
{
    public class AyaImage
    {
        /// <summary>
        /// One entry per line of the page's text table: chr is the glyph string, chrSize its value
        /// from the size table, signID is 0 for a letter entry and 1 for a sign, and RC is its
        /// layout rectangle; the loadpage passes fill these in place.
        /// </summary>
        public struct _myChar
        {
            public string chr;
            public string arb;
            public string arbH;
            public double chrSize;
            public int signID;
            /// <summary>
            /// Set only by addNewLine; getEndChar ends a layout line at an entry with this flag.
            /// </summary>
            public bool EndWithNewLine;
            public bool EndWithNewLine2;
            public RectangleF RC;
            /// <summary>
            /// Filled by addSuraAya; CalcSize compares both sura and aya against the requested
            /// verse.
            /// </summary>
            public int sura;
            public int aya;
            /// <summary>
            /// 1-based verse counter within the page, set by addAyaInPage.
            /// </summary>
            public int ayaInPage;
            /// <summary>
            /// Set by CalcSize; getBlock draws only entries with this flag.
            /// </summary>
            public bool visible;
            public System.Drawing.Color color;
            public System.Drawing.Font font;
        }
        /// <summary>
        /// Folder of the per-page archives (text, textarab, textarabHara, page, size, save,
        /// savenewline) read through getFile.
        /// </summary>
        private string AppDataPath = Application.StartupPath + "\\binary\\";
        /// <summary>
        /// Archive whose entries, numbered by page, hold the page fonts read by exportFile.
        /// </summary>
        private string fontPath = Application.StartupPath + "\\binary\\gdi.rom";
        private string dataPath = Application.StartupPath + "\\data\\";

        private int _page;
        private Size sz;
        private Point pt;
        private PrivateFontCollection myFont;
        private FontFamily pageFont;
        /// <summary>
        /// fontSize is the point size given to every entry's font; linePixel is the vertical step
        /// between layout lines.
        /// </summary>
        private int fontSize = 20, linePixel = 42;
        /// <summary>
        /// Unmanaged copy of the current page font, released with Marshal.FreeCoTaskMem in
        /// loadpage.
        /// </summary>
        private IntPtr MemFont;
        public _myChar[] myChar;

        /* tables */
        string[] Chr;
        double[] ChrSize;
        string[] Arb;
        string[] ArbH;
        string[] AyaPos;
        /// <summary>
        /// Colon-separated entry indices from the page's save entry; chkSign flips signID on each.
        /// </summary>
        string signAddOn = "";

        /// <summary>
        /// Constructor
        /// </summary>
        public AyaImage()
        {
        }

        public int Page
        {
            get { return _page; }
            // Clamps to 1..604, so 0 becomes 1 and 700 becomes 604. The page is reloaded only when
            // it changes, so repeated getBlock calls for verses on the same page reuse the loaded
            // tables. Because _page starts at 0, the first assignment always loads.
            set
            {
                if (value < 1) value = 1;
                if (value > 604) value = 604;
                if (_page != value) loadpage(value);
            }
        }
        /// <summary>
        /// Reloads everything for the given page without the clamp or change check that Page
        /// applies.
        /// </summary>
        public void loadpage(int page)
        {
            _page = page;
            // The previous page's collection and the font memory it reads are released here.
            if (myFont != null) { myFont.Dispose(); Marshal.FreeCoTaskMem(MemFont); }
            myFont = new PrivateFontCollection();
            byte[] fontArray = exportFile(fontPath, _page);

            // The font bytes are copied to memory the garbage collector does not move, kept until
            // the collection is replaced, and the collection holds only that page's font, so
            // Families[0] is the page font.
            MemFont = qsd_font.fixedCopy(fontArray);
            myFont.AddMemoryFont(MemFont, fontArray.Length);


            pageFont = myFont.Families[0];
            // The passes run in dependency order. chkSign's reset clears EndWithNewLine, so
            // addNewLine must follow it. addArb needs signID, addAyaInPage needs the "x" markers
            // set by addArb, addSuraAya needs ayaInPage, and CalcImage needs the line breaks and
            // pageFont.
            initData();
            chkSign();
            addArb();
            addNewLine();
            addAyaInPage();
            addSuraAya();

            CalcImage();
        }
        /// <summary>
        /// Computes the bounding box of every entry of the verse and marks exactly those entries
        /// visible, all others hidden. Example: entries spanning X 100..210 and Y 50..100 give pt
        /// (100,50) and sz 125x50, with the width getting 15 extra pixels. Coordinates are
        /// truncated to int.
        /// </summary>
        public void CalcSize(int sura, int aya)
        {
            int minx = 900, miny = 900, maxw = 1, maxh = 1;

            for (int i = 0; i < myChar.Length; i++)
            {
                if (myChar[i].sura == sura && myChar[i].aya == aya)
                {
                    if (myChar[i].RC.X < minx)
                        minx = (int)myChar[i].RC.X;
                    if (myChar[i].RC.Y < miny)
                        miny = (int)myChar[i].RC.Y;

                    if ((myChar[i].RC.X + myChar[i].RC.Width) > maxw)
                        maxw = (int)(myChar[i].RC.X + myChar[i].RC.Width);

                    if ((myChar[i].RC.Y + myChar[i].RC.Height) > maxh)
                        maxh = (int)(myChar[i].RC.Y + myChar[i].RC.Height);
                    myChar[i].visible = true;

                    // For verse 1:1, the entry whose letter is the "x" marker stays hidden.
                    if (sura == 1 && aya == 1 && myChar[i].arb == "x")
                        myChar[i].visible = false;
                }
                else
                {
                    myChar[i].visible = false;
                }
            }
            sz = new Size(maxw - minx + 15, maxh - miny);
            pt = new Point(minx, miny);
        }
        /// <summary>
        /// Renders one verse. Aya 0 is treated as 1:1, the verse's page is loaded through Page, and
        /// CalcSize marks the verse's entries and fills pt and sz.
        /// </summary>
        public System.Drawing.Bitmap getBlock(int sura, int aya)
        {
            if (aya == 0)
            {
                sura = 1;
                aya = 1;
            }
            int page = Quran.getPageID(sura, aya);
            Page = page;
            CalcSize(sura, aya);

            Bitmap newbit = new Bitmap(sz.Width, sz.Height);
            Graphics g = Graphics.FromImage(newbit);
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            string istr = "";
            for (int i = 0; i < myChar.Length; i++)
            {
                if (myChar[i].visible)
                {
                    RectangleF rc = myChar[i].RC;
                    // Shifts each rectangle so the verse's top-left entry lands at (0,0); the
                    // width gains 20 pixels.
                    rc.X -= pt.X;
                    rc.Y -= pt.Y;
                    rc.Width += 20;

                    // istr gathers the glyph strings of the visible entries in table order; the
                    // returned image is built from this text.
                    istr += myChar[i].chr;

                    // Each glyph is drawn in the background color, then again in the foreground
                    // color one pixel down and to the right.
                    using (SolidBrush back = new SolidBrush(QuranSetting.Default.BackColor)) g.DrawString(myChar[i].chr, myChar[i].font, back, rc);
                    rc.X += 1;
                    rc.Y += 1;
                    using (SolidBrush fore = new SolidBrush(QuranSetting.Default.ForeColor)) g.DrawString(myChar[i].chr, myChar[i].font, fore, rc);
                }
            }

            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
            sf.FormatFlags = StringFormatFlags.DirectionRightToLeft;
            sf.Alignment = StringAlignment.Center;
            // The collected glyphs become a path in the page font with style 1 (Bold) and a
            // 32-unit em size, set right-to-left and centered in an 800x500 box; the path bounds
            // set the height of the returned bitmap.
            path.AddString(istr, pageFont, 1, 32f, new RectangleF(0, 0, 800, 500), sf);
            RectangleF rc2 = path.GetBounds();
            g.Dispose();
            newbit.Dispose();

            // The returned bitmap is always 800 pixels wide and 100 pixels taller than the path
            // bounds. The path is outlined in black at 2px and then filled white. The caller owns
            // the bitmap.
            newbit = new Bitmap(800, (int)rc2.Height + 100);
            Graphics gg = Graphics.FromImage(newbit);
            gg.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            gg.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.Black, 2)) gg.DrawPath(pen, path);
            using (SolidBrush white = new SolidBrush(Color.White)) gg.FillPath(white, path);
            path.Dispose();
            sf.Dispose();
            gg.Dispose();

            return newbit;
        }
        /// <summary>
        /// Lays out the page line by line. getEndChar gives the next run of entries up to a
        /// line-break flag, getOutletAya yields rectangles for that run, and they are stored in RC
        /// in order. Each line sits linePixel plus addSpace below the previous one: pages 1 and 2
        /// start 100 pixels lower and step 62 instead of 42. The bitmap exists only to supply a
        /// Graphics for measuring.
        /// </summary>
        public void CalcImage()
        {
            Bitmap newbit = new Bitmap(420, 650);
            Graphics g = Graphics.FromImage(newbit);

            g.Clear(QuranSetting.Default.BackColor);
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            int st = -1, ed = -1;
            string tstr = "";

            Rectangle layoutRectA = new Rectangle(0, 5, 500, 300);
            int addFont = 0, addSpace = 0;
            if (_page < 3)
            {
                layoutRectA.Y += 100;
                addSpace = 20;
            }

            // curUserLine is the 1-based line number that getRectPage uses for pages 1 and 2.
            curUserLine = 0;
            do
            {
                curUserLine++;
                st = ed + 1;
                ed = getEndChar(st, ref tstr);

                Font lineFont = new Font(pageFont, fontSize + addFont);
                RectangleF[] rf = getOutletAya(tstr, layoutRectA, lineFont, g);
                lineFont.Dispose();
                int j = 0;
                // The j-th rectangle goes to the j-th entry of the line. This lines up when each
                // entry's chr is one character and, for pages 1 and 2, when the table line has one
                // rectangle per entry.
                if (ed > -1 && rf.Length > 0)
                    for (int i = st; i <= ed; i++)
                    {
                        myChar[i].RC = rf[j++];
                    }

                // The loop stops once getEndChar returns -1 after the last entry.
                layoutRectA.Y += linePixel + addSpace;
            } while (ed > 0);

            for (int i = 0; i < myChar.Length; i++)
            {
                RectangleF rc = myChar[i].RC;
                rc.X -= 5;
                rc.Width += 30;

                // Every entry gets its own Font of fontSize in the page family; getBlock draws
                // with it.
                myChar[i].font = new Font(pageFont, fontSize);
            }
            g.Dispose();
            newbit.Dispose();
            newbit = null;
        }
        /// <summary>
        /// تحديد بداية و نهاية الجملة
        /// في حالة أن نهاية الجملة لم توجد
        /// ضع نهاية هو موضع الحرف الأخير
        /// اذا تعذر ايجاد نهاية صالحه أرجع قيمة سالبة (-1) 
        /// حتى تنتهي الصفحة كاملة في معالجة الآيات
        /// </summary>
        /// <param name="startpos"></param>
        /// <param name="str"></param>
        private int getEndChar(int startpos, ref string str)
        {
            // Example: with 10 entries and the flag on entry 4, start 0 returns 4 with str holding
            // entries 0..4. Start 5 returns 9, the last index, and start 10 returns -1 with str
            // left empty.
            str = "";
            if (startpos < myChar.Length)
            {
                for (int i = startpos; i < myChar.Length; i++)
                {
                    str += myChar[i].chr;
                    if (myChar[i].EndWithNewLine || i == (myChar.Length - 1))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// Returns fixed rectangles for pages 1 and 2 for the 1-based line. Each table string is a
        /// '|'-separated list of 'x,y,width,height' groups parsed by getRectFromString. An empty
        /// table line yields one empty rectangle, and any other page yields an empty array.
        /// </summary>
        private RectangleF[] getRectPage(int pageno, int line)
        {
            string[] pageRect = new string[8];
            pageRect[0] = "298,175,49,58|277,175,21,58|236,175,41,58|186,175,50,58|152,175,196,58"; // p.1
            pageRect[1] = "322,237,66,58|301,237,21,58|253,237,48,58|145,237,108,58|112,237,33,58"; // 2
            pageRect[2] = "356,299,61,58|291,299,65,58|257,299,34,58|206,299,51,58|177,299,29,58|116,299,61,58|83,299,33,58"; // 3
            pageRect[3] = "375,361,37,58|328,361,47,58|274,361,54,58|175,361,99,58|142,361,33,58|88,361,54,58"; // 4
            pageRect[4] = "350,423,64,58|269,423,81,58|235,423,34,58|184,423,51,58|143,423,41,58|86,423,57,58"; // 5
            pageRect[5] = "321,485,48,58|291,485,30,58|185,485,106,58|131,485,54,58"; // 6
            pageRect[6] = "290,547,30,58|214,547,76,58|180,547,34,58"; // 7
            pageRect[7] = "";
            string[] pageRect2 = new string[7];

            // p.2
            pageRect2[0] = "371,217,31,58|337,217,34,58|297,217,40,58|216,217,81,58|202,217,14,58|167,217,35,58|166,217,1,58|139,217,27,58|138,217,1,58|98,217,40,58";
            pageRect2[1] = "360,279,53,58|326,279,34,58|288,279,38,58|237,279,51,58|186,279,51,58|134,279,52,58|87,279,47,58";
            pageRect2[2] = "387,341,29,58|332,341,55,58|277,341,55,58|243,341,34,58|192,341,51,58|139,341,53,58|116,341,23,58|84,341,32,58";
            pageRect2[3] = "373,403,43,58|344,403,29,58|314,403,30,58|292,403,22,58|250,403,42,58|188,403,62,58|168,403,20,58|117,403,51,58|84,403,33,58";
            pageRect2[4] = "324,465,51,58|295,465,29,58|251,465,44,58|227,465,24,58|190,465,37,58|188,465,2,58|125,465,63,58";
            pageRect2[5] = "299,527,29,58|205,527,94,58|172,527,33,58";
            pageRect2[6] = "";
            if (pageno == 1)
            {
                string[] elem = pageRect[line - 1].Split("|".ToCharArray());
                RectangleF[] rfs = new RectangleF[elem.Length];
                for (int i = 0; i < rfs.Length; i++)
                {
                    rfs[i] = getRectFromString(elem[i]);
                }
                return rfs;
            }
            else if (pageno == 2)
            {
                string[] elem = pageRect2[line - 1].Split("|".ToCharArray());
                RectangleF[] rfs = new RectangleF[elem.Length];
                for (int i = 0; i < rfs.Length; i++)
                {
                    rfs[i] = getRectFromString(elem[i]);
                }
                return rfs;
            }
            else
                return new RectangleF[] { };
        }
        /// <summary>
        /// Text that cannot be converted returns 0 instead of throwing.
        /// </summary>
        private int val(string txt)
        {
            try
            {
                return Convert.ToInt32(txt);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Pages 1 and 2 take rectangles from getRectPage for the current line. Other pages measure
        /// each character of str with GDI+ MeasureCharacterRanges in the layout box, centered. In
        /// both cases every rectangle moves 40 pixels left.
        /// </summary>
        private RectangleF[] getOutletAya(string str, Rectangle layoutRectA, Font font, Graphics g)
        {
            if (_page < 3)
            {
                RectangleF[] rf = getRectPage(_page, curUserLine);

                for (int i = 0; i < rf.Length; i++)
                    rf[i].X -= 40;

                return rf;
            }

            StringFormat stringFormatA = new StringFormat();
            // One single-character range per UTF-16 char of str, so the result has str.Length
            // rectangles.
            CharacterRange[] characterRangesA = new CharacterRange[str.Length];
            for (int i = 0; i < str.Length; i++)
                characterRangesA[i] = new CharacterRange(i, 1);

            // Set character ranges to the StringFormat object.
            stringFormatA.Alignment = StringAlignment.Center;
            stringFormatA.SetMeasurableCharacterRanges(characterRangesA);

            // Measure ranges of substring.
            Region[] stringRegionsA = g.MeasureCharacterRanges(str, font,
                layoutRectA, stringFormatA);

            // Create and initialize RectangleF array.
            RectangleF[] boundsA = new RectangleF[stringRegionsA.Length];
            for (int i = 0; i < stringRegionsA.Length; i++)
            {
                boundsA[i] = stringRegionsA[i].GetBounds(g);
                boundsA[i].X -= 40;
                stringRegionsA[i].Dispose();
            }
            stringFormatA.Dispose();
            return boundsA;
        }
        /// <summary>
        /// Exports the named entry from the archive, writes it to a temporary file, reads it back
        /// as lines with File.ReadAllLines and then deletes the file. Returns null when the export
        /// gives null, which addNewLine treats as no data.
        /// </summary>
        public string[] getFile(string compactfile, string filename)
        {
            Cab cb = new Cab();
            Cab.CabInfo ci = cb.getCabInfo(compactfile, "CAB_PASSWORD_PLACEHOLDER");
            byte[] b = cb.ExportRawString(ci, filename);
            if (b == null) return null;
            string tempFile = Path.GetTempFileName();
            File.WriteAllBytes(tempFile, b);
            string[] rstr = File.ReadAllLines(tempFile);
            File.Delete(tempFile);
            return rstr;
        }
        /// <summary>
        /// Same steps as getFile but returns the whole text; initData treats null as no save data
        /// for the page.
        /// </summary>
        public string getFileContent(string compactfile, string filename)
        {
            Cab cb = new Cab();
            Cab.CabInfo ci = cb.getCabInfo(compactfile, "CAB_PASSWORD_PLACEHOLDER");
            byte[] b = cb.ExportRawString(ci, filename);
            if (b == null) return null;
            string tempFile = Path.GetTempFileName();
            File.WriteAllBytes(tempFile, b);
            string rstr = File.ReadAllText(tempFile);
            File.Delete(tempFile);

            return rstr;
        }
        /// <summary>
        /// Parses 'x,y,w,h' through val; text without a comma, such as an empty string, gives an
        /// empty rectangle.
        /// </summary>
        private RectangleF getRectFromString(string txt)
        {
            string[] nums = txt.Split(",".ToCharArray());
            if (nums.Length > 1)
            {
                return new RectangleF(val(nums[0].Trim()), val(nums[1].Trim()), val(nums[2].Trim()), val(nums[3].Trim()));
            }
            return new RectangleF();
        }
        /// <summary>
        /// Written by CalcImage before each getOutletAya call.
        /// </summary>
        private int curUserLine;

        /// <summary>
        /// add new line if not found in the printed text
        /// </summary>
        private void addNewLine()
        {
            string[] lines = getFile(AppDataPath + "savenewline", _page.ToString() + ".txt");
            if (lines != null)
            {
                int l = lines.Length;
                if (l > 0)
                {
                    int[] linePos = new int[l];
                    for (int i = 0; i < l; i++)
                    {
                        linePos[i] = Convert.ToInt32(lines[i]);
                    }
                    for (int i = 0; i < l; i++)
                    {
                        myChar[linePos[i]].EndWithNewLine = true;
                    }
                }
            }
        }
        /// <summary>
        /// Numbers the verses within the page starting at 1. The "x" marker takes the current
        /// number and then advances it, so it belongs to the verse it closes. Example: letters
        /// a,b,x,c,x give 1,1,1,2,2.
        /// </summary>
        private void addAyaInPage()
        {
            int ayaCounter = 1;

            for (int i = 0; i < myChar.Length; i++)
            {
                myChar[i].ayaInPage = ayaCounter;
                if (myChar[i].arb == "x") ayaCounter++;
            }
        }
        /// <summary>
        /// Gives each letter entry (signID 0) the next line of Arb and ArbH in order, skipping
        /// signs; every ـ is removed from the ArbH value. Letter entries beyond the end of Arb keep
        /// the empty arb set by clsSign. ArbH needs at least as many lines as Arb.
        /// </summary>
        private void addArb()
        {
            int aCounter = -1;
            for (int i = 0; i < myChar.Length; i++)
            {
                if (myChar[i].signID == 0)
                {
                    aCounter++;
                    if (aCounter < Arb.Length)
                    {
                        myChar[i].arb = Arb[aCounter];
                        myChar[i].arbH = ArbH[aCounter].Replace("ـ", "");
                    }
                }
            }
        }
        private void addSuraAya()
        {
            int[] suraNo = new int[AyaPos.Length];
            int[] ayaNo = new int[suraNo.Length];
            for (int i = 0; i < AyaPos.Length; i++)
            {
                string[] txt = AyaPos[i].Split(':');
                suraNo[i] = int.Parse(txt[0]);
                ayaNo[i] = int.Parse(txt[1]);
            }
            for (int i = 0; i < myChar.Length; i++)
            {
                if (myChar[i].ayaInPage > suraNo.Length)
                {
                    myChar[i].sura = suraNo[suraNo.Length - 1];
                    myChar[i].aya = ayaNo[ayaNo.Length - 1];
                }
                else
                {
                    myChar[i].sura = suraNo[myChar[i].ayaInPage - 1];
                    myChar[i].aya = ayaNo[myChar[i].ayaInPage - 1];
                }
            }
        }
        /// <summary>
        /// it handles the signs of quaran
        /// </summary>
        private void chkSign()
        {
            // Entries whose size value is below 15 become signs. Then each index listed in
            // signAddOn has its signID flipped. Example: "3:7:" loses its trailing colon and
            // indices 3 and 7 flip, so a small entry at 3 becomes a letter again.
            clsSign();
            for (int i = 0; i < myChar.Length; i++)
            {
                if (myChar[i].chrSize < 15)
                    myChar[i].signID = 1;
            }
            string tadd = signAddOn;
            if (tadd == "") return;
            if (tadd.EndsWith(":")) tadd = tadd.Substring(0, tadd.Length - 1);

            foreach (string s in tadd.Split(':'))
            {
                int i = Convert.ToInt32(s);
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
        /// Resets the per-entry fields that the later passes fill, so each load starts from a known
        /// state.
        /// </summary>
        private void clsSign()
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
        /// <summary>
        /// Reads the page's text, textarab, textarabHara, page and size tables, each from an entry
        /// named '&lt;page&gt;.txt', and builds myChar with one entry per line of the text table.
        /// </summary>
        private void initData()
        {
            string fileName = _page.ToString() + ".txt";
            Chr = getFile(AppDataPath + "text", fileName);
            Arb = getFile(AppDataPath + "textarab", fileName);
            ArbH = getFile(AppDataPath + "textarabHara", fileName);
            AyaPos = getFile(AppDataPath + "page", fileName);
            string[] sizes = getFile(AppDataPath + "size", fileName);
            // The size file must have one numeric line per character line. If the counts differ, a
            // message box is shown and loading still goes on; a character without a size keeps 0.
            ChrSize = new double[sizes.Length];
            for (int i = 0; i < sizes.Length; i++) ChrSize[i] = Convert.ToDouble(sizes[i]);
            if (Chr.Length != ChrSize.Length)
            {
                MessageBox.Show("Some Error occured, Chr & ChrSize is not Equal\n" + Chr.Length.ToString() + " : " + ChrSize.Length.ToString(), "initData function");
            }
            myChar = new _myChar[Chr.Length];
            for (int i = 0; i < Chr.Length; i++)
            {
                myChar[i].chr = Chr[i];
                if (i < ChrSize.Length) myChar[i].chrSize = ChrSize[i];
                myChar[i].signID = 0;
                myChar[i].arb = "";
                myChar[i].aya = 0;
                myChar[i].sura = 0;
                myChar[i].ayaInPage = 0;
                myChar[i].visible = true;
            }
            // signAddOn is cleared first, so a page without a save entry does not keep the
            // previous page's list.
            signAddOn = "";
            string fileContent = getFileContent(AppDataPath + "save", fileName);
            if (fileContent != null)
                signAddOn = fileContent;
        }
        /// <summary>
        /// Exports the archive entry numbered fileno; loadpage passes the page number to get that
        /// page's font bytes.
        /// </summary>
        public byte[] exportFile(string compactfile, int fileno)
        {
            Cab cb = new Cab();
            Cab.CabInfo ci = cb.getCabInfo(compactfile, "CAB_PASSWORD_PLACEHOLDER");
            byte[] b = cb.ExportRawString(ci, fileno);
            cb = null;
            return b;
        }
    }
}
