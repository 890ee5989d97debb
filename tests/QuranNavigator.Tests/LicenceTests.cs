using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QPages;
using QuranNavigator;
using Xunit;

namespace QuranNavigator.Tests
{
    public class LicenceTests
    {
        [Fact]
        public void NoSerialKeepsTheGateShut()
        {
            QuranSetting.Default.SerialNumber = "";
            Assert.Equal(0, Quran.chkSerial());
            Assert.False(Quran.SerialOK);
            Assert.False(Quran.ActiveOK);
            Assert.NotEqual("", QuranSetting.Default.ComputerID);
        }

        [Fact]
        public void MalformedSerialKeepsTheGateShut()
        {
            QuranSetting.Default.SerialNumber = Board.NotAKey;
            QuranSetting.Default.ActivationNumber = "0000000000000000";
            Assert.Equal(0, Quran.chkSerial());
            Assert.False(Quran.SerialOK);
            Assert.False(Quran.ActiveOK);
            QuranSetting.Default.ActivationNumber = "";
        }

        [Fact]
        public void ActivateMenuToldAWrongSerialAndDisposedItsDialog()
        {
            Board.Open();
            frmActivate shown = null;
            Timer typist = new Timer { Interval = 50 };
            typist.Tick += delegate
            {
                shown = Application.OpenForms.OfType<frmActivate>().FirstOrDefault();
                if (shown == null || !shown.Visible)
                    return;
                typist.Stop();
                ((TextBox)typeof(frmActivate).GetField("textBox2", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(shown)).Text = "1234-5678";
                ((Button)typeof(frmActivate).GetField("btnOK", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(shown)).PerformClick();
            };
            typist.Start();
            Assert.Contains("The serial number is not valid.", Board.Unattended(() => Board.Menu("Menu_Activation", "0")));
            typist.Dispose();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.True(shown.IsDisposed);
            Assert.False(Quran.SerialOK);
            QuranSetting.Default.SerialNumber = Board.NotAKey;
        }
    }
}
