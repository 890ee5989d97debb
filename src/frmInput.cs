// PLACEHOLDER: to be written
namespace QuranNavigator { using System.Windows.Forms; public class frmInput : Form { public Label label1; public TextBox textBox1; } }
