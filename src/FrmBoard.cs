/*
 * Runs the main reading window. On load it fills in colour and zoom settings on first run and
 * checks the serial before anything else. It then builds the page display, translation browser,
 * sound and menu objects and opens the saved page. All state lives in QuranSetting.Default, which
 * is saved on every page, style or zoom change, so the Page and Style properties both read that
 * store and write to it. Page images draw into pictureBox1 and translations into webBrowser1,
 * whose link clicks are cancelled and parsed into sura and aya commands. setPositionAndSize
 * recomputes every control's bounds from zoom and style, and runs again on resize, zoom and style
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using QPages;
using System.Media;

namespace QuranNavigator
{
    public class FrmBoard : Form
    {
        /// <summary>
        /// Drives the bar image in pictureBox2 and receives that box's mouse moves and clicks; it
        /// must exist before setcolor runs, because setcolor calls nv.refresh() without a null
        /// check.
        /// </summary>
        public navigator nv;
        /// <summary>
        /// Filled by loadfont from the file data\menu under Quran.proglocation.
        /// </summary>
        public System.Drawing.Text.PrivateFontCollection myFont;
        /// <summary>
        /// Draws the current page into pictureBox1. It is null until resumeprogram runs, so
        /// handlers that reach it assume start-up has finished.
        /// </summary>
        public display QuranDisplay;
        /// <summary>
        /// Renders the translation into webBrowser1 and is reloaded by OpenPage and setcolor.
        /// </summary>
        public translation QuranTranslation;
        public sound QuranSound;
        public menu QuranMenu;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Timer tmrSound;
        /// <summary>
        /// Counts down menu auto-close once a second (Interval 1000); closeMenu turns it off.
        /// </summary>
        public System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.Label lblPageNumber;
        public System.Windows.Forms.Label lblPageNumberOdd;
        public System.Windows.Forms.PictureBox pictureBox2;
        public System.Windows.Forms.Label lblSuraName;
        /// <summary>
        /// A 2x2 label moved to the far corner of the unclamped form size, so the scrollable area
        /// still covers the whole page when the form is limited to the screen.
        /// </summary>
        private System.Windows.Forms.Label lblfrmsize;
        private System.Windows.Forms.PictureBox button1;

        public static int curSurah = 1;
        /// <summary>
        /// Set to the menu's aya each time displayMenu opens a menu.
        /// </summary>
        public static int curAya = 1;
        #region PlaySound
        /// <summary>
        /// The high bit (0x8000) of the result is set while the key is held down, so the handlers
        /// below read Shift and Ctrl at the moment a click is handled.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetAsyncKeyState")]
        private static extern short GetAsyncKeyState(Keys vKey);
        #endregion
     
        #region Windows Form
        public FrmBoard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Startup program
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
          

         
            #region default setting
            // First-run defaults: any exception while parsing them falls to the catch, which
            // resets all settings but keeps the serial, activation, translation and style values.
            try
            {
                if (QuranSetting.Default.isFirstTime)
                {
                  // Only the first line of ToneString is used; it must hold at least nine
                  // colon-separated groups of "r,g,b", and fewer groups throw
                  // IndexOutOfRangeException, which ends in the reset below.
                  string[] lines = QuranSetting.Default.ToneString.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                    string[] arr2 = lines[0].Split(":".ToCharArray());
                    // Cleared before parsing, so a successful pass runs only once; the final Save
                    // makes it persist.
                    QuranSetting.Default.isFirstTime = false;

                    string[] s1 = arr2[0].Split(",".ToCharArray());
                    string[] s2 = arr2[1].Split(",".ToCharArray());
                    string[] s3 = arr2[2].Split(",".ToCharArray());
                    string[] s4 = arr2[3].Split(",".ToCharArray());
                    string[] s5 = arr2[4].Split(",".ToCharArray());
                    string[] s6 = arr2[5].Split(",".ToCharArray());
                    string[] s7 = arr2[6].Split(",".ToCharArray());
                    string[] s8 = arr2[7].Split(",".ToCharArray());
                    string[] s9 = arr2[8].Split(",".ToCharArray());

                    // val turns a bad component into 0, so a group like "x,10,20" still yields a
                    // colour; a value above 255 makes Color.FromArgb throw and sends control to
                    // the reset.
                    QuranSetting.Default.BackColor = Color.FromArgb(val(s1[0]), val(s1[1]), val(s1[2]));
                    QuranSetting.Default.ForeColor = Color.FromArgb(val(s2[0]), val(s2[1]), val(s2[2]));
                    QuranSetting.Default.MouseOnColor = Color.FromArgb(val(s3[0]), val(s3[1]), val(s3[2]));
                    QuranSetting.Default.RecitingColor = Color.FromArgb(val(s4[0]), val(s4[1]), val(s4[2]));
                    QuranSetting.Default.SignColor = Color.FromArgb(val(s5[0]), val(s5[1]), val(s5[2]));
                    QuranSetting.Default.AyaColor = Color.FromArgb(val(s6[0]), val(s6[1]), val(s6[2]));
                    QuranSetting.Default.TitleBarColor = Color.FromArgb(val(s7[0]), val(s7[1]), val(s7[2]));
                    QuranSetting.Default.BarMoveColor = Color.FromArgb(val(s8[0]), val(s8[1]), val(s8[2]));
                    QuranSetting.Default.BarSelectColor = Color.FromArgb(val(s9[0]), val(s9[1]), val(s9[2]));

                    // Zoom is chosen from the full primary-screen size; for example 1280x720 gives
                    // 0.9 and 800x600 gives 0.70, while any size not listed keeps the stored zoom.
                    Size sz = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
                    if (sz.Width == 1280 && sz.Height == 800)
                        QuranSetting.Default.zoom = 1f;

                    if (sz.Width == 1280 && sz.Height == 768)
                        QuranSetting.Default.zoom = 1f;

                    if (sz.Width == 1280 && sz.Height == 720)
                        QuranSetting.Default.zoom = .9f;

                    if (sz.Width == 1280 && sz.Height == 600)
                        QuranSetting.Default.zoom = .70f;

                    if (sz.Width == 1024 && sz.Height == 768)
                        QuranSetting.Default.zoom = 1f;

                    if (sz.Width == 800 && sz.Height == 600)
                        QuranSetting.Default.zoom = .70f;

                    if (System.Globalization.CultureInfo.CurrentCulture.Name == "th-TH")
                    {
                        QuranSetting.Default.LanguageID = 3;
                        QuranSetting.Default.TranslationID = 15;
                       }

                    QuranSetting.Default.Save();
                }
            }
            catch (Exception)
            {
                // Values kept across Reset, then written back and saved, so a broken colour string
                // does not lose activation data or the chosen style.
                string temp1 = QuranSetting.Default.SerialNumber;
                string temp2 = QuranSetting.Default.ActivationNumber;
                int temp3 = QuranSetting.Default.TranslationID;
                int temp4 = QuranSetting.Default.Style;
                QuranSetting.Default.Reset();
                QuranSetting.Default.SerialNumber = temp1;
                QuranSetting.Default.ActivationNumber = temp2;
                QuranSetting.Default.TranslationID = temp3;
                QuranSetting.Default.Style = temp4;
                QuranSetting.Default.Save();
            }
            #endregion


            // A saved style 5 is not restored at start-up; the window opens in style 2 instead.
            if (QuranSetting.Default.Style == 5)
                QuranSetting.Default.Style = 2;

            Random rand = new Random(DateTime.Now.Second);

            //Generate random 1000 - 1200, then waiting for. avoid click many times.
            int num = rand.Next(200) + 1000;
            for (int i = 0; i < num; i++)
            {
                int temp = i;
                temp = temp + ( i * 2);
            }


            // A result of 0 from chkSerial opens the activation dialog modally before the SerialOK
            // check below decides whether the program resumes.
            if (Quran.chkSerial() == 0)
            {

                //Generate random 1000 - 1200, then waiting for. avoid click many times.
                num = rand.Next(200) + 1000;
                for (int i = 0; i < num; i++)
                {
                    int temp = i;
                    temp = temp + (i * 2) ;
                }


                frmActivate frm = new frmActivate();
                frm.oneClick = true;

                frm.Height = 147;
                frm.ShowDialog(this);
                frm.Dispose();

            }
            

            //Generate random, then waiting for. avoid click many times.
            num = rand.Next(200) + 1000;
            for (int i = 0; i < num; i++)
            {
                int temp = i;
                temp = temp + (i * 2);
            }

            // Only a valid serial builds the display objects; otherwise the application is asked
            // to exit, and the rest of this method still runs, so loadfont is reached in both
            // branches.
            if (Quran.SerialOK)
            {
                //Generate random, then waiting for. avoid click many times.
                num = rand.Next(200) + 1000;
                for (int i = 0; i < num; i++)
                {
                    int temp = i;
                    temp = temp + (i * 2 + num) ;
                }

                resumeprogram();
            }
            else
                Application.Exit();



            loadfont();
        }

        /// <summary>
        /// Loads the menu font file into a fresh collection; calling it again replaces the previous
        /// collection.
        /// </summary>
        private void loadfont()
        {
            myFont = new System.Drawing.Text.PrivateFontCollection();
            myFont.AddFontFile(Quran.proglocation + "data\\menu");
        }
        #endregion

        /// <summary>
        /// Convert string to integer.
        /// </summary>
        public static int val(string txt)
        {
            // Any input Convert.ToInt32 rejects gives 0, for example "255" gives 255 while "12x",
            // "" or an overflowing number give 0.
            int num = 0;
            try
            {
                num = Convert.ToInt32(txt);
            }
            catch
            {
                num = 0;
            }
            return num;
        }

        /// <summary>
        /// set up after serial is valid
        /// </summary>
        public void resumeprogram()
        {
            // The order below matters: nv must exist before setcolor, Quran.frmBoard must point
            // here before objects that reach back through it are used, and QuranDisplay and
            // QuranTranslation must exist before OpenPage.
            nv = new navigator(pictureBox2);

            pictureBox2.Image = nv.createbar() ;
            // QuranDisplay and QuranTranslation are still null here, so setcolor skips refreshing
            // them and only recolours the form, labels and bar.
            setcolor();
            Quran.frmBoard = this;
            Quran.Init(Application.StartupPath);
            setSize(QuranSetting.Default.zoom);

            QuranDisplay = new display(pictureBox1);
            QuranTranslation = new translation(webBrowser1);
            QuranSound = new sound();
            QuranMenu = new menu();

            QuranSound.loadWavePoint();
            

            // Storing -1 directly makes the saved style differ from the real one, so the Style
            // setter below does not return early and setStyle fully applies it; for a saved style
            // 2 the setter sees 2 != -1 and calls setStyle(2).
            int style = QuranSetting.Default.Style;
            QuranSetting.Default.Style = -1;
            Style = style ;

            // Reopens the last saved page, which also saves it again.
            OpenPage(QuranSetting.Default.Page);

            //Caption.
            if (!Quran.ActiveOK)
            {
                // FormatSerialString needs both strings to be at least 12 characters long, or
                // Insert throws.
                Quran.frmBoard.Text = "Qur'an Navigator 2 - Not Activated - SerialNumber: " + FormatSerialString(QuranSetting.Default.SerialNumber) + " ComputerID: " + FormatSerialString(QuranSetting.Default.ComputerID);
            }

            // Set after the page is open; loadArrow then draws both arrow labels in the current
            // colours.
            Quran.ready = true;
            loadArrow();

        }

        /// <summary>
        /// Inserts from the highest index down so earlier positions do not shift:
        /// "ABCDEFGHIJKLMNOP" becomes "ABCD-EFGH-IJKL-MNOP". Strings shorter than 12 characters
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        private string FormatSerialString(string txt)
        {
            txt = txt.Insert(12,  "-");
            txt = txt.Insert(8  , "-");
            txt = txt.Insert(4 , "-");
            return txt;

        }

        /// <summary>
        /// refresh new color
        /// </summary>
        public void setcolor()
        {
            // Pushes the saved colours onto the form and labels and rebuilds the arrow images,
            // then refreshes the display, the translation and the bar if they exist.
            this.BackColor = QuranSetting.Default.BackColor;
            this.ForeColor = QuranSetting.Default.ForeColor;
            lblPageNumber.BackColor = QuranSetting.Default.BackColor;
            lblPageNumber.ForeColor = QuranSetting.Default.ForeColor;
            lblPageNumberOdd.BackColor = QuranSetting.Default.BackColor;
            lblPageNumberOdd.ForeColor = QuranSetting.Default.ForeColor;

            // Calling the leave handlers redraws both arrows with the new background colour.
            label3_MouseLeave(null, null);
            label2_MouseLeave(null, null);

            lblSuraName.BackColor = QuranSetting.Default.BackColor;
            lblSuraName.ForeColor = QuranSetting.Default.ForeColor;
            pictureBox1.BackColor = QuranSetting.Default.BackColor;
            
            if (QuranDisplay != null)
                QuranDisplay.refresh();

            if (QuranTranslation != null)
                QuranTranslation.OpenPage();

            nv.refresh();
        }

        /// <summary>
        /// Initial arrow tool bar.
        /// </summary>
        private void loadArrow()
        {
            label2_MouseLeave(null, null);
            label3_MouseLeave(null, null);
	
        }

        /// <summary>
        /// Shows image on the label and releases the one it showed before.
        /// </summary>
        private static void setImage(Label label, Image image)
        {
            // The old image is disposed only after the new one is shown, so the label never shows
            // a disposed bitmap; each arrow redraw creates a new bitmap, and this keeps it from
            // piling up.
            Image old = label.Image;
            label.Image = image;
            if (old != null) old.Dispose();
        }

        /// <summary>
        /// Drawing arrow
        /// </summary>
        private Bitmap createArrow(bool reverse, Color backColor, Color foreColor, Color lineColor)
        {
            // The background always comes from TitleBarColor, whatever backColor the caller
            // passes.
            backColor = QuranSetting.Default.TitleBarColor;

            // Arrow geometry on a 40x25 bitmap: x = (40 - 35) / 2 = 2. A non-reverse arrow points
            // left with its tip at (2,12), a stem 4 px high between y 10 and 15, and a head
            // running from y 2 to 23; the tail spans y 1 to 24 at x 37. Reverse mirrors it to
            // point right.
            Bitmap map = new Bitmap(40, 25);
            Graphics g = Graphics.FromImage(map);
            g.Clear(backColor);

            Point[] p = new Point[7];

            int w = 15;
            int h = 20;
            int h2 = 22;
            int h3 = 4;
            int h4 = 20;
            int x = (map.Width - (w + h)) / 2;
            if (reverse)
            {

                p[0] = new Point(x, (map.Height - h2) / 2);
                p[1] = new Point(x + w, (map.Height - h3) / 2);
                p[2] = new Point(x + w, (map.Height - h4) / 2);
                p[3] = new Point(x + w + h, map.Height / 2);
                p[4] = new Point(x + w, map.Height - (map.Height - h4) / 2);
                p[5] = new Point(x + w, map.Height - (map.Height - h3) / 2);
                p[6] = new Point(x, map.Height - (map.Height - h2) / 2);
            }
            else
            {
                p[0] = new Point(x + w + h, (map.Height - h2) / 2);
                p[1] = new Point(x + h, (map.Height - h3) / 2);
                p[2] = new Point(x + h, (map.Height - h4) / 2);
                p[3] = new Point(x, map.Height / 2);
                p[4] = new Point(x + h, map.Height - (map.Height - h4) / 2);
                p[5] = new Point(x + h, map.Height - (map.Height - h3) / 2);
                p[6] = new Point(x + w + h, map.Height - (map.Height - h2) / 2);
            }

            SolidBrush fill = new SolidBrush(foreColor);
            g.FillPolygon(fill, p);
            fill.Dispose();

            Pen outline = new Pen(Color.FromArgb(90, lineColor.R, lineColor.G, lineColor.B), 2);
            g.DrawPolygon(outline, p);
            outline.Dispose();

            // The top half (40x13) is covered with white made translucent by maketransparent and
            // drawn over the arrow as a highlight.
            Bitmap gl = new Bitmap(map.Width, map.Height / 2 + 1);
            Graphics hi = Graphics.FromImage(gl);
            hi.FillRectangle(Brushes.White, 0, 0, gl.Width, gl.Height);
            hi.Dispose();
            this.maketransparent(gl, 60);

            // Only the top 13 rows are overlaid, giving the upper half a lighter look.
            g.DrawImage(gl, new Point(0, 0));
            gl.Dispose();
            g.Dispose();
            return map;

        }

        /// <summary>
        /// draw backgroud to transparent.
        /// </summary>
        private unsafe void maketransparent(System.Drawing.Bitmap userBitmap, byte level)
        {
            try
            {
                System.Drawing.Imaging.PixelFormat fmt = System.Drawing.Imaging.PixelFormat.Format32bppArgb;

                // Locking as Format32bppArgb gives four bytes per pixel in blue, green, red, alpha
                // order, so offset i * 4 + 3 is the alpha byte of pixel i.
                System.Drawing.Imaging.BitmapData bitmapData = userBitmap.LockBits(new Rectangle(0, 0, userBitmap.Width, userBitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, fmt);

                IntPtr imagePointer = bitmapData.Scan0;
                byte* p = (byte*)((void*)imagePointer);
                // Each pixel is four bytes, so position = i * 4.
                int pixels = userBitmap.Width * userBitmap.Height;
                int position = 0;

                for (int i = 0; i < pixels; i++)
                {
                    position = i * 4;
                    // Only pixels that are not pure black get the new alpha; black pixels keep
                    // their alpha. Any exception in the conversion is ignored and the bitmap is
                    // used as it is.
                    if (p[position] > 0 || p[position + 1] > 0 || p[position + 2] > 0)
                        p[position + 3] = level;
                }
                userBitmap.UnlockBits(bitmapData);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Set zoom
        /// </summary>
        public void setSize(float Zoom)
        {
            // Saves the zoom before layout, because setPositionAndSize reads it back from the
            // settings.
            QuranSetting.Default.zoom = Zoom;
            QuranSetting.Default.Save();

            setPositionAndSize();
        }

        /// <summary>
        /// setup position and size based on resolution screen.
        /// </summary>
        public void setPositionAndSize()
        {
            // The form is hidden and scrolling turned off while bounds change, so the moves are
            // not seen one by one; both are restored at the end.
            this.Visible = false;
            Application.DoEvents();
            this.AutoScroll = false;

            Rectangle rect = Screen.PrimaryScreen.WorkingArea;

            int screenWidth = rect.Width;
            int screenHeight = rect.Height;

            float Zoom = QuranSetting.Default.zoom;

            int pagex = 5;
            int pagey = 4;

            // At zoom 1 the page is 980x695 (style 0 halves the width to 490); at zoom 0.7 it is
            // 686x486 after truncation.
            int pw = (int)(980 * Zoom);
            int ph = (int)(695 * Zoom);

            if (QuranSetting.Default.Style == 0)
                pw = (int)(490 * Zoom);

            pictureBox1.Size = new Size(pw, ph);

            //fix position every page.
            if (this.WindowState == System.Windows.Forms.FormWindowState.Maximized)
            {
                // When maximized, the page is centred. If the page is larger than the form, it
                // falls back to the 5,4 margin.
                int left = (this.Width - pictureBox1.Width) / 2;
                int top = (this.Height - pictureBox1.Height) / 2;
                if (left < 0)
                    left = pagex;

                if (top < 0)
                    top = pagey;

                pictureBox1.Left = left;
                pictureBox1.Top = top;
            }
            else
            {
                pictureBox1.Left = pagex;
                pictureBox1.Top = pagey;
            }


            // The form adds 11 px of width and 38 px of height to the page and its 5,4 margin: at
            // zoom 1 that is 996x737, then each side is limited to the screen's working area.
            int formWidth = pw + pagex + 11;
            int formHeight = ph + pagey + 38;

            if (formWidth > screenWidth)
            {
                lblfrmsize.Left = formWidth - lblfrmsize.Width - 5;
                formWidth = screenWidth;
            }
            else
            {
                lblfrmsize.Left = 10;
            }

            if (formHeight > screenHeight)
            {
                lblfrmsize.Top = formHeight - lblfrmsize.Height - 30;
                formHeight = screenHeight;
            }
            else
            {
                lblfrmsize.Top = 10;
            }

            this.Size = new Size(formWidth, formHeight);


            // Styles 3 and above give the browser nearly the whole page area; lower styles place
            // it on the right half, for example at zoom 1 with the page at x 5 it starts at x 530
            // and is 420 wide.
            if (QuranSetting.Default.Style > 2)
            {
                webBrowser1.Width = (int)(910 * QuranSetting.Default.zoom);
                webBrowser1.Height = (int)(636 * QuranSetting.Default.zoom);
                webBrowser1.Left = (int)(37 * QuranSetting.Default.zoom) + pictureBox1.Left;
                webBrowser1.Top = (int)(32 * QuranSetting.Default.zoom) + pictureBox1.Top;

            }
            else
            {
                webBrowser1.Width = (int)(420 * QuranSetting.Default.zoom);
                webBrowser1.Height = (int)(630 * QuranSetting.Default.zoom);
                webBrowser1.Left = (int)(525 * QuranSetting.Default.zoom) + pictureBox1.Left;
                webBrowser1.Top = (int)(31 * QuranSetting.Default.zoom) + pictureBox1.Top;
            }

            // Each page-number label is centred in its half of the page: at zoom 1 with a 39 px
            // label, (490 - 39) / 2 + 5 = 230 for the left one, and the odd-page label sits 490 px
            // further right.
            int wSize = pictureBox1.Width / 2;
            lblPageNumber.Left = (wSize - lblPageNumber.Width) / 2 + pictureBox1.Left;
            lblPageNumberOdd.Left = lblPageNumber.Left + wSize ;
            lblPageNumber.Top = lblPageNumberOdd.Top = (int)(15 * Zoom);

            // label2 sits at the page's left edge and label3 at its right edge, both on the top
            // row.
            label2.Left = pictureBox1.Left;
            label3.Left = pictureBox1.Left + (pictureBox1.Width - label3.Width);
            label2.Top = label3.Top = 0;

            label2.Visible = true;
            label3.Visible = true;
            lblPageNumber.Visible = true;
            lblPageNumberOdd.Visible = true;

            // Style 0 shows a single page, so only one page number is shown, centred across the
            // whole width.
            if (QuranSetting.Default.Style == 0)
            {
                lblPageNumberOdd.Visible = false;
                lblPageNumber.Left = (pictureBox1.Width - lblPageNumber.Width) / 2 + pictureBox1.Left;
            }

            // Style 5 hides both arrows and both page numbers.
            if (QuranSetting.Default.Style == 5)
            {
                label2.Visible = false;
                label3.Visible = false;
                lblPageNumber.Visible = false;
                lblPageNumberOdd.Visible = false;
            }

            lblSuraName.Left = (pictureBox1.Width - lblSuraName.Width) / 2 + pictureBox1.Left;

           button1.Left = label2.Left + label2.Width + 5;
            button1.Width = (int)(57 * QuranSetting.Default.zoom);
            button1.Height = (int)(22 * QuranSetting.Default.zoom);


            // The bar is aligned with the bottom edge of the page image.
            pictureBox2.Left = pictureBox1.Left;
            pictureBox2.Top = pictureBox1.Top + pictureBox1.Height - pictureBox2.Height;


            this.AutoScroll = true;
            this.Visible = true;

            Application.DoEvents();
        }


        /// <summary>
        /// Change/Reload theme.
        /// </summary>
        public int Style
        {
          get
          {
              return QuranSetting.Default.Style;
          }
          set
          {
              // Values are clamped to 0..6 before comparing, so -3 becomes 0 and 9 becomes 6;
              // setting the current style does nothing.
              int MinNum = 0;
              int MaxNum = 6;

              if (value < MinNum)
                  value = MinNum;

              if (value > MaxNum  )
                  value = MaxNum;

              if (value != QuranSetting.Default.Style)
                  setStyle(value);
              else
                  return;
            }
        }


        /// <summary>
        /// Change/Reload theme.
        /// </summary>
        private void setStyle(int style)
        {
            // The current style is still the old one here, which lets the check below act on the
            // style being left.
            if (style == QuranSetting.Default.Style)
                return;

            // Leaving style 5 pauses the slide show before the new style is saved.
            if (QuranSetting.Default.Style == 5)
            {
                if (QuranDisplay.mySlide != null)   /* Stop Slide Show*/
                    QuranDisplay.mySlide.Pause();
            }

            QuranSetting.Default.Style = style ;
            QuranSetting.Default.Save();

            // The translation browser shows only in styles 2, 3 and 4, and the sura name only in
            // styles below 4.
            if (style == 2 || style == 3 || style == 4)
                webBrowser1.Visible = true;
            else
                webBrowser1.Visible = false;

            lblSuraName.Visible = style < 4;  /* No display sura name*/

            // Layout runs after the new style is saved because setPositionAndSize reads it from
            // the settings.
            setPositionAndSize();

            if (QuranDisplay != null)
                QuranDisplay.SetStyle();



            // Style 4 always gets a freshly created translation-list window owned by this form;
            // any other style disposes the existing one and clears the reference.
            if (QuranSetting.Default.Style == 4)
            {
                if (Quran.frmTransList != null)
                {
                    if (!Quran.frmTransList.IsDisposed)
                       Quran.frmTransList.Dispose();

                    Quran.frmTransList = null;
                }

                Quran.frmTransList = new frmTranslationList();
                Quran.frmTransList.Show(this);


            }
            else
            {
                if (Quran.frmTransList != null)
                {
                    if (!Quran.frmTransList.IsDisposed)
                        Quran.frmTransList.Dispose();

                    Quran.frmTransList = null;
                }
            }

        }

        private void FrmBoard_ResizeEnd(object sender, EventArgs e)
        {
           
        }


        /// <summary>
        /// Change/Reload Page.
        /// </summary>
        public int Page
        {
            get
            {
                return QuranSetting.Default.Page;
            }
            set
            {
                // Pages are limited to 1..604. Before activation, any request above 49 is sent
                // back to page 1, the limit drops to 49, and the activation message is shown, so
                // asking for page 50 opens page 1.
                int minNum = 0 + 1;
                int maxNum = 1 + 603;

                if (!Quran.ActiveOK)
                {
                    if (value > 49)
                    {
                        Random counter = new Random(DateTime.Now.Second);

                        int num = counter.Next(200) + 400;
                        for (int i = 0; i < num; i++)
                        {
                            int temp = i;
                            temp = temp + (i * 2);
                        }

                        maxNum = 49;
                        value = minNum;

                        num = counter.Next(2000) + 1000;
                        for (int i = 0; i < num; i++)
                        {
                            int temp = i;
                            temp = temp + (i * 2);
                        }

                        Quran.showMessageActivateRequired(); 

                    }
                }

                if (value < minNum)
                    value = minNum;

                if (value > maxNum)
                    value = maxNum;

                // OpenPage runs only on a real change, so pressing forward on the last page saves
                // and redraws nothing.
                if (value != QuranSetting.Default.Page)
                    OpenPage(value);
            }

        }
        /// <summary>
        /// Reload page
        /// </summary>
        public void refresh()
        {
            // Reopens the saved page without the range and activation checks of the Page setter.
            OpenPage(QuranSetting.Default.Page);
        }

        /// <summary>
        /// Open page and then display.
        /// </summary>
        public void OpenPage(int page)
        {
            // The page is saved first because display and translation both read it from the
            // settings when they reload.
            QuranSetting.Default.Page = page;
            QuranSetting.Default.Save();

            QuranDisplay.OpenPage();
            QuranTranslation.OpenPage();
        }

        /// <summary>
        /// Listening url link from display translation
        /// </summary>
        private void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {

            // Every link other than about:blank is cancelled and read as a command; "blank" is
            // removed from the URL before the prefixes are tested.
            if (e.Url.ToString().ToLower() != ("about:blank"))
            {
                //if it's not an "about:blank" don't let the WebBrowser open the link
                e.Cancel = true;

                string url = e.Url.ToString();
                url = url.Replace("blank", "");

                if (url.StartsWith("about:[right]"))
                {
                    closeMenu();

                 
                    // After the markers are removed and the text is split on "_", fields 0 to 5
                    // are sura, aya, last sura, last aya, first sura and first aya, and fields 6
                    // and 7 are a point inside the browser, turned into screen coordinates by
                    // adding the browser's and the form's offsets.
                    url = url.Replace("about:[right]s", "").Replace("a", "").Replace("s", "");
                    string[] fields = url.Split("_".ToCharArray());
                    int sura = Quran.val(fields[0]);
                    int aya = Quran.val(fields[1]);

                    int lastSura = Quran.val(fields[2]);
                    int lastAya = Quran.val(fields[3]);
                    int firstSura = Quran.val(fields[4]);
                    int firstAya = Quran.val(fields[5]);


                    displayMenu(webBrowser1, Quran.val(fields[6]) + webBrowser1.Left + this.Left, Quran.val(fields[7]) + webBrowser1.Top + this.Top, sura, aya, lastSura, lastAya, firstSura, firstAya);
                }
                else if (url.StartsWith("about:m;"))
                {
                    url = url.Replace("about:m;", "").Replace("a", "").Replace("s", "");
                    string[] fields = url.Split("_".ToCharArray());
                    int sura = Quran.val(fields[0]);
                    // SuraTable is indexed from zero, so sura 1 reads entry 0; sura 0 here would
                    // read index -1 and throw.
                    lblSuraName.Text = Quran.SuraTable[sura - 1].strTitle;

                }
                else
                {
                    closeMenu();

                    //sura_aya
                    //sura_0 = sura voice
                    url = url.Replace("about:s", "").Replace("a", "").Replace("s", "");
                    string[] fields = url.Split("_".ToCharArray());
                    int sura = Quran.val(fields[0]);
                    int aya = Quran.val(fields[1]);

                    if (sura == 0)
                    {
                        closeMenu();
                        return;
                    }

                    // Sura 1 aya 1, or aya 0 of any later sura, recites the whole sura instead of
                    // one aya.
                    if (sura == 1 && aya == 1 || sura > 1 && aya == 0)
                    {
                        QuranSound.readThisSura(sura);
                        return;
                    }



                    int modifierKey = 0;
                    if ((GetAsyncKeyState(Keys.ShiftKey) & 0x8000) != 0)
                        modifierKey = 2;

                    // Ctrl is tested after Shift and overwrites it, so Ctrl wins when both are
                    // held; Ctrl adds from this aya, Shift recites the sura, and a plain click
                    // recites the single aya.
                    if ((GetAsyncKeyState(Keys.ControlKey) & 0x8000) != 0)
                        modifierKey = 1;

                    if (modifierKey == 1)
                    {
                        Quran.frmBoard.QuranSound.addFromThisAya(sura, aya);
                        return;
                    }


                    if (modifierKey == 2)
                    {
                        Quran.frmBoard.QuranSound.readThisSura(sura);
                        return;
                    }

                    QuranSound.readThisAya(sura, aya);
                }
            }
        }

        /// <summary>
        /// display aya base on Sura and Aya
        /// </summary>
        public void displayAya(int sura, int aya)
        {
            // Stores the target in Quran's shared click fields, which the parameterless overload
            // then reads.
            Quran.MouseClickSura = sura;
            Quran.MouseClickAya = aya;
            displayAya();
        }

        /// <summary>
        /// display aya base on Sura and Aya
        /// </summary>
        public void displayAya()
        {
            if (Quran.MouseClickSura > 0)
            {
                int sura = Quran.MouseClickSura;
                int aya = Quran.MouseClickAya;

                // Aya 0 is treated as aya 1 only for the page lookup; the stored values keep 0.
                if (aya == 0)
                    aya = 1;

                int page = Quran.getPageID(sura, aya);
                // Going through the Page property applies the 1..604 range and the pre-activation
                // page limit.
                this.Page = page;
            }


            QuranDisplay.selectaya();
            if (QuranTranslation != null)
                QuranTranslation.Focus(Quran.MouseClickSura, Quran.MouseClickAya);

            if (Quran.MouseClickSura > 0)
                lblSuraName.Text = Quran.SuraTable[Quran.MouseClickSura - 1].strTitle;

        }

        private void tmrSound_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Load voice by index
        /// </summary>
        public void setReader(int index)
        {
            setReader(index, true);
        }

        /// <summary>
        /// Load voice by index
        /// </summary>
        public void setReader(int index, bool savestate)
        {
            // The index is clamped to the reciter list: -2 becomes 0 and a value past the end
            // becomes the last index; with an empty list it ends as -1.
            if (index < 0)
                index = 0;

            if (index >= Quran.Reciter.Length)
                index = Quran.Reciter.Length - 1;

            QuranSetting.Default.ReciterID = index;
            // Wave points are reloaded for the new reciter before the choice is saved.
            Quran.frmBoard.QuranSound.loadWavePoint();

            QuranSetting.Default.Save();

            return;


        }

       

        /// <summary>
        /// close main menu
        /// </summary>
        public void timer2_Tick(object sender, EventArgs e)
        {
            bool check = false;
            Point cursor = new Point();
            Quran.GetCursorPos(ref cursor);

            // Edges count as inside; the submenu rectangle is checked only when Quran.menuCount is
            // 2.
            if (cursor.X >= Quran.menuMain.X && cursor.X <= Quran.menuMain.X + Quran.menuMain.Width

                && cursor.Y >= Quran.menuMain.Y && cursor.Y <= Quran.menuMain.Y + Quran.menuMain.Height)

            {
                check = true;

            }

            if (Quran.menuCount == 2)
            {
                Quran.GetCursorPos(ref cursor);
                if (cursor.X >= Quran.menuSub.X && cursor.X <= Quran.menuSub.X + Quran.menuSub.Width
                  && cursor.Y >= Quran.menuSub.Y && cursor.Y <= Quran.menuSub.Y + Quran.menuSub.Height)
                {
                    check = true;
                }
            }

            // Each one-second tick with the cursor outside both menus lowers CloseMenuID by one,
            // and the menu closes once it falls below 1; a tick inside leaves the count unchanged.
            if (!check)
                Quran.CloseMenuID--;

            if (Quran.CloseMenuID < 1)
                closeMenu();

        }

        /// <summary>
        /// close main menu.
        /// </summary>
        public void closeMenu()
        {
            // Also stops timer2 so no countdown runs once the menu is closed.
            if (Quran.frmBoard.QuranMenu.MainMenu != null)
                Quran.frmBoard.QuranMenu.MainMenu.CloseMenu();

            timer2.Enabled = false;


        }

        /// <summary>
        /// Display main menu
        /// </summary>
        public void displayMenu(Control pBox, int x, int y, int sura, int aya, int lastsura, int lastaya, int firstsura, int firstaya)
        {
            closeMenu();

            // Without a last selection the first one is used; if neither sura is at least 1, no
            // menu is shown.
            if (lastsura < 1)
            {
                lastsura = firstsura;
                lastaya = firstaya;
            }


            if (lastsura < 1)
                return;


            Quran.mnuSura = lastsura;
            Quran.mnuAya = lastaya;

            // A new menu object replaces the old one on each call, with the chosen sura and aya
            // stored in Quran.mnuSura and Quran.mnuAya for its commands.
            Quran.frmBoard.QuranMenu = new menu();
            curAya  = lastaya; 
            Quran.frmBoard.QuranMenu.setChk();

            // Item "4" is shown only while reciting, and item "2" only when a positive sura and
            // aya were clicked.
            Quran.frmBoard.QuranMenu.MainMenu.findItem("4").Visible = Quran.isReading;
            Quran.frmBoard.QuranMenu.MainMenu.findItem("2").Visible = sura > 0 && aya > 0;


            if (sura == 0 && aya == 0 && lastsura == 0 && lastaya == 0 & firstsura == 0 & firstaya == 0)
            {
                Quran.frmBoard.QuranMenu.MainMenu.findItem("4").Visible = false;
                Quran.frmBoard.QuranMenu.MainMenu.findItem("2").Visible = false;
                Quran.frmBoard.QuranMenu.MainMenu.findItem("3").Visible = false;
                Quran.frmBoard.QuranMenu.MainMenu.findItem("90").Visible = false;
                Quran.frmBoard.QuranMenu.MainMenu.findItem("89").Visible = false;
            }

            // Style 5 hides items "2", "3" and "89".
            if (QuranSetting.Default.Style == 5)
            {
                Quran.frmBoard.QuranMenu.MainMenu.findItem("2").Visible = false;
                Quran.frmBoard.QuranMenu.MainMenu.findItem("3").Visible = false;
                Quran.frmBoard.QuranMenu.MainMenu.findItem("89").Visible = false;
            }

            // The menu takes the current colours and opens at the screen point x, y.
            Quran.frmBoard.QuranMenu.MainMenu.setColor(QuranSetting.Default.BackColor, QuranSetting.Default.ForeColor);
            Quran.frmBoard.QuranMenu.MainMenu.ShowMenu(x, y);

        }

        /// <summary>
        /// Copy translation at spanned area to clipboard.
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reads the browser's current selection through MSHTML and puts its plain text on the
            // clipboard.
            mshtml.IHTMLDocument2 doc = webBrowser1.Document.DomDocument as mshtml.IHTMLDocument2;
            mshtml.IHTMLTxtRange range = doc.selection.createRange() as mshtml.IHTMLTxtRange;

            Clipboard.SetData(System.Windows.Forms.DataFormats.Text,range.text);

        }

        /// <summary>
        /// select all translation text area
        /// </summary>
        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Runs the document's SelectAll command on the translation.
            webBrowser1.Document.ExecCommand("SelectAll", false, null);

        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            bool rightClick = false;
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                rightClick = true;
            }

            // Ctrl overrides Shift here as in the link handler: 1 means Ctrl, 2 means Shift, 0
            // means neither.
            int modifierKey = 0;
            if ((GetAsyncKeyState(Keys.ShiftKey) & 0x8000) != 0)
                modifierKey = 2;

            if ((GetAsyncKeyState(Keys.ControlKey) & 0x8000) != 0)
                modifierKey = 1;



            // When a page object is loaded it gets every click and nothing else runs; otherwise,
            // during a slide show, a right click opens the menu at the screen point with sura 1
            // aya 1 and a left click closes it.
            if (Quran.frmBoard.QuranDisplay.qsd != null)
            {
                Quran.frmBoard.QuranDisplay.qsd.chkMouseUp(new Point(e.X, e.Y), rightClick, modifierKey);
                return;
            }

            if (Quran.frmBoard.QuranDisplay.mySlide != null)
            {
                if (rightClick)
                {
                    Point at = pictureBox1.PointToScreen(e.Location);
                    displayMenu(pictureBox1, at.X, at.Y, 1, 1, 1, 1, 1, 1);

                }
                else
                {

                    closeMenu();
                }

               
            }


        }

        private void FrmBoard_Click(object sender, EventArgs e)
        {
           
        }

        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            if (Quran.frmBoard.QuranDisplay != null)
            {
                if (Quran.frmBoard.QuranDisplay.qsd != null)
                {
                    // Mouse positions are divided by the zoom to get unscaled page coordinates,
                    // for example x 350 at zoom 0.7 gives 500.
                    Quran.frmBoard.QuranDisplay.qsd.chkMouseOver(new Point((int)(e.X / QuranSetting.Default.zoom), (int)(e.Y / QuranSetting.Default.zoom)));
                }
            }
        }

        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Runs after each translation document loads so the translation can move to its focus
            // point.
            if (QuranTranslation != null)
                QuranTranslation.Focus();
        }

        /// <summary>
        /// Forward page
        /// </summary>
        private void label2_Click(object sender, EventArgs e)
        {
            closeMenu();

            // Steps one page forward, or two when Style is 1; from page 10 in style 1 it asks for
            // 12, and the Page setter clamps the result.
            int page = QuranSetting.Default.Page + 1;

            //+++ If 2 page,
            if (QuranSetting.Default.Style == 1)
                page = page + 1;

            this.Page = page ;
         }

        /// <summary>
        /// Backward page
        /// </summary>
        private void label3_Click(object sender, EventArgs e)
        {
            closeMenu();

            // Steps back one page, or two in style 1; from page 1 the request is 0, which the Page
            // setter raises to 1.
            int page = QuranSetting.Default.Page - 1;

            //+++ If 2 page,
            if (QuranSetting.Default.Style == 1)
                page = page - 1;

            this.Page = page;
        }

        /// <summary>
        /// Reset arrow forward color
        /// </summary>
        private void label2_MouseLeave(object sender, EventArgs e)
        {
            // Leaving redraws the arrow filled with the background colour, and hovering redraws it
            // with MouseOnColor.
            setImage(label2, createArrow(false, Color.Black, QuranSetting.Default.BackColor, QuranSetting.Default.BackColor));
        }

        /// <summary>
        /// Reset arrow backward color
        /// </summary>
        private void label3_MouseLeave(object sender, EventArgs e)
        {
            setImage(label3, createArrow(true, Color.Black, QuranSetting.Default.BackColor, QuranSetting.Default.BackColor));
        }

        /// <summary>
        /// mouse hover to change new color
        /// </summary>
        private void label2_MouseHover(object sender, EventArgs e)
        {
            setImage(label2, createArrow(false, Color.Black, QuranSetting.Default.MouseOnColor, QuranSetting.Default.MouseOnColor));
        }

        /// <summary>
        /// mouse hover to change new color
        /// </summary>
        private void label3_MouseHover(object sender, EventArgs e)
        {
            setImage(label3, createArrow(true, Color.Black, QuranSetting.Default.MouseOnColor, QuranSetting.Default.MouseOnColor));
        }

        private void pictureBox2_MouseMove(object sender, MouseEventArgs e)
        {
            // nv is null until resumeprogram runs, so bar events before that are ignored.
            if (nv != null)
                nv.chkMouseMove(e.X, e.Y);
        }

        private void pictureBox2_MouseUp(object sender, MouseEventArgs e)
        {
            if (nv != null)
                nv.chkMouseClick(e.X, e.Y);

        }

        /// <summary>
        /// Display sura list
        /// </summary>
        private void lblSuraName_Click(object sender, EventArgs e)
        {
            closeMenu();

            // Both lists open as modal dialogs owned by this form and are disposed when they
            // close.
            frmSuralist frm = new frmSuralist();
            frm.ShowDialog(this);
            frm.Dispose();
        }

        /// <summary>
        /// Display page no list
        /// </summary>
        private void lblPageNumber_Click(object sender, EventArgs e)
        {
            closeMenu();

            frmMoveToPage frm = new frmMoveToPage();
            frm.ShowDialog(this);
            frm.Dispose();
        }

        private void FrmBoard_SizeChanged(object sender, EventArgs e)
        {
            // Layout runs again on every size change, so maximising re-centres the page and
            // restoring puts it back at the 5,4 margin.
            setPositionAndSize();
        }


        private void FrmBoard_MouseUp(object sender, MouseEventArgs e)
        {
            bool rightClick = false;
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                rightClick = true;
            }

            // Same routing as the page image's mouse-up handler: a loaded page object takes the
            // click, otherwise a slide show opens or closes the menu.
            if (Quran.frmBoard.QuranDisplay.qsd != null)
            {

                int modifierKey = 0;
                if ((GetAsyncKeyState(Keys.ShiftKey) & 0x8000) != 0)
                    modifierKey = 2;

                if ((GetAsyncKeyState(Keys.ControlKey) & 0x8000) != 0)
                    modifierKey = 1;


                Quran.frmBoard.QuranDisplay.qsd.chkMouseUp(new Point(e.X, e.Y), rightClick, modifierKey);
                return;
            }

            if (Quran.frmBoard.QuranDisplay.mySlide != null)
            {
                if (rightClick)
                {
                    Point at = pictureBox1.PointToScreen(e.Location);
                    displayMenu(pictureBox1, at.X, at.Y, 1, 1, 1, 1, 1, 1);
                }
                else
                {
                    closeMenu();
                }


            }

        }

        private void pictureBox2_Click(object sender, EventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {

            int lastSura = 0;
            int lastAya = 0;
            int firstSura = 0;
            int firstAya = 0;

            // With no page object, reading qsd throws and every value falls back to sura 1 aya 1,
            // so the menu still opens.
            try
            {
                lastSura = Quran.frmBoard.QuranDisplay.qsd.lastSura;
                lastAya = Quran.frmBoard.QuranDisplay.qsd.lastAya;
                firstSura = Quran.frmBoard.QuranDisplay.qsd.firstSura;
                firstAya = Quran.frmBoard.QuranDisplay.qsd.firstAya;
            }
            catch (Exception)
            {
                lastSura = 1;
                lastAya = 1;
                firstSura = 1;
                firstAya = 1;
            }

            // The last selection is passed as both the clicked aya and the last aya, and the menu
            // opens at the button's offset from the form's position.
            displayMenu(button1, this.Left + button1.Left, this.Top + button1.Top, lastSura, lastAya, lastSura, lastAya, firstSura, firstAya);

        }

        protected override void Dispose(bool disposing)
        {
            // components owns the two timers and the context menu strip created with it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, sets their start bounds and wires every event. The browser starts
        /// hidden with its own context menu off, the page image stretches to its box, and Load
        /// starts the flow in Form1_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.tmrSound = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblPageNumber = new System.Windows.Forms.Label();
            this.lblPageNumberOdd = new System.Windows.Forms.Label();
            this.lblSuraName = new System.Windows.Forms.Label();
            this.lblfrmsize = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.button1 = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.button1)).BeginInit();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.Location = new System.Drawing.Point(197, 12);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(370, 542);
            this.webBrowser1.TabIndex = 0;
            this.webBrowser1.Visible = false;
            this.webBrowser1.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser1_Navigating);
            this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            // 
            // tmrSound
            // 
            this.tmrSound.Tick += new System.EventHandler(this.tmrSound_Tick);
            // 
            // timer2
            // 
            this.timer2.Interval = 1000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.toolStripMenuItem1,
            this.selectAllToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(118, 54);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(114, 6);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.selectAllToolStripMenuItem.Text = "Select All";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label2.Location = new System.Drawing.Point(5, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 25);
            this.label2.TabIndex = 8;
            this.label2.MouseLeave += new System.EventHandler(this.label2_MouseLeave);
            this.label2.Click += new System.EventHandler(this.label2_Click);
            this.label2.MouseHover += new System.EventHandler(this.label2_MouseHover);
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label3.Location = new System.Drawing.Point(573, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 25);
            this.label3.TabIndex = 9;
            this.label3.MouseLeave += new System.EventHandler(this.label3_MouseLeave);
            this.label3.Click += new System.EventHandler(this.label3_Click);
            this.label3.MouseHover += new System.EventHandler(this.label3_MouseHover);
            // 
            // lblPageNumber
            // 
            this.lblPageNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblPageNumber.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblPageNumber.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this.lblPageNumber.Location = new System.Drawing.Point(174, 12);
            this.lblPageNumber.Name = "lblPageNumber";
            this.lblPageNumber.Size = new System.Drawing.Size(39, 21);
            this.lblPageNumber.TabIndex = 10;
            this.lblPageNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblPageNumber.Click += new System.EventHandler(this.lblPageNumber_Click);
            // 
            // lblPageNumberOdd
            // 
            this.lblPageNumberOdd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblPageNumberOdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblPageNumberOdd.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this.lblPageNumberOdd.Location = new System.Drawing.Point(674, 9);
            this.lblPageNumberOdd.Name = "lblPageNumberOdd";
            this.lblPageNumberOdd.Size = new System.Drawing.Size(39, 21);
            this.lblPageNumberOdd.TabIndex = 11;
            this.lblPageNumberOdd.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblPageNumberOdd.Click += new System.EventHandler(this.lblPageNumber_Click);
            // 
            // lblSuraName
            // 
            this.lblSuraName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblSuraName.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblSuraName.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSuraName.Location = new System.Drawing.Point(322, -4);
            this.lblSuraName.Name = "lblSuraName";
            this.lblSuraName.Size = new System.Drawing.Size(172, 23);
            this.lblSuraName.TabIndex = 13;
            this.lblSuraName.Text = "Sura Baqara";
            this.lblSuraName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblSuraName.Click += new System.EventHandler(this.lblSuraName_Click);
            // 
            // lblfrmsize
            // 
            this.lblfrmsize.BackColor = System.Drawing.Color.Teal;
            this.lblfrmsize.Location = new System.Drawing.Point(508, 353);
            this.lblfrmsize.Name = "lblfrmsize";
            this.lblfrmsize.Size = new System.Drawing.Size(2, 2);
            this.lblfrmsize.TabIndex = 14;
            this.lblfrmsize.Text = "1";
            this.lblfrmsize.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Maroon;
            this.pictureBox2.Location = new System.Drawing.Point(0, 674);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(205, 26);
            this.pictureBox2.TabIndex = 12;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Visible = false;
            this.pictureBox2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox2_MouseMove);
            this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
            this.pictureBox2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox2_MouseUp);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Black;
            this.pictureBox1.Location = new System.Drawing.Point(5, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(984, 696);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // button1
            // 
            this.button1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.button1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button1.Image = global::QuranNavigator.Properties.Resources.menu;
            this.button1.Location = new System.Drawing.Point(65, 2);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(57, 22);
            this.button1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.button1.TabIndex = 16;
            this.button1.TabStop = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // FrmBoard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1018, 708);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.lblSuraName);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.lblPageNumberOdd);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblPageNumber);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblfrmsize);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.Name = "FrmBoard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Qur'an Navigator 2";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FrmBoard_MouseUp);
            this.SizeChanged += new System.EventHandler(this.FrmBoard_SizeChanged);
            this.Click += new System.EventHandler(this.FrmBoard_Click);
            this.ResizeEnd += new System.EventHandler(this.FrmBoard_ResizeEnd);
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.button1)).EndInit();
            this.ResumeLayout(false);

        }

    }
}
