// Interim: the tray viewers of issue 4 replace this file.
namespace ChessBank.Forms {
	using System.Windows.Forms;
	public class frmRandomGame : Form { }
	public class frmRandomQuiz : Form { }
	public class frm01xqGame : Form { }
}
