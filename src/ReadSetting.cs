/*
 * Lets the user pick one sura or one of the 30 parts, plus two repeat counts, then starts
 * recitation through the main form's sound player. The caller sets curSura and curAya before
 * showing the form. The Load handler fills both lists from Quran's sura table and captions and
 * preselects entries from those two fields. OK reads the choices, closes the form and hands them
 * on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuranNavigator
{
    /// <summary>
    /// Reading settings: recite a sura or a part, each aya repeatcount times and the whole range
    /// repeatrange times. curSura and curAya (set by the caller) give the default sura and part.
    /// </summary>
    public class ReadSetting : Form
    {
        public ReadSetting()
        {
            InitializeComponent();
        }

        private System.ComponentModel.IContainer components;
        public int curSura = 1;
        public int curAya = 1;
        public RadioButton radioButton1;
        public RadioButton radioButton2;
        public ComboBox comboBox1;
        public ComboBox comboBox2;
        public Label label7;
        public Label label9;
        public NumericUpDown numericUpDown1;
        public NumericUpDown numericUpDown2;
        public Button button1;
        public Button button2;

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
            radioButton1 = new RadioButton();
            radioButton2 = new RadioButton();
            comboBox1 = new ComboBox();
            comboBox2 = new ComboBox();
            label7 = new Label();
            label9 = new Label();
            numericUpDown1 = new NumericUpDown();
            numericUpDown2 = new NumericUpDown();
            button1 = new Button();
            button2 = new Button();
            SuspendLayout();
            // radioButton1: a sura
            radioButton1.Location = new Point(10, 12);
            radioButton1.Size = new Size(150, 24);
            radioButton1.Checked = true;
            radioButton1.TabIndex = 0;
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.Location = new Point(165, 12);
            comboBox1.Size = new Size(190, 24);
            comboBox1.TabIndex = 1;
            // radioButton2: a part
            radioButton2.Location = new Point(10, 44);
            radioButton2.Size = new Size(150, 24);
            radioButton2.TabIndex = 2;
            comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox2.Location = new Point(165, 44);
            comboBox2.Size = new Size(190, 24);
            comboBox2.TabIndex = 3;
            // label7 / numericUpDown1: repeat each aya
            label7.Location = new Point(10, 84);
            label7.Size = new Size(150, 22);
            label7.Text = "Repeat each aya";
            numericUpDown1.Location = new Point(165, 82);
            numericUpDown1.Size = new Size(70, 24);
            numericUpDown1.Minimum = 1;
            numericUpDown1.Maximum = 99;
            numericUpDown1.RightToLeft = RightToLeft.No;
            numericUpDown1.TabIndex = 4;
            // label9 / numericUpDown2: repeat the whole range
            label9.Location = new Point(10, 114);
            label9.Size = new Size(150, 22);
            label9.Text = "Repeat the whole";
            numericUpDown2.Location = new Point(165, 112);
            numericUpDown2.Size = new Size(70, 24);
            numericUpDown2.Minimum = 1;
            numericUpDown2.Maximum = 99;
            numericUpDown2.RightToLeft = RightToLeft.No;
            numericUpDown2.TabIndex = 5;
            // button1: read, button2: cancel
            button1.Location = new Point(175, 150);
            button1.Size = new Size(85, 28);
            button1.Text = "OK";
            button1.TabIndex = 6;
            button1.Click += new EventHandler(button1_Click);
            button2.DialogResult = DialogResult.Cancel;
            button2.Location = new Point(270, 150);
            button2.Size = new Size(85, 28);
            button2.Text = "Cancel";
            button2.TabIndex = 7;

            AcceptButton = button1;
            CancelButton = button2;
            AutoScaleDimensions = new SizeF(7F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(366, 190);
            Controls.Add(radioButton1);
            Controls.Add(comboBox1);
            Controls.Add(radioButton2);
            Controls.Add(comboBox2);
            Controls.Add(label7);
            Controls.Add(numericUpDown1);
            Controls.Add(label9);
            Controls.Add(numericUpDown2);
            Controls.Add(button1);
            Controls.Add(button2);
            Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(222)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ReadSetting";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Load += new EventHandler(ReadSetting_Load);
            ResumeLayout(false);
        }

        private void ReadSetting_Load(object sender, EventArgs e)
        {
            // Captions come from Quran.allstring, the lines of the chosen language's strings.txt,
            // so Quran.loadSura must have run before the form loads.
            Text = Quran.allstring[4].TrimEnd('.');
            radioButton1.Text = Quran.allstring[2];
            radioButton2.Text = Quran.allstring[89];
            comboBox1.BackColor = comboBox2.BackColor = QuranSetting.Default.BackColor;
            comboBox1.ForeColor = comboBox2.ForeColor = QuranSetting.Default.ForeColor;
            for (int i = 0; i < Quran.SuraTable.Length; i++)
                comboBox1.Items.Add((i + 1) + ". " + Quran.SuraTable[i].strTitle);
            // Captions 42..71 are "Part 1".."Part 30".
            for (int i = 1; i <= 30; i++)
                comboBox2.Items.Add(Quran.allstring[i + 41]);
            // Guards the list index: curSura 0 or 115 would give SelectedIndex -1 or 114, outside
            // the 114 items, so it falls back to sura 1.
            if (curSura < 1 || curSura > 114) curSura = 1;
            comboBox1.SelectedIndex = curSura - 1;
            // getPartFromAya returns a 1-based part number, hence minus one for the zero-based
            // list index.
            comboBox2.SelectedIndex = Quran.getPartFromAya(curSura, curAya) - 1;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            int repeatcount = (int)numericUpDown1.Value;
            int repeatrange = (int)numericUpDown2.Value;
            // The counts are copied before Close. The chosen sura or part is passed 1-based by
            // adding one to the zero-based list index. The part call passes 0 as its third
            // argument.
            Close();
            if (radioButton1.Checked)
                Quran.frmBoard.QuranSound.readThisSura(comboBox1.SelectedIndex + 1, repeatcount, repeatrange);
            else
                Quran.frmBoard.QuranSound.readThisPart(comboBox2.SelectedIndex + 1, repeatcount, 0, repeatrange);
        }
    }
}
