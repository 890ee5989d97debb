using System;
using System.Windows.Forms;
using QuranNavigator;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuranNavigator.Tests
{
    /// <summary>
    /// The main window built behind the licence check: its Load (the activation gate) is not
    /// raised, chkSerial runs on a serial that is not a key, and resumeprogram starts the reader
    /// unactivated, as the program does after the gate.
    /// </summary>
    public class TestBoard : FrmBoard
    {
        protected override void OnLoad(EventArgs e)
        {
        }

        // Form1_Load ends an unactivated run with Application.Exit; a test board stays open.
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.ApplicationExitCall)
                e.Cancel = true;
            else
                base.OnFormClosing(e);
        }
    }

    public static class Board
    {
        public const string NotAKey = "0123456789abcdef";
        private static TestBoard board;

        public static TestBoard Open()
        {
            if (board == null)
            {
                QuranSetting.Default.Reset();
                QuranSetting.Default.SerialNumber = NotAKey;
                Quran.chkSerial();
                board = new TestBoard();
                board.Show();
                board.resumeprogram();
            }
            return board;
        }
    }
}
