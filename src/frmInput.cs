/*
 * Shows a prompt with one text box, OK and Cancel. The buttons' DialogResult values close the form
 * when it is shown with ShowDialog, and Enter and Escape press them through AcceptButton and
 * CancelButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuranNavigator
{
    /// <summary>
    /// One line of text with OK and Cancel. The caller sets label1 and reads textBox1 after OK.
    /// </summary>
    public class frmInput : Form
    {
        public frmInput()
        {
            InitializeComponent();
        }

        private System.ComponentModel.IContainer components;
        public Label label1;
        public TextBox textBox1;
        private Button button1;
        private Button button2;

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
            button1 = new Button();
            button2 = new Button();
            SuspendLayout();
            // label1
            label1.AutoSize = true;
            label1.Location = new Point(8, 10);
            label1.Name = "label1";
            // textBox1
            textBox1.Location = new Point(10, 32);
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(260, 23);
            textBox1.TabIndex = 0;
            // button1
            button1.DialogResult = DialogResult.OK;
            button1.Location = new Point(114, 64);
            button1.Name = "button1";
            button1.Size = new Size(75, 26);
            button1.TabIndex = 1;
            button1.Text = "OK";
            // button2
            button2.DialogResult = DialogResult.Cancel;
            button2.Location = new Point(195, 64);
            button2.Name = "button2";
            button2.Size = new Size(75, 26);
            button2.TabIndex = 2;
            button2.Text = "Cancel";

            AcceptButton = button1;
            CancelButton = button2;
            AutoScaleDimensions = new SizeF(7F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(280, 98);
            Controls.Add(label1);
            Controls.Add(textBox1);
            Controls.Add(button1);
            Controls.Add(button2);
            Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(222)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmInput";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Load += new EventHandler(frmInput_Load);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Only the form's colours come from the settings; the text box keeps its own.
        /// </summary>
        private void frmInput_Load(object sender, EventArgs e)
        {
            this.BackColor = QuranSetting.Default.BackColor;
            this.ForeColor = QuranSetting.Default.ForeColor;
        }
    }
}
