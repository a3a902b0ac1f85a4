// Interim: the game form of issue 5 replaces this file.
namespace ChessBank.Forms {
	using System.Windows.Forms;
	public class frmXiangqi : Form {
		public TabPage TabPag { get; set; }
		public TabControl TabCtrl { get; set; }
	}
}
