/*
 * Shows the saved page on Load. On OK it hands a positive number to Quran.frmBoard.Page and
 * closes; Cancel closes through its DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuranNavigator
{
    /// <summary>
    /// Go to a page: takes a page number and sets FrmBoard.Page, whose setter clamps it and keeps
    /// the trial limit. An empty or non-numeric entry goes nowhere.
    /// </summary>
    public class frmMoveToPage : Form
    {
        public frmMoveToPage()
        {
            InitializeComponent();
        }

        private System.ComponentModel.IContainer components;
        private Label label1;
        private TextBox textBox1;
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
            textBox1 = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            label1.Location = new Point(10, 12);
            label1.Size = new Size(200, 20);
            label1.Text = "Page number (1 - 604)";
            textBox1.Location = new Point(10, 36);
            textBox1.Size = new Size(100, 23);
            textBox1.TabIndex = 0;
            btnOK.Location = new Point(10, 72);
            btnOK.Size = new Size(80, 26);
            btnOK.Text = "OK";
            btnOK.TabIndex = 1;
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Location = new Point(100, 72);
            btnCancel.Size = new Size(80, 26);
            btnCancel.Text = "Cancel";
            btnCancel.TabIndex = 2;
            btnCancel.DialogResult = DialogResult.Cancel;

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(220, 108);
            Controls.Add(label1);
            Controls.Add(textBox1);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmMoveToPage";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Load += new EventHandler(frmMoveToPage_Load);
            ResumeLayout(false);
        }

        private void frmMoveToPage_Load(object sender, EventArgs e)
        {
            Text = Quran.allstring[79].TrimEnd('.');
            BackColor = QuranSetting.Default.BackColor;
            ForeColor = QuranSetting.Default.ForeColor;
            textBox1.Text = QuranSetting.Default.Page.ToString();
            // Selecting the pre-filled page lets typing replace it.
            textBox1.SelectAll();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // val gives 0 for empty or non-numeric text.
            int page = Quran.val(textBox1.Text);
            // Zero and negative numbers are dropped here. A number such as 700 is passed on,
            // leaving the upper limit to the Page setter.
            if (page > 0)
                Quran.frmBoard.Page = page;
            // The form closes whether or not the page changed.
            Close();
        }
    }
}
