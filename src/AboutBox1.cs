// PLACEHOLDER: to be written
namespace QuranNavigator { public class AboutBox1 : System.Windows.Forms.Form {} }
