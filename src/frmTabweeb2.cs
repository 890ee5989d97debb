/*
 * Fills a tree from sTitle when the form loads and shows, in the browser pane, the HTML that
 * sTitle gives for a picked leaf. Links in that HTML are not followed: each one is read as a sura
 * and aya pair and sent to the main board's displayAya. The search box matches title strings and
 * lists the hits in a message box.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace QuranNavigator
{
    public class frmTabweeb2 : Form
    {
        private System.ComponentModel.IContainer components;
        private ImageList imageList1;
        private WebBrowser webBrowser1;
        public TreeView treeView1;
        public TextBox textBox1;
        public Button button1;
        private Label label1;

        sTitle st = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTabweeb2));
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();

            this.treeView1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(254)))), ((int)(((byte)(224)))));
            this.treeView1.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Location = new System.Drawing.Point(2, 6);
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(299, 370);
            this.treeView1.TabIndex = 15;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // imageList1
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "folder2.png");
            this.imageList1.Images.SetKeyName(1, "folder.png");
            this.imageList1.Images.SetKeyName(2, "tt.png");
            this.imageList1.Images.SetKeyName(3, "tt3.png");
            // webBrowser1
     

            this.webBrowser1.Location = new System.Drawing.Point(307, 12);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(484, 388);
            this.webBrowser1.TabIndex = 16;
            this.webBrowser1.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser1_Navigating);

      
            this.textBox1.Location = new System.Drawing.Point(53, 380);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(181, 20);
            this.textBox1.TabIndex = 17;
          
       
            this.button1.Location = new System.Drawing.Point(240, 380);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(61, 23);
            this.button1.TabIndex = 18;
            this.button1.Text = "Search";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
        
         
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(2, 380);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 13);
            this.label1.TabIndex = 19;
            this.label1.Text = "ค้นหา";
         

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(796, 412);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.treeView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTabweeb2";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.frmTabweeb2_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        public frmTabweeb2()
        {
            InitializeComponent();
        }

        private void frmTabweeb2_Load(object sender, EventArgs e)
        {
            treeView1.BackColor = QuranSetting.Default.BackColor;
            treeView1.ForeColor = QuranSetting.Default.ForeColor;

            // st must be set here before any tree selection or search, because both read it.
            st = new sTitle(treeView1);
            st.CreateTree();

        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Only leaf nodes have a page; selecting a node that has children changes nothing.
            if (e.Node.Nodes.Count == 0)
            {
                webBrowser1.DocumentText = st.HTMLString(e.Node.Tag.ToString()); 
            }
        }


        private void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // Setting DocumentText loads about:blank, so that navigation must go through; any
            // other URL is a link click. A URL text of "x12:5" loses its first character and
            // splits on ':' into sura 12 and aya 5.
            if (e.Url.ToString().ToLower() != "about:blank")
            {
                string[] data = e.Url.ToString().Substring(1).Split(":".ToCharArray());
                int sura = val(data[0]);
                int aya = val(data[1]);
                Quran.frmBoard.displayAya(sura, aya);

                e.Cancel = true;
            }
        }


        /// <summary>
        /// A part that doesn't parse as a whole number becomes 1.
        /// </summary>
        private int val(string txt)
        {
            try
            {
                return Convert.ToInt32(txt);
            }
            catch 
            {
                return 1;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            SearchString(textBox1.Text);
        }


        int SearchString(string text)
        {

            System.Text.StringBuilder sb = new StringBuilder();
            for (int i = 0; i < st.TitleString.Length; i++)
            {
                // An empty search text matches every title, since IndexOf of an empty string
                // returns 0.
                if (st.TitleString[i].IndexOf(text, StringComparison.CurrentCultureIgnoreCase) > -1)
                    sb.AppendLine(st.TitleString[i]);
            }

            MessageBox.Show(sb.ToString());

            return 0;

        }




    }




}
