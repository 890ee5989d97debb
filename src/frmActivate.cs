// PLACEHOLDER: to be written
namespace QPages { public class frmActivate : System.Windows.Forms.Form { public bool oneClick; } }
