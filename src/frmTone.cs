using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuranNavigator
{
    /// <summary>
    /// Tone editor: the nine colours as swatches (a click picks a colour), Apply stores them in
    /// the settings, "Save as tone" adds them as a line of ToneString, nine "r,g,b" groups joined
    /// by ':' in the order Menu_Tone reads them.
    /// </summary>
    public class frmTone : Form
    {
        public frmTone()
        {
            InitializeComponent();
        }

        private System.ComponentModel.IContainer components;
        private Panel[] swatch = new Panel[9];
        private Button button1;
        private Button button2;

        static readonly string[] names = { "Background", "Text", "Mouse over", "Reciting", "Signs",
            "Aya", "Title bar", "Bar moving", "Bar selected" };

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
            button1 = new Button();
            button2 = new Button();
            SuspendLayout();
            for (int i = 0; i < swatch.Length; i++)
            {
                Label l = new Label();
                l.AutoSize = true;
                l.Location = new Point(8, 12 + i * 30);
                l.Text = names[i];
                Controls.Add(l);
                swatch[i] = new Panel();
                swatch[i].BorderStyle = BorderStyle.FixedSingle;
                swatch[i].Cursor = Cursors.Hand;
                swatch[i].Location = new Point(120, 8 + i * 30);
                swatch[i].Size = new Size(90, 24);
                swatch[i].Click += new EventHandler(swatch_Click);
                Controls.Add(swatch[i]);
            }
            // button1
            button1.Location = new Point(8, 282);
            button1.Size = new Size(98, 26);
            button1.Text = "Apply";
            button1.Click += new EventHandler(button1_Click);
            // button2
            button2.Location = new Point(112, 282);
            button2.Size = new Size(98, 26);
            button2.Text = "Save as tone";
            button2.Click += new EventHandler(button2_Click);

            AutoScaleDimensions = new SizeF(7F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(218, 316);
            Controls.Add(button1);
            Controls.Add(button2);
            Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(222)));
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmTone";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Load += new EventHandler(frmTone_Load);
            ResumeLayout(false);
            PerformLayout();
        }

        private void frmTone_Load(object sender, EventArgs e)
        {
            this.Text = Quran.allstring[129].TrimEnd('.');
            this.BackColor = QuranSetting.Default.BackColor;
            this.ForeColor = QuranSetting.Default.ForeColor;
            QuranSetting s = QuranSetting.Default;
            Color[] c = { s.BackColor, s.ForeColor, s.MouseOnColor, s.RecitingColor, s.SignColor,
                s.AyaColor, s.TitleBarColor, s.BarMoveColor, s.BarSelectColor };
            for (int i = 0; i < swatch.Length; i++)
                swatch[i].BackColor = c[i];
        }

        private void swatch_Click(object sender, EventArgs e)
        {
            Panel p = (Panel)sender;
            ColorDialog dlg = new ColorDialog();
            dlg.Color = p.BackColor;
            if (dlg.ShowDialog(this) == DialogResult.OK)
                p.BackColor = dlg.Color;
            dlg.Dispose();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            QuranSetting s = QuranSetting.Default;
            s.BackColor = swatch[0].BackColor;
            s.ForeColor = swatch[1].BackColor;
            s.MouseOnColor = swatch[2].BackColor;
            s.RecitingColor = swatch[3].BackColor;
            s.SignColor = swatch[4].BackColor;
            s.AyaColor = swatch[5].BackColor;
            s.TitleBarColor = swatch[6].BackColor;
            s.BarMoveColor = swatch[7].BackColor;
            s.BarSelectColor = swatch[8].BackColor;
            s.Save();
            this.BackColor = s.BackColor;
            this.ForeColor = s.ForeColor;
            Quran.frmBoard.setcolor();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            string[] groups = new string[swatch.Length];
            for (int i = 0; i < swatch.Length; i++)
            {
                Color c = swatch[i].BackColor;
                groups[i] = c.R + "," + c.G + "," + c.B;
            }
            // Lines are joined by CRLF with no empty line: createMainMenu fails on a short line.
            string tone = QuranSetting.Default.ToneString.TrimEnd('\r', '\n');
            QuranSetting.Default.ToneString = (tone == "" ? "" : tone + "\r\n") + string.Join(":", groups);
            QuranSetting.Default.Save();
        }
    }
}
