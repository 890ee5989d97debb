/*
 * Opens each navigation dialog as the program does and sets its controls: the activation dialog,
 * the sura list, and the go-to page, aya and part forms. For the navigation dialogs it then checks
 * that the board moves to the page of the chosen aya and that the dialog disposes itself.
 * Board.Open returns the shared TestBoard, and each test first sets its page to a known value so
 * that a move can be seen. The compact activation test calls saveAndCheck by reflection, so no
 * message box is shown.
 */
using System.Reflection;
using System.Windows.Forms;
using QPages;
using Xunit;
using static QuranNavigator.Tests.Board;

namespace QuranNavigator.Tests
{
    public class NavigationTests
    {
        [Fact]
        public void CompactActivationRefusesAWrongSerial()
        {
            // As FrmBoard's Load opens it; OK stores the serial and runs chkSerial, then tells a
            // wrong one in a MessageBox, so the check is called on its own here.
            frmActivate frm = new frmActivate();
            frm.oneClick = true;
            frm.Height = 147;
            frm.Show();
            Get<TextBox>(frm, "textBox2").Text = Board.NotAKey;
            // saveAndCheck is non-public, so it is invoked through reflection; it returns whether
            // the check passed.
            bool ok = (bool)typeof(frmActivate).GetMethod("saveAndCheck", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, null);
            frm.Close();
            Assert.False(ok);
            Assert.False(Quran.SerialOK);
            Assert.False(Quran.ActiveOK);
            // The serial is stored even though it was refused.
            Assert.Equal(Board.NotAKey, QuranSetting.Default.SerialNumber);
        }

        [Fact]
        public void SuraListGoesToTheSura()
        {
            TestBoard board = Board.Open();
            board.Page = 10;
            frmSuralist frm = new frmSuralist();
            frm.Show();
            ListBox list = Get<ListBox>(frm, "listBox1");
            Assert.Equal(114, list.Items.Count);
            // Only selecting an item is needed: index 1 is sura 2, and the board moves to that
            // sura's first aya and the form closes.
            list.SelectedIndex = 1;
            Assert.Equal(2, Quran.MouseClickSura);
            Assert.Equal(Quran.getPageID(2, 1), board.Page);
            Assert.True(frm.IsDisposed);
        }

        [Fact]
        public void MoveToPageGoesToThePage()
        {
            TestBoard board = Board.Open();
            board.Page = 10;
            frmMoveToPage frm = new frmMoveToPage();
            frm.Show();
            Get<TextBox>(frm, "textBox1").Text = "30";
            // OK reads the typed number as the page to go to.
            Get<Button>(frm, "btnOK").PerformClick();
            Assert.Equal(30, board.Page);
            Assert.True(frm.IsDisposed);
        }

        [Fact]
        public void MoveToPageIgnoresEmptyOrNonNumericText()
        {
            TestBoard board = Board.Open();
            board.Page = 10;
            // Empty text and non-numeric text both leave the page at 10.
            foreach (string text in new string[] { "", "abc" })
            {
                frmMoveToPage frm = new frmMoveToPage();
                frm.Show();
                Get<TextBox>(frm, "textBox1").Text = text;
                Get<Button>(frm, "btnOK").PerformClick();
                Assert.Equal(10, board.Page);
            }
        }

        [Fact]
        public void MoveToAyaGoesToTheAya()
        {
            TestBoard board = Board.Open();
            board.Page = 1;
            // As menu.cs movetoAya opens it.
            frmMoveToAya frm = new frmMoveToAya();
            // curSura and curAya preselect zero-based combo entries: sura 1 gives index 0, and aya
            // 3 gives index 2.
            frm.label1.Text = Quran.allstring[74] + "\n1 - 114";
            frm.curSura = 1;
            frm.curAya = 3;
            frm.Show();
            Assert.Equal(0, frm.comboBox1.SelectedIndex);
            Assert.Equal(2, frm.comboBox2.SelectedIndex);
            // Choosing sura 2 refills the aya list with its 286 ayas; index 99 is aya 100.
            frm.comboBox1.SelectedIndex = 1;
            Assert.Equal(286, frm.comboBox2.Items.Count);
            frm.comboBox2.SelectedIndex = 99;
            Get<Button>(frm, "btnOK").PerformClick();
            Assert.Equal(2, Quran.MouseClickSura);
            Assert.Equal(100, Quran.MouseClickAya);
            Assert.Equal(Quran.getPageID(2, 100), board.Page);
            Assert.True(frm.IsDisposed);
        }

        [Fact]
        public void MoveToPartGoesToThePartStart()
        {
            TestBoard board = Board.Open();
            board.Page = 1;
            // As menu.cs movetoPart opens it.
            frmMoveToPart frm = new frmMoveToPart();
            frm.label1.Text = Quran.allstring[76] + "\n1 - 30";
            // The part names are allstring entries 42 to 71, one for each of the 30 parts.
            for (int i = 0; i < 30; i++)
                frm.listBox1.Items.Add(Quran.allstring[42 + i]);
            frm.Show();
            // Index 2 is part 3; selecting it alone moves the board to the part's first aya, which
            // loadPartInfo(3) reports.
            frm.listBox1.SelectedIndex = 2;
            int s1 = 0, a1 = 0, s2 = 0, a2 = 0;
            Quran.loadPartInfo(3, ref s1, ref a1, ref s2, ref a2);
            Assert.Equal(s1, Quran.MouseClickSura);
            Assert.Equal(a1, Quran.MouseClickAya);
            Assert.Equal(Quran.getPageID(s1, a1), board.Page);
            Assert.Equal(3, Quran.getPartFromAya(Quran.MouseClickSura, Quran.MouseClickAya));
            Assert.True(frm.IsDisposed);
        }
    }
}
