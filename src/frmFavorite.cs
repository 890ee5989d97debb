// PLACEHOLDER: to be written
namespace QuranNavigator { public class frmFavorite : System.Windows.Forms.Form {} }
