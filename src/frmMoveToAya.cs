/*
 * Fills a sura list on Load and, whenever the sura changes, refills the aya list with 1 to that
 * sura's aya count. OK shows the chosen aya on Quran.frmBoard and closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuranNavigator
{
    /// <summary>
    /// Go to an aya: a sura in comboBox1, then an aya of that sura in comboBox2. The caller sets
    /// label1, the colours and the aya to start from (curSura, curAya).
    /// </summary>
    public class frmMoveToAya : Form
    {
        public frmMoveToAya()
        {
            InitializeComponent();
        }

        public int curSura;
        public int curAya;

        private System.ComponentModel.IContainer components;
        public Label label1;
        public ComboBox comboBox1;
        public ComboBox comboBox2;
        private Button btnOK;
        private Button btnCancel;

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
            comboBox1 = new ComboBox();
            comboBox2 = new ComboBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            label1.Location = new Point(10, 10);
            label1.Size = new Size(260, 40);
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.Location = new Point(10, 56);
            comboBox1.Size = new Size(180, 24);
            comboBox1.MaxDropDownItems = 16;
            comboBox1.TabIndex = 0;
            comboBox1.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged);
            comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox2.Location = new Point(200, 56);
            comboBox2.Size = new Size(70, 24);
            comboBox2.MaxDropDownItems = 16;
            comboBox2.TabIndex = 1;
            btnOK.Location = new Point(100, 92);
            btnOK.Size = new Size(80, 26);
            btnOK.Text = "OK";
            btnOK.TabIndex = 2;
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Location = new Point(190, 92);
            btnCancel.Size = new Size(80, 26);
            btnCancel.Text = "Cancel";
            btnCancel.TabIndex = 3;
            btnCancel.DialogResult = DialogResult.Cancel;

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(280, 128);
            Controls.Add(label1);
            Controls.Add(comboBox1);
            Controls.Add(comboBox2);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmMoveToAya";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Load += new EventHandler(frmMoveToAya_Load);
            ResumeLayout(false);
        }

        private void frmMoveToAya_Load(object sender, EventArgs e)
        {
            Text = Quran.allstring[77].TrimEnd('.');
            for (int i = 0; i < Quran.SuraTable.Length; i++)
                comboBox1.Items.Add((i + 1).ToString() + " - " + Quran.SuraTable[i].strTitle);
            // Selecting the sura fills comboBox2 with its ayas.
            comboBox1.SelectedIndex = curSura - 1;
            // curSura and curAya are not clamped here. They must be 1-based and lie within the
            // sura table and that sura, or setting SelectedIndex throws
            // ArgumentOutOfRangeException.
            comboBox2.SelectedIndex = curAya - 1;
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            comboBox2.Items.Clear();
            for (int i = 1; i <= Quran.SuraTable[comboBox1.SelectedIndex].ayaCount; i++)
                comboBox2.Items.Add(i.ToString());
            // Changing the sura resets the aya to 1. During Load, the line setting curAya then
            // replaces it.
            comboBox2.SelectedIndex = 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The indexes are 0-based, so index 1 and index 4 show sura 2, aya 5.
            Quran.frmBoard.displayAya(comboBox1.SelectedIndex + 1, comboBox2.SelectedIndex + 1);
            Close();
        }
    }
}
