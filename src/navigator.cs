/*
 * Draws a five-button audio play bar (previous, play, pause, stop, next) into a PictureBox and
 * turns pointer positions into hover looks and sound commands. Mouse moves go to chkMouseMove and
 * clicks to chkMouseClick; both update each button's status and call refresh, which builds a fresh
 * bitmap with createbar and swaps it into the box. createbar paints each button through the b*
 * methods. These share the colour fields that setColor fills from a status, so each button is
 * coloured by its own status just before it is drawn. The selected button is forced to the pressed
 * look on every redraw, whatever its hover state.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace QuranNavigator
{
    public class navigator
    {
        /// <summary>
        /// The box that shows the bar; refresh replaces its image each time.
        /// </summary>
        PictureBox pbox;
        /// <summary>
        /// Background of every button bitmap. The line and area colours below are overwritten by
        /// setColor before each button is drawn, so their starting values are never drawn.
        /// </summary>
        Color nBackColor = Color.Black;
        Color nlineColor = Color.DarkGreen;
        Color nAreaColor = Color.Lime;

        /// <summary>
        /// Hit area and drawing state of one bar button; status holds an eButtonState value as an
        /// int.
        /// </summary>
        public struct iconstate
        {
            public int id;
            public Rectangle Rect;
            public int status;
        }

        public iconstate[] Buttons;
        /// <summary>
        /// Index of the button under the pointer at the last check, or -1 when there is none;
        /// curIndex holds the newest hit.
        /// </summary>
        int lastIndex = -1;
        int curIndex = -1;

        /// <summary>
        /// Index of the button drawn pressed; the starting value 1 makes play look pressed.
        /// </summary>
        public int selectedItem = 1;
        public navigator(PictureBox pb)
        {
            pbox = pb;
            initbar();
        }

        public void chkMouseMove(int x,int y)
        {
            int index = -1;
            // Edges count as inside, so for button 0 (x 10 to 40, y 2 to 22) the point (40, 22)
            // still hits it. The first match wins, and since buttons are 10 pixels apart, at most
            // one can match.
            for (int i = 0; i < Buttons.Length; i++)
            {
                if (x >= Buttons[i].Rect.X && x <= Buttons[i].Rect.X + Buttons[i].Rect.Width
                    && y >= Buttons[i].Rect.Y && y <= Buttons[i].Rect.Y + Buttons[i].Rect.Height)
                {
                    index = i;                 
                    break;
                }
            }

            // An index of -1 here clears the hover look when the pointer is between the buttons or
            // outside them.
            setMouseOn(index);

        }

        public void chkMouseClick(int x, int y)
        {
            // A click counts only while the pointer is over a button, as tracked by the last move.
            if (lastIndex > -1)
            {
                // The hover look is dropped but lastIndex is kept. setMouseOn sets status only
                // when the index changes, so it won't restore the look until the pointer leaves
                // the button and comes back.
                for (int i = 0; i < Buttons.Length; i++)
                {
                    if (Buttons[i].status == (int)eButtonState.MOUSE_ON)
                    {
                        Buttons[i].status = 0;
                    }
                }
                refresh();

                // Indexes follow initbar's left-to-right layout, so the leftmost button steps back
                // and the rightmost steps forward.
                if (lastIndex == 0)// prev
                {
                    Quran.frmBoard.QuranSound.prev();
                }
                else if (lastIndex == 1) // play
                {
                    Quran.frmBoard.QuranSound.resume();

                }
                else if (lastIndex == 2)// pause
                {
                    Quran.frmBoard.QuranSound.pause();
                }
                else if (lastIndex == 3)//stop
                {
                    Quran.frmBoard.QuranSound.stop();

                }
                else if (lastIndex == 4) //next
                {
                    Quran.frmBoard.QuranSound.next();
                }                             
            }
        }


        /// <summary>
        /// Moves the hover look from the last button to index (-1 for none) and redraws on every
        /// call, even when the index hasn't changed.
        /// </summary>
        public void setMouseOn(int index)
        {
            curIndex = index;

            if (curIndex != lastIndex)
            {
                if (lastIndex > -1)
                {
                    // This also resets the selected button, but createbar sets it back to pressed
                    // on the next draw.
                    Buttons[lastIndex].status = 0;
                }

                if (curIndex > -1)
                {
                    Buttons[curIndex].status = (int)eButtonState.MOUSE_ON;
                }
            }

            lastIndex = curIndex;
            refresh();
        }
                
        /// <summary>
        /// Lays the five buttons out as 30 by 20 areas at x = 10, 50, 90, 130 and 170 and y = 2,
        /// all within the 205-pixel-wide bar.
        /// </summary>
        private void initbar()
        {
            Buttons= new iconstate[5];
            for (int i = 0; i < Buttons.Length; i++)
            {
                Buttons[i].Rect=new Rectangle( i * 40 + 10, 2,30,20);
                Buttons[i].status = 0;
            }
            
        }

        #region"PlayBar"

        /// <summary>
        /// Builds a new 205 by 26 bar; the caller owns the returned bitmap, and refresh disposes
        /// the one it replaces.
        /// </summary>
        public Bitmap createbar()
         {         
            Bitmap bitmap1 = new Bitmap(205, 26);

            Bitmap[] bmp = new Bitmap[5];

            for (int i = 0; i < Buttons.Length; i++)
            {
                // The selected button gets MOUSE_DOWN on every draw, so it looks pressed even
                // while hovered; only setSelect clears it.
                if (i == selectedItem)
                {
                    Buttons[i].status = (int)eButtonState.MOUSE_DOWN;
                }
            }
           
            bmp[0] = bPrev(Buttons[0].status);
            bmp[1] = bPlay(Buttons[1].status);
            bmp[2] = bPause(Buttons[2].status);
            bmp[3] = bStop(Buttons[3].status);
            bmp[4] = bNext(Buttons[4].status);

            Graphics g = Graphics.FromImage(bitmap1);
            // The bar's background comes from the TitleBarColor setting.
            g.Clear(QuranSetting.Default.TitleBarColor);
            for (int i = 0; i < bmp.Length; i++)
            {
                // Until the main board exists, no button is drawn, which leaves only the
                // background and the gloss.
                if (Quran.frmBoard != null)
                {
                    // With one sound item or fewer, previous and next are left out but keep their
                    // places, so the other three don't shift.
                    if (Quran.frmBoard.QuranSound.nsoundItem > 1) 
                    {
                        g.DrawImage(bmp[i]
                            , new Rectangle(Buttons[i].Rect.X, Buttons[i].Rect.Y, Buttons[i].Rect.Width, Buttons[i].Rect.Height)
                            , new Rectangle(0, 0, Buttons[i].Rect.Width, Buttons[i].Rect.Height), GraphicsUnit.Pixel);
                                           
                    }
                    else
                    {
                        if (i == 0 || i == 4) { continue; }
                        
                        g.DrawImage(bmp[i]
                            , new Rectangle(Buttons[i].Rect.X, Buttons[i].Rect.Y, Buttons[i].Rect.Width, Buttons[i].Rect.Height)
                            , new Rectangle(0, 0, Buttons[i].Rect.Width, Buttons[i].Rect.Height), GraphicsUnit.Pixel);
                        
                    }

                }
            }

            // A white strip covering the top 14 of the bar's 26 rows is given alpha 60 and laid
            // over the buttons as a gloss.
            Bitmap glass = new Bitmap(bitmap1.Width, bitmap1.Height / 2+1);
            Graphics gs = Graphics.FromImage(glass);
            gs.FillRectangle(Brushes.White, 0, 0, glass.Width, glass.Height);
            gs.Dispose();
            maketransparent(glass, 60);
            g.DrawImage(glass, new Point(0, 0));
            glass.Dispose();
            g.Dispose();
            // The button bitmaps are only needed for this composite.
            for (int i = 0; i < bmp.Length; i++) bmp[i].Dispose();

            return bitmap1;

        }


        /// <summary>
        /// Sets the shared colours for the next button drawn: pressed is lime with dark green
        /// lines, hover is red with dark red, and any other status is gray with dark gray.
        /// </summary>
        private void setColor(int status)
        {
            if (status == (int)eButtonState.MOUSE_DOWN)
            {
                nAreaColor = Color.Lime;
                nlineColor = Color.DarkGreen;

            }
            else if (status ==(int) eButtonState.MOUSE_ON)
            {
                nAreaColor = Color.Red;
                nlineColor = Color.DarkRed;
            }
            else
            {
                nAreaColor = Color.Gray;
                nlineColor = Color.DarkGray;
            }

        }

        /// <summary>
        /// Sets the alpha byte of every pixel whose blue, green or red byte is nonzero to level,
        /// leaving pure black pixels as they are. Pixels are read 4 bytes each from Scan0 in blue,
        /// green, red, alpha order; for 32-bit pixels a row is width times 4 bytes, so rows follow
        /// one another with no gap. For the all-white glass every pixel passes, which gives it a
        /// uniform alpha of 60 out of 255.
        /// </summary>
        private unsafe void maketransparent(Bitmap userBitmap, byte level)
        {
            try
            {
                System.Drawing.Imaging.PixelFormat a = System.Drawing.Imaging.PixelFormat.Format32bppArgb;
                System.Drawing.Imaging.BitmapData bd = userBitmap.LockBits(new Rectangle(0, 0, userBitmap.Width, userBitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, a);
                IntPtr bitmapData = bd.Scan0;
                byte* bp = (byte*)(void*)bitmapData;
                int len = (userBitmap.Width * userBitmap.Height);
                int p = 0;
                for (int x = 0; x < len; x++)
                {
                    p = x * 4;
                    if (bp[p] > 0 || bp[p + 1] > 0 || bp[p + 2] > 0) { bp[p + 3] = level; };
                }

                userBitmap.UnlockBits(bd);

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Draws a 12 by 12 play triangle centred in a 24 by 20 bitmap: x = (24 - 12) / 2 = 6 and y
        /// = (20 - 12) / 2 = 4, so the points are (6,4), (18,10) and (6,16), inside a frame at
        /// (1,1) of 22 by 18.
        /// </summary>
        public Bitmap bPlay(int status)
        {
            setColor(status);

            Bitmap bitmap1 = new Bitmap(24, 20);
            Graphics g = Graphics.FromImage(bitmap1);

            g.Clear(nBackColor);

            Size size1 = new Size(12, 12);
            int x = (bitmap1.Width - size1.Width) / 2;
            int y = (bitmap1.Height - size1.Height) / 2;

            Point[] plist = new Point[3];
            plist[0] = new Point(x, y);
            plist[1] = new Point(size1.Width + x, size1.Height / 2 + y);
            plist[2] = new Point(x, size1.Height + y);

            SolidBrush area = new SolidBrush(nAreaColor);
            Pen line = new Pen(nlineColor);
            g.FillPolygon(area, plist);
            g.DrawPolygon(line, plist);

            g.DrawRectangle(line, new Rectangle(1, 1, bitmap1.Width - 2, bitmap1.Height - 2));
            area.Dispose();
            line.Dispose();
            g.Dispose();
            return bitmap1;


        }

        /// <summary>
        /// Draws two 6-wide triangles and a 2-wide bar, centred as one 15-pixel group. x starts at
        /// (24 - 15) / 2 = 4, the second triangle starts at 10 and the bar at 17, covering pixels 4
        /// to 19. The tips sit on row 10, half the bitmap height.
        /// </summary>
        public Bitmap bNext(int status)
        {
            setColor(status);

            Bitmap bitmap1 = new Bitmap(24, 20);
            Graphics g = Graphics.FromImage(bitmap1);

            g.Clear(nBackColor);

            Size size1 = new Size(6, 12);

            int x = (bitmap1.Width - 15) / 2;
            int y = (bitmap1.Height - size1.Height) / 2;

            Point[] plist = new Point[3];
            plist[0] = new Point(x, y);
            plist[1] = new Point(size1.Width + x, bitmap1.Height / 2);
            plist[2] = new Point(x, size1.Height + y);

            SolidBrush area = new SolidBrush(nAreaColor);
            g.FillPolygon(area, plist);

            x += 6;
            plist[0] = new Point(x, y);
            plist[1] = new Point(size1.Width + x, bitmap1.Height / 2);
            plist[2] = new Point(x, size1.Height + y);

            g.FillPolygon(area, plist);

            x += 7;
            size1 = new Size(2, 12);
            g.FillRectangle(area, new Rectangle(x, y, size1.Width, size1.Height));

            Pen line = new Pen(nlineColor);
            g.DrawRectangle(line, new Rectangle(1, 1, bitmap1.Width - 2, bitmap1.Height - 2));
            area.Dispose();
            line.Dispose();
            g.Dispose();
          
            return bitmap1;


        }

        /// <summary>
        /// Mirror of bNext: the bar sits at x = 4, then two triangles point left from bases at x =
        /// 13 and 19, with their tips at 7 and 13 on row 10.
        /// </summary>
        public Bitmap bPrev(int status)
        {
            setColor(status);
            Bitmap bitmap1 = new Bitmap(24, 20);
            Graphics g = Graphics.FromImage(bitmap1);
            g.Clear(nBackColor);
            Size size1 = new Size(2, 12);

            int x = (bitmap1.Width - 15) / 2;
            int y = (bitmap1.Height - size1.Height) / 2;
            SolidBrush area = new SolidBrush(nAreaColor);
            g.FillRectangle(area, new Rectangle(x, y, size1.Width, size1.Height));


            size1 = new Size(6, 12);
            x += 3;

            Point[] plist = new Point[3];
            plist[0] = new Point(size1.Width + x, y);
            plist[1] = new Point(x, bitmap1.Height / 2);
            plist[2] = new Point(size1.Width + x, size1.Height + y);

            g.FillPolygon(area, plist);

            x += 6;
            plist[0] = new Point(size1.Width + x, y);
            plist[1] = new Point(x, bitmap1.Height / 2);
            plist[2] = new Point(size1.Width + x, size1.Height + y);

            g.FillPolygon(area, plist);

            Pen line = new Pen(nlineColor);
            g.DrawRectangle(line, new Rectangle(1, 1, bitmap1.Width - 2, bitmap1.Height - 2));
            area.Dispose();
            line.Dispose();
            g.Dispose();

            return bitmap1;


        }

        /// <summary>
        /// Drops the hover state and the old selection's pressed look before moving the pressed
        /// look to index; refresh then redraws.
        /// </summary>
        public void setSelect(int index)
        {
            // createbar only sets MOUSE_DOWN and never clears it, so the old selection must be
            // reset here or two buttons would look pressed.
            for (int i = 0; i < Buttons.Length; i++)
            {
                if (Buttons[i].status == (int)eButtonState.MOUSE_ON || i == selectedItem)
                {
                    Buttons[i].status = 0;
                }
            }

            selectedItem = index;
            refresh();
        }

        /// <summary>
        /// The new image goes in before the old one is disposed, so the box never shows a disposed
        /// bitmap.
        /// </summary>
        public void refresh()
        {
            Image old = pbox.Image;
            pbox.Image = createbar();
            if (old != null) old.Dispose();
        }

        /// <summary>
        /// Draws two 3 by 12 bars starting at x = (24 - 9) / 2 = 7 and at 13, with a 3-pixel gap;
        /// each is filled and then outlined in the same colour.
        /// </summary>
        public Bitmap bPause(int status)
        {
            setColor(status);
            //left, top, width, height

            Bitmap bitmap1 = new Bitmap(24, 20);
            Graphics g = Graphics.FromImage(bitmap1);
            g.Clear(nBackColor);

            Size[] size1 = new Size[2];
            size1[0] = new Size(3, 12);
            size1[1] = new Size(3, 12);

            int x = (bitmap1.Width - size1[0].Width * 3) / 2;
            int y = (bitmap1.Height - size1[0].Height) / 2;

            SolidBrush area = new SolidBrush(nAreaColor);
            Pen edge = new Pen(nAreaColor, 1);
            Pen line = new Pen(nlineColor);
            g.FillRectangle(area, new Rectangle(x, y, size1[0].Width, size1[0].Height));
            g.DrawRectangle(edge, new Rectangle(x, y, size1[0].Width, size1[0].Height));
            x += size1[0].Width * 2;
            g.FillRectangle(area, new Rectangle(x, y, size1[1].Width, size1[1].Height));
            g.DrawRectangle(edge, new Rectangle(x, y, size1[1].Width, size1[1].Height));
            g.DrawRectangle(line, new Rectangle(1, 1, bitmap1.Width - 2, bitmap1.Height - 2));
            area.Dispose();
            edge.Dispose();
            line.Dispose();
            g.Dispose();

            return bitmap1;


        }

        /// <summary>
        /// Draws a 12 by 12 square at (6,4), framed like the other buttons.
        /// </summary>
        public Bitmap bStop(int status)
        {
            setColor(status);

            Bitmap bitmap1 = new Bitmap(24, 20);
            Graphics g = Graphics.FromImage(bitmap1);
            g.Clear(nBackColor);

            Size size1 = new Size(12, 12);

            int x = (bitmap1.Width - size1.Width) / 2;
            int y = (bitmap1.Height - size1.Height) / 2;

            SolidBrush area = new SolidBrush(nAreaColor);
            Pen edge = new Pen(nAreaColor, 1);
            Pen line = new Pen(nlineColor);
            g.FillRectangle(area, new Rectangle(x, y, size1.Width, size1.Height));
            g.DrawRectangle(edge, new Rectangle(x, y, size1.Width, size1.Height));

            g.DrawRectangle(line, new Rectangle(1, 1, bitmap1.Width - 2, bitmap1.Height - 2));
            area.Dispose();
            edge.Dispose();
            line.Dispose();
            g.Dispose();


            return bitmap1;


        }

        /// <summary>
        /// Draws a 5 by 20 strip with a 2 by 5 mark at x = (5 - 2) / 2 = 1 and y = (20 - 5) / 2 =
        /// 7.
        /// </summary>
        public Bitmap bVolume(int status)
        {
            setColor(status);

            Bitmap bitmap1 = new Bitmap(5, 20);
            Graphics g = Graphics.FromImage(bitmap1);
            g.Clear(nBackColor);

            Size size1 = new Size(2, 5);

            int x = (bitmap1.Width - size1.Width) / 2;
            int y = (bitmap1.Height - size1.Height) / 2;

            g.FillRectangle(new SolidBrush(nAreaColor), new Rectangle(x, y, size1.Width, size1.Height));
            g.DrawRectangle(new Pen(new SolidBrush(nAreaColor), 1), new Rectangle(x, y, size1.Width, size1.Height));

            g.DrawRectangle(new Pen(new SolidBrush(nlineColor)), new Rectangle(1, 1, bitmap1.Width - 2, bitmap1.Height - 2));


            return bitmap1;


        }
        #endregion
    }

    /// <summary>
    /// Drawing state of a play bar button.
    /// </summary>
    public enum eButtonState
    {
        /// <summary>
        /// The code writes 0 directly wherever it sets this state.
        /// </summary>
        normal = 0,
        MOUSE_ON = 1,
        MOUSE_DOWN = 2
    }
}
