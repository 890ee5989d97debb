using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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
                // Mono loads the settings file on first read; read first after Reset, it would undo it.
                Assert.NotNull(QuranSetting.Default.SerialNumber);
                QuranSetting.Default.Reset();
                QuranSetting.Default.SerialNumber = NotAKey;
                Quran.chkSerial();
                board = new TestBoard();
                board.Show();
                board.resumeprogram();
            }
            return board;
        }

        /// <summary>
        /// A private handler (of the board, the menu or a form), called as its control calls it.
        /// </summary>
        public static void Call(Type type, object target, string name, object sender, EventArgs e)
        {
            type.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new[] { sender, e });
        }

        /// <summary>
        /// A field of a form or object (a private one too), read as its own code reads it.
        /// </summary>
        public static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>
        /// A menu.cs handler, called as a click on an item of that tag.
        /// </summary>
        public static void Menu(string handler, string tag)
        {
            Call(typeof(menu), Quran.frmBoard.QuranMenu, handler, new userMnu.menuitems { Tag = tag }, EventArgs.Empty);
        }

        /// <summary>
        /// Runs a path that shows modal boxes (messages, dialogs), closing each one unanswered as
        /// it comes up; gives the types of the boxes it closed, each message box followed by its
        /// text.
        /// </summary>
        public static List<string> Unattended(Action run)
        {
            List<string> closed = new List<string>();
            Timer closer = new Timer { Interval = 200 };
            closer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.Modal)
                    {
                        closed.Add(f.GetType().Name);
                        FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (text != null)
                            closed.Add((string)text.GetValue(f));
                        f.Close();
                    }
            };
            closer.Start();
            try
            {
                run();
            }
            finally
            {
                closer.Stop();
                closer.Dispose();
            }
            return closed;
        }
    }
}
