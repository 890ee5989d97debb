// PLACEHOLDER: to be written
namespace QuranNavigator { using System.Windows.Forms; public class frmMoveToPart : Form { public Label label1; public ListBox listBox1; } }
