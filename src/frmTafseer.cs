using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace QuranNavigator
{
    /// <summary>
    /// Tafseer of one aya, from tafseer\tafseer.txt (UTF-8, one line an aya, numbered like
    /// tran\*.txt). Starts at curSura:curAya (set by the caller); the buttons step to the previous
    /// or next aya.
    /// </summary>
    public class frmTafseer : Form
    {
        public frmTafseer()
        {
            InitializeComponent();
        }

        private System.ComponentModel.IContainer components;
        public int curSura = 1;
        public int curAya = 1;
        public Label label1;
        public TextBox textBox1;
        public Button button1;
        public Button button2;
        private string[] lines;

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
            textBox1 = new TextBox();
            button1 = new Button();
            button2 = new Button();
            SuspendLayout();
            // button1: previous aya
            button1.Location = new Point(8, 8);
            button1.Size = new Size(40, 28);
            button1.Text = "<";
            button1.TabIndex = 0;
            button1.Click += new EventHandler(button1_Click);
            // label1: sura and aya
            label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label1.Location = new Point(54, 8);
            label1.Size = new Size(366, 28);
            label1.TextAlign = ContentAlignment.MiddleCenter;
            // button2: next aya
            button2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button2.Location = new Point(426, 8);
            button2.Size = new Size(40, 28);
            button2.Text = ">";
            button2.TabIndex = 1;
            button2.Click += new EventHandler(button2_Click);
            // textBox1: the tafseer
            textBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            textBox1.Location = new Point(8, 42);
            textBox1.Multiline = true;
            textBox1.ReadOnly = true;
            textBox1.ScrollBars = ScrollBars.Vertical;
            textBox1.Size = new Size(458, 300);
            textBox1.TabIndex = 2;

            AutoScaleDimensions = new SizeF(7F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(474, 350);
            Controls.Add(button1);
            Controls.Add(label1);
            Controls.Add(button2);
            Controls.Add(textBox1);
            Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(222)));
            MinimizeBox = false;
            Name = "frmTafseer";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Load += new EventHandler(frmTafseer_Load);
            ResumeLayout(false);
        }

        private void frmTafseer_Load(object sender, EventArgs e)
        {
            Text = Quran.allstring[8].TrimEnd('.');
            BackColor = textBox1.BackColor = QuranSetting.Default.BackColor;
            ForeColor = textBox1.ForeColor = QuranSetting.Default.ForeColor;
            lines = Quran.ReadAllLines(Quran.proglocation + "tafseer\\tafseer.txt", Encoding.UTF8);
            if (curSura < 1 || curSura > 114) curSura = 1;
            if (curAya < 1) curAya = 1;
            showAya();
        }

        private void showAya()
        {
            label1.Text = Quran.SuraTable[curSura - 1].strTitle + " : " + curAya;
            int line = Quran.LineFromAya(curSura, curAya);
            textBox1.Text = line < lines.Length ? lines[line] : "";
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (curAya > 1)
                curAya--;
            else if (curSura > 1)
            {
                curSura--;
                curAya = Quran.SuraTable[curSura - 1].ayaCount;
            }
            showAya();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            if (curAya < Quran.SuraTable[curSura - 1].ayaCount)
                curAya++;
            else if (curSura < 114)
            {
                curSura++;
                curAya = 1;
            }
            showAya();
        }
    }
}
