/*
 * Builds a copy dialog: Load fills the sura list from Quran.SuraTable, and picking a sura refills
 * both aya lists with that sura's numbers. Copy reads the selections, loads the Arabic text and/or
 * the translation through Quran.frmBoard, puts the chosen ayas on the clipboard and closes the
 * form. curSura and curAya must be set before the form loads to preselect a position.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace QuranNavigator
{
    /// <summary>
    /// Copies the ayas of a range to the clipboard: comboBox1 the sura, comboBox2 and comboBox3
    /// the first and last aya, comboBox4 the text (Arabic, the current translation, or both).
    /// The caller sets the captions of label1..3, the colours and curSura/curAya.
    /// </summary>
    public class frmCopy : Form
    {
        public frmCopy()
        {
            InitializeComponent();
        }

        private System.ComponentModel.IContainer components;
        public int curSura = 1;
        public int curAya = 1;
        public Label label1;
        public Label label2;
        public Label label3;
        public ComboBox comboBox1;
        public ComboBox comboBox2;
        public ComboBox comboBox3;
        public ComboBox comboBox4;
        public Button button1;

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
            label2 = new Label();
            label3 = new Label();
            comboBox1 = new ComboBox();
            comboBox2 = new ComboBox();
            comboBox3 = new ComboBox();
            comboBox4 = new ComboBox();
            button1 = new Button();
            SuspendLayout();
            // label1 / comboBox1: sura
            label1.Location = new Point(10, 14);
            label1.Size = new Size(90, 22);
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.Location = new Point(105, 12);
            comboBox1.Size = new Size(200, 24);
            comboBox1.TabIndex = 0;
            comboBox1.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged);
            // label2 / comboBox2: from aya
            label2.Location = new Point(10, 46);
            label2.Size = new Size(90, 22);
            comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox2.Location = new Point(105, 44);
            comboBox2.Size = new Size(70, 24);
            comboBox2.TabIndex = 1;
            // label3 / comboBox3: to aya
            label3.Location = new Point(10, 78);
            label3.Size = new Size(90, 22);
            comboBox3.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox3.Location = new Point(105, 76);
            comboBox3.Size = new Size(70, 24);
            comboBox3.TabIndex = 2;
            // comboBox4: which text
            comboBox4.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox4.Items.AddRange(new object[] { "Arabic", "Translation", "Arabic and translation" });
            comboBox4.Location = new Point(105, 108);
            comboBox4.Size = new Size(200, 24);
            comboBox4.TabIndex = 3;
            // button1: copy
            button1.Location = new Point(220, 144);
            button1.Size = new Size(85, 28);
            button1.Text = "Copy";
            button1.TabIndex = 4;
            button1.Click += new EventHandler(button1_Click);

            AcceptButton = button1;
            AutoScaleDimensions = new SizeF(7F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(316, 184);
            Controls.Add(label1);
            Controls.Add(comboBox1);
            Controls.Add(label2);
            Controls.Add(comboBox2);
            Controls.Add(label3);
            Controls.Add(comboBox3);
            Controls.Add(comboBox4);
            Controls.Add(button1);
            Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(222)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmCopy";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Load += new EventHandler(frmCopy_Load);
            ResumeLayout(false);
        }

        private void frmCopy_Load(object sender, EventArgs e)
        {
            Text = Quran.allstring[9].TrimEnd('.');
            for (int i = 0; i < Quran.SuraTable.Length; i++)
                comboBox1.Items.Add((i + 1) + ". " + Quran.SuraTable[i].strTitle);
            // Out-of-range curSura falls back to sura 1. Setting SelectedIndex next fires
            // comboBox1_SelectedIndexChanged, which fills comboBox2 and comboBox3, so the
            // Items.Count test below sees that sura's ayas.
            if (curSura < 1 || curSura > 114) curSura = 1;
            comboBox1.SelectedIndex = curSura - 1;
            // A valid curAya becomes both the first and the last aya, so by default only that aya
            // is copied. Otherwise the range stays at the whole sura, as the handler set it.
            if (curAya >= 1 && curAya <= comboBox2.Items.Count)
                comboBox2.SelectedIndex = comboBox3.SelectedIndex = curAya - 1;
            comboBox4.SelectedIndex = 2;
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            comboBox2.Items.Clear();
            comboBox3.Items.Clear();
            int count = Quran.SuraTable[comboBox1.SelectedIndex].ayaCount;
            for (int i = 1; i <= count; i++)
            {
                comboBox2.Items.Add(i);
                comboBox3.Items.Add(i);
            }
            comboBox2.SelectedIndex = 0;
            comboBox3.SelectedIndex = count - 1;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            int sura = comboBox1.SelectedIndex + 1;
            // Min and Max let the range be picked in either order: choosing 7 to 3 copies ayas 3
            // through 7.
            int from = Math.Min(comboBox2.SelectedIndex, comboBox3.SelectedIndex) + 1;
            int to = Math.Max(comboBox2.SelectedIndex, comboBox3.SelectedIndex) + 1;
            // Each flag is off only for the other single-text choice. With index 2 both are on, so
            // each aya gives its Arabic line and then its translation line.
            bool arabic = comboBox4.SelectedIndex != 1;
            bool tran = comboBox4.SelectedIndex != 0;
            if (arabic) Quran.frmBoard.QuranTranslation.loadQuranText(true);
            if (tran) Quran.frmBoard.QuranTranslation.loadQuranTranslation();
            // One line a text, each ending with the aya number.
            StringBuilder sb = new StringBuilder();
            for (int aya = from; aya <= to; aya++)
            {
                int line = Quran.LineFromAya(sura, aya);
                if (arabic) sb.Append(translation.QuranText[line] + " (" + aya + ")\r\n");
                if (tran) sb.Append(translation.QuranTranslation[line] + " (" + aya + ")\r\n");
            }
            Clipboard.SetText(sb.ToString());
            Close();
        }
    }
}
