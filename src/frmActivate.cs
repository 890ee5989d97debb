using System;
using System.Drawing;
using System.Windows.Forms;
using QuranNavigator;

namespace QPages
{
    /// <summary>
    /// Activation dialog. It shows this computer's id, takes the serial number and, in the full
    /// form (oneClick false, opened from the menu), the activation number; it stores them and runs
    /// Quran.chkSerial. FrmBoard opens the compact form (oneClick true, Height 147: the top part
    /// only) when no valid serial is stored; the program goes on only if the serial is then valid.
    /// </summary>
    public class frmActivate : Form
    {
        public frmActivate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// True for the compact form of the start: serial number only.
        /// </summary>
        public bool oneClick;

        private System.ComponentModel.IContainer components;
        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox textBox1;
        private TextBox textBox2;
        private TextBox textBox3;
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
            label2 = new Label();
            label3 = new Label();
            textBox1 = new TextBox();
            textBox2 = new TextBox();
            textBox3 = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            // Top part (all the compact form shows): computer id, serial number, OK and Cancel.
            label1.Location = new Point(10, 14);
            label1.Size = new Size(135, 20);
            label1.Text = "Computer ID:";
            textBox1.Location = new Point(150, 11);
            textBox1.Size = new Size(190, 23);
            textBox1.ReadOnly = true;
            textBox1.TabStop = false;
            label2.Location = new Point(10, 47);
            label2.Size = new Size(135, 20);
            label2.Text = "Serial number:";
            textBox2.Location = new Point(150, 44);
            textBox2.Size = new Size(190, 23);
            textBox2.TabIndex = 0;
            btnOK.Location = new Point(350, 10);
            btnOK.Size = new Size(80, 26);
            btnOK.Text = "OK";
            btnOK.TabIndex = 2;
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Location = new Point(350, 43);
            btnCancel.Size = new Size(80, 26);
            btnCancel.Text = "Cancel";
            btnCancel.TabIndex = 3;
            btnCancel.DialogResult = DialogResult.Cancel;
            // Lower part (full form only): activation number.
            label3.Location = new Point(10, 80);
            label3.Size = new Size(135, 20);
            label3.Text = "Activation number:";
            textBox3.Location = new Point(150, 77);
            textBox3.Size = new Size(190, 23);
            textBox3.TabIndex = 1;

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(440, 112);
            Controls.Add(label1);
            Controls.Add(textBox1);
            Controls.Add(label2);
            Controls.Add(textBox2);
            Controls.Add(label3);
            Controls.Add(textBox3);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmActivate";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Activate";
            Load += new EventHandler(frmActivate_Load);
            ResumeLayout(false);
        }

        private void frmActivate_Load(object sender, EventArgs e)
        {
            BackColor = QuranSetting.Default.BackColor;
            ForeColor = QuranSetting.Default.ForeColor;
            // chkSerial has stored this computer's id; shown in groups of four like the caption.
            string id = QuranSetting.Default.ComputerID;
            textBox1.Text = id.Length == 16 ? id.Insert(12, "-").Insert(8, "-").Insert(4, "-") : id;
            textBox2.Text = QuranSetting.Default.SerialNumber;
            textBox3.Text = QuranSetting.Default.ActivationNumber;
            label3.Visible = !oneClick;
            textBox3.Visible = !oneClick;
        }

        /// <summary>
        /// Stores what was typed and runs the licence check; true when the serial is valid.
        /// </summary>
        private bool saveAndCheck()
        {
            QuranSetting.Default.SerialNumber = textBox2.Text.Trim();
            if (!oneClick)
                QuranSetting.Default.ActivationNumber = textBox3.Text.Trim();
            QuranSetting.Default.Save();
            Quran.chkSerial();
            return Quran.SerialOK;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // A wrong serial is told and the dialog closes; at the start the program then ends.
            if (!saveAndCheck())
                MessageBox.Show("The serial number is not valid.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            Close();
        }
    }
}
