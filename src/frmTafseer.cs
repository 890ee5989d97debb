// PLACEHOLDER: to be written
namespace QuranNavigator { public class frmTafseer : System.Windows.Forms.Form { public int curSura, curAya; } }
