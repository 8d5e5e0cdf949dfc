using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace  ElneRo.Windows.API
{
	/// <summary>
	/// Raw COM entry points; each HRESULT comes back as int or uint, and only zero means success,
	/// so callers must check it.
	/// </summary>
	public class Ole32
	{



		/// <summary>
		/// Opens a compound file by name. The interface comes back through the out parameter, so it
		/// is only usable when the result is zero.
		/// </summary>
		[DllImport("Ole32.dll")]
		public extern static int StgOpenStorage(
			[MarshalAs(UnmanagedType.LPWStr)]string wcsName, 
			IStorage pstgPriority, int grfMode, IntPtr snbExclude,
			int reserved, out IStorage storage);

		/// <summary>
		/// The marshaller frees the returned COM string, so lplpszProgID needs no manual release.
		/// </summary>
		[DllImport("ole32.dll")]
		public static extern int ProgIDFromCLSID(ref Guid clsid, out string lplpszProgID);

		/// <summary>
		/// Passing zero as the handle makes the call allocate its own memory. With fDeleteOnRelease
		/// true, that memory is freed when the stream is released.
		/// </summary>
		[DllImport("ole32.dll")]
		public static extern int CreateStreamOnHGlobal(int hGlobalMemHandle, bool fDeleteOnRelease, out UCOMIStream	pOutStm);



		/// <summary>
		/// Keep lpdwRegister; it is the only key CoRevokeClassObject accepts to undo this
		/// registration.
		/// </summary>
		[DllImport("ole32.dll")]
		public static extern int CoRegisterClassObject(ref Guid rclsid, [MarshalAs(UnmanagedType.Interface)] IClassFactory pUnkn, int dwClsContext, int flags, out int lpdwRegister);


		/// <summary>
		/// Call once per successful registration before the process ends.
		/// </summary>
		[DllImport("ole32.dll")]
		public static extern int CoRevokeClassObject(int dwRegister);

		/// <summary>
		/// The reserved argument must be zero.
		/// </summary>
		[DllImport("Ole32.Dll")]
		public static extern int CreateBindCtx(int reserved, out UCOMIBindCtx bindCtx);


		[DllImport("ole32.dll")]
		public static extern int CoImpersonateClient ();


        [DllImport("OLE32.dll")]
        public static extern int CoCreateGuid( out Guid dt ); 
  

        //Restores the authentication information on a thread of execution.
        [DllImport("OLE32.DLL", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
        public static extern uint CoRevertToSelf() ;

        /// <summary>
        /// Sets a general authentication information setting to be used with a specified proxy.
        /// </summary>
        /// <param name="pProxy">Pointer to the unknown proxy whose authentication information setting is being changed.</param>
        /// <param name="dwAuthnSvc">An unsigned long integer value that specifies the authentication service to use.</param>
        /// <param name="dwAuthzSvc">An unsigned long integer value that specifies the authorization service to use.</param>
        /// <param name="pServerPrincName">A pointer to a Unicode string that specifies the principal name that the client has specified for the server process. This is not the same as the user name for the call.</param>
        /// <param name="dwAuthnLevel">An unsigned long integer value that specifies the authentication level to use.</param>
        /// <param name="dwImpLevel">An unsigned long integer value that specifies the impersonation level to use.</param>
        /// <param name="pAuthInfo">A pointer to an opaque authorization data structure that contains the client identity to use.</param>
        /// <param name="dwCapabilities">An unsigned long integer value that specifies any additional client capabilities to be set.</param>
        [DllImport("OLE32.DLL", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
        public static extern uint CoSetProxyBlanket(
            IntPtr pProxy, 
            uint dwAuthnSvc, 
            uint dwAuthzSvc, 
            IntPtr pServerPrincName,
            uint dwAuthnLevel, 
            uint dwImpLevel,
            IntPtr pAuthInfo, 
            uint dwCapabilities);


                /// <summary>
        /// The OleDraw function directs an unknown drawing source to draw an object for a specified target device context.
        /// Syntax
        /// OleDraw(IntPtr pUnk, int dwAspect, IntPtr hdcDraw, ref RECT lprcBounds);
        /// Parameters
        /// pUnk
        /// A pointer to the IUnknown interface of the object to be drawn. 
        /// dwAspect
        /// An unsigned integer representing one of the DVASPECT enumeration values describing how the object should be represented. 
        /// hdcDraw
        /// An Integer handle to the target device context for the metafile on which the object is to be drawn. 
        /// lprcBounds
        /// A pointer to a RECT structure containing the rectangle in which the object should be drawn:
        /// its left, top, right and bottom edges, not a Rectangle's width and height.
        /// </summary>
             
        [DllImport("ole32.dll")]
        public static extern int OleDraw(IntPtr pUnk, int dwAspect, IntPtr hdcDraw,ref RECT lprcBounds);


        /// <summary>
        /// AsAny lets null pass as the reserved pointer. Call this before any other COM use on the
        /// thread; a repeat call on the same thread returns a nonzero success code.
        /// </summary>
        [DllImport("ole32.dll")]
         public static extern int CoInitialize( 
                 [MarshalAs(UnmanagedType.AsAny)] Object o);
        /// <summary>
        /// This is the same native export as CoImpersonateClient, under another managed name. Pair
        /// every impersonation with CoRevertToSelf.
        /// </summary>
        [DllImport("ole32.dll", EntryPoint = "CoImpersonateClient")]
        public static extern int CoImpersonateClient1 () ;
        /// <summary>
        /// The void return drops the HRESULT, so a failed impersonation is silent here.
        /// </summary>
        [DllImport("ole32.dll", EntryPoint = "CoImpersonateClient")]
        public static extern void CoImpersonateClient2 () ;
        /// <summary>
        /// Creates an embedded object from the file's contents; rclsid must be Guid.Empty
        /// (CLSID_NULL), and the object comes back through ppvObj when the result is zero.
        /// </summary>
        [DllImport("ole32.dll")]
        public static extern int OleCreateFromFile( 
            ref Guid rclsid, 
            [MarshalAs(UnmanagedType.LPWStr)]String lpszFileName, 
            ref Guid refiid, 
            Int32 renderopt, 
            LPFORMATETC  pFormatEtc,
            IntPtr pClientSite,
            IStorage pStg,
            [MarshalAs(UnmanagedType.IUnknown)] out object ppvObj);

	}
}
