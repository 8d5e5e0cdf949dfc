// Stand-in for PowerPoint's and Office's interop assemblies: PowerPoint is a host program that
// these machines lack. It has only the members that nCore calls, and hands the presentations on
// to LibreOffice, through PDF where slides are made from a document or saved as pictures.
using Microsoft.Office.Core;
using Stubs;

namespace Microsoft.Office.Core
{
	public enum MsoTriState {msoFalse};
}

namespace Microsoft.Office.Interop.PowerPoint
{
	public enum PpSaveAsFileType {ppSaveAsPresentation,ppSaveAsHTML,ppSaveAsMetaFile,ppSaveAsEMF};

	public class Application
	{
		public Presentations Presentations=new Presentations();

		public void Quit()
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

	public class Presentations
	{
		public Presentation Open(string FileName,MsoTriState flag1,MsoTriState flag2,MsoTriState flag3)
		{
			return new Presentation(FileName);
		}
	}

	public class Presentation
	{
		private readonly string file;

		internal Presentation(string file)
		{
			this.file=file;
		}

		/// <summary>
		/// A presentation or HTML is written to FileName; pictures go into a folder FileName
		/// that holds one a slide: Slide1.wmf or .emf, Slide2 ...
		/// </summary>
		public void SaveAs(string FileName,PpSaveAsFileType FileFormat,MsoTriState flag)
		{
			LibreOffice lo=new LibreOffice(file);
			switch (FileFormat)
			{
				case PpSaveAsFileType.ppSaveAsPresentation:
					lo.Convert("pdf").Convert("ppt","impress_pdf_import").SaveAs(FileName);
					break;
				case PpSaveAsFileType.ppSaveAsHTML:
					lo.Convert("html:impress_html_Export").SaveAs(FileName);
					break;
				default:
					lo.Convert("pdf").SaveSlides(FileName,FileFormat==PpSaveAsFileType.ppSaveAsEMF ? "emf" : "wmf");
					break;
			}
		}
	}
}
