using System;
using System.Runtime.InteropServices;

namespace ElneRo.Windows.API
{
	/// <summary>
	/// A compound file's root or sub storage, as StgOpenStorage hands it out.
	/// </summary>
	[ComImport, Guid("0000000B-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IStorage
	{
	}

	/// <summary>
	/// The class object that CoRegisterClassObject registers.
	/// </summary>
	[ComImport, Guid("00000001-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IClassFactory
	{
	}

	/// <summary>
	/// A rectangle by its edges, as OleDraw reads it; right and bottom lie just outside.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct RECT
	{
		public int left;
		public int top;
		public int right;
		public int bottom;
	}

	/// <summary>
	/// A FORMATETC passed by pointer: a class, so that it is marshalled by reference.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public class LPFORMATETC
	{
		public short cfFormat;
		public IntPtr ptd;
		public int dwAspect;
		public int lindex;
		public int tymed;
	}
}
