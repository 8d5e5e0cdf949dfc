/*
 * Gives managed code the Win32 SendMessage call, to pair with the message constants in Messages.
 */
using System;
using System.Runtime.InteropServices;


namespace ElneRo.Windows.API
{
	public class User32
	{

        [DllImport("User32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int SendMessage(	IntPtr hWnd,  int message, IntPtr wParam, IntPtr lParam);


	}
}
