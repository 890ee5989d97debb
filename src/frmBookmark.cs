/*
 * Lists the bookmarks kept in the bookmark setting and lets the user jump to, rename or delete
 * one. Load splits the setting into entries that stay in the same order as listBox1, so a selected
 * index addresses both. Every change rewrites the whole setting through store, which also refills
 * the list. Going to a bookmark hands sura and aya to the main form's displayAya and closes the
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace QuranNavigator
{
    /// <summary>
    /// Bookmark manager. The setting bookmark holds "name@sura@aya" entries joined by "#@_@#"
    /// (menu.cs Menu_Bookmark): list them, go to one, rename or delete one.
    /// </summary>
    public class frmBookmark : Form
    {
        public frmBookmark()
        {
            InitializeComponent();
        }

        private System.ComponentModel.IContainer components;
        private ListBox listBox1;
        private TextBox textBox1;
        private Button button1;
        private Button button2;
        private Button button3;

        // The stored entries, in the order of listBox1.
        List<string> entries = new List<string>();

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
            textBox1 = new TextBox();
            button1 = new Button();
            button2 = new Button();
            button3 = new Button();
            SuspendLayout();
            // listBox1
            listBox1.ItemHeight = 16;
            listBox1.Location = new Point(5, 5);
            listBox1.Name = "listBox1";
            listBox1.Size = new Size(220, 228);
            listBox1.TabIndex = 0;
            listBox1.SelectedIndexChanged += new EventHandler(listBox1_SelectedIndexChanged);
            listBox1.DoubleClick += new EventHandler(button1_Click);
            // textBox1: the new name of the chosen bookmark
            textBox1.Location = new Point(5, 240);
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(220, 23);
            textBox1.TabIndex = 1;
            // button1
            button1.Location = new Point(232, 5);
            button1.Name = "button1";
            button1.Size = new Size(80, 26);
            button1.TabIndex = 2;
            button1.Text = "Go to";
            button1.Click += new EventHandler(button1_Click);
            // button2
            button2.Location = new Point(232, 238);
            button2.Name = "button2";
            button2.Size = new Size(80, 26);
            button2.TabIndex = 3;
            button2.Text = "Rename";
            button2.Click += new EventHandler(button2_Click);
            // button3
            button3.Location = new Point(232, 37);
            button3.Name = "button3";
            button3.Size = new Size(80, 26);
            button3.TabIndex = 4;
            button3.Text = "Delete";
            button3.Click += new EventHandler(button3_Click);

            AutoScaleDimensions = new SizeF(7F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(318, 270);
            Controls.Add(listBox1);
            Controls.Add(textBox1);
            Controls.Add(button1);
            Controls.Add(button2);
            Controls.Add(button3);
            Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(222)));
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmBookmark";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Load += new EventHandler(frmBookmark_Load);
            ResumeLayout(false);
            PerformLayout();
        }

        private void frmBookmark_Load(object sender, EventArgs e)
        {
            this.Text = Quran.allstring[128].TrimEnd('.');
            this.BackColor = QuranSetting.Default.BackColor;
            this.ForeColor = QuranSetting.Default.ForeColor;
            listBox1.BackColor = QuranSetting.Default.BackColor;
            listBox1.ForeColor = QuranSetting.Default.ForeColor;
            string bookmark = QuranSetting.Default.bookmark;
            // A blank setting yields no entries; splitting it would otherwise give one empty
            // entry.
            if (bookmark.Trim() != "")
                entries.AddRange(bookmark.Split(new string[] { "#@_@#" }, StringSplitOptions.None));
            fillList();
        }

        private void fillList()
        {
            listBox1.Items.Clear();
            foreach (string entry in entries)
            {
                string[] f = entry.Split('@');
                // Entries with fewer than three fields show only their name; "Start@2@255" shows
                // as "Start  (2:255)".
                listBox1.Items.Add(f.Length > 2 ? f[0] + "  (" + f[1] + ":" + f[2] + ")" : f[0]);
            }
        }

        // Writes the list back in the stored format; the first entry has no separator.
        private void store()
        {
            QuranSetting.Default.bookmark = string.Join("#@_@#", entries.ToArray());
            QuranSetting.Default.Save();
            fillList();
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is chosen, and then the box is left as it is.
            if (listBox1.SelectedIndex >= 0)
                textBox1.Text = entries[listBox1.SelectedIndex].Split('@')[0];
        }

        private void button1_Click(object sender, EventArgs e)
        {
            int i = listBox1.SelectedIndex;
            if (i < 0) return;
            string[] f = entries[i].Split('@');
            // Skips entries without sura and aya fields rather than passing them on to displayAya.
            if (f.Length < 3 || f[1] == "") return;
            Quran.frmBoard.displayAya(Quran.val(f[1]), Quran.val(f[2]));
            Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            int i = listBox1.SelectedIndex;
            // '@' separates the fields, so a name cannot hold it.
            string name = textBox1.Text.Replace("@", "").Trim();
            if (i < 0 || name == "") return;
            // Keeps everything from the first '@' on, so only the name changes: "Old@2@255"
            // renamed to "New" becomes "New@2@255".
            entries[i] = name + entries[i].Substring(entries[i].IndexOf('@'));
            store();
            // store refills the list, which drops the selection, so it is set back to the renamed
            // entry.
            listBox1.SelectedIndex = i;
        }

        private void button3_Click(object sender, EventArgs e)
        {
            int i = listBox1.SelectedIndex;
            if (i < 0) return;
            entries.RemoveAt(i);
            store();
            // The refill leaves nothing selected, so the name box is emptied to match.
            textBox1.Text = "";
        }
    }
}
