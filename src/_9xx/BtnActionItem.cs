/*
 * Button choice: display text, kind, and the code saved and sent.
 */
namespace TalraVex._9xx
{
	public class BtnActionItem
	{
		public string Text { set; get; }
		public BtnActionType ActionType { set; get; }
		public int Value { set; get; }
	}
}
