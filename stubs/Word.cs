// Stand-in for Word's interop assembly: Word is a host program that these machines lack. It has
// only the members that nCore calls, and hands the documents on to LibreOffice Writer.
using Stubs;

namespace Microsoft.Office.Interop.Word
{
	public enum WdSaveFormat {wdFormatDocument,wdFormatRTF,wdFormatHTML,wdFormatFilteredHTML,wdFormatDOSTextLineBreaks};

	public class Application
	{
		public bool Visible;
		public Documents Documents=new Documents();

		public Document ActiveDocument
		{
			get { return Documents.Active; }
		}

		public void Quit(ref object option1,ref object option2,ref object option3)
		{
		}
	}

	public class ApplicationClass : Application
	{
		public ApplicationClass()
		{
			LibreOffice.Check();
		}
	}

	public class Documents
	{
		internal Document Active;

		/// <summary>
		/// Opens FileName as the active document; nCore leaves every option at its default.
		/// </summary>
		public Document Open(ref object FileName,ref object o1,ref object o2,ref object o3,ref object o4,ref object o5,ref object o6,ref object o7,ref object o8,ref object o9,ref object o10,ref object o11,ref object o12,ref object o13,ref object o14)
		{
			return Active=new Document((string)FileName);
		}
	}

	public class Document
	{
		private readonly string file;

		internal Document(string file)
		{
			this.file=file;
		}

		/// <summary>
		/// Writes the document to FileName in FileFormat; DOS text has CR LF line ends.
		/// </summary>
		public void SaveAs(ref object FileName,ref object FileFormat,ref object o1,ref object o2,ref object o3,ref object o4,ref object o5,ref object o6,ref object o7,ref object o8,ref object o9,ref object o10,ref object o11,ref object o12,ref object o13,ref object o14)
		{
			string[] formats={"doc:MS Word 97","rtf:Rich Text Format","html:HTML (StarWriter)","html:HTML (StarWriter)","txt:Text (encoded):IBM_850,CRLF"};
			new LibreOffice(file).Convert(formats[(int)(WdSaveFormat)FileFormat]).SaveAs((string)FileName);
		}
	}
}
