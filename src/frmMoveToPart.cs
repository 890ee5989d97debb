/*
 * Turns a click in the part list into a jump. The list index becomes a 1-based part number, its
 * start aya is looked up and shown on Quran.frmBoard, and the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuranNavigator
{
    /// <summary>
    /// Go to a part: the caller fills label1 and listBox1 with the 30 part captions; choosing one
    /// goes to the first aya of that part.
    /// </summary>
    public class frmMoveToPart : Form
    {
        public frmMoveToPart()
        {
            InitializeComponent();
        }

        private System.ComponentModel.IContainer components;
        public Label label1;
        public ListBox listBox1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            listBox1 = new ListBox();
            SuspendLayout();
            label1.Location = new Point(5, 5);
            label1.Size = new Size(196, 40);
            listBox1.FormattingEnabled = true;
            listBox1.ItemHeight = 16;
            listBox1.Location = new Point(5, 50);
            listBox1.Name = "listBox1";
            listBox1.Size = new Size(196, 292);
            listBox1.TabIndex = 0;
            listBox1.SelectedIndexChanged += new EventHandler(listBox1_SelectedIndexChanged);

            ClientSize = new Size(206, 348);
            Controls.Add(label1);
            Controls.Add(listBox1);
            Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmMoveToPart";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Load += new EventHandler(frmMoveToPart_Load);
            ResumeLayout(false);
        }

        private void frmMoveToPart_Load(object sender, EventArgs e)
        {
            Text = Quran.allstring[78].TrimEnd('.');
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            int sura1 = 0, aya1 = 0, sura2 = 0, aya2 = 0;
            // loadPartInfo fills the part's start and end by ref, but only the start is used.
            // Index 0 asks for part 1 and shows its first aya.
            Quran.loadPartInfo(listBox1.SelectedIndex + 1, ref sura1, ref aya1, ref sura2, ref aya2);
            Quran.frmBoard.displayAya(sura1, aya1);
            Close();
        }
    }
}
