// Stand-in for the two System.Windows.Forms members src/Cab.cs calls, so the data builder runs
// without a display (Mono's WinForms needs an X server as soon as Application is touched).
namespace System.Windows.Forms
{
    static class Application
    {
        public static void DoEvents() { }
    }

    static class MessageBox
    {
        // Cab reports its errors here: fail the build instead of waiting for a click.
        public static void Show(string text) { throw new InvalidOperationException("Cab: " + text); }
    }
}
