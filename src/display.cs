/*
 * Shows the page area in a picture box, choosing a renderer from QuranSetting.Default.Style and
 * drawing the background board it sits on. SetStyle drops the current renderer, redraws the board
 * through refresh, then creates a qsd_font for styles 0 to 2 or starts a superSlide for style 5,
 * while styles 3 and 4 get only the board. OpenPage and selectaya pass the saved page or clicked
 * sura and aya to whichever renderer exists.
 */
using System.Windows.Forms;
using System.Drawing;


namespace QuranNavigator
{
    public class display
    {
        
        public  PictureBox pictureBox1;
        public RectangleF[] PagePosition;
        /// <summary>
        /// Board bitmap handed to the picture box; each refresh replaces it and disposes the
        /// previous one.
        /// </summary>
        public Bitmap hBoard;
        public qsd_font qsd;
        public superSlide mySlide;
        
        public display(PictureBox picturebox)
        {
            pictureBox1 = picturebox;
        }

        public void SetStyle()
        {
            qsd = null;
            if ( mySlide != null )
            {
                mySlide.Dispose();
                mySlide = null;  
            }
            // qsd is already null here, so refresh draws only the bare board and does not repaint
            // through the renderer being replaced.
            refresh();
            switch (QuranSetting.Default.Style)
            {
                case 0:
                    qsd = new qsd_font(pictureBox1);
                    qsd.doublepage = false;
                    break;
                case 1:
                    qsd = new qsd_font(pictureBox1);
                    qsd.doublepage = true;
                    break;
                case 2:
                    qsd = new qsd_font(pictureBox1);
                    qsd.doublepage = false;
                    break;
                case 3:                    
                case 4:
                    break;
                case 5:
                    mySlide = new superSlide(pictureBox1);
                    mySlide.Start();
                    break;
            }    
        }
        
        public void refresh()
        {
            // The board shown so far is released once the picture box shows the new one.
            Bitmap oldBoard = hBoard;
            if (QuranSetting.Default.Style == 0)
            {
                // Style 0 shows a single page, so the board is half the 980-pixel width used by
                // every other style.
                hBoard = new Bitmap(490, 695);
            }
            else
            {
                hBoard = new Bitmap(980, 695);
            }
            
            string logo_loc = Quran.proglocation + @"\data\bg.png";
            if (QuranSetting.Default.Style > 2)
            {
                logo_loc = Quran.proglocation + @"\data\bg2.png";
            }
            // Reading the bytes into memory first means the image does not keep the file open.
            Image logo = Image.FromStream(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(logo_loc)));
            
            Graphics g = Graphics.FromImage(hBoard);            
            g.Clear(QuranSetting.Default.BackColor);
            if (QuranSetting.Default.Style == 0)
            {
                // The 15-pixel pen straddles the rectangle edge, so the frame covers about x 2.5
                // to 488.5, inside the 490-pixel board.
                using (Pen frame = new Pen(QuranSetting.Default.TitleBarColor, 15)) g.DrawRectangle(frame, 10, 10, 471, 677);
                g.DrawImageUnscaledAndClipped(logo, new Rectangle(0, 0, logo.Width, logo.Height));
            }
            else if ( QuranSetting.Default.Style == 1 || QuranSetting.Default.Style == 2)
            {
                using (Pen frame = new Pen(QuranSetting.Default.TitleBarColor, 15)) g.DrawRectangle(frame, 10, 10, 471, 677);
                // Same frame shifted 490 pixels right for the second page.
                using (Pen frame = new Pen(QuranSetting.Default.TitleBarColor, 15)) g.DrawRectangle(frame, 500, 10, 471, 677);
                g.DrawImageUnscaledAndClipped(logo, new Rectangle(0, 0, logo.Width, logo.Height));
                // Second logo starts at x equal to the logo width, directly right of the first.
                g.DrawImageUnscaledAndClipped(logo, new Rectangle(logo.Width, 0, logo.Width, logo.Height));
            }
            else if  ( QuranSetting.Default.Style == 3 || QuranSetting.Default.Style == 4 || QuranSetting.Default.Style == 5 )
            {
                // One frame 962 wide spans both halves instead of two page frames.
                using (Pen frame = new Pen(QuranSetting.Default.TitleBarColor, 15)) g.DrawRectangle(frame, 10, 10, 962, 677);
                g.DrawImageUnscaledAndClipped(logo, new Rectangle(0, 0, logo.Width, logo.Height));
            }
            g.Dispose();
            logo.Dispose();
            if (qsd != null)
            {
                // Runs only when the renderer survived, after the new board is drawn and before it
                // is shown.
                qsd.clearColor();
                qsd.paintBlock();
            }
            pictureBox1.Image = hBoard;
            if (oldBoard != null) oldBoard.Dispose();
        }

        public void OpenPage()
        {
            if (qsd != null)
            {
                qsd.Page = QuranSetting.Default.Page;
            }
        }

        public void selectaya()
        {
            if (qsd != null)
            {
                qsd.Focus(Quran.MouseClickSura, Quran.MouseClickAya);
            }
            if (mySlide != null)
            {
                mySlide.focus(Quran.MouseClickSura, Quran.MouseClickAya);
            }
        }
    }
}
