// PLACEHOLDER: to be written
namespace QuranNavigator { public class frmMoveToPage : System.Windows.Forms.Form {} }
