// PLACEHOLDER: to be written
namespace QuranNavigator { public class frmBookmark : System.Windows.Forms.Form {} }
