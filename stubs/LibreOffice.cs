// Stand-in helper: the Word, PowerPoint and report stand-ins hand their work on to LibreOffice
// (soffice --headless --convert-to) and poppler's pdfseparate, in a working folder of their own.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Stubs
{
	internal class LibreOffice
	{
		private readonly string dir=Path.Combine(Path.GetTempPath(),"dtod-"+Guid.NewGuid().ToString("N"));
		private int steps;

		/// <summary>
		/// The file that the next step reads: at first the one given, then each step's result.
		/// </summary>
		public string File;

		/// <summary>
		/// A file name without a folder stands in the working folder.
		/// </summary>
		public LibreOffice(string file)
		{
			Directory.CreateDirectory(dir);
			File=Path.Combine(dir,Local(file));
		}

		/// <summary>
		/// Throws, as starting Word or PowerPoint does where it is not installed, when soffice is
		/// not on the PATH.
		/// </summary>
		public static void Check()
		{
			if (!Environment.GetEnvironmentVariable("PATH").Split(':').Any(d=>System.IO.File.Exists(Path.Combine(d,"soffice"))))
			{
				throw new FileNotFoundException("LibreOffice (soffice) is not installed.");
			}
		}

		/// <summary>
		/// The program gives Windows paths: its backslashes become slashes here.
		/// </summary>
		public static string Local(string path)
		{
			return path.Replace('\\','/');
		}

		/// <summary>
		/// Converts File to format ("extension" or "extension:export filter"). An HTML file is
		/// read by Writer unless another import filter is given.
		/// </summary>
		public LibreOffice Convert(string format,string infilter=null)
		{
			if (infilter==null && (File.EndsWith(".htm") || File.EndsWith(".html")))
			{
				infilter="HTML (StarWriter)";
			}
			string outDir=Path.Combine(dir,(++steps).ToString());
			Run("soffice",(infilter==null ? "" : Quote("--infilter="+infilter)+" ")+"--headless --convert-to "+Quote(format)+" --outdir "+Quote(outDir)+" "+Quote(File));
			File=Path.Combine(outDir,Path.GetFileNameWithoutExtension(File)+"."+format.Split(':')[0]);
			if (!System.IO.File.Exists(File))
			{
				throw new IOException("LibreOffice could not write "+File);
			}
			return this;
		}

		/// <summary>
		/// Copies the result to target, and the files that it refers to beside it.
		/// </summary>
		public void SaveAs(string target)
		{
			target=Path.GetFullPath(Local(target));
			foreach (string f in Directory.GetFiles(Path.GetDirectoryName(File)))
			{
				System.IO.File.Copy(f,f==File ? target : Path.Combine(Path.GetDirectoryName(target),Path.GetFileName(f)),true);
			}
			Directory.Delete(dir,true);
		}

		/// <summary>
		/// Turns each page of the PDF in File into a picture folder\Slide1.ext, Slide2.ext, ... in
		/// a folder that holds nothing else.
		/// </summary>
		public void SaveSlides(string folder,string ext)
		{
			folder=Path.GetFullPath(Local(folder));
			if (Directory.Exists(folder))
			{
				Directory.Delete(folder,true);
			}
			string pages=Path.Combine(dir,"pages");
			Directory.CreateDirectory(pages);
			Run("pdfseparate",Quote(File)+" "+Quote(Path.Combine(pages,"Slide%d.pdf")));
			Run("soffice","--infilter=draw_pdf_import --headless --convert-to "+ext+" --outdir "+Quote(folder)+" "+string.Join(" ",Directory.GetFiles(pages).Select(Quote)));
			Directory.Delete(dir,true);
		}

		private static string Quote(string arg)
		{
			return "\""+arg+"\"";
		}

		private static void Run(string program,string arguments)
		{
			using (Process p=Process.Start(new ProcessStartInfo(program,arguments){UseShellExecute=false}))
			{
				p.WaitForExit();
			}
		}
	}
}
