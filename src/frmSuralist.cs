using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuranNavigator
{
    /// <summary>
    /// Sura list, opened from the sura name label: choosing a sura goes to its start.
    /// </summary>
    public class frmSuralist : Form
    {
        public frmSuralist()
        {
            InitializeComponent();
        }

        private System.ComponentModel.IContainer components;
        private ListBox listBox1;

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
            listBox1 = new ListBox();
            SuspendLayout();
            // listBox1
            listBox1.FormattingEnabled = true;
            listBox1.ItemHeight = 16;
            listBox1.Location = new Point(5, 5);
            listBox1.Name = "listBox1";
            listBox1.Size = new Size(196, 388);
            listBox1.TabIndex = 0;
            listBox1.SelectedIndexChanged += new EventHandler(listBox1_SelectedIndexChanged);

            ClientSize = new Size(206, 398);
            Controls.Add(listBox1);
            Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmSuralist";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Load += new EventHandler(frmSuralist_Load);
            ResumeLayout(false);
        }

        private void frmSuralist_Load(object sender, EventArgs e)
        {
            Text = Quran.allstring[6];
            BackColor = QuranSetting.Default.BackColor;
            ForeColor = QuranSetting.Default.ForeColor;
            listBox1.BackColor = QuranSetting.Default.BackColor;
            listBox1.ForeColor = QuranSetting.Default.ForeColor;
            for (int i = 0; i < Quran.SuraTable.Length; i++)
                listBox1.Items.Add((i + 1).ToString() + " - " + Quran.SuraTable[i].strTitle);
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Aya 0 is the start of the sura.
            Quran.frmBoard.displayAya(listBox1.SelectedIndex + 1, 0);
            Close();
        }
    }
}
