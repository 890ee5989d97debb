/*
 * Runs a layered slideshow on a picture box. A fixed array of 30 bitmap layers holds a gradient
 * background, a rotating picture from the view folder, drifting and fixed glyphs and stars, and,
 * for a chosen verse, translucent bars with the verse block, its translation and two chapter
 * names. Two Windows Forms timers share that array: the calculation timer swaps the picture and
 * moves layers 6 to 13, and the paint timer draws every active layer in index order onto a 920×640
 * board, so higher indices appear on top. The constructor fills the layers through init before any
 * timer runs, and focus can rebuild the verse layers at any time.
 */
using System;
using System.Drawing;
using System.IO;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QuranNavigator
{
    public class superSlide
    {
        /// <summary>
        /// One drawable layer. Its bitmap belongs to the layer and is disposed when the layer is
        /// replaced or the slideshow is released. The paint tick draws it only while status is
        /// true. The calculation tick uses up, right and speed (pixels per tick) only for layers 6
        /// to 13.
        /// </summary>
        struct myobj
        {
            public Bitmap DC;
            public Point Position;
            public bool status;
            public bool up;
            public bool right;
            public int speed;

            /// <summary>
            /// Puts a layer at the origin, hidden, with one pixel per tick of speed and heading up
            /// and left. It does not touch DC.
            /// </summary>
            public void init()
            {
                Position = new Point(0, 0);
                status = false;
                right = false;
                speed = 1;
                up = true;
            }
        }

        /// <summary>
        /// Layers live at fixed indices: 0 background, 1 slide picture, 3 and 4 bars, 6 to 9
        /// drifting glyphs, 10 to 13 stars, 15 to 18 corner glyphs, 26 and 27 chapter names, 28
        /// verse block and 29 translation. Slots not listed stay hidden.
        /// </summary>
        private myobj[] obj;
        AyaImage ayaimage;
        PictureBox pictureBox1;
        Timer tmrCalc , tmrPaint;
        /// <summary>
        /// Composition surface that all layers are drawn onto before it is copied to the display.
        /// Layer positions and centering sums are all relative to its 920×640 size.
        /// </summary>
        Bitmap Board;
        /// <summary>
        /// Starts above the 250 threshold on purpose; the existing comment in tmrCalc_Tick explains
        /// the effect.
        /// </summary>
        private int imagetick = 250;
        string[] fList;
        /// <summary>
        /// Index into fList of the next picture to show. It wraps to 0 once it passes the end.
        /// </summary>
        int curimage;
        System.Drawing.Text.PrivateFontCollection myFont;
        FontFamily pageFont;

        /// <summary>
        /// The order of steps matters here. Board must exist before init, because init and
        /// createBackground take layer positions from Board.Width and Board.Height.
        /// </summary>
        public superSlide(PictureBox picturebox)
        {
            pictureBox1 = picturebox;
            tmrCalc = new System.Windows.Forms.Timer();
            tmrPaint = new System.Windows.Forms.Timer();
            tmrCalc.Tick += new EventHandler(tmrCalc_Tick);
            tmrPaint.Tick += new EventHandler(tmrPaint_Tick);
            tmrCalc.Interval = 100;
            tmrPaint.Interval = 150;

            obj = new myobj[30];
            for (int n = 0; n < obj.Length; n++)
            {
                obj[n].init();
            }
            Board = new Bitmap(920, 640);

            // Init ends with focus(0, 11), which leaves the verse layers hidden. The focus call
            // below then tries to show the verse that the sound player currently points at. If
            // that lookup or the drawing throws, the exception is ignored and the verse layers
            // simply stay hidden.
            init();
            try
            {
                focus(Quran.frmBoard.QuranSound.soundItem[Quran.frmBoard.QuranSound.cursoundItem].sura, Quran.frmBoard.QuranSound.soundItem[Quran.frmBoard.QuranSound.cursoundItem].aya);
            }
            catch (Exception)
            {

              
            }

           

        }

        /// <summary>
        /// Paint step. It clears the board to white and draws each active layer at its own size and
        /// position, in ascending index order.
        /// </summary>
        private void tmrPaint_Tick(object sender, EventArgs e)
        {
            Graphics g = Graphics.FromImage(Board);
            g.Clear(Color.White);


            for (int n = 0; n < obj.Length; n++)
            {
                if (obj[n].status)
                {
                    g.DrawImage(obj[n].DC,new Rectangle(obj[n].Position.X, obj[n].Position.Y,obj[n].DC.Width,
                        obj[n].DC.Height ), new Rectangle(0,0,obj[n].DC.Width,obj[n].DC.Height), GraphicsUnit.Pixel);
                    
                }
            }

            // The finished board is copied into the display's shared bitmap at offset (32,28).
            // That bitmap is then assigned to the picture box. Only that rectangle of hBoard is
            // overwritten on each tick.
            Graphics hg = Graphics.FromImage(Quran.frmBoard.QuranDisplay.hBoard);
            
            hg.DrawImage(Board, new Rectangle(32,28, Board.Width , Board.Height),new Rectangle(0,0,Board.Width,Board.Height) , GraphicsUnit.Pixel);

            g.Dispose();
            hg.Dispose();
            pictureBox1.Image = Quran.frmBoard.QuranDisplay.hBoard;
            
            // Forces a full garbage collection on every paint tick, which is about every 150 ms.
            GC.Collect();

        }

        /// <summary>
        /// Movement step, run every 100 ms. Both handlers are Windows Forms timer events raised on
        /// the UI thread, so a paint tick never runs in the middle of this one.
        /// </summary>
        private void tmrCalc_Tick(object sender, EventArgs e)
        {

            // imagetick starts at 250, so the first tick already passes the test below and loads a
            // picture straight away. After that the picture changes every 251 ticks, which is
            // about 25 seconds at a 100 ms interval. With no picture in view/ none is shown.
            imagetick++;
            if (imagetick > 250 && fList.Length > 0)
            {
                 
 
                // The previous picture is released before the next one is loaded into layer 1.
                if (obj[1].DC != null)
                {
                    obj[1].DC.Dispose();
                    obj[1].DC = null;
                }
                imagetick = 0;

                // Wraps the rotation. With three files, curimage goes 0, 1, 2 and then back to 0
                // on the fourth change.
                if (curimage > fList.Length -1  )
                {
                    curimage = 0;

                }

                obj[1].status = false;
                           
                    obj[1].DC = getImage(fList[curimage]);
                    // Centres the picture on the board. For example, an 800×400 picture is placed
                    // at ((920−800)/2, (640−400)/2) = (60,120).
                    obj[1].Position = new Point((Board.Width - obj[1].DC.Width) / 2, (Board.Height - obj[1].DC.Height) / 2);

                    obj[1].status = true;

                curimage++;

            }


            // Bounces layers 6 to 13 inside x 20..870 and y 20..590. For example, a layer at y 21
            // moving up with speed 2 goes to 19, which is below 20, so it turns downward on the
            // next tick. The stars in slots 10 to 13 have speed 0 and stay where they are.
            for (int n = 6; n < 14; n++)
            {
                if (obj[n].up)
                {
                    obj[n].Position.Y -= obj[n].speed;
                    if (obj[n].Position.Y < 20)
                    {
                        obj[n].up = false;
                    }
                }
                else
                {
                    obj[n].Position.Y += obj[n].speed;
                    if (obj[n].Position.Y > 590)
                    {
                        obj[n].up = true;
                    }
                }

                if (obj[n].right)
                {
                    obj[n].Position.X += obj[n].speed;
                    if (obj[n].Position.X > 870)
                    {
                        obj[n].right = false;
                    }
                }
                else
                {
                    obj[n].Position.X -= obj[n].speed;
                    if (obj[n].Position.X < 20)
                    {
                        obj[n].right = true;
                    }
                }


            }
        }

        /// <summary>
        /// Both timers run together. The first calculation tick loads a picture after about 100 ms.
        /// Pause keeps every layer and counter, so calling Start again resumes where it stopped.
        /// </summary>
        public void Start()
        {
            tmrPaint.Enabled = tmrCalc.Enabled = true;
        }

        public void Pause()
        {
            tmrPaint.Enabled = tmrCalc.Enabled = false;
        }

        /// <summary>
        /// Stops both timers and detaches their handlers, so neither tick runs after this call, and
        /// releases the timers, the board, the layers and the font collection.
        /// </summary>
        public void Dispose()
        {
            if (Board != null)
            {
                Board.Dispose();
                Board = null;
            }
            if (tmrCalc != null)
            {
                tmrCalc.Enabled = false;
                tmrCalc.Tick -= new EventHandler(tmrCalc_Tick);
                tmrCalc.Dispose();
                tmrCalc = null;
            }
            if (tmrPaint != null)
            {
                tmrPaint.Enabled = false;
                tmrPaint.Tick -= new EventHandler(tmrPaint_Tick);
                tmrPaint.Dispose();
                tmrPaint = null;
            }
            // Each layer's bitmap is disposed, but the array itself is kept.
            for (int n = 0; n < obj.Length; n++)
            {
                if (obj[n].DC != null) { obj[n].DC.Dispose(); }
            }
            myFont.Dispose();
        }
            
        /// <summary>
        /// Rebuilds layer 0 as a 900×600 horizontal gradient from TitleBarColor to BackColor.
        /// Centred on the board, it lands at (10,20). The old bitmap is disposed first.
        /// </summary>
        private void createBackground()
        {
            obj[0].status = false;
            if (obj[0].DC != null)
            {
                obj[0].DC.Dispose();
                obj[0].DC = null;
            }

            obj[0].DC = new Bitmap(900, 600);
            Graphics g = Graphics.FromImage(obj[0].DC);
           Rectangle r1 = new Rectangle(0, 0, obj[0].DC.Width, obj[0].DC.Height);
            System.Drawing.Drawing2D.LinearGradientBrush fBrush = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(0, 0, obj[0].DC.Width, obj[0].DC.Height),
             QuranSetting.Default.TitleBarColor, QuranSetting.Default.BackColor,  System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
             g.FillRectangle(fBrush, r1);


            g.Dispose();
            fBrush.Dispose();
            fBrush = null;
            obj[0].Position = new Point((Board.Width - obj[0].DC.Width) / 2, (Board.Height - obj[0].DC.Height) / 2);

            obj[0].status = true;
 
 
        }
        /// <summary>
        /// Loads a picture from the view folder, fits it with StretchRect into at most 800×500, and
        /// adds a 5-pixel border in TitleBarColor. Reading the file's bytes into a memory stream
        /// means the bitmap decodes from that in-memory copy instead of from the file path.
        /// </summary>
        private Bitmap getImage(string filename)
        {
          Image titleimge = Bitmap.FromStream(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(Quran.proglocation + "view\\" + filename)));
            int w1 =0 , h1 = 0;
            StretchRect(titleimge.Width ,titleimge.Height ,800,500,ref w1,ref h1);
              Bitmap tmpbitmap = new Bitmap(w1, h1);

            Graphics g = Graphics.FromImage(tmpbitmap);

              g.DrawImage(titleimge, new Rectangle(0, 0, w1, h1), new Rectangle(0, 0, titleimge.Width, titleimge.Height), GraphicsUnit.Pixel);
              // The border rectangle is drawn 3 pixels short of the right and bottom edges, so a
              // 5-pixel pen stays mostly inside the bitmap.
              g.DrawRectangle(new Pen(new SolidBrush(QuranSetting.Default.TitleBarColor), 5), new Rectangle(0, 0, w1 - 3, h1 - 3));

              titleimge.Dispose();
              titleimge = null;
              g.Dispose();
              return tmpbitmap;
        }
        /// <summary>
        /// Renders text in the private font loaded by init as a white path with a 2-pixel
        /// TitleBarColor outline. The bitmap is sized to the path bounds plus 30 pixels of width
        /// and 50 of height. pageFont must already be set, so this only works after init has loaded
        /// the font.
        /// </summary>
        private Bitmap getLOGO(string txt , int fontsize)
        {
            GraphicsPath aPath = new GraphicsPath();

            Font tmpfont = new Font(pageFont, fontsize, GraphicsUnit.Pixel);
            StringFormat tmpstringFormat = new StringFormat();
            aPath.AddString(txt, tmpfont.FontFamily, (int)FontStyle.Regular, tmpfont.Size, new RectangleF(5, 5, 300, 300), tmpstringFormat);
            tmpfont.Dispose();
            RectangleF yMaxBounds = aPath.GetBounds();
            Bitmap tmpbitmap = new Bitmap((int)yMaxBounds.Width + 30, (int)yMaxBounds.Height + 50);
            Graphics tmpgraphics = Graphics.FromImage(tmpbitmap);

            tmpgraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            tmpgraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            tmpgraphics.DrawPath(new Pen(new SolidBrush(QuranSetting.Default.TitleBarColor), (float)2), aPath);
            tmpgraphics.FillPath(new SolidBrush(Color.White), aPath);
            aPath.Dispose();
            tmpgraphics.Dispose();


            return tmpbitmap;

        }
        /// <summary>
        /// Returns the names of the .jpg files in the view folder in a random order. Each name
        /// after the first is inserted at a random position from 0 to Count−1. For that reason the
        /// first file found always ends up last. A folder with no .jpg files gives an empty array,
        /// and the rotation in tmrCalc_Tick then never runs.
        /// </summary>
        private string[] getFileRandomList()
        {
            DirectoryInfo dir = new DirectoryInfo(Quran.proglocation + "view");
            FileInfo[] files = dir.GetFiles("*.jpg");
            // The ListBox is used only as an insertable list of items and is never shown.
            ListBox lst = new ListBox();
            Random r = new Random(new Random().Next(100, 10000));
            for (int i = 0; i < files.Length; i++)
            {
                if (i == 0)
                {
                    lst.Items.Add(files[i].Name);
                }
                else
                {
                    lst.Items.Insert(r.Next(0, lst.Items.Count), files[i].Name);
                }
            }

            string[] flist = new string[lst.Items.Count];
            for (int i = 0; i < lst.Items.Count; i++)
            {
                flist[i]  = lst.Items[i].ToString();
            }


            return flist;

        }

        /// <summary>
        /// Builds every layer that does not depend on a verse. The font must load before any
        /// getLOGO call, and ayaimage must exist before the closing focus call.
        /// </summary>
        private void init()
        {
            myFont = new System.Drawing.Text.PrivateFontCollection();
            myFont.AddFontFile(Quran.proglocation + "data\\ARBSQDTP.TTF");
            pageFont = myFont.Families[0];

           // The stars sit at fifths of the board width. With gap = 920/5 = 184 and a 70-pixel
           // star, star 0 is at x 184−35 = 149 and star 3 at 736−35 = 701, all at y 450.
           int gap = Board.Width / 5;

            for (int n = 0; n < 4; n++)
            {
                int k = 10;
                obj[n + k].DC = getStar();

                obj[n + k].Position = new Point(gap * (n + 1) - obj[n + k].DC.Width / 2, 450);
                // With 64 as the alpha, the painted parts of each star become mostly see-through.
                maketransparent(obj[n + k].DC, 64);
                obj[n + k].speed = 0;
                obj[n + k].status = true;
            }



            fList = getFileRandomList();

            createBackground();

            ayaimage = new AyaImage();


            // The four corner glyphs are fixed: two at the top (y 21) and two at the bottom (y
            // 562), at x 2 and x 840. They have speed 0 and lie outside the moving range, so they
            // never move.
            obj[15].DC = getLOGO("C", 48);
            obj[15].Position = new Point(2, 21);
            obj[15].status = true;

            obj[16].DC = getLOGO("Z", 48);
            obj[16].Position = new Point(840, 21);
            obj[16].status = true;

            obj[17].DC = getLOGO("E", 48);
            obj[17].Position = new Point(2, 562);
            obj[17].status = true;

            obj[18].DC = getLOGO("Q", 48);
            obj[18].Position = new Point(840, 562);
            obj[18].status = true;



            Random r = new Random((int)System.DateTime.Now.Ticks);
            // Slots 6 to 8 get "[" and slot 9 gets "k". Each one gets a random alpha from 64 to
            // 127, a start point with x in 20..799 and y in 20..599, and a speed of 1 to 3.
            for (int n = 6; n < 10; n++)
            {
                string txt = "[";
                if (n >8) txt = "k";
                if (n > 10) txt = "g";
                if (n> 12) txt = "\\";
                
                obj[n].DC = getLOGO(txt, 24);
                maketransparent(obj[n].DC, (byte)r.Next(64, 128));
                obj[n].Position = new Point(r.Next(20, 800), r.Next(20, 600));

                // r.Next(1, 10) returns 1 to 9, so each direction flag is true with a chance of 4
                // in 9.
                if (r.Next(1, 10) > 5) obj[n].up = true; else obj[n].up = false;
                if (r.Next(1, 10) > 5) obj[n].right = true; else obj[n].right = false;

                obj[n].speed = r.Next(1, 4);


                obj[n].status = true;

            }

            focus(0, 11);

        }

        /// <summary>
        /// Shows the verse sura:aya, or hides the verse layers when sura is 0 or less. Either way,
        /// layers 3, 4 and 26 to 29 are hidden first, so a half-built set is never painted.
        /// </summary>
        public void focus(int sura, int aya)
        {
            obj[3].status = false;
            obj[4].status = false;
            obj[28].status = false;
            obj[29].status = false;
            obj[26].status = false;
            obj[27].status = false;
            // The verse layers of the last call are released before they are made again.
            foreach (int n in new int[] { 3, 4, 26, 27, 28, 29 })
            {
                if (obj[n].DC != null) { obj[n].DC.Dispose(); }
            }

            if (sura > 0)
            {
                int barHeight =  100;
              
                // Top bar: a 920×100 strip in TitleBarColor at alpha 128, placed at y 10. The
                // verse block is drawn over it at y 50.
                obj[3].DC = new Bitmap(Board.Width, barHeight);
                Graphics g = Graphics.FromImage(obj[3].DC);
                g.Clear(QuranSetting.Default.TitleBarColor);
                g.Dispose();
                maketransparent(obj[3].DC, 128);
                obj[3].Position = new Point((Board.Width - obj[3].DC.Width) / 2, 10);
                obj[3].status = true;

                barHeight =  150;
                obj[4].DC = new Bitmap(Board.Width, barHeight);
                g = Graphics.FromImage(obj[4].DC);
                g.Clear(QuranSetting.Default.TitleBarColor);
                g.Dispose();
                maketransparent(obj[4].DC, 128);
                // Bottom bar: a 920×150 strip. It is anchored to the bottom edge, so it sits at y
                // 640−150 = 490.
                obj[4].Position = new Point((Board.Width - obj[4].DC.Width) / 2, Board.Height - barHeight);
                obj[4].status = true;

                obj[28].DC = ayaimage.getBlock(sura, aya);

                obj[28].Position = new Point((Board.Width - obj[28].DC.Width) / 2, 50);
                obj[28].status = true;

                obj[29].DC = getTranslation(sura, aya);
                // The translation is centred horizontally and placed 20 pixels above the bottom
                // edge.
                obj[29].Position = new Point((Board.Width - obj[29].DC.Width) / 2, Board.Height - obj[29].DC.Height - 20);
                obj[29].status = true;

                obj[26].DC = getSuraName(sura , aya);
                // The name read from chapters.inf goes at the top right, 80 pixels in from the
                // edge. The name from Quran.SuraTable goes 80 pixels in from the left.
                obj[26].Position = new Point(Board.Width - obj[26].DC.Width - 80, 15);
                obj[26].status = true;

                obj[27].DC = getSuraNameOther(sura, aya);
                obj[27].Position = new Point(80, 15);
                obj[27].status = true;



                g.Dispose();



            }
            else
            {
                obj[28].DC = null;
                obj[29].DC = null;
                obj[26].DC = null;
                obj[27].DC = null;
            }


        }
        private Bitmap getSuraName(int sura, int aya)
        {
            string[] SuraTable = System.IO.File.ReadAllLines(Quran.proglocation + "lang\\ar\\chapters.inf");


             string txt = SuraTable [sura - 1];
            if (aya > 0)
            {
                txt = txt + " : " + aya.ToString();
            }


            GraphicsPath aPath = new GraphicsPath();

            Font tmpfont = new Font("Tahoma", 18, FontStyle.Regular);
            StringFormat tmpstringFormat = new StringFormat();
            tmpstringFormat.SetDigitSubstitution(0x0C01, StringDigitSubstitute.National);

            aPath.AddString(txt, tmpfont.FontFamily, (int)FontStyle.Regular, tmpfont.Size, new RectangleF(5, 5, 800, 500), tmpstringFormat);
            tmpfont.Dispose();
            RectangleF yMaxBounds = aPath.GetBounds();
            Bitmap tmpbitmap = new Bitmap((int)yMaxBounds.Width + 30, (int)yMaxBounds.Height + 50);
            Graphics tmpgraphics = Graphics.FromImage(tmpbitmap);

            tmpgraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            tmpgraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            tmpgraphics.DrawPath(new Pen(new SolidBrush(Color.Black), (float)2), aPath);
            tmpgraphics.FillPath(new SolidBrush(Color.White), aPath);
            aPath.Dispose();
            tmpgraphics.Dispose();

      

            return tmpbitmap;

        }
        /// <summary>
        /// Builds the same kind of image as getSuraName, but takes the title from Quran.SuraTable
        /// and uses a different language code for digit substitution.
        /// </summary>
        private Bitmap getSuraNameOther(int sura, int aya)
        {
            string txt = Quran.SuraTable[sura - 1].strTitle;
            if (aya > 0)
            {
                txt = txt + " : " + aya.ToString();
            }


            GraphicsPath aPath = new GraphicsPath();

            Font tmpfont = new Font("Tahoma", 18, FontStyle.Regular);
            StringFormat tmpstringFormat = new StringFormat();
            tmpstringFormat.SetDigitSubstitution(0X0409, StringDigitSubstitute.National);
            

            
            aPath.AddString(txt, tmpfont.FontFamily, (int)FontStyle.Regular, tmpfont.Size, new RectangleF(5, 5, 800, 500), tmpstringFormat);
            tmpfont.Dispose();
            RectangleF yMaxBounds = aPath.GetBounds();
            Bitmap tmpbitmap = new Bitmap((int)yMaxBounds.Width + 30, (int)yMaxBounds.Height + 50);
            Graphics tmpgraphics = Graphics.FromImage(tmpbitmap);

            tmpgraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            tmpgraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            tmpgraphics.DrawPath(new Pen(new SolidBrush(Color.Black), (float)2), aPath);
            tmpgraphics.FillPath(new SolidBrush(Color.White), aPath);
            aPath.Dispose();
            tmpgraphics.Dispose();



            return tmpbitmap;

        }

        /// <summary>
        /// For sura 0 this returns a 1×1 bitmap. For aya 0 it shows sura 1, verse 1, whatever sura
        /// was passed in. The "&lt;br&gt;" markers become spaces, so the text wraps as one centred
        /// paragraph inside 790 pixels. The bitmap is always 800 wide, and its height is the text
        /// height plus 50.
        /// </summary>
        private Bitmap getTranslation(int sura, int aya)
        {
            int getsura = sura;
            int getaya = aya;
            if (getsura == 0) return new Bitmap(1, 1);
            if (getaya == 0)
            {
                getsura = 1;
                getaya = 1;
            }





            Bitmap returnbitmap = new Bitmap(2, 2);
            string txt = Quran.frmBoard.QuranTranslation.getTranslation(getsura, getaya);
            txt = txt.Replace("<br>", "  ");

            GraphicsPath aPath = new GraphicsPath();

            Font tmpfont = new Font("Tahoma", 20, FontStyle.Regular);
            StringFormat tmpstringFormat = new StringFormat();
            tmpstringFormat.Alignment = StringAlignment.Center;
            aPath.AddString(txt, tmpfont.FontFamily, (int)FontStyle.Bold, tmpfont.Size, new RectangleF(5, 5, 790, 500), tmpstringFormat);
            tmpfont.Dispose();
            RectangleF yMaxBounds = aPath.GetBounds();

            returnbitmap = new Bitmap(800, (int)yMaxBounds.Height + 50);

            Graphics tmpgraphics = Graphics.FromImage(returnbitmap);


            tmpgraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            tmpgraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;


            tmpgraphics.DrawPath(new Pen(new SolidBrush(Color.Black), (float)2), aPath);
            tmpgraphics.FillPath(new SolidBrush(Color.White), aPath);
            aPath.Dispose();
            tmpgraphics.Dispose();


            return returnbitmap;

        }

        /// <summary>
        /// Gives every pixel whose blue, green or red byte is above zero the given alpha; pure
        /// black pixels keep their alpha. The bytes are read in blue, green, red, alpha order. In a
        /// newly created bitmap the unpainted pixels are all zero, so they stay fully transparent.
        /// Any exception, for example from LockBits, is caught and leaves the bitmap as it was.
        /// </summary>
        private unsafe void maketransparent(Bitmap userBitmap, Byte level)
        {
            try
            {
                System.Drawing.Imaging.PixelFormat format = System.Drawing.Imaging.PixelFormat.Format32bppArgb;
                System.Drawing.Imaging.BitmapData bitmapData = userBitmap.LockBits(new Rectangle(0, 0, userBitmap.Width, userBitmap.Height),
                    System.Drawing.Imaging.ImageLockMode.ReadWrite, format);

                IntPtr Scan0 = bitmapData.Scan0;
                byte* pixPtr = (byte*)(void*)Scan0;
                // In 32bppArgb each pixel takes exactly 4 bytes and rows have no padding, so the
                // pixels can be walked as one run of Width×Height entries.
                int nOffset = 0, nWidth = userBitmap.Width * userBitmap.Height;

                for (int xy = 0; xy < nWidth; xy++)
                {
                    nOffset = (xy * 4);
                    if (pixPtr[nOffset] > 0 || pixPtr[nOffset + 1] > 0 || pixPtr[nOffset + 2] > 0)
                    {
                        pixPtr[nOffset + 3] = level;
                    }

                }
                userBitmap.UnlockBits(bitmapData);
            }
            catch (Exception)
            {

            }
               

        }
        /// <summary>
        /// Loads the file, copies it into a new bitmap of the same size, and disposes the loaded
        /// image. The returned bitmap is therefore independent of the loaded one.
        /// </summary>
        private Bitmap getStar2()
        {
            Image tmpb = Bitmap.FromFile(Quran.proglocation + "data\\art01.png");


            Bitmap titleimge = new Bitmap(tmpb.Width , tmpb.Height );
            Graphics g = Graphics.FromImage(titleimge);


            g.DrawImage(tmpb, 0,0);
            tmpb.Dispose();

          

            return titleimge;
        }

        private Bitmap getLog()
        {
            Image tmpb = Bitmap.FromFile(Quran.proglocation + "data\\log.png");

            Bitmap titleimge = new Bitmap(tmpb.Width, tmpb.Height);
            Graphics g = Graphics.FromImage(titleimge);

            g.DrawImage(tmpb, 0, 0);
            tmpb.Dispose();



            return titleimge;
        }
        /// <summary>
        /// Draws a 16-point star filled with TitleBarColor and outlined in ForeColor, with a
        /// thinner inner outline. The points span 0..60, so the shape fills the top-left 61×61 area
        /// of the 70×70 bitmap, and the rest stays transparent.
        /// </summary>
        private Bitmap getStar()
        {
            Bitmap newBitmap = new Bitmap(70, 70);
            Graphics g = Graphics.FromImage(newBitmap);
            PointF[] starpoints = new PointF[16];
            starpoints[0] = new PointF(10, 10);
            starpoints[1] = new PointF(20, 10);
            starpoints[2] = new PointF(30, 0);
            starpoints[3] = new PointF(40, 10);
            starpoints[4] = new PointF(50, 10);

            starpoints[5] = new PointF(50, 20);
            starpoints[6] = new PointF(60, 30);
            starpoints[7] = new PointF(50, 40);
            starpoints[8] = new PointF(50, 50);
            starpoints[9] = new PointF(40, 50);
            starpoints[10] = new PointF(30, 60);
            starpoints[11] = new PointF(20, 50);
            starpoints[12] = new PointF(10, 50);
            starpoints[13] = new PointF(10, 40);
            starpoints[14] = new PointF(0, 30);
            starpoints[15] = new PointF(10, 20);

            PointF[] starepoints = new PointF[16];

            starepoints[0] = new PointF(12, 12);
            starepoints[1] = new PointF(22, 12);
            starepoints[2] = new PointF(30, 4);
            starepoints[3] = new PointF(38, 12);
            starepoints[4] = new PointF(47, 12);

            starepoints[5] = new PointF(47, 21);
            starepoints[6] = new PointF(56, 30);
            starepoints[7] = new PointF(47, 39);
            starepoints[8] = new PointF(47, 47);
            starepoints[9] = new PointF(38, 47);
            starepoints[10] = new PointF(30, 55);
            starepoints[11] = new PointF(22, 47);
            starepoints[12] = new PointF(12, 47);
            starepoints[13] = new PointF(12, 38);
            starepoints[14] = new PointF(4, 30);
            starepoints[15] = new PointF(12, 22);

            g.FillPolygon(new SolidBrush(QuranSetting.Default.TitleBarColor), starpoints);
            g.DrawPolygon(new Pen(new SolidBrush(QuranSetting.Default.ForeColor), (float)2), starpoints);

            g.DrawPolygon(new Pen(new SolidBrush(QuranSetting.Default.ForeColor), (float)1), starepoints);

            g.Dispose();
            return newBitmap;
        }

        /// <summary>
        /// Sets the alpha to the given value for each pixel where any one of blue, green or red is
        /// above 200. The three increments move from the blue byte to the alpha byte.
        /// </summary>
        private unsafe void clearBackground(Bitmap tmpbitmap, Byte transparent)
        {
            System.Drawing.Imaging.PixelFormat format = System.Drawing.Imaging.PixelFormat.Format32bppArgb;
            System.Drawing.Imaging.BitmapData bitmapData = tmpbitmap.LockBits(new Rectangle(0, 0, tmpbitmap.Width, tmpbitmap.Height),
                System.Drawing.Imaging.ImageLockMode.ReadWrite, format);

            IntPtr Scan0 = bitmapData.Scan0;
            byte* pixPtr = (byte*)(void*)Scan0;
            int nOffset = 0, nWidth = tmpbitmap.Width * tmpbitmap.Height;

            for (int xy = 0; xy < nWidth; xy++)
            {
                nOffset = (xy * 4);
                int bincrement = nOffset;
                int gincrement = nOffset + 1;
                int rincrement = nOffset + 2;

                if (pixPtr[bincrement] > 200 || pixPtr[gincrement] > 200 || pixPtr[rincrement] > 200)
                {
                    nOffset++;
                    nOffset++;
                    nOffset++;
                    pixPtr[nOffset] = transparent;
                }

            }

            tmpbitmap.UnlockBits(bitmapData);

        }
        /// <summary>
        /// Makes light pixels, where all three channels are above 150, fully transparent. Every
        /// other pixel becomes grey 230 with alpha 30.
        /// </summary>
        private unsafe void removeBackground(Bitmap tmpbitmap)
        {
            System.Drawing.Imaging.PixelFormat format = System.Drawing.Imaging.PixelFormat.Format32bppArgb;
            System.Drawing.Imaging.BitmapData bitmapData = tmpbitmap.LockBits(new Rectangle(0, 0, tmpbitmap.Width, tmpbitmap.Height),
                System.Drawing.Imaging.ImageLockMode.ReadWrite, format);

            IntPtr Scan0 = bitmapData.Scan0;
            byte* pixPtr = (byte*)(void*)Scan0;
            int nOffset = 0, nWidth = tmpbitmap.Width * tmpbitmap.Height;

            for (int xy = 0; xy < nWidth; xy++)
            {
                nOffset = (xy * 4);
                int bincrement = nOffset;
                int gincrement = nOffset + 1;
                int rincrement = nOffset + 2;

                if (pixPtr[bincrement] > 150 && pixPtr[gincrement] > 150 && pixPtr[rincrement] > 150)
                {
                    nOffset++;
                    nOffset++;
                    nOffset++;
                    pixPtr[nOffset] = (byte)0;
                }
                else
                {
                    pixPtr[nOffset++] = (byte)230;
                    pixPtr[nOffset++] = (byte)230;
                    pixPtr[nOffset++] = (byte)230;
                    pixPtr[nOffset] = (byte)30;
                }

            }

            tmpbitmap.UnlockBits(bitmapData);

        }

        /// <summary>
        /// Shrinks both sides by one pixel per step until both fit, so the aspect ratio is not
        /// kept. For example, 1200×700 needs 400 steps for the width and becomes 800×300. A side
        /// that ends below 200 is set to 300, so 150×100 becomes 300×300, and 1200×500 becomes
        /// 800×300.
        /// </summary>
        private void StretchRect(int w1, int h1, int w2, int h2, ref int outw1, ref int outh1)
        {
            if (w1 > w2 || h1 > h2)
            {
                for (; ; )
                {
                    w1--;
                    h1--;
                    if (!(w1 > w2 || h1 > h2))
                        break;
                }
            }
            if (w1 < 200)
            {
                w1 = 300;
            }
            if (h1 < 200)
            {
                h1 = 300;
            }
            outw1 = w1;
            outh1 = h1;

        }
       

        
        
    }
}
