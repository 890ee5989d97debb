// PLACEHOLDER: to be written
namespace QuranNavigator { using System.Windows.Forms; public class frmCopy : Form { public Label label1,label2,label3; public ComboBox comboBox1,comboBox2,comboBox3,comboBox4; public int curSura, curAya; } }
