using System.IO;
using System.Text;
using System.Windows.Forms;
using QuranNavigator;
using Xunit;

namespace QuranNavigator.Tests
{
    /// <summary>
    /// The reading forms of the menu: reading settings, tafseer, copy and search, each opened as
    /// the menu opens it and driven through its controls.
    /// </summary>
    public class FormsReadTests
    {
        private static sound Sound { get { return Board.Open().QuranSound; } }

        [Fact]
        public void ReadSettingQueuesTheSuraWithBothRepeatCounts()
        {
            Board.Open();
            ReadSetting f = new ReadSetting();
            f.curSura = 1;
            f.curAya = 3;
            f.Show();
            f.numericUpDown1.Value = 2;
            f.numericUpDown2.Value = 3;
            f.button1.PerformClick();
            try
            {
                // Sura 1 has 7 ayas and no separate basmala item: 7 x 2, the whole 3 times.
                Assert.Equal(42, Sound.nsoundItem);
                Assert.Equal(1, Sound.soundItem[0].aya);
                Assert.Equal(1, Sound.soundItem[1].aya);
                Assert.Equal(2, Sound.soundItem[2].aya);
                Assert.Equal(7, Sound.soundItem[13].aya);
                Assert.Equal(1, Sound.soundItem[14].aya);
                Assert.True(Quran.isReading);
            }
            finally
            {
                Sound.stopSound();
            }
            Assert.True(f.IsDisposed);
        }

        [Fact]
        public void ReadSettingQueuesThePartOfTheAya()
        {
            Board.Open();
            ReadSetting f = new ReadSetting();
            f.curSura = 2;
            f.curAya = 150;
            f.Show();
            // 2:150 lies in part 2 (2:142 - 2:252), which is chosen by default.
            Assert.Equal(1, f.comboBox2.SelectedIndex);
            f.radioButton2.Checked = true;
            f.button1.PerformClick();
            try
            {
                Assert.Equal(111, Sound.nsoundItem);
                Assert.Equal(2, Sound.soundItem[0].sura);
                Assert.Equal(142, Sound.soundItem[0].aya);
                Assert.Equal(252, Sound.soundItem[110].aya);
            }
            finally
            {
                Sound.stopSound();
            }
        }

        [Fact]
        public void TafseerShowsTheLineOfTheAyaAndStepsBack()
        {
            Board.Open();
            string folder = Quran.proglocation + "tafseer";
            Directory.CreateDirectory(folder);
            string[] lines = new string[6237];
            for (int i = 0; i < lines.Length; i++)
                lines[i] = "تفسير " + i;
            File.WriteAllText(Path.Combine(folder, "tafseer.txt"), string.Join("\r\n", lines), Encoding.UTF8);
            frmTafseer f = new frmTafseer();
            try
            {
                f.curSura = 2;
                f.curAya = 1;
                f.Show();
                Assert.Equal("تفسير " + Quran.LineFromAya(2, 1), f.textBox1.Text);
                f.button1.PerformClick();
                Assert.Equal(1, f.curSura);
                Assert.Equal(7, f.curAya);
                Assert.Equal("تفسير 7", f.textBox1.Text);
            }
            finally
            {
                f.Close();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void CopyPutsTheRangeOnTheClipboard()
        {
            Board.Open();
            frmCopy f = new frmCopy();
            f.curSura = 1;
            f.curAya = 2;
            f.Show();
            Assert.Equal(1, f.comboBox2.SelectedIndex);
            f.comboBox3.SelectedIndex = 3;
            f.comboBox4.SelectedIndex = 2;
            f.button1.PerformClick();

            string[] arb = File.ReadAllLines(Quran.proglocation + "tran/arb.txt", Encoding.GetEncoding(1256));
            string[] tran = File.ReadAllLines(Quran.proglocation + "tran/"
                + Quran.translationInfo[QuranSetting.Default.TranslationID].location + ".txt", Encoding.UTF8);
            StringBuilder expected = new StringBuilder();
            for (int aya = 2; aya <= 4; aya++)
            {
                int line = Quran.LineFromAya(1, aya);
                expected.Append(arb[line] + " (" + aya + ")\r\n" + tran[line] + " (" + aya + ")\r\n");
            }
            Assert.Equal(expected.ToString(), Clipboard.GetText());
        }

        [Fact]
        public void SearchFindsArabicAndTranslationAndOpensTheHit()
        {
            TestBoard board = Board.Open();
            board.Page = 1;
            frmSearch f = new frmSearch();
            f.Show();
            try
            {
                // Typed without marks; 2:255 is on page 42.
                f.textBox1.Text = "كرسيه";
                f.button1.PerformClick();
                Assert.Equal("2:255", hitAt(f, 0));

                f.textBox1.Text = "KURSI";
                f.button1.PerformClick();
                int i = indexOf(f, "2:255");
                Assert.True(i >= 0);
                f.listBox1.SelectedIndex = i;
                Assert.Equal(Quran.getPageID(2, 255), board.Page);
            }
            finally
            {
                f.Close();
            }
        }

        [Fact]
        public void EmptySearchListsNothingAndStaysOnThePage()
        {
            TestBoard board = Board.Open();
            board.Page = 3;
            frmSearch f = new frmSearch();
            f.Show();
            try
            {
                f.textBox1.Text = "  ";
                f.button1.PerformClick();
                Assert.Empty(f.listBox1.Items);
                Assert.Equal(3, board.Page);
            }
            finally
            {
                f.Close();
            }
        }

        private static string hitAt(frmSearch f, int i)
        {
            return f.listBox1.Items[i].ToString().Split(' ')[0];
        }

        private static int indexOf(frmSearch f, string suraAya)
        {
            for (int i = 0; i < f.listBox1.Items.Count; i++)
                if (hitAt(f, i) == suraAya) return i;
            return -1;
        }
    }
}
