/*
 * Lets the user choose which translations are shown, in one of two modes picked by the Style
 * setting. With style 4, a checked list edits the TranslationXtra bit mask, so several
 * translations can be on at once; otherwise a single-choice list edits TranslationID. Each change
 * is saved to the settings and the main board is redrawn. The status flag keeps the checks set
 * while loading from counting as changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuranNavigator
{
    public class frmTranslationList : Form
    {
        public frmTranslationList()
        {
            InitializeComponent();
        }



        private System.ComponentModel.IContainer components;
        public ListBox listBox1;
        public CheckedListBox checkedListBox1;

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
            checkedListBox1 = new CheckedListBox();
            SuspendLayout();
            // listBox1
            listBox1.FormattingEnabled = true;
            listBox1.ItemHeight = 16;
            listBox1.Location = new Point(5, 5);
            listBox1.Margin = new Padding(3, 4, 3, 4);
            listBox1.Name = "listBox1";
            listBox1.Size = new Size(196, 292);
            listBox1.TabIndex = 0;
            listBox1.SelectedIndexChanged += new EventHandler(listBox1_SelectedIndexChanged);
            // checkedListBox1
            checkedListBox1.FormattingEnabled = true;
            checkedListBox1.Location = new Point(5, 5);
            checkedListBox1.Name = "checkedListBox1";
            checkedListBox1.Size = new Size(196, 292);
            checkedListBox1.TabIndex = 1;
            checkedListBox1.SelectedIndexChanged += new EventHandler(checkedListBox1_SelectedIndexChanged);
            checkedListBox1.ItemCheck += new ItemCheckEventHandler(checkedListBox1_ItemCheck);

            AutoScaleDimensions = new SizeF(7F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(206, 306);
            Controls.Add(checkedListBox1);
            Controls.Add(listBox1);
            Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(222)));
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Margin = new Padding(3, 4, 3, 4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmTranslationList";
            ShowInTaskbar = false;
            Load += new EventHandler(frmTranslationList_Load);
            ResumeLayout(false);
        }

        /// <summary>
        /// Stays false until Load has filled the lists; until then the check handlers do nothing.
        /// </summary>
        bool status;

        private void frmTranslationList_Load(object sender, EventArgs e)
        {
            this.BackColor = QuranSetting.Default.BackColor;
            this.ForeColor = QuranSetting.Default.ForeColor;
            this.listBox1.BackColor = QuranSetting.Default.BackColor;
            this.listBox1.ForeColor = QuranSetting.Default.ForeColor;
            this.checkedListBox1.BackColor = QuranSetting.Default.BackColor;
            this.checkedListBox1.ForeColor = QuranSetting.Default.ForeColor;
            if (QuranSetting.Default.Style == 4)
            {
                checkedListBox1.Visible = true;
                listBox1.Visible = false;
                long bit = 1;
                if (Quran.translationInfo != null)
                {
                    for (int i = 0; i < Quran.translationInfo.Length; i++)
                    {
                        // Item i maps to bit value 2^(i+1): the first item reads bit value 2 and
                        // the second 4, so bit value 1 belongs to no item.
                        bit *= 2;
                        checkedListBox1.Items.Add(Quran.translationInfo[i].name, (QuranSetting.Default.TranslationXtra & bit) == bit);
                    }
                }
            }
            else
            {
                checkedListBox1.Visible = false;
                listBox1.Visible = true;
                for (int i = 0; i < Quran.translationInfo.Length; i++)
                {
                    listBox1.Items.Add(Quran.translationInfo[i].name);
                }
                // When the stored index is 0 or more, this raises listBox1_SelectedIndexChanged,
                // which reopens the translation page and saves the settings during Load.
                listBox1.SelectedIndex = QuranSetting.Default.TranslationID;
            }
            status = true;
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            QuranSetting.Default.TranslationID = listBox1.SelectedIndex;
      
            Quran.frmBoard.QuranTranslation.OpenPage();
            QuranSetting.Default.Save();
        }

        private void checkedListBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

            if (!status) return;

            // The mask starts at 1, so its lowest bit is always set. With items 0 and 2 checked it
            // comes to 1 + 2 + 8 = 11.
            long mask = 1;
            long bit = 1;
            for (int i = 0; i < checkedListBox1.Items.Count; i++)
            {
                bit *= 2;
                if (checkedListBox1.GetItemCheckState(i) == CheckState.Checked)
                {
                    mask += bit;
                }
            }
            // Only a real change is saved and redrawn.
            if (mask != QuranSetting.Default.TranslationXtra)
            {
                QuranSetting.Default.TranslationXtra = mask;
                QuranSetting.Default.Save();
                Quran.frmBoard.refresh();
            }

           

        }
        private void checkedListBox1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // A check of the selected item changes no selection. ItemCheck comes before the box
            // takes the new state, so the mask is worked out once it has taken it.
            if (status) BeginInvoke(new EventHandler(checkedListBox1_SelectedIndexChanged), sender, e);
        }
    }
}
