using System.Windows.Forms;

namespace ElneRo.Windows
{
	/// <summary>
	/// A RichTextBox that can measure character positions as soon as it is built. Without a
	/// window handle GetPositionFromCharIndex has no layout to measure, and DoRTF2ALL would never
	/// end a page; so the handle is created in the constructor.
	/// </summary>
	public class RichTextBoxPlus : RichTextBox
	{
		public RichTextBoxPlus()
		{
			CreateHandle();
		}
	}
}
