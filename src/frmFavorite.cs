/*
 * Load fills both sura lists, lists the installed reciters, and splits the stored favourite
 * setting into entries. Add range appends one item string to items and a readable row to listBox2.
 * Save favourite joins those items under a name as a new entry, and Delete removes the chosen
 * entry. Both go through store, which writes entries back to the setting and rebuilds listBox1 in
 * the same order, so a listBox1 index can be used directly on entries.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace QuranNavigator
{
    /// <summary>
    /// Favourites manager: make a named favourite from aya ranges, each with a reciter, or delete
    /// one. The setting favourite holds entries joined by "#@_@#", each "name@" + items joined by
    /// '|', an item "startSura0;startAya;endSura0;endAya;reciterID" with 0-based suras, as
    /// menu.cs Menu_Favorite reads it.
    /// </summary>
    public class frmFavorite : Form
    {
        public frmFavorite()
        {
            InitializeComponent();
        }

        private System.ComponentModel.IContainer components;
        private ListBox listBox1;
        private ListBox listBox2;
        private TextBox textBox1;
        private ComboBox comboBox1;
        private ComboBox comboBox2;
        private ComboBox comboBox3;
        private NumericUpDown numericUpDown1;
        private NumericUpDown numericUpDown2;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Button button1;
        private Button button2;
        private Button button3;

        // Stored favourites, in the order of listBox1; items of the one being made, as listBox2.
        List<string> entries = new List<string>();
        List<string> items = new List<string>();
        // Reciter id of each comboBox3 entry (installed reciters only).
        List<int> reciters = new List<int>();

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates an auto-sized label at the given point and adds it to Controls at once, so the
        /// labels come before the controls added later in InitializeComponent.
        /// </summary>
        private Label addLabel(int x, int y)
        {
            Label l = new Label();
            l.AutoSize = true;
            l.Location = new Point(x, y);
            Controls.Add(l);
            return l;
        }

        private void InitializeComponent()
        {
            listBox1 = new ListBox();
            listBox2 = new ListBox();
            textBox1 = new TextBox();
            comboBox1 = new ComboBox();
            comboBox2 = new ComboBox();
            comboBox3 = new ComboBox();
            numericUpDown1 = new NumericUpDown();
            numericUpDown2 = new NumericUpDown();
            button1 = new Button();
            button2 = new Button();
            button3 = new Button();
            SuspendLayout();
            label1 = addLabel(5, 8);
            label2 = addLabel(5, 40);
            label3 = addLabel(5, 72);
            label4 = addLabel(5, 104);
            label5 = addLabel(250, 40);
            label6 = addLabel(250, 72);
            label1.Text = "Name";
            // textBox1: name of the new favourite
            textBox1.Location = new Point(90, 5);
            textBox1.Size = new Size(300, 23);
            // comboBox1, numericUpDown1: start; comboBox2, numericUpDown2: end; comboBox3: reciter
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.Location = new Point(90, 37);
            comboBox1.Size = new Size(150, 24);
            comboBox1.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged);
            comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox2.Location = new Point(90, 69);
            comboBox2.Size = new Size(150, 24);
            comboBox2.SelectedIndexChanged += new EventHandler(comboBox2_SelectedIndexChanged);
            comboBox3.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox3.Location = new Point(90, 101);
            comboBox3.Size = new Size(150, 24);
            numericUpDown1.Location = new Point(330, 37);
            numericUpDown1.Size = new Size(60, 23);
            numericUpDown1.Minimum = 1;
            numericUpDown2.Location = new Point(330, 69);
            numericUpDown2.Size = new Size(60, 23);
            numericUpDown2.Minimum = 1;
            // button1: add the range to the new favourite
            button1.Location = new Point(250, 100);
            button1.Size = new Size(140, 26);
            button1.Text = "Add range";
            button1.Click += new EventHandler(button1_Click);
            // listBox2: ranges of the new favourite
            listBox2.ItemHeight = 16;
            listBox2.Location = new Point(5, 133);
            listBox2.Size = new Size(385, 84);
            // button2: store the new favourite
            button2.Location = new Point(250, 222);
            button2.Size = new Size(140, 26);
            button2.Text = "Save favourite";
            button2.Click += new EventHandler(button2_Click);
            // listBox1: stored favourites; button3 deletes the chosen one
            listBox1.ItemHeight = 16;
            listBox1.Location = new Point(5, 256);
            listBox1.Size = new Size(385, 100);
            button3.Location = new Point(250, 362);
            button3.Size = new Size(140, 26);
            button3.Text = "Delete";
            button3.Click += new EventHandler(button3_Click);

            AutoScaleDimensions = new SizeF(7F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(396, 394);
            Controls.AddRange(new Control[] { textBox1, comboBox1, comboBox2, comboBox3, numericUpDown1,
                numericUpDown2, button1, listBox2, button2, listBox1, button3 });
            Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(222)));
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmFavorite";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Load += new EventHandler(frmFavorite_Load);
            ResumeLayout(false);
            PerformLayout();
        }

        private void frmFavorite_Load(object sender, EventArgs e)
        {
            this.Text = Quran.allstring[108].TrimEnd('.');
            this.BackColor = QuranSetting.Default.BackColor;
            this.ForeColor = QuranSetting.Default.ForeColor;
            listBox1.BackColor = listBox2.BackColor = QuranSetting.Default.BackColor;
            listBox1.ForeColor = listBox2.ForeColor = QuranSetting.Default.ForeColor;
            label2.Text = label3.Text = Quran.allstring[6];
            label4.Text = Quran.allstring[5];
            label5.Text = Quran.allstring[25];
            label6.Text = Quran.allstring[22];
            for (int i = 0; i < Quran.SuraTable.Length; i++)
            {
                string s = (i + 1).ToString() + "- " + Quran.SuraTable[i].strTitle;
                comboBox1.Items.Add(s);
                comboBox2.Items.Add(s);
            }
            // Captions of the reciters as menu.cs lists them.
            int[] index = new int[] { 13, 14, 15, 16, 17, 109, 110, 117, 120, 121, 118 };
            // reciters maps each comboBox3 position to its reciter index i. With only reciters 0
            // and 2 installed, the box holds two captions and reciters is [0, 2], so the second
            // caption yields id 2.
            for (int i = 0; i < index.Length; i++)
            {
                if (Quran.installReciter[i])
                {
                    reciters.Add(i);
                    comboBox3.Items.Add(Quran.allstring[index[i]]);
                }
            }
            // IndexOf returns -1 when the saved reciter is not installed, and Max then picks the
            // first listed one.
            if (reciters.Count > 0)
                comboBox3.SelectedIndex = Math.Max(0, reciters.IndexOf(QuranSetting.Default.ReciterID));
            // Moving from no selection to index 0 fires both SelectedIndexChanged handlers, which
            // set the NumericUpDown maxima to the first sura's aya count.
            comboBox1.SelectedIndex = 0;
            comboBox2.SelectedIndex = 0;

            string fav = QuranSetting.Default.favourite;
            // Splitting an empty string would give one empty entry, shown as a blank favourite, so
            // an empty setting leaves entries empty.
            if (fav != "")
                entries.AddRange(fav.Split(new string[] { "#@_@#" }, StringSplitOptions.None));
            fillList();
        }

        /// <summary>
        /// Shows only each entry's name, the text before its first '@'.
        /// </summary>
        private void fillList()
        {
            listBox1.Items.Clear();
            foreach (string entry in entries)
                listBox1.Items.Add(entry.Split('@')[0]);
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Lowering Maximum also lowers a start aya that now exceeds it, because NumericUpDown
            // keeps Value within its bounds.
            numericUpDown1.Maximum = Quran.SuraTable[comboBox1.SelectedIndex].ayaCount;
        }

        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            numericUpDown2.Maximum = Quran.SuraTable[comboBox2.SelectedIndex].ayaCount;
            // The end aya defaults to the last aya of the chosen end sura.
            numericUpDown2.Value = numericUpDown2.Maximum;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // With no reciter installed, comboBox3 is empty and nothing is added.
            if (comboBox3.SelectedIndex < 0) return;
            int reciter = reciters[comboBox3.SelectedIndex];
            int aya1 = (int)numericUpDown1.Value;
            int aya2 = (int)numericUpDown2.Value;
            // Suras are stored 0-based and shown 1-based. Sura 2, ayas 1 to 5, with reciter 3
            // stores 1;1;1;5;3 and lists 2:1 - 2:5.
            items.Add(comboBox1.SelectedIndex + ";" + aya1 + ";" + comboBox2.SelectedIndex + ";" + aya2 + ";" + reciter);
            listBox2.Items.Add((comboBox1.SelectedIndex + 1) + ":" + aya1 + " - " +
                (comboBox2.SelectedIndex + 1) + ":" + aya2 + "  " + comboBox3.Text);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // '@' separates the name from the items, so a name cannot hold it.
            string name = textBox1.Text.Replace("@", "").Trim();
            // If the name is empty after dropping '@' and trimming, or there are no ranges,
            // nothing is stored and the pending ranges stay.
            if (name == "" || items.Count == 0) return;
            entries.Add(name + "@" + string.Join("|", items.ToArray()));
            store();
            items.Clear();
            listBox2.Items.Clear();
            textBox1.Text = "";
        }

        private void button3_Click(object sender, EventArgs e)
        {
            if (listBox1.SelectedIndex < 0) return;
            // With nothing selected nothing happens. Otherwise store persists the shorter list and
            // refreshes listBox1.
            entries.RemoveAt(listBox1.SelectedIndex);
            store();
        }

        private void store()
        {
            // Save writes the settings out, and fillList rebuilds listBox1 so its indexes match
            // entries again.
            QuranSetting.Default.favourite = string.Join("#@_@#", entries.ToArray());
            QuranSetting.Default.Save();
            fillList();
        }
    }
}
