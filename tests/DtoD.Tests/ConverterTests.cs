/*
 * Runs nCore's conversions end to end and checks the files they leave. Each test instance copies
 * the database and report resources into its own temporary folder, makes it the current directory
 * and constructs nCore there. Convert sets nCore's private source and target fields by reflection,
 * then calls CreateCnvID and DoCnv in that order. The poppler tools pdfinfo and pdftotext read the
 * PDFs that come out.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using ElneRo.Cnv;
using Xunit;

namespace DtoD.Tests
{
	/// <summary>
	/// Runs the jobs through nCore as Konverter.Main joins it: new nCore() in a folder that holds
	/// the program's resources, then source and target set as the two dialogs set them, then
	/// CreateCnvID and DoCnv. nCore's state is static, and xunit runs one class's tests one at a
	/// time. The folder's path is in lower case, since nCore lowercases the source path.
	/// </summary>
	public class ConverterTests : IDisposable
	{
		/// <summary>
		/// The Guid gives each test its own folder, since xunit builds a new instance of the class
		/// for every test, so no test sees another's files or database rows.
		/// </summary>
		private readonly string work=Path.Combine(Path.GetTempPath(),"dtod-test-"+Guid.NewGuid().ToString("N"));

		public ConverterTests()
		{
			Directory.CreateDirectory(work);
			foreach (string resource in new[]{"DtoD.mdb","DtoD.rpt","DtoD2.rpt"})
			{
				File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,resource),Path.Combine(work,resource));
			}
			// nCore is constructed only after the folder is current, which
			// Start_TakesTheCurrentFolderAsWorkDir relies on.
			Environment.CurrentDirectory=work;
			new nCore();
		}

		public void Dispose()
		{
			// The folder stops being the current directory before it is deleted.
			Environment.CurrentDirectory=Path.GetTempPath();
			Directory.Delete(work,true);
		}

		private static object Call(string method,params object[] args)
		{
			// Exceptions that the method throws come back wrapped in TargetInvocationException,
			// which is why the extension test reads InnerException.
			return typeof(nCore).GetMethod(method,BindingFlags.NonPublic|BindingFlags.Static).Invoke(null,args);
		}

		private int Convert(string source,string target)
		{
			typeof(nCore).GetField("srcfile",BindingFlags.NonPublic|BindingFlags.Static).SetValue(null,Work(source).ToLower());
			typeof(nCore).GetField("dstfile",BindingFlags.NonPublic|BindingFlags.Static).SetValue(null,Work(target));
			// CreateCnvID must follow both field assignments and come before DoCnv. DoCnv returns
			// 0 where a conversion ran and 1 for a pair of formats that nCore does not handle.
			Call("CreateCnvID");
			return nCore.DoCnv();
		}

		private string Work(string file)
		{
			return Path.Combine(work,file);
		}

		private static string Poppler(string tool,string file)
		{
			// pdftotext is given "-" as its output file so the text arrives on standard output, as
			// pdfinfo's report already does.
			ProcessStartInfo start=new ProcessStartInfo(tool,"\""+file+"\""+(tool=="pdftotext" ? " -" : "")){UseShellExecute=false,RedirectStandardOutput=true};
			using (Process p=Process.Start(start))
			{
				return p.StandardOutput.ReadToEnd();
			}
		}

		private static int Pages(string pdf)
		{
			// A line such as "Pages:          2" loses its six-character label, and Trim leaves
			// "2".
			return int.Parse(Poppler("pdfinfo",pdf).Split('\n').First(l=>l.StartsWith("Pages:")).Substring(6).Trim());
		}

		private void MakePicture(string file)
		{
			using (Bitmap picture=new Bitmap(120,80))
			{
				// A blue ellipse on a 120 by 80 bitmap gives the later size checks known
				// dimensions to compare against.
				Graphics.FromImage(picture).FillEllipse(Brushes.Blue,10,10,100,60);
				picture.Save(Work(file),ImageFormat.Png);
			}
		}

		/// <summary>
		/// A presentation of two slides, made from an HTML document of two pages.
		/// </summary>
		private void MakePresentation(string file)
		{
			File.WriteAllText(Work("deck.htm"),"<html><body><p>First slide</p><p style=\"page-break-before: always\">Second slide</p></body></html>");
			// The presentation comes from nCore's own HTML to PPT conversion, so the PowerPoint
			// tests also fail if that step returns anything other than 0.
			Assert.Equal(0,Convert("deck.htm",file));
		}

		[Fact]
		public void Start_TakesTheCurrentFolderAsWorkDir()
		{
			Assert.Equal(work,typeof(nCore).GetField("WorkDir",BindingFlags.NonPublic|BindingFlags.Static).GetValue(null));
		}

		[Fact]
		public void Extension_TextAfterTheLastDotPicksTheFormat()
		{
			Assert.Equal((int)nCore.Cnvs.HTM,Call("IDentExt","a.b.htm"));
			Assert.Equal((int)nCore.Cnvs.HTM,Call("IDentExt","page.HTML"));
			Exception unknown=Assert.Throws<TargetInvocationException>(()=>Call("IDentExt","a.xyz")).InnerException;
			Assert.Equal("Erweiterung unbekannt.",unknown.Message);
			Exception missing=Assert.Throws<TargetInvocationException>(()=>Call("IDentExt","readme")).InnerException;
			Assert.Equal("Mindestens eine Datei Erweiterung fehlt.",missing.Message);
		}

		[Fact]
		public void PairWithNoCase_ReturnsOneAndWritesNothing()
		{
			File.WriteAllText(Work("a.txt"),"text");
			Assert.Equal(1,Convert("a.txt","a.ppt"));
			Assert.False(File.Exists(Work("a.ppt")));
		}

		[Fact]
		public void Word_RtfToHtm_KeepsTheText()
		{
			File.WriteAllText(Work("letter.rtf"),@"{\rtf1\ansi Dear reader of DtoD\par}");
			Assert.Equal(0,Convert("letter.rtf","letter.htm"));
			Assert.Contains("Dear reader of DtoD",File.ReadAllText(Work("letter.htm")));
		}

		[Fact]
		public void PowerPoint_HtmToPptToWmf_GivesOnePictureASlide()
		{
			MakePresentation("deck.ppt");
			Assert.Equal(0,Convert("deck.ppt","slides.wmf"));
			Assert.Equal(new[]{"Slide1.wmf","Slide2.wmf"},Directory.GetFiles(Work("slides.wmf")).Select(Path.GetFileName).OrderBy(f=>f));
		}

		[Fact]
		public void PowerPoint_PptToPdf_GivesOnePageASlide()
		{
			MakePresentation("deck.ppt");
			Assert.Equal(0,Convert("deck.ppt","deck.pdf"));
			Assert.Equal(2,Pages(Work("deck.pdf")));
		}

		[Fact]
		public void Picture_PngToBmp_KeepsTheSize()
		{
			MakePicture("photo.png");
			Assert.Equal(0,Convert("photo.png","photo.bmp"));
			using (Image bmp=Image.FromFile(Work("photo.bmp")))
			{
				Assert.Equal(ImageFormat.Bmp.Guid,bmp.RawFormat.Guid);
				Assert.Equal(new Size(120,80),bmp.Size);
			}
		}

		[Fact]
		public void Picture_PngToEmf_WritesAMetafile()
		{
			MakePicture("photo.png");
			Assert.Equal(0,Convert("photo.png","photo.emf"));
			using (Image emf=Image.FromFile(Work("photo.emf")))
			{
				Assert.Equal(ImageFormat.Emf.Guid,emf.RawFormat.Guid);
			}
		}

		[Fact]
		public void Picture_PngToPdf_GivesOnePage()
		{
			MakePicture("photo.png");
			Assert.Equal(0,Convert("photo.png","photo.pdf"));
			Assert.Equal(1,Pages(Work("photo.pdf")));
		}

		[Fact]
		public void Document_LongRtfToPdf_GivesEveryPage()
		{
			// 120 paragraphs run past one page, and finding the last line proves that the final
			// page was kept.
			File.WriteAllText(Work("long.rtf"),@"{\rtf1\ansi "+string.Concat(Enumerable.Range(1,120).Select(n=>"Line number "+n+@"\par "))+"}");
			Assert.Equal(0,Convert("long.rtf","long.pdf"));
			Assert.True(Pages(Work("long.pdf"))>1);
			Assert.Contains("Line number 120",Poppler("pdftotext",Work("long.pdf")));
		}

		[Fact]
		public void PPTInsertHelper_StoresSlide10AfterSlide2()
		{
			Directory.CreateDirectory(Work("temp"));
			for (byte n=1;n<=10;n++)
			{
				// Each slide's single byte holds its number, so the order in the database can be
				// read back from the stored bytes.
				File.WriteAllBytes(Work("temp\\Slide"+n+".emf"),new[]{n});
			}
			nCoreHlp.EmptyDB(Work("DtoD.mdb"));
			nCoreHlp.PPTInsertHelper(work,"DtoD.mdb");
			DataSet db=new DataSet();
			db.ReadXml(Work("DtoD.mdb"));
			// Rows sorted by Page must give bytes 1 to 10. Sorting by name length first puts
			// Slide1 to Slide9, all nine characters plus the folder, ahead of Slide10, so plain
			// ordinal order would instead place Slide10 second.
			Assert.Equal(Enumerable.Range(1,10),db.Tables[0].Select("","Page").Select(r=>(int)((byte[])r[1])[0]));
		}
	}
}
