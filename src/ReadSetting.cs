// PLACEHOLDER: to be written
namespace QuranNavigator { using System.Windows.Forms; public class ReadSetting : Form { public int curSura, curAya; public Label label7, label9; } }
