// PLACEHOLDER: to be written
namespace QuranNavigator { using System.Windows.Forms; public class sTitle { public sTitle(TreeView t){} public void CreateTree(){} public string HTMLString(string tag){return "";} public string TitleString; } }
