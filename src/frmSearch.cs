// PLACEHOLDER: to be written
namespace QuranNavigator { public class frmSearch : System.Windows.Forms.Form {} }
