// PLACEHOLDER: to be written
namespace QuranNavigator { public class frmTone : System.Windows.Forms.Form {} }
