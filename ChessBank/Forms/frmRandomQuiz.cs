using ChessBank.Classes;

namespace ChessBank.Forms
{
	/// <summary>
	/// Tray window that shows one quiz picked at random from the bank, titled with its
	/// description. With no quiz in the bank it shows the standard opening with no moves.
	/// </summary>
	public class frmRandomQuiz : frmRandomGame
	{
		public frmRandomQuiz()
		{
			this.Name = "frmRandomQuiz";
			this.Text = "View random quiz";
		}

		protected override string TableName
		{
			get { return "tblXiangqiQuiz"; }
		}

		protected override string Generate(GenerateChess gen, int iID, ref string sDescription, ref string sCode, ref string sShortCode)
		{
			return gen.GenerateQuizXQBase(iID, ref sDescription, ref sCode, ref sShortCode);
		}
	}
}
