// PLACEHOLDER: to be written
namespace QuranNavigator { using System.Windows.Forms; public class frmMoveToAya : Form { public Label label1; public ComboBox comboBox1, comboBox2; public int curSura, curAya; } }
