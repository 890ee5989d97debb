using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace QuranNavigator
{
    /// <summary>
    /// About box: product, version and copyright of the program's assembly.
    /// </summary>
    public class AboutBox1 : Form
    {
        public AboutBox1()
        {
            InitializeComponent();
            Assembly asm = Assembly.GetExecutingAssembly();
            string product = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(asm, typeof(AssemblyProductAttribute))).Product;
            Text = "About " + product;
            labelProduct.Text = product;
            labelVersion.Text = "Version " + asm.GetName().Version.ToString();
            labelCopyright.Text = ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(asm, typeof(AssemblyCopyrightAttribute))).Copyright;
        }

        private System.ComponentModel.IContainer components;
        private Label labelProduct;
        private Label labelVersion;
        private Label labelCopyright;
        private Button okButton;

        protected override void Dispose(bool disposing)
        {
            // The designer container may never have been created, so it is disposed only when
            // present.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            labelProduct = new Label();
            labelVersion = new Label();
            labelCopyright = new Label();
            okButton = new Button();
            SuspendLayout();
            labelProduct.Location = new Point(12, 12);
            labelProduct.Size = new Size(276, 20);
            labelVersion.Location = new Point(12, 38);
            labelVersion.Size = new Size(276, 20);
            labelCopyright.Location = new Point(12, 64);
            labelCopyright.Size = new Size(276, 20);
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(208, 96);
            okButton.Size = new Size(80, 26);
            okButton.Text = "OK";
            okButton.TabIndex = 0;

            AcceptButton = okButton;
            CancelButton = okButton;
            ClientSize = new Size(300, 132);
            Controls.Add(labelProduct);
            Controls.Add(labelVersion);
            Controls.Add(labelCopyright);
            Controls.Add(okButton);
            Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AboutBox1";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
