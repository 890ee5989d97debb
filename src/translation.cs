/*
 * Builds HTML pages of verse text and translations for the current page and shows them in a
 * WebBrowser control. loadQuranText and loadQuranTranslation fill static line arrays from files
 * under Quran.proglocation. OpenPage and OpenTranslationXtra walk the page's line range and emit
 * table rows whose ids have the form "s{sura}_a{aya}". SendHTMLString then wraps that body with
 * CSS and a script that reports hovers and clicks through location.href. Focus later scrolls to
 * one of those ids and highlights it. getTranslation reads a single line through a byte-offset
 * index built by loadTextFileInfo, and small EventArgs classes follow at the end.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Text;

namespace QuranNavigator
{
    public class translation
    {
        /// <summary>
        /// The control that receives every generated page; Focus also reads its document to scroll
        /// and restyle elements.
        /// </summary>
        public  System.Windows.Forms.WebBrowser Web;

        /// <summary>
        /// Indexed by the same line numbers that Quran.LineFromAya returns; OpenPage also uses
        /// element 0 as the text of the opening line. Static, so every instance shares it.
        /// </summary>
        public static string[] QuranText;
        /// <summary>
        /// Indexed by sura - 1; OpenPage uses it for the Arabic sura heading row.
        /// </summary>
        public static string[] QuranTextSuraTable;
        public static string[] QuranTranslation;
        /// <summary>
        /// Indexed by sura - 1. An entry may contain "&lt;@&gt;" (turned into a line break) and
        /// "&lt;%&gt;" (a field separator), which OpenPage splits into a title and subheaders.
        /// </summary>
        public static string[] QuranTranslationSuraTable;

        /// <summary>
        /// The last sura and aya passed to Focus(int,int), kept so the parameterless Focus can
        /// apply them again later.
        /// </summary>
        int focussura,focusaya;

        /// <summary>
        /// Translation ID whose files are currently in QuranTranslation; -1 means nothing is
        /// loaded.
        /// </summary>
        int lastLang = -1;

        /// <summary>
        /// Id of the element that Focus last set to fMouseClick; the next Focus call resets it to
        /// fMouseOut.
        /// </summary>
        string lastanchor = "";

        //faster Load file method
        int[] textFileInfo;
        /// <summary>
        /// Translation ID that textFileInfo was built for; the starting value -1 makes the first
        /// getTranslation call build the index.
        /// </summary>
        int lastTransID = -1;

        public translation(WebBrowser wb)
        {
            Web = wb;
        }

        /// <summary>
        /// withHaragah true reads arb.txt and false reads arb2.txt, both in Windows code page 1256.
        /// Sura names come from a UTF-16 file. Unlike loadQuranTranslation, nothing is cached, so
        /// every call rereads both files.
        /// </summary>
        public void loadQuranText(bool withHaragah)
        {
            string textfile, tablefile;

            textfile = Quran.proglocation + "tran\\arb" + (withHaragah ? "" : "2") + ".txt";
            tablefile = Quran.proglocation + @"lang\ar\chapters.inf";

            QuranText = Quran.ReadAllLines(textfile, Encoding.GetEncoding(1256));
            QuranTextSuraTable = Quran.ReadAllLines(tablefile, Encoding.Unicode);
        }

        public void loadQuranTranslation()
        {
            string textfile, tablefile;

            // Files are reread only when the selected translation differs from the one loaded;
            // clearQuranTranslation resets lastLang so the next call reloads.
            if (lastLang != QuranSetting.Default.TranslationID)
            {
                // The text file and the sura-title list share one base name and one encoding, both
                // taken from translationInfo for the selected ID.
                textfile = Quran.proglocation + "tran\\" + Quran.translationInfo[QuranSetting.Default.TranslationID].location + ".txt";
                tablefile = Quran.proglocation + "tran\\" + Quran.translationInfo[QuranSetting.Default.TranslationID].location + ".lst";

                QuranTranslation = Quran.ReadAllLines(textfile, Quran.translationInfo[QuranSetting.Default.TranslationID].encoding);
                QuranTranslationSuraTable = Quran.ReadAllLines(tablefile, Quran.translationInfo[QuranSetting.Default.TranslationID].encoding);

                lastLang = QuranSetting.Default.TranslationID;
            }
        }

        /// <summary>
        /// After this, OpenPage in Style 3 must call loadQuranText again before it can index these
        /// arrays.
        /// </summary>
        public void clearQuranText()
        {
            QuranText = null;
            QuranTextSuraTable = null;
        }

        public void clearQuranTranslation()
        {
            QuranTranslation = null;
            QuranTranslationSuraTable = null;
            lastLang = -1;
        }

        /// <summary>
        /// Renders one page with several sources stacked per verse, chosen by the TranslationXtra
        /// bitmask. Bit value 1 is the Arabic text and bit value 2^(i+1) is translationInfo[i]; for
        /// example, 5 (binary 101) selects the Arabic text and translationInfo[1]. Each selected
        /// file is read in full, and only the page's lines are kept.
        /// </summary>
        public void OpenTranslationXtra()
        {
            Quran.ayainfo starting = new Quran.ayainfo();
            Quran.ayainfo ending = new Quran.ayainfo();

            Quran.getAyaFromPage(QuranSetting.Default.Page, ref starting, ref ending);

            // Both line numbers are inclusive, so the loops below run to lastLine.
            int firstLine = Quran.LineFromAya(starting.sura, starting.aya);
            int lastLine = Quran.LineFromAya(ending.sura, ending.aya);

            string[] sa;

            ListBox lb = new ListBox();
            // Entries stay null for unselected translations; the rendering loop reads only the
            // entries whose bit it finds set with the same mask test.
            ListBox[] lbs = new ListBox[Quran.translationInfo.Length];

            if ((QuranSetting.Default.TranslationXtra & 1) == 1)
            {
                // The text with marks (arb.txt) is always used here, whatever loadQuranText was
                // last called with.
                sa = Quran.ReadAllLines(Quran.proglocation + @"tran\arb.txt", Encoding.GetEncoding(1256));
                for (int i = firstLine; i <= lastLine; i++)
                {
                    // Each ListBox holds only the page's lines, so its index is l - firstLine rather
                    // than the file line number.
                    lb.Items.Add(sa[i]);
                }
                sa = null;
            }

            // j takes the values 2, 4, 8 and so on for i = 0, 1, 2, matching the sequence the
            // rendering loop rebuilds for each verse.
            long j = 1;
            for (int i = 0; i < Quran.translationInfo.Length; i++)
            {
                j *= 2;
                if ((QuranSetting.Default.TranslationXtra & j) == j)
                {
                    sa = Quran.ReadAllLines(Quran.proglocation + "tran\\" + Quran.translationInfo[i].location + ".txt", Quran.translationInfo[i].encoding); 
                    lbs[i] = new ListBox();
                    for (int k = firstLine; k <= lastLine; k++)
                    {
                        lbs[i].Items.Add(sa[k]);
                    }
                    sa = null;
                }
            }

            StringBuilder htmlsb = new StringBuilder();

            htmlsb.Append("<div align=center><table width='100%'>");

            string href = "";

            int sura = 0, aya = 0;

            for (int l = firstLine; l <= lastLine; l++)
            {
                // j is reset to 1 so the Arabic test below checks bit value 1, and the inner loop
                // doubles j to the same values used while loading.
                j = 1;
                Quran.AyaFromLine(l, ref sura, ref aya);

                // Suras 1 and 9 get no opening line here, every other sura does when its first
                // verse appears.
                if ((aya == 1) && (sura != 1) && (sura != 9))
                {
                    htmlsb.Append("<tr><td colspan='2' dir='rtl' class='fHeaderArab' align='center'>بِسْمِ اللهِ الرَّحْمَنِ الرَّحِيْمِ</td></tr>");
                }

                // This is the id format Focus looks for; sura 2, aya 255 gives "s2_a255".
                href = "s" + sura.ToString() + "_a" + aya.ToString();

                // When LanguageID is 0 the heading cell is right-to-left; otherwise it uses the
                // default direction.
                if (QuranSetting.Default.LanguageID == 0)
                    htmlsb.Append("<tr><td colspan='2' id='" + href + "' dir='rtl' class='fSubHeader' align='center'>" + Quran.SuraTable[sura - 1].strTitle + " : " + aya.ToString() + "</td></tr>");
                else
                    htmlsb.Append("<tr><td colspan='2' id='" + href + "' class='fSubHeader' align='center'>" + Quran.SuraTable[sura - 1].strTitle + " : " + aya.ToString() + "</td></tr>");

                if ((QuranSetting.Default.TranslationXtra & j) == j)
                {
                    htmlsb.Append("<tr><td colspan='2' valign='top' class='fArabColor' dir='rtl'>" + lb.Items[l - firstLine].ToString() + "</td></tr>");
                }

                for (int i = 0; i < Quran.translationInfo.Length; i++)
                {
                    string dir = "";
                    if (Quran.translationInfo[i].rightdir)
                    {
                        dir = " dir='rtl' ";
                    }

                    j *= 2;
                    if ((QuranSetting.Default.TranslationXtra & j) == j)
                    {
                        string txt = lbs[i].Items[l - firstLine].ToString();
                        // Text containing "<bookmark>" has notes, which FormatString moves into a
                        // second row. Other text only has a leading mark stripped by
                        // formatString2.
                        int ind = txt.IndexOf("<bookmark>");

                        if (ind > -1)
                        {
                            htmlsb.Append("<tr><td " + dir + " valign='top' width='200' class='fNormalColor'>" + Quran.translationInfo[i].name + "</td><td valign='top' class='fNormalTEXTColor'>" + FormatString(txt) + "</td></tr>");
                        }
                        else
                        {
                            htmlsb.Append("<tr><td " + dir + " valign='top' align='right' width='200' class='fNormalColor'>" + Quran.translationInfo[i].name + "&nbsp;&nbsp;</td><td valign='top' class='fNormalTEXTColor'>" + formatString2(txt) + "</td></tr>");

                        }
                    }
                }

                htmlsb.Append("<tr><td colspan='2'><hr /></td></tr>");

            }

            htmlsb.Append("</table></div>");

            // The base font is Tahoma at 12; the first verse of the page becomes the script's
            // firstaya value.
            SendHTMLString(htmlsb.ToString(), "Tahoma", 12, starting.sura, starting.aya);
        }

        /// <summary>
        /// Trims the text, drops at most one leading ':' or '"', then trims again. For example, ` :
        /// "Say"` becomes `: "Say"`, then ` "Say"`, then `"Say"`.
        /// </summary>
        private string formatString2(string txt)
        {
            txt = txt.Trim();
            if ((txt.StartsWith(":")) || (txt.StartsWith("\"")))
                txt = txt.Substring(1);
            txt = txt.Trim();
            return txt;
        }

        /// <summary>
        /// Style 2 shows the translation only, Style 3 shows the Arabic text and the translation,
        /// and Style 4 hands off to OpenTranslationXtra. Any other style leaves the browser
        /// unchanged. The page-number labels are updated only for Styles 2 and 3.
        /// </summary>
        public void OpenPage()
        {
            if ((QuranSetting.Default.Style < 2) || (QuranSetting.Default.Style > 4))
                return;
            if (QuranSetting.Default.Style == 2)
            {
                // Style 2 does not load QuranText; the rows that read it are guarded by Style
                // checks.
                loadQuranTranslation();
            }
            else if (QuranSetting.Default.Style == 3)
            {
                loadQuranText(true);
                loadQuranTranslation();
            }
            else if (QuranSetting.Default.Style == 4)
            {
                OpenTranslationXtra();
                return;
            }

            Quran.frmBoard.lblPageNumber.Text = QuranSetting.Default.Page.ToString();
            Quran.frmBoard.lblPageNumberOdd.Text = QuranSetting.Default.Page.ToString();

            Quran.ayainfo starting = new Quran.ayainfo();
            Quran.ayainfo ending = new Quran.ayainfo();

            Quran.getAyaFromPage(QuranSetting.Default.Page, ref starting, ref ending);

            int firstLine = Quran.LineFromAya(starting.sura, starting.aya);
            int lastLine = Quran.LineFromAya(ending.sura, ending.aya);

            StringBuilder htmlsb = new StringBuilder();

            htmlsb.Append("<div align=center><table width='100%'>");

            string href = "";

            int aya=0,sura=0;

            for (int i = firstLine; i <= lastLine; i++)
            {
                Quran.AyaFromLine(i, ref sura, ref aya);
                // Aya 1 begins a sura, so the sura headers and the opening block are emitted
                // before its first verse row.
                if (aya == 1)
                {
                    System.Drawing.Color cl;
                    cl = QuranSetting.Default.ForeColor;
                    string swhite;
                    swhite = System.Convert.ToString(cl.R, 16) + System.Convert.ToString(cl.G, 16) + System.Convert.ToString(cl.B, 16);

                    if ((QuranSetting.Default.Style == 3) || (QuranSetting.Default.Style == 4))
                    {
                        htmlsb.Append("<tr><td bgColor='#" + Color2HTML(QuranSetting.Default.TitleBarColor) + "' colspan=2 align='center' class='fHeaderArab'>سورة " + QuranTextSuraTable[sura -1] + "</td></tr>\r\n");
                    }

                    if ((QuranSetting.Default.Style == 2) || (QuranSetting.Default.Style == 3))
                    {
                        // A separator in the title is expected to yield at least three fields. For
                        // example, "A<%>B<%>C" gives a header "A" followed by subheader rows "B"
                        // and "C".
                        string title = QuranTranslationSuraTable[sura - 1];
                        title = title.Replace("<@>", "<br>");
                        title = title.Replace("<%>", "@");
                        String[] titleFields = title.Split('@');
                        htmlsb.Append("<tr align='center'><td colspan='2' bgColor='#" + Color2HTML(QuranSetting.Default.TitleBarColor) + "'  class='fHeader'>" + titleFields[0] + "</td></tr>\r\n");
                        if (titleFields.Length > 1)
                        {
                            htmlsb.Append("<tr><td colspan=2 class='fSubHeader'>" + titleFields[1] + "</td></tr>\r\n");
                            htmlsb.Append("<tr><td colspan=2 class='fSubHeader'>" + titleFields[2] + "</td></tr>\r\n");
                        }
                    }
                    switch (sura)
                    {
                        case 1:
                            break;
                        case 9:
                            break;
                        default:
                            href = "s" + sura.ToString() + "_a0";

                            htmlsb.Append("<tr><td colspan=2><table id='" + href + "' width='100%' class='fMouseOut' onmousemove='chgClass(this,\"fMouseOn\");readlink(this,1)' onmouseout='chgClass(this,\"fMouseOut\");readlink(this,0)'>");
                            if ((QuranSetting.Default.Style == 3) || (QuranSetting.Default.Style == 4))
                            {
                                // Spaces are widened to six so the words sit further apart.
                                htmlsb.Append("<tr><td colspan=2 align='center' class='fBismArab'>" + QuranText[0].Replace(" ", "      ") + "</td></tr>\r\n");
                            }
                            if ((QuranSetting.Default.Style == 2) || (QuranSetting.Default.Style == 3))
                            {
                                htmlsb.Append("<tr><td colspan=2 align='center' class='fBism'>" + QuranTranslation[0] + "</td></tr>\r\n");
                            }

                            htmlsb.Append("</table></td></tr>");
                            break;
                    }
                    htmlsb.Append("<tr><td colspan=2>&nbsp;</td></tr>\r\n");
                }

                href = "s" + sura.ToString() + "_a" + aya.ToString();
                // Each verse sits in its own inner table. chgClass swaps its class on hover unless
                // Focus has marked it fMouseClick, and readlink reports its id.
                htmlsb.Append("<tr><td colspan=2><table id='" + href + "' width='100%' class='fMouseOut' onmousemove='chgClass(this,\"fMouseOn\");readlink(this,1)' onmouseout='chgClass(this,\"fMouseOut\");readlink(this,0)'>");

                if (( QuranSetting.Default.Style == 3) || ( QuranSetting.Default.Style == 4))
                {
                    htmlsb.Append("<tr><td align='right' colspan='2' class='fArab' dir='rtl'>" + QuranText[i].Replace(" ", "         ") + "</td></tr>");
                }
                if (( QuranSetting.Default.Style == 2) || ( QuranSetting.Default.Style == 3))
                {
                    String s = QuranTranslation[i];
                    string dir="";
                    // Direction follows the currently selected translation, not the interface
                    // language.
                    if (Quran.translationInfo[QuranSetting.Default.TranslationID].rightdir)
                    {
                        dir = " dir='rtl' ";
                    }
                    int ind = s.IndexOf("<bookmark>");
                    if (ind > -1)
                    {
                        htmlsb.Append("<tr" + dir + "><td valign='top' width='25' class='fNormal'>" + aya.ToString() + "</td><td id='" + href + "' bgColor='' class='fNormal'>" + FormatString(s) + "</td></tr>");
                    }
                    else
                    {
                        htmlsb.Append("<tr" + dir + "><td valign='top' width='25' class='fNormal'>" + aya.ToString() + "</td><td id='" + href + "' bgColor='' class='fNormal'>" + s + "</td></tr>\r\n");
                    }
                }

                htmlsb.Append("</table></td></tr>");

            }

            htmlsb.Append("</table>");

            SendHTMLString(htmlsb.ToString(), "Tahoma", 12, starting.sura, starting.aya);

        }

        /// <summary>
        /// Wraps the body into a full document with the CSS from getFontTag and a script. Hovering
        /// a verse table sets ayaf and lastayaf and navigates to "m;" plus the id. Mouse-out resets
        /// ayaf to "s0_a0" but keeps lastayaf. A mouse-down navigates to ayaf_lastayaf_x_y. For
        /// example, hovering s2_a5 and left-clicking at 40,60 gives "s2_a5_s2_a5_40_60". A right
        /// click adds the prefix "[right]" and puts firstaya before the coordinates.
        /// </summary>
        private void SendHTMLString(string HTMLBody, string fontname, int fontsize, int firstsura, int firstaya)
        {
            string strhtml, fontTag;


            fontTag = getFontTag(fontname, fontsize);

            strhtml ="<html><head><title></title><style>" + fontTag + "</style><script type='text/javascript' language='javascript'>\r\n" +
    "var mouseX = 0;\r\n"+
    "var mouseY = 0;\r\n" +
    "var ayaf = 's0_a0';\r\n" +
    "var lastayaf = 's0_a0';\r\n" +
    "var firstaya = 's" + firstsura + "_a" + firstaya + "';\r\n" +
    "function sendClick(e)\r\n" +
    "{\r\n" +
    "    mouseX = event.clientX;\r\n" +
    "    mouseY = event.clientY;\r\n" +
    "    if (event.button==2) {\r\n"+
    "        location.href = '[right]' + ayaf + '_' + lastayaf  + '_' + firstaya + '_' + mouseX + '_' + mouseY;\r\n" +
    "    }\r\n" +
    "    else\r\n" +
    "    {\r\n" +
    "        location.href = ayaf + '_' + lastayaf + '_' + mouseX + '_' + mouseY;\r\n" +
    "    }\r\n" +
    "}\r\n" +
    "document.onmousedown=sendClick\r\n" +
    "function chgClass(id, id2){\r\n" +
    "   if(id.className!='fMouseClick')\r\n" +
    "   {\r\n" +
    "      id.className = id2;\r\n" +
    "   }\r\n" +
    "}\r\n" +
    "function readlink(id, id3){\r\n" +
    "   if(id3==1){\r\n" +
    "       ayaf=id.id;lastayaf=id.id;\r\n" +
    "       location.href='m;'+ayaf;\r\n" +
    "   }\r\n" +
    "   else{\r\n" +
    "       ayaf='s0_a0';\r\n" +
    "   }\r\n" +
    "}\r\n" +
    "</script>\r\n" +
    "</head><body bgcolor='#" + Color2HTML(QuranSetting.Default.BackColor) + "'>" + HTMLBody + "</body></html>";

            // A copy is written to a new file in the temp folder, while the control receives the
            // same string through DocumentText.
            string path = GetTempFilePathWithExtension("htm");
            File.WriteAllText(path, strhtml);

            Web.DocumentText = strhtml;
        }

        /// <summary>
        /// Joins the temp directory with a fresh GUID and the extension, such as "{guid}.htm". The
        /// file itself is not created here.
        /// </summary>
        public static string GetTempFilePathWithExtension(string extension)
        {
            string path = System.IO.Path.GetTempPath();

            string fileName = Guid.NewGuid().ToString() + "." + extension;

            return Path.Combine(path, fileName);
        }

        /// <summary>
        /// Builds the CSS rules inside an HTML comment. Each size is an offset from the base size,
        /// scaled by getFontSize; with base 12, fArab asks for 24 before zoom. fMouseOut, fMouseOn
        /// and fMouseClick give the normal, hover and focused colors.
        /// </summary>
        private string getFontTag(string fontname, int fontsize)
        {
            string sFColor = Color2HTML(QuranSetting.Default.ForeColor);
            string sMouseOnColor = Color2HTML(QuranSetting.Default.MouseOnColor);
            string sRecColor = Color2HTML(QuranSetting.Default.RecitingColor);
            string t;

            t = "<!--\n" +
                ".fHeader         { font-family: " + fontname + "; font-size: " + getFontSize(fontsize + 2) + "pt; color: #" + sFColor + "; font-weight:bold}\n" +
                ".fHeaderArab         { font-family: traditional arabic; font-size: " + getFontSize(fontsize + 10) + "pt; color: #" + sFColor + "; font-weight:bold}\n" +
                ".fSubHeader         { font-family: " + fontname + "; font-size: " + getFontSize(fontsize + 2) + "pt; color: #" + sFColor + "; font-weight:bold }\n" +
                ".fMouseOn         {color: #" + sMouseOnColor + "; cursor:pointer;}\n" +
                ".fMouseOut         {color: #" + sFColor + "; cursor:pointer;}\n" +
                ".fMouseClick         {color: #" + sRecColor + "; cursor:pointer;}\n" +
                ".fBism         { font-family: " + fontname + "; font-size: " + getFontSize(fontsize + 1) + "pt;}\n" +
                ".fBismArab2         { font-family: traditional arabic; font-size: " + getFontSize(fontsize + 8) + "pt;}\n" +
                ".fBismArab         { font-family: _PDMS_Saleem_QuranFont; font-size: " + getFontSize(fontsize + 12) + "pt;}\n" +
                ".fArab2         { font-family: traditional arabic; font-size: " + getFontSize(fontsize + 8) + "pt;}\n" +
                ".fArab         { font-family: _PDMS_Saleem_QuranFont; font-size: " + getFontSize(fontsize + 12) + "pt;}\n" +
                ".fNormal         { font-family: " + fontname + "; font-size: " + getFontSize(fontsize) + "pt;}\n" +
                ".fBookmark         { font-family: " + fontname + "; font-size: " + getFontSize(fontsize - 2) + "pt; color: #" + sFColor + " }\n" +
                ".fsupscript         { font-family: " + fontname + "; font-size: " + getFontSize(fontsize - 2) + "pt;}\n" +
                ".fArabColor2         { font-family: traditional arabic; font-size: " + getFontSize(fontsize + 8) + "pt; color: #" + sFColor + " }\n" +
                ".fArabColor         { font-family: _PDMS_Saleem_QuranFont; font-size: " + getFontSize(fontsize + 12) + "pt; color: #" + sFColor + " }\n" +
                ".fNormalColor         { font-family: " + fontname + "; font-size: " + getFontSize(fontsize) + "pt; color: #" + sFColor + " }\n" +
                ".fNormalTEXTColor         { font-family: " + fontname + "; font-size: " + getFontSize(fontsize) + "pt; color: #" + sMouseOnColor + " }\n";
            return t;
        }

        /// <summary>
        /// Pads each channel to two lowercase hex digits: R = 5 gives "005", and the last two
        /// characters give "05". Alpha is ignored.
        /// </summary>
        private string Color2HTML(System.Drawing.Color _color)
        {
            string r = "00" + Convert.ToString(_color.R, 16);
            string g = "00" + Convert.ToString(_color.G, 16);
            string b = "00" + Convert.ToString(_color.B, 16);
            r = r.Substring(r.Length - 2);
            g = g.Substring(g.Length - 2);
            b = b.Substring(b.Length - 2);
            return (r + g + b);
        }

        /// <summary>
        /// Splits the text at "&lt;bookmark&gt;" into the verse part and the notes part. In the
        /// verse, markers "(*n)", "(n*)" and "(*n*)" for n from 0 to 20 are first normalized to
        /// "(*n*)" and then turned into a superscript [n]. For example, "(3*)" becomes "(*3*)" and
        /// then a superscript [3].
        /// </summary>
        private string FormatString(string txt)
        {
            String s = txt.Replace("<bookmark>", "^");

            var arr = s.Split('^');

            for (int i = 0; i < 21; i++)
            {
                arr[0] = arr[0].Replace("(*" + i.ToString() + ")", "(*" + i.ToString() + "*)");
                arr[0] = arr[0].Replace("(" + i.ToString() + "*)", "(*" + i.ToString() + "*)");
                arr[0] = arr[0].Replace("(*" + i.ToString() + "*)", "<font class='fsupscript'><sup>[" + i.ToString() + "]</sup></font>");
            }

            // The notes are converted only when the text splits into exactly two parts. "(n)" for
            // n from 1 to 20 becomes "[n]", with a line break before every number except the
            // first.
            if (arr.Length == 2)
            {
                for (int i = 1; i < 21; i++)
                {
                    if (i == 1)
                        arr[1] = arr[1].Replace("(" + i.ToString() + ")", "[" + i.ToString() + "]");
                    else
                        arr[1] = arr[1].Replace("(" + i.ToString() + ")", "<br />[" + i.ToString() + "]");
                }

                // Merges a break that the notes already contained with the break added before a
                // number.
                arr[1] = arr[1].Replace("<br><br />", "<br />");
            }

            txt = "<p style='text-align: justify; direction: ltr;'>" + arr[0] + "</p>";
            if (arr.Length > 1)
            {
                // Closes the current cell and opens a new row with an empty first cell, so the
                // caller's closing "</td></tr>" ends the notes row.
                txt += "</td></tr><tr><td>&nbsp;</td><td><p class='fBookmark' style='margin-left: 10px;text-align: justify; direction: ltr;'>" + arr[1] + "</p>";
            }

            return (txt);
        }

        /// <summary>
        /// Applies the last stored focus again, for example after a new document has loaded.
        /// </summary>
        public void Focus()
        {
            Focus(focussura, focusaya);
        }

        /// <summary>
        /// The sura and aya are stored even when no document exists yet, so a later parameterless
        /// call can use them.
        /// </summary>
        public void Focus(int sura, int aya)
        {
            focussura = sura;
            focusaya = aya;

            if (Web.Document == null)
                return;

            string focusLink = "s" + sura.ToString() + "_a" + aya.ToString();

            if (Web.Document.GetElementById(focusLink) != null)
            {
                int y, TopY, BottomY, FromScrollY, ToScrollY;
                // The top of the verse element's offset parent is compared with the visible band
                // from ScrollTop to ScrollTop + height - 100. For example, with ScrollTop 300 and
                // height 500 the band is 300 to 700, so y = 750 scrolls to 650, leaving the verse
                // 100 pixels below the top.
                System.Drawing.Rectangle result = Web.Document.GetElementById(focusLink).OffsetParent.OffsetRectangle;
                y = result.Top;
                TopY = Web.Document.Body.ScrollTop;
                BottomY = Web.DisplayRectangle.Height;
                FromScrollY = TopY;
                ToScrollY = TopY + BottomY - 100;
                if ((y <= FromScrollY) || (y >= ToScrollY))
                {
                    Web.Document.Body.ScrollTop = y - 100;
                }
            }

            // Class names are set through the mshtml interface. Because fMouseClick is the class
            // chgClass refuses to overwrite, the highlight survives hovering.
            mshtml.IHTMLDocument3 doc = Web.Document.DomDocument as mshtml.IHTMLDocument3;
            if (Web.Document.GetElementById(lastanchor) != null)
            {
                doc.getElementById(lastanchor).className = "fMouseOut";
            }
            if (Web.Document.GetElementById(focusLink) != null)
            {
                doc.getElementById(focusLink).className = "fMouseClick";
            }
            lastanchor = focusLink;
        }

        public string getTranslation(int sura, int aya)
        {
            string localfile = Quran.proglocation + "tran\\" + Quran.translationInfo[QuranSetting.Default.TranslationID].location + ".txt";

            if (lastTransID != QuranSetting.Default.TranslationID)
            {
                textFileInfo = loadTextFileInfo(localfile);
                lastTransID = QuranSetting.Default.TranslationID;
            }
            int ln = Quran.SuraTable[sura - 1].line + (aya - 1);  //quran line includes intro line
            if (aya == 0) ln = 0;
            string line = translation.loadLine(localfile, ln, textFileInfo, Quran.translationInfo[QuranSetting.Default.TranslationID].encoding);

            line = line.Replace("<bookmark>", "%");

            // Only the text before "<bookmark>" is returned, with the markers (*1*) through (*9*)
            // removed.
            string[] arr = line.Split("%".ToCharArray());

            arr[0] = arr[0].Replace("(*1*)", "");
            arr[0] = arr[0].Replace("(*2*)", "");
            arr[0] = arr[0].Replace("(*3*)", "");
            arr[0] = arr[0].Replace("(*4*)", "");
            arr[0] = arr[0].Replace("(*5*)", "");
            arr[0] = arr[0].Replace("(*6*)", "");
            arr[0] = arr[0].Replace("(*7*)", "");
            arr[0] = arr[0].Replace("(*8*)", "");
            arr[0] = arr[0].Replace("(*9*)", "");

            return (arr[0]);
        }

        //faster Load file method
        public static byte[] loadLine(string filename, int[] lineEnds, int lineno)
        {
            if (lineEnds == null)
                return null;
            int starting_position = 0, ending_position = 0;
            if (lineno > 0)
            {
                // Line N begins right after the CRLF that ends line N-1; line 0 begins at offset 0.
                // With CRs at 10 and 25, line 1 covers bytes 12 to 24.
                starting_position = lineEnds[lineno - 1] + 2;
            }
            ending_position = lineEnds[lineno];
            int length = ending_position - starting_position;
            byte[] data = new byte[length];

            // The file is opened for each call and closed before the bytes are returned.
            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.None);
            BinaryReader br = new BinaryReader(fs);

            fs.Seek(starting_position, SeekOrigin.Begin);
            data = br.ReadBytes(length);

            br.Close();
            fs.Close();
            fs.Dispose();

            return data;
        }

        /// <summary>
        /// Decodes the bytes with the given encoding. Note that this overload takes lineno before
        /// lineEnds, the reverse of the byte overload.
        /// </summary>
        public static string loadLine(string filename, int lineno, int[] lineEnds, Encoding ec)
        {
            return ec.GetString(loadLine(filename, lineEnds, lineno));
        }

        public static int[] loadTextFileInfo(string filename)
        {
            byte[] buff = File.ReadAllBytes(filename);
            int no = 0;
            int[] result = new int[10000];
            for (int i = 0; i < buff.Length; i++)
            {
                // Only byte 13 (CR) marks a line end, so the offsets assume CRLF line breaks; the
                // LF after each CR becomes the first byte of the next line, which loadLine skips
                // by starting two bytes past the CR.
                if (buff[i] == 13)
                {
                    result[no++] = i;
                }
            }
            result[no++] = buff.Length;
            Array.Resize(ref result, no);
            return result;
        }

        /// <summary>
        /// Multiplies by the zoom setting, truncates toward zero, and never returns less than 4.
        /// For example, 12 × 1.25 gives 15, while 3 × 0.5 gives 1.5, which truncates to 1 and is
        /// raised to 4.
        /// </summary>
        private int getFontSize(int fontSize)
        {
            int FS;
                FS = (int)(fontSize * QuranSetting.Default.zoom);
                if (FS < 4)
                {
                    FS = 4;
                }
            return FS;
        }

    } 

    /// <summary>
    /// Carries one read-only file name set by the constructor.
    /// </summary>
    public class OpenFileEventArgs : EventArgs
    {
        public readonly string FileName;  // the source filename

        public OpenFileEventArgs(string filename)
        {
            FileName = filename;
        }
    }

    /// <summary>
    /// Carries no data of its own, and the same holds for the play, pause, stop and close argument
    /// classes below.
    /// </summary>
    public class EndOfStreamEventArgs : EventArgs
    {
    }

    public class PlayFileEventArgs : EventArgs
    {
    }

    public class PauseFileEventArgs : EventArgs
    {
    }

    public class StopFileEventArgs : EventArgs
    {
    }

    public class CloseFileEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Carries a numeric error code as a long, fixed when the object is constructed.
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        public readonly long ErrNum;

        public ErrorEventArgs(long Err)
        {
            ErrNum = Err;
        }
    }

}
