// PLACEHOLDER: to be written
namespace QuranNavigator { public class frmSuralist : System.Windows.Forms.Form {} }
