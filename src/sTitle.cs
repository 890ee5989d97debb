using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace QuranNavigator
{
    /// <summary>
    /// Topic index of frmTabweeb2, read from data\title.txt (a topic a line, a tab before each
    /// sub-topic, a leaf adds "|" and its aya references). CreateTree fills the TreeView; each
    /// node's Tag is its index in TitleString, which HTMLString takes.
    /// </summary>
    public class sTitle
    {
        TreeView tree;
        // Title and aya references ("2:3-5,2:10") of every node, indexed by its Tag.
        public string[] TitleString = new string[0];
        string[] refs = new string[0];

        public sTitle(TreeView t)
        {
            tree = t;
        }

        public void CreateTree()
        {
            List<string> titles = new List<string>();
            List<string> refList = new List<string>();
            TreeNode[] last = new TreeNode[8];
            tree.Nodes.Clear();
            foreach (string line in Quran.ReadAllLines(Quran.proglocation + "data\\title.txt", Encoding.UTF8))
            {
                if (line.Trim() == "" || line.StartsWith("#")) continue;
                int depth = line.Length - line.TrimStart('\t').Length;
                string[] f = line.Trim().Split('|');
                TreeNode n = new TreeNode(f[0]);
                n.Name = f[0];
                n.Tag = titles.Count.ToString();
                // Images: 0/1 folder, 2/3 leaf (unselected/selected).
                n.ImageIndex = f.Length > 1 ? 2 : 0;
                n.SelectedImageIndex = f.Length > 1 ? 3 : 1;
                titles.Add(f[0]);
                refList.Add(f.Length > 1 ? f[1] : "");
                if (depth == 0)
                    tree.Nodes.Add(n);
                else
                    last[depth - 1].Nodes.Add(n);
                last[depth] = n;
            }
            TitleString = titles.ToArray();
            refs = refList.ToArray();
        }

        static string enc(string text)
        {
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        /// <summary>
        /// The page of a topic: each aya's Arabic text linked as "x[sura]:[aya]", followed by its
        /// translation.
        /// </summary>
        public string HTMLString(string tag)
        {
            int i = Quran.val(tag);
            string[] arb = Quran.ReadAllLines(Quran.proglocation + "tran\\arb.txt", Encoding.GetEncoding(1256));
            Quran.TranslationInfo ti = Quran.translationInfo[QuranSetting.Default.TranslationID];
            string[] tr = Quran.ReadAllLines(Quran.proglocation + "tran\\" + ti.location + ".txt", ti.encoding);
            StringBuilder sb = new StringBuilder();
            sb.Append("<html><head><meta charset=\"utf-8\"><style>body{background-color:" +
                ColorTranslator.ToHtml(QuranSetting.Default.BackColor) + ";color:" +
                ColorTranslator.ToHtml(QuranSetting.Default.ForeColor) + ";font-family:Tahoma}a{color:" +
                ColorTranslator.ToHtml(QuranSetting.Default.AyaColor) + ";text-decoration:none;font-size:20px}</style></head><body>");
            sb.Append("<h3>" + enc(TitleString[i]) + "</h3>");
            foreach (string r in refs[i].Split(','))
            {
                if (r.Trim() == "") continue;
                string[] sa = r.Split(':');
                int sura = Quran.val(sa[0]);
                string[] ab = sa[1].Split('-');
                int aya1 = Quran.val(ab[0]);
                int aya2 = ab.Length > 1 ? Quran.val(ab[1]) : aya1;
                for (int aya = aya1; aya <= aya2; aya++)
                {
                    int line = Quran.LineFromAya(sura, aya);
                    sb.Append("<p dir=\"rtl\"><a href=\"x" + sura + ":" + aya + "\">" + enc(arb[line]) +
                        "</a> (" + sura + ":" + aya + ")</p>");
                    sb.Append("<p dir=\"" + (ti.rightdir ? "rtl" : "ltr") + "\">" + enc(tr[line]) + "</p>");
                }
            }
            sb.Append("</body></html>");
            return sb.ToString();
        }
    }
}
