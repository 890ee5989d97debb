/*
 * Checks the serial gate: with an empty or malformed serial, Quran.chkSerial returns 0 and leaves
 * SerialOK and ActiveOK false, and the activation menu reports a wrong serial and disposes its
 * dialog. The serial and activation values live in QuranSetting.Default and the results in static
 * Quran flags, shared by all tests. For that reason the tests put SerialNumber back to
 * Board.NotAKey or clear ActivationNumber when they finish.
 */
using System;
using System.Linq;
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
            // A ComputerID is still produced when there is no serial.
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
            // Clears the activation number so that later tests start without one.
            QuranSetting.Default.ActivationNumber = "";
        }

        [Fact]
        public void ActivateMenuToldAWrongSerialAndDisposedItsDialog()
        {
            Board.Open();
            frmActivate shown = null;
            // The dialog runs modally inside the menu handler, so this WinForms timer ticks on
            // that dialog's message loop. It checks every 50 ms for a visible frmActivate, then
            // types a serial and presses OK.
            Timer typist = new Timer { Interval = 50 };
            typist.Tick += delegate
            {
                shown = Application.OpenForms.OfType<frmActivate>().FirstOrDefault();
                if (shown == null || !shown.Visible)
                    return;
                // Stops the timer before it types, so the serial is entered only once.
                typist.Stop();
                Board.Get<TextBox>(shown, "textBox2").Text = "1234-5678";
                Board.Get<Button>(shown, "btnOK").PerformClick();
            };
            typist.Start();
            // The texts that Unattended collects must include the wrong-serial message.
            Assert.Contains("The serial number is not valid.", Board.Unattended(() => Board.Menu("Menu_Activation", "0")));
            typist.Dispose();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.True(shown.IsDisposed);
            Assert.False(Quran.SerialOK);
            // Puts back the serial that the other tests expect.
            QuranSetting.Default.SerialNumber = Board.NotAKey;
        }
    }
}
