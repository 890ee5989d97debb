/*
 * Loads the unmarked Arabic lines once on Load. Each search reloads the translation, scans every
 * line from 1 up, and records the matching line numbers in hits, in step with the rows of
 * listBox1. Selecting a row maps it back through hits and Quran.AyaFromLine to a sura and aya and
 * shows it on Quran.frmBoard, while the form stays open for the other hits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace QuranNavigator
{
    /// <summary>
    /// Searches the Arabic text without marks (tran\arb2.txt) and the current translation, lists
    /// one hit an aya as "sura:aya text", and opens the page of the hit chosen.
    /// </summary>
    public class frmSearch : Form
    {
        public frmSearch()
        {
            InitializeComponent();
        }

        private System.ComponentModel.IContainer components;
        public TextBox textBox1;
        public Button button1;
        public ListBox listBox1;
        // Text line of each listed hit.
        private List<int> hits = new List<int>();
        /// <summary>
        /// Arabic lines read in Load with code page 1256, searched with the same line index as the
        /// translation array.
        /// </summary>
        private string[] arabic;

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
            textBox1 = new TextBox();
            button1 = new Button();
            listBox1 = new ListBox();
            SuspendLayout();
            // textBox1: the text to find
            textBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox1.Location = new Point(8, 10);
            textBox1.Size = new Size(370, 24);
            textBox1.TabIndex = 0;
            // button1: search
            button1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button1.Location = new Point(386, 8);
            button1.Size = new Size(85, 28);
            button1.Text = "Search";
            button1.TabIndex = 1;
            button1.Click += new EventHandler(button1_Click);
            // listBox1: the hits
            listBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listBox1.HorizontalScrollbar = true;
            listBox1.IntegralHeight = false;
            listBox1.Location = new Point(8, 44);
            listBox1.Size = new Size(463, 300);
            listBox1.TabIndex = 2;
            listBox1.SelectedIndexChanged += new EventHandler(listBox1_SelectedIndexChanged);

            AcceptButton = button1;
            AutoScaleDimensions = new SizeF(7F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(479, 352);
            Controls.Add(textBox1);
            Controls.Add(button1);
            Controls.Add(listBox1);
            Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(222)));
            MinimizeBox = false;
            Name = "frmSearch";
            ShowInTaskbar = false;
            Load += new EventHandler(frmSearch_Load);
            ResumeLayout(false);
        }

        private void frmSearch_Load(object sender, EventArgs e)
        {
            Text = Quran.allstring[32].TrimEnd('.');
            BackColor = textBox1.BackColor = listBox1.BackColor = QuranSetting.Default.BackColor;
            ForeColor = textBox1.ForeColor = listBox1.ForeColor = QuranSetting.Default.ForeColor;
            arabic = Quran.ReadAllLines(Quran.proglocation + "tran\\arb2.txt", Encoding.GetEncoding(1256));
        }

        private void button1_Click(object sender, EventArgs e)
        {
            hits.Clear();
            listBox1.Items.Clear();
            string text = textBox1.Text.Trim();
            if (text == "") return;
            Quran.frmBoard.QuranTranslation.loadQuranTranslation();
            string[] tran = translation.QuranTranslation;
            int sura = 0, aya = 0;
            // BeginUpdate holds repainting until EndUpdate, so adding many hits redraws the list
            // once.
            listBox1.BeginUpdate();
            // Line 0 is the basmala, not an aya.
            for (int line = 1; line < arabic.Length; line++)
            {
                string found = null;
                // Arabic is matched exactly and the translation ignoring case, so an aya matching
                // both is listed once, with its Arabic text. The tran.Length check keeps a shorter
                // translation array from being read past its end.
                if (arabic[line].IndexOf(text, StringComparison.Ordinal) >= 0)
                    found = arabic[line];
                else if (line < tran.Length && tran[line].IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
                    found = tran[line];
                if (found == null) continue;
                Quran.AyaFromLine(line, ref sura, ref aya);
                hits.Add(line);
                listBox1.Items.Add(sura + ":" + aya + "  " + found);
            }
            listBox1.EndUpdate();
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A cleared selection, as when a new search empties the list, gives -1 and is ignored.
            if (listBox1.SelectedIndex < 0) return;
            int sura = 0, aya = 0;
            Quran.AyaFromLine(hits[listBox1.SelectedIndex], ref sura, ref aya);
            Quran.frmBoard.displayAya(sura, aya);
        }
    }
}
