/*
 * Window message numbers, offset from the WM_USER base 0x0400.
 */
namespace ElneRo.Windows.API
{
	public class Messages
	{

        public const int WM_USER = 0x0400;

        /// <summary>
        /// 0x0400 + 57 gives 0x0439.
        /// </summary>
        public const int EM_FORMATRANGE = WM_USER+57;
        public const int EM_GETOLEINTERFACE = WM_USER + 60;



	}
}
