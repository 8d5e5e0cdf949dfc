/*
 * Converts one user-chosen file to another format through Word and PowerPoint COM interop,
 * System.Drawing and Crystal Reports export. SourceFile stores the lowercased source path in
 * srcfile. DestinationFile stores dstfile and turns both extensions into the conversion ID CnvID.
 * DoCnv then dispatches on CnvID to one private Do method. Document pairs are one Open and SaveAs,
 * while image and paginated-text targets go through EMF files loaded into DtoD.mdb and exported by
 * a report. All state is static, so the calls must come in that order, one conversion at a time,
 * after the constructor has set WorkDir.
 */
using System;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;
using PowerPoint=Microsoft.Office.Interop.PowerPoint;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using CrystalDecisions.Shared;
using ElneRo.Cnv;
using ElneRo.Windows;


namespace ElneRo.Cnv
{
	public class nCore
	{
		/// <summary>
		/// Each value is one byte of a conversion ID: the source goes in the high byte and the
		/// target in the low byte. Values run from 0 to 15, so both fit in eight bits. IDentExt
		/// maps file extensions onto these values.
		/// </summary>
		public enum Cnvs {TXT=0,RTF,DOC,HTM,PPT,PDF,GIF,WMF,EMF,BMP,EXIF,ICO,JPG,PNG,TIF,XLS};

		/// <summary>
		/// A conversion ID is source*256+target, the value CreateCnvID builds.
		/// </summary>
		private const int HTM2HTM=(int)Cnvs.HTM*256+(int)Cnvs.HTM;
		/// <summary>
		/// Worked example: HTM is 3 and DOC is 2, so HTM2DOC is 3*256+2 = 770. CreateCnvID computes
		/// the same value as 3&lt;&lt;8|2 for a .htm source and a .doc target.
		/// </summary>
		private const int HTM2DOC=(int)Cnvs.HTM*256+(int)Cnvs.DOC;
		private const int DOC2HTM=(int)Cnvs.DOC*256+(int)Cnvs.HTM;
		private const int PPT2PDF=(int)Cnvs.PPT*256+(int)Cnvs.PDF;
		private const int PPT2WMF=(int)Cnvs.PPT*256+(int)Cnvs.WMF;
		private const int TXT2TXT=(int)Cnvs.TXT*256+(int)Cnvs.TXT;
		private const int DOC2RTF=(int)Cnvs.DOC*256+(int)Cnvs.RTF;
		private const int HTM2RTF=(int)Cnvs.HTM*256+(int)Cnvs.RTF;
		private const int RTF2HTM=(int)Cnvs.RTF*256+(int)Cnvs.HTM;
		private const int RTF2DOC=(int)Cnvs.RTF*256+(int)Cnvs.DOC;
		private const int GIF2EMF=(int)Cnvs.GIF*256+(int)Cnvs.EMF;
		private const int BMP2EMF=(int)Cnvs.BMP*256+(int)Cnvs.EMF;
		private const int EXIF2EMF=(int)Cnvs.EXIF*256+(int)Cnvs.EMF;
		private const int ICO2EMF=(int)Cnvs.ICO*256+(int)Cnvs.EMF;
		private const int JPG2EMF=(int)Cnvs.JPG*256+(int)Cnvs.EMF;
		private const int PNG2EMF=(int)Cnvs.PNG*256+(int)Cnvs.EMF;
		private const int TIF2EMF=(int)Cnvs.TIF*256+(int)Cnvs.EMF;
		private const int WMF2EMF=(int)Cnvs.WMF*256+(int)Cnvs.EMF;

		private const int GIF2BMP=(int)Cnvs.GIF*256+(int)Cnvs.BMP;
		private const int BMP2BMP=(int)Cnvs.BMP*256+(int)Cnvs.BMP;
		private const int EXIF2BMP=(int)Cnvs.EXIF*256+(int)Cnvs.BMP;
		private const int ICO2BMP=(int)Cnvs.ICO*256+(int)Cnvs.BMP;
		private const int JPG2BMP=(int)Cnvs.JPG*256+(int)Cnvs.BMP;
		private const int PNG2BMP=(int)Cnvs.PNG*256+(int)Cnvs.BMP;
		private const int TIF2BMP=(int)Cnvs.TIF*256+(int)Cnvs.BMP;
		private const int WMF2BMP=(int)Cnvs.WMF*256+(int)Cnvs.BMP;
		private const int EMF2BMP=(int)Cnvs.EMF*256+(int)Cnvs.BMP;

		private const int PPT2HTM=(int)Cnvs.PPT*256+(int)Cnvs.HTM;
		private const int HTM2PPT=(int)Cnvs.HTM*256+(int)Cnvs.PPT;

		private const int GIF2PDF=(int)Cnvs.GIF*256+(int)Cnvs.PDF;
		private const int BMP2PDF=(int)Cnvs.BMP*256+(int)Cnvs.PDF;
		private const int EXIF2PDF=(int)Cnvs.EXIF*256+(int)Cnvs.PDF;
		private const int ICO2PDF=(int)Cnvs.ICO*256+(int)Cnvs.PDF;
		private const int JPG2PDF=(int)Cnvs.JPG*256+(int)Cnvs.PDF;
		private const int PNG2PDF=(int)Cnvs.PNG*256+(int)Cnvs.PDF;
		private const int TIF2PDF=(int)Cnvs.TIF*256+(int)Cnvs.PDF;
		private const int WMF2PDF=(int)Cnvs.WMF*256+(int)Cnvs.PDF;
		private const int EMF2PDF=(int)Cnvs.EMF*256+(int)Cnvs.PDF;

		private const int GIF2RTF=(int)Cnvs.GIF*256+(int)Cnvs.RTF;
		private const int BMP2RTF=(int)Cnvs.BMP*256+(int)Cnvs.RTF;
		private const int EXIF2RTF=(int)Cnvs.EXIF*256+(int)Cnvs.RTF;
		private const int ICO2RTF=(int)Cnvs.ICO*256+(int)Cnvs.RTF;
		private const int JPG2RTF=(int)Cnvs.JPG*256+(int)Cnvs.RTF;
		private const int PNG2RTF=(int)Cnvs.PNG*256+(int)Cnvs.RTF;
		private const int TIF2RTF=(int)Cnvs.TIF*256+(int)Cnvs.RTF;
		private const int WMF2RTF=(int)Cnvs.WMF*256+(int)Cnvs.RTF;
		private const int EMF2RTF=(int)Cnvs.EMF*256+(int)Cnvs.RTF;

		private const int GIF2HTM=(int)Cnvs.GIF*256+(int)Cnvs.HTM;
		private const int BMP2HTM=(int)Cnvs.BMP*256+(int)Cnvs.HTM;
		private const int EXIF2HTM=(int)Cnvs.EXIF*256+(int)Cnvs.HTM;
		private const int ICO2HTM=(int)Cnvs.ICO*256+(int)Cnvs.HTM;
		private const int JPG2HTM=(int)Cnvs.JPG*256+(int)Cnvs.HTM;
		private const int PNG2HTM=(int)Cnvs.PNG*256+(int)Cnvs.HTM;
		private const int TIF2HTM=(int)Cnvs.TIF*256+(int)Cnvs.HTM;
		private const int WMF2HTM=(int)Cnvs.WMF*256+(int)Cnvs.HTM;
		private const int EMF2HTM=(int)Cnvs.EMF*256+(int)Cnvs.HTM;

		private const int HTM2PDF=(int)Cnvs.HTM*256+(int)Cnvs.PDF;
		private const int DOC2PDF=(int)Cnvs.DOC*256+(int)Cnvs.PDF;
		private const int RTF2PDF=(int)Cnvs.RTF*256+(int)Cnvs.PDF;
		private const int TXT2PDF=(int)Cnvs.TXT*256+(int)Cnvs.PDF;

		private const int HTM2XLS=(int)Cnvs.HTM*256+(int)Cnvs.XLS;
		private const int DOC2XLS=(int)Cnvs.DOC*256+(int)Cnvs.XLS;
		private const int TXT2XLS=(int)Cnvs.TXT*256+(int)Cnvs.XLS;

		/// <summary>
		/// Set only by CreateCnvID. Until DestinationFile succeeds it keeps its default 0, which is
		/// also the TXT2TXT value, so DoCnv depends on that call having returned 0 first.
		/// </summary>
		private static int CnvID;
		/// <summary>
		/// Type.Missing, passed by ref for the optional arguments of Word's Quit in the
		/// constructor. The Do methods use their own local copy instead.
		/// </summary>
		private static Object Unknown = System.Type.Missing;
		/// <summary>
		/// Full path of the file to convert, lowercased by SourceFile. DoHTM2PDF and DoHTM2XLS
		/// overwrite it with a temporary RTF path. DoRTF2ALL reads it directly instead of taking a
		/// parameter.
		/// </summary>
		private static string srcfile=null;
		/// <summary>
		/// Output path chosen in DestinationFile. Every Do method writes its final result here,
		/// either through SaveAs or as the Crystal Reports disk destination.
		/// </summary>
		private static string dstfile=null;
		/// <summary>
		/// File name only; it is joined to WorkDir for every nCoreHlp call. The report table
		/// locations spell DtoD.mdb out literally, so the two must stay equal.
		/// </summary>
		private static string Database="DtoD.mdb";
		/// <summary>
		/// Start folder for both dialogs, and home of all temporary files, the database and the
		/// .rpt reports. It stays C:\ until the constructor replaces it with the current directory.
		/// </summary>
		private static string WorkDir="C:\\";

		/// <summary>
		/// Shows the message, then ends the whole process with exit code 0. No caller regains
		/// control after an error reported here.
		/// </summary>
		public static void ErrorHalt(string str)
		{
			MessageBox.Show(str);
			Environment.Exit(0);
		}

		/// <summary>
		/// Asks the user for the source file. Returns 0 and sets srcfile when a file is chosen, and
		/// returns 1 when the dialog is cancelled, leaving srcfile unchanged.
		/// </summary>
		public static int SourceFile()
		{
			OpenFileDialog oFD1=new OpenFileDialog();
			// Each filter entry is a label|pattern pair joined by |. The entry the user picks
			// plays no later role, because the conversion is chosen from the selected file's
			// extension.
			oFD1.Filter="Text Datei (*.txt)|*.txt";
			oFD1.Filter+="|Rich Text Format (*.rtf)|*.rtf";
			oFD1.Filter+="|Word Dokument (*.doc)|*.doc";
			oFD1.Filter+="|HyperText Markup Language Datein(*.htm*)|*.htm*";
			oFD1.Filter+="|PowerPoint Datein(*.ppt)|*.ppt";
			oFD1.Filter+="|Windows Meta File Datein(AutoCAD)(*.wmf)|*.wmf";
			oFD1.Filter+="|Erweiterte Meta File Datein(*.emf)|*.emf";
			oFD1.Filter+="|Windows Bitmap(*.bmp)|*.bmp";
			oFD1.Filter+="|Exchangeable Image File Format(*.exif)|*.exif";
			oFD1.Filter+="|Windows Icon(*.ico)|*.ico";
			oFD1.Filter+="|Joint Photographic Experts Group(*.jpg)|*.jpg";
			oFD1.Filter+="|Portable Network Graphics(*.png)|*.png";
			oFD1.Filter+="|Tagged Image File Format(*.tif)|*.tif";
			oFD1.Filter+="|Microsoft Exel Datei(*.xls)|*.xls";
			oFD1.InitialDirectory=WorkDir;
			oFD1.DefaultExt="txt";

			if (oFD1.ShowDialog() == DialogResult.OK)
			{
				// Only the first selected name is kept, stored in lower case. Word, PowerPoint and
				// the image loaders all later open this lowercased path.
				srcfile = oFD1.FileNames[0].ToLower();
				oFD1.Dispose();

				return 0;
			}

			oFD1.Dispose();

			return 1;
		}
		/// <summary>
		/// Maps the text after the last dot of a path to a Cnvs value. It throws for an unknown
		/// extension or for a path with no dot, and CreateCnvID turns either exception into
		/// ErrorHalt.
		/// </summary>
		private static int IDentExt(string Filename)
		{
			if (Filename.LastIndexOf(".")!=-1)
			{
				// The last dot anywhere in the path counts. For example, c:\my.dir\notes yields
				// dir\notes and throws as unknown, page.HTML yields html and maps to HTM (3), and
				// a.tar.gz yields only gz.
				string m = Filename.Substring(Filename.LastIndexOf(".")+1);

				switch (m.ToLower())
				{
					case "txt": return (int)Cnvs.TXT;
					case "rtf": return (int)Cnvs.RTF;
					case "doc": return (int)Cnvs.DOC;
					case "htm": return (int)Cnvs.HTM;
					case "html": return (int)Cnvs.HTM;
					case "ppt": return (int)Cnvs.PPT;
					case "pdf": return (int)Cnvs.PDF;
					case "gif": return (int)Cnvs.GIF;
					case "wmf": return (int)Cnvs.WMF;
					case "emf": return (int)Cnvs.EMF;
					case "bmp": return (int)Cnvs.BMP;
					case "exif": return (int)Cnvs.EXIF;
					case "ico": return (int)Cnvs.ICO;
					case "jpg": return (int)Cnvs.JPG;
					case "png": return (int)Cnvs.PNG;
					case "tif": return (int)Cnvs.TIF;
					case "xls": return (int)Cnvs.XLS;
					default:
						throw new Exception("Erweiterung unbekannt.");
				}
			}
			else
			{
				throw new Exception("Mindestens eine Datei Erweiterung fehlt.");
			}
		}

		/// <summary>
		/// Builds CnvID from srcfile and dstfile and returns 0. If either extension is missing or
		/// unknown, ErrorHalt shows the exception text and the process ends.
		/// </summary>
		private static int CreateCnvID()
		{
			try
			{
				// The shift puts the source value in the high byte and OR adds the target; since
				// targets are at most 15, this equals source*256+target. Example: a .png (13)
				// source and a .pdf (5) target give 13<<8|5 = 3333, the PNG2PDF constant.
				CnvID=IDentExt(srcfile)<<8|IDentExt(dstfile);
			}
			catch(Exception e)
			{
				ErrorHalt(e.ToString());
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Asks for the output path, then builds CnvID. Returns 1 on cancel or when srcfile is
		/// still null, and returns 0 once both paths are set and the ID is built. An unknown
		/// extension ends the process inside CreateCnvID.
		/// </summary>
		public static int DestinationFile()
		{
			SaveFileDialog sFD1=new SaveFileDialog();
			sFD1.Filter="Text Datei (*.txt)|*.txt";
			sFD1.Filter+="|Rich Text Format (*.rtf)|*.rtf";
			sFD1.Filter+="|Word Dokument (*.doc)|*.doc";
			sFD1.Filter+="|HyperText Markup Language Datein(*.htm)|*.htm";
			sFD1.Filter+="|PowerPoint Datein(*.ppt)|*.ppt";
			sFD1.Filter+="|Portables Dokumenten Format(*.pdf)|*.pdf";
			sFD1.Filter+="|Windows Meta File Datein(*.wmf)|*.wmf";
			sFD1.Filter+="|Erweiterte Meta File Datein(*.emf)|*.emf";
			sFD1.Filter+="|Windows Bitmap(*.bmp)|*.bmp";
			sFD1.Filter+="|Exchangeable Image File Format(*.exif)|*.exif";
			sFD1.Filter+="|Windows Icon(*.ico)|*.ico";
			sFD1.Filter+="|Joint Photographic Experts Group(*.jpg)|*.jpg";
			sFD1.Filter+="|Portable Network Graphics(*.png)|*.png";
			sFD1.Filter+="|Tagged Image File Format(*.tif)|*.tif";
			sFD1.Filter+="|Microsoft Exel Datei(*.xls)|*.xls";
			sFD1.InitialDirectory=WorkDir;
			sFD1.DefaultExt="txt";
			if (sFD1.ShowDialog() == DialogResult.OK)
			{
				// Without a source there is nothing to pair, so the chosen destination is
				// discarded and 1 is returned. SourceFile must therefore succeed before this
				// method is called.
				if (srcfile==null)
				{
					sFD1.Dispose();
					return 1;
				}
				else
				{
					// Unlike srcfile, this path keeps its original case.
					dstfile=sFD1.FileName;
				}

				// A return of 0 here means dstfile and CnvID are both ready for DoCnv.
				if(CreateCnvID()!=0)
				{
					sFD1.Dispose();
					return 1;
				}

				sFD1.Dispose();

				return 0;
			}

			sFD1.Dispose();

			return 1;
		}

		/// <summary>
		/// Starts and quits Word and PowerPoint once to confirm that the Office interop classes can
		/// be created. Any failure shows the exception and ends the process; only after this check
		/// is WorkDir moved to the current directory.
		/// </summary>
		public nCore()
		{
			try
			{
				Word.Application oWord=new Word.ApplicationClass();
				oWord.Visible=false;
				oWord.Quit(ref Unknown, ref Unknown, ref Unknown);
				PowerPoint.Application oPPT=new PowerPoint.ApplicationClass();
				oPPT.Quit();
			}
			catch(Exception e)
			{
				ErrorHalt(e.ToString()+"\nOffice nicht richtig Installiert,\nterminiere Programm.");
			}
			// From here on, every temporary file, DtoD.mdb and the .rpt files are resolved in the
			// current directory. Those files must sit there, and the directory must accept writes.
			WorkDir=System.Environment.CurrentDirectory;
		}

		/// <summary>
		/// Runs the conversion selected by CnvID. Returns 0 after the chosen Do method finishes and
		/// 1 when the pair has no case. Exceptions from the Do methods are not caught here and
		/// reach the caller.
		/// </summary>
		public static int DoCnv()
		{
			// Example: a .doc source (2) and a .htm target (3) give 515, which is DOC2HTM and runs
			// DoDOC2HTM. A .doc to .doc pair gives 514, matches no case and returns 1.
			switch (CnvID)
			{
				case HTM2HTM:
					DoHTM2HTM();
					break;
				case HTM2DOC:
					DoHTM2DOC();
					break;
				case DOC2HTM:
					DoDOC2HTM();
					break;
				case PPT2PDF:
					DoPPT2PDF();
					break;
				case PPT2WMF:
					DoPPT2WMF();
					break;
				case TXT2TXT:
					DoTXT2TXT();
					break;
				case DOC2RTF:
					DoDOC2RTF();
					break;
				case HTM2RTF:
					DoHTM2RTF();
					break;
				case RTF2HTM:
					DoRTF2HTM();
					break;
				case RTF2DOC:
					DoRTF2DOC();
					break;
				// RTF sources go straight to the paginating exporter with PDF output. srcfile
				// already names an RTF file, so no Word pre-conversion step is needed.
				case RTF2PDF:
					DoRTF2ALL(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat);
					break;
				// Every image or metafile source converting to EMF shares DoALL2EMF. The same
				// grouping applies to BMP, PDF, RTF and HTM targets, where only the target decides
				// which method runs.
				case GIF2EMF:
					DoALL2EMF();
					break;
				case BMP2EMF:
					DoALL2EMF();
					break;
				case EXIF2EMF:
					DoALL2EMF();
					break;
				case ICO2EMF:
					DoALL2EMF();
					break;
				case JPG2EMF:
					DoALL2EMF();
					break;
				case PNG2EMF:
					DoALL2EMF();
					break;
				case TIF2EMF:
					DoALL2EMF();
					break;
				case WMF2EMF:
					DoALL2EMF();
					break;
				case GIF2BMP:
					DoALL2BMP();
					break;
				case BMP2BMP:
					DoALL2BMP();
					break;
				case EXIF2BMP:
					DoALL2BMP();
					break;
				case ICO2BMP:
					DoALL2BMP();
					break;
				case JPG2BMP:
					DoALL2BMP();
					break;
				case PNG2BMP:
					DoALL2BMP();
					break;
				case TIF2BMP:
					DoALL2BMP();
					break;
				case WMF2BMP:
					DoALL2BMP();
					break;
				case EMF2BMP:
					DoALL2BMP();
					break;
				case PPT2HTM:
					DoPPT2HTM();
					break;
				case HTM2PPT:
					DoHTM2PPT();
					break;
				case GIF2PDF:
					DoALL2PDF();
					break;
				case BMP2PDF:
					DoALL2PDF();
					break;
				case EXIF2PDF:
					DoALL2PDF();
					break;
				case ICO2PDF:
					DoALL2PDF();
					break;
				case JPG2PDF:
					DoALL2PDF();
					break;
				case PNG2PDF:
					DoALL2PDF();
					break;
				case TIF2PDF:
					DoALL2PDF();
					break;
				case WMF2PDF:
					DoALL2PDF();
					break;
				case EMF2PDF:
					DoALL2PDF();
					break;
				case GIF2RTF:
					DoALL2RTF();
					break;
				case BMP2RTF:
					DoALL2RTF();
					break;
				case EXIF2RTF:
					DoALL2RTF();
					break;
				case ICO2RTF:
					DoALL2RTF();
					break;
				case JPG2RTF:
					DoALL2RTF();
					break;
				case PNG2RTF:
					DoALL2RTF();
					break;
				case TIF2RTF:
					DoALL2RTF();
					break;
				case WMF2RTF:
					DoALL2RTF();
					break;
				case EMF2RTF:
					DoALL2RTF();
					break;
				case GIF2HTM:
					DoALL2HTM();
					break;
				case BMP2HTM:
					DoALL2HTM();
					break;
				case EXIF2HTM:
					DoALL2HTM();
					break;
				case ICO2HTM:
					DoALL2HTM();
					break;
				case JPG2HTM:
					DoALL2HTM();
					break;
				case PNG2HTM:
					DoALL2HTM();
					break;
				case TIF2HTM:
					DoALL2HTM();
					break;
				case WMF2HTM:
					DoALL2HTM();
					break;
				case EMF2HTM:
					DoALL2HTM();
					break;
				case HTM2PDF:
					DoHTM2PDF();
					break;
				// DOC and TXT sources reuse DoHTM2PDF, which lets Word open whatever srcfile holds
				// and resave it as RTF before pagination. The XLS cases below do the same with
				// DoHTM2XLS.
				case DOC2PDF:
					DoHTM2PDF();
					break;
				case TXT2PDF:
					DoHTM2PDF();
					break;
				case HTM2XLS:
					DoHTM2XLS();
					break;
				case DOC2XLS:
					DoHTM2XLS();
					break;
				case TXT2XLS:
					DoHTM2XLS();
					break;
				// Any ID not listed, including pairs whose extensions were both recognised,
				// returns 1 without touching any file.
				default:
					return 1;
			}
			return 0;
		}
		/// <summary>
		/// Converts srcfile to an Excel export in three steps. Word resaves it as
		/// WorkDir\temp2.rtf, DoRTF2ALL paginates that RTF into EMF pages and exports the report as
		/// Excel, and the temporary RTF is deleted afterwards.
		/// </summary>
		private static void DoHTM2XLS()
		{
			object objUnknown=System.Type.Missing;
			Word.Application newApp=new Word.ApplicationClass();
			newApp.Visible=false;
			object FileName=srcfile;
			// The name temp2.rtf differs from temp.rtf because DoRTF2ALL writes each page to
			// temp.rtf and reloads srcfile for every page. If srcfile were temp.rtf, the first
			// page would overwrite the full text.
			object SavePath=WorkDir+@"\temp2.rtf";
			// srcfile must point at the temporary RTF before DoRTF2ALL runs, because DoRTF2ALL
			// reads srcfile rather than taking a parameter. After this, srcfile no longer names
			// the user's file.
			srcfile=WorkDir+@"\temp2.rtf";
			newApp.Documents.Open(ref FileName,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown);
			object SaveFormat=Word.WdSaveFormat.wdFormatRTF;
			newApp.ActiveDocument.SaveAs(ref SavePath,ref SaveFormat,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown);
			// Word is closed before DoRTF2ALL starts its own Word and PowerPoint instances for
			// each page.
			newApp.Quit(ref objUnknown, ref objUnknown, ref objUnknown);

			DoRTF2ALL(CrystalDecisions.Shared.ExportFormatType.Excel);

			// Deleted only after the export, since DoRTF2ALL reloads this file on every page.
			File.Delete(WorkDir+@"\temp2.rtf");
		}
		/// <summary>
		/// Turns one image into an HTML export. The image goes through nCoreHlp.SaveEMF to
		/// WorkDir\temp.emf, the database is emptied and given that file as page 1, and DtoD.rpt is
		/// exported as HTML 4.0 to dstfile.
		/// </summary>
		private static void DoALL2HTM()
		{

			// Image.FromFile keeps the source file locked until Dispose. Disposing right after the
			// EMF step releases the file before the database and report work begins.
			System.Drawing.Image myIMG=System.Drawing.Image.FromFile(srcfile);
			nCoreHlp.SaveEMF(myIMG,Path.Combine(WorkDir,"temp.emf"));
			myIMG.Dispose();
			
			// Emptying the table first leaves only this image in it, so the report exports a
			// single page. Page number 1 matches the first page number DoRTF2ALL uses.
			nCoreHlp.EmptyDB(WorkDir+"\\"+Database);
			nCoreHlp.InsertDB(WorkDir+"\\"+Database,WorkDir+"\\temp.emf",1);
			
			CrystalDecisions.CrystalReports.Engine.ReportDocument myRePo=new CrystalDecisions.CrystalReports.Engine.ReportDocument();
			myRePo.Load(WorkDir+"\\DtoD.rpt");

			// The report's table is pointed at the database in WorkDir before export, so the
			// report reads the row just inserted.
			myRePo.Database.Tables[0].Location=WorkDir+"\\DtoD.mdb";
			myRePo.ExportOptions.ExportFormatType=CrystalDecisions.Shared.ExportFormatType.HTML40;
			myRePo.ExportOptions.ExportDestinationType=CrystalDecisions.Shared.ExportDestinationType.DiskFile;

			// With the DiskFile destination type, Crystal Reports takes the output path from these
			// options, so the export writes directly to dstfile.
			CrystalDecisions.Shared.DiskFileDestinationOptions myDFD=new CrystalDecisions.Shared.DiskFileDestinationOptions();
			
			myDFD.DiskFileName=dstfile;
			myRePo.ExportOptions.DestinationOptions=myDFD;

			myRePo.Export();

			myRePo.Close();
		
			// Only the temporary EMF is removed. The database keeps the inserted row until the
			// next EmptyDB.
			File.Delete(WorkDir+"\\temp.emf");
		}
		/// <summary>
		/// Follows the same steps as DoALL2HTM, but exports the report as Rich Text to dstfile.
		/// </summary>
		private static void DoALL2RTF()
		{
			
			System.Drawing.Image myIMG=System.Drawing.Image.FromFile(srcfile);
			nCoreHlp.SaveEMF(myIMG,Path.Combine(WorkDir,"temp.emf"));
			myIMG.Dispose();
			
			nCoreHlp.EmptyDB(WorkDir+"\\"+Database);
			nCoreHlp.InsertDB(WorkDir+"\\"+Database,WorkDir+"\\temp.emf",1);
			
			CrystalDecisions.CrystalReports.Engine.ReportDocument myRePo=new CrystalDecisions.CrystalReports.Engine.ReportDocument();
			myRePo.Load(WorkDir+"\\DtoD.rpt");

			myRePo.Database.Tables[0].Location=WorkDir+"\\DtoD.mdb";
			myRePo.ExportOptions.ExportFormatType=CrystalDecisions.Shared.ExportFormatType.RichText;
			myRePo.ExportOptions.ExportDestinationType=CrystalDecisions.Shared.ExportDestinationType.DiskFile;

			CrystalDecisions.Shared.DiskFileDestinationOptions myDFD=new CrystalDecisions.Shared.DiskFileDestinationOptions();
			
			myDFD.DiskFileName=dstfile;
			myRePo.ExportOptions.DestinationOptions=myDFD;

			myRePo.Export();

			myRePo.Close();
		
			File.Delete(WorkDir+"\\temp.emf");
		}

		/// <summary>
		/// Converts an HTML, DOC or TXT source to PDF in two stages. Word resaves srcfile as
		/// WorkDir\temp2.rtf, then DoRTF2ALL paginates it and exports PDF, mirroring DoHTM2XLS
		/// apart from the format.
		/// </summary>
		private static void DoHTM2PDF()
		{
			object objUnknown=System.Type.Missing;
			Word.Application newApp=new Word.ApplicationClass();
			newApp.Visible=false;
			object FileName=srcfile;
			object SavePath=WorkDir+@"\temp2.rtf";
			// DoRTF2ALL takes its input from this field, so it is repointed first. The user's path
			// is not restored afterwards, so a new SourceFile call is needed before another
			// conversion.
			srcfile=WorkDir+@"\temp2.rtf";
			newApp.Documents.Open(ref FileName,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown);
			object SaveFormat=Word.WdSaveFormat.wdFormatRTF;
			newApp.ActiveDocument.SaveAs(ref SavePath,ref SaveFormat,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown);
			newApp.Quit(ref objUnknown, ref objUnknown, ref objUnknown);

			DoRTF2ALL(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat);

			File.Delete(WorkDir+@"\temp2.rtf");
		}
		/// <summary>
		/// Splits the RTF in srcfile into pages, renders each page to an EMF through Word and
		/// PowerPoint, stores each EMF in the database with a page number starting at 1, and
		/// exports the report to dstfile in format outTp. A text shorter than two characters skips
		/// the loop and exports an empty table.
		/// </summary>
		private static void DoRTF2ALL(CrystalDecisions.Shared.ExportFormatType outTp)
		{
			// y counts characters of the full text already placed on earlier pages, i becomes the
			// length of the current page, and pgcnt numbers the rows inserted into the database.
			int y=0;
			int i=0;
			// Y limit, in the box's client coordinates, that ends a page. The first character
			// whose reported Y exceeds 650 triggers the page break.
			int htmlsz=650;
			int pgcnt=1;
			Point pt;
			object objUnknown=System.Type.Missing;
			Word.Application newApp;
			PowerPoint.Application pptApp;
			PowerPoint.Presentation pptPrs;

			// The RichTextBoxPlus is never shown; it only lays the text out so that character
			// positions can be measured. Its width fixes where lines wrap, and therefore the Y
			// each character reports.
			RichTextBoxPlus rtb=new RichTextBoxPlus();
			rtb.Height=25000;
			rtb.Width=4048;
			rtb.LoadFile(srcfile,RichTextBoxStreamType.RichText);

			// The table is emptied once, before the loop, so the rows from every page accumulate
			// together for the final export.
			nCoreHlp.EmptyDB(WorkDir+"\\"+Database);

			// rtb.Text holds the full source text here, because it is reloaded at the end of each
			// pass. The loop runs until y comes within one character of the end.
			while (y+1<rtb.Text.Length)
			{
				// Cutting [0, y) removes the pages already stored, so the current page starts at
				// index 0. Cut goes through the clipboard and replaces its contents on every page.
				rtb.SelectionStart=0;
				rtb.SelectionLength=y;
				rtb.Cut();
				// The scan stops at the first character u with Y over htmlsz and sets i = u-1; if
				// none overflows, i ends as the remaining length. Example: with 3000 characters
				// and the first overflow at 1201, i=1200 and y=1200. On the next pass an overflow
				// at 1100 gives i=1099 and y=2299. The last 701 characters then fit, y reaches
				// 3000, and the loop ends.
				for (int u=0; u<=rtb.Text.Length;u++)
				{
					pt=rtb.GetPositionFromCharIndex(u);
					i=rtb.Text.Length;
					if (pt.Y>htmlsz)
					{
						i=u-1;
						u=rtb.Text.Length;
					}
				}
				y+=i;
				// Cutting from i to the end leaves exactly this page's i characters in the box
				// before it is saved.
				rtb.SelectionStart=i;
				rtb.SelectionLength=rtb.Text.Length-i;
				rtb.Cut();

				// The page is written as RTF and then rewritten by Word as HTML, because the next
				// step opens the page in PowerPoint from that HTML file.
				rtb.SaveFile(WorkDir+"\\temp.rtf",RichTextBoxStreamType.RichText);

				// A fresh hidden Word instance is started and quit for every page.
				newApp=new Word.ApplicationClass();
				newApp.Visible=false;
				object FileName=WorkDir+@"\temp.rtf";
				object SavePath=WorkDir+@"\temp.html";
				newApp.Documents.Open(ref FileName,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown);
				object SaveFormat=Word.WdSaveFormat.wdFormatHTML;
				newApp.ActiveDocument.SaveAs(ref SavePath,ref SaveFormat,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown);
				newApp.Quit(ref objUnknown, ref objUnknown, ref objUnknown);

				// Retries until temp.html can be opened for reading. Exceptions while opening are
				// swallowed, so if the file never becomes readable this loop does not end; an error
				// while copying is thrown on.
				bool notOK=true;
				while (notOK)
				{
					try
					{
						StreamReader sr=new StreamReader(WorkDir+"\\temp.html");
						notOK=false;
						StreamWriter sw=new StreamWriter(WorkDir+"\\temp.txt");
						string StreamRTMP;
						while ((StreamRTMP=sr.ReadLine())!=null)
						{
							// Lines are copied unchanged except an exact match of Word's ProgId
							// meta line, which is replaced by a line with a different content
							// value. A line that differs in spacing or case is copied as is.
							if (StreamRTMP.CompareTo("<meta name=ProgId content=Word.Document>")!=0)
							{					
								sw.WriteLine(StreamRTMP);
							}
							else
							{
								sw.WriteLine("<meta name=ProgId content=Word.Documens>");
							}
						}
						sr.Close();
						sw.Flush();
						sw.Close();
					}
					catch (Exception)
					{
						if (!notOK)
						{
							throw;
						}
					}
				}
				
				// File.Move fails when the target exists, so the original HTML is deleted before
				// the rewritten copy takes its name.
				File.Delete(WorkDir+@"\temp.html");
				File.Move(WorkDir+@"\temp.txt",WorkDir+@"\temp.html");

				// PowerPoint opens the rewritten HTML and saves it with the EMF type. The lookup
				// that follows expects the resulting metafiles inside a WorkDir\temp folder.
				pptApp=new PowerPoint.ApplicationClass();
				pptPrs=pptApp.Presentations.Open(WorkDir+"\\temp.html",Microsoft.Office.Core.MsoTriState.msoFalse,Microsoft.Office.Core.MsoTriState.msoFalse,Microsoft.Office.Core.MsoTriState.msoFalse);
				pptPrs.SaveAs(WorkDir+"\\temp",PowerPoint.PpSaveAsFileType.ppSaveAsEMF,Microsoft.Office.Core.MsoTriState.msoFalse);
				pptApp.Quit();

				// Only the first .emf file returned is stored for this page. If the folder holds
				// none, metafiles[0] throws and the exception leaves DoCnv.
				string[] metafiles=System.IO.Directory.GetFiles(WorkDir+@"\temp\","*.emf");
				nCoreHlp.InsertDB(WorkDir+"\\"+Database,metafiles[0],pgcnt);
				pgcnt++;
				System.Console.WriteLine("1 Page Converted");
				// Reloading the full source restores the text cut away above, so the next pass can
				// remove the first y characters again.
				rtb.LoadFile(srcfile,RichTextBoxStreamType.RichText);
			}

			// After all pages are stored, DtoD.rpt reads the table from WorkDir\DtoD.mdb and is
			// exported in the caller's chosen format to dstfile.
			CrystalDecisions.CrystalReports.Engine.ReportDocument myRePo=new CrystalDecisions.CrystalReports.Engine.ReportDocument();
			myRePo.Load(WorkDir+"\\DtoD.rpt");

			myRePo.Database.Tables[0].Location=WorkDir+"\\DtoD.mdb";
			myRePo.ExportOptions.ExportFormatType=outTp;
			myRePo.ExportOptions.ExportDestinationType=CrystalDecisions.Shared.ExportDestinationType.DiskFile;

			CrystalDecisions.Shared.DiskFileDestinationOptions myDFD=new CrystalDecisions.Shared.DiskFileDestinationOptions();
			
			myDFD.DiskFileName=dstfile;
			myRePo.ExportOptions.DestinationOptions=myDFD;

			myRePo.Export();

			myRePo.Close();
		
			// The last page's temporary outputs are removed after the export: the slide folder
			// with its EMFs, the page RTF and the page HTML.
			System.IO.Directory.Delete(WorkDir+@"\temp\",true);
			File.Delete(WorkDir+@"\temp.rtf");
			File.Delete(WorkDir+@"\temp.html");
		}
		/// <summary>
		/// Follows the same steps as DoALL2HTM, but exports PDF, producing one page from the single
		/// image row.
		/// </summary>
		private static void DoALL2PDF()
		{
			System.Drawing.Image myIMG=System.Drawing.Image.FromFile(srcfile);
			nCoreHlp.SaveEMF(myIMG,Path.Combine(WorkDir,"temp.emf"));
			myIMG.Dispose();
			
			nCoreHlp.EmptyDB(WorkDir+"\\"+Database);
			nCoreHlp.InsertDB(WorkDir+"\\"+Database,WorkDir+"\\temp.emf",1);
			
			CrystalDecisions.CrystalReports.Engine.ReportDocument myRePo=new CrystalDecisions.CrystalReports.Engine.ReportDocument();
			myRePo.Load(WorkDir+"\\DtoD.rpt");

			myRePo.Database.Tables[0].Location=WorkDir+"\\DtoD.mdb";
			myRePo.ExportOptions.ExportFormatType=CrystalDecisions.Shared.ExportFormatType.PortableDocFormat;
			myRePo.ExportOptions.ExportDestinationType=CrystalDecisions.Shared.ExportDestinationType.DiskFile;

			CrystalDecisions.Shared.DiskFileDestinationOptions myDFD=new CrystalDecisions.Shared.DiskFileDestinationOptions();
			
			myDFD.DiskFileName=dstfile;
			myRePo.ExportOptions.DestinationOptions=myDFD;

			myRePo.Export();

			myRePo.Close();
		
			File.Delete(WorkDir+"\\temp.emf");
		}
		/// <summary>
		/// Loads the image through GDI+ and passes it with dstfile to nCoreHlp.SaveEMF, so the
		/// helper writes the final output directly. No database or report is involved.
		/// </summary>
		private static void DoALL2EMF()
		{
			System.Drawing.Image myIMG=System.Drawing.Image.FromFile(srcfile);
			nCoreHlp.SaveEMF(myIMG,dstfile);
			myIMG.Dispose();
		}
		/// <summary>
		/// GDI+ loads the source and saves it as BMP to dstfile, so BMP to BMP simply re-encodes
		/// the file. WMF and EMF sources are loaded the same way and saved as a bitmap.
		/// </summary>
		private static void DoALL2BMP()
		{
			System.Drawing.Image myIMG=System.Drawing.Image.FromFile(srcfile);
			myIMG.Save(dstfile,ImageFormat.Bmp);
			myIMG.Dispose();
		}

		/// <summary>
		/// Word-only conversions all follow one pattern: a hidden Word instance opens srcfile,
		/// SaveAs writes dstfile in a fixed WdSaveFormat, and Word quits. Here the format is
		/// wdFormatDocument, Word's binary .doc format. Exceptions from Open or SaveAs reach
		/// DoCnv's caller.
		/// </summary>
		private static void DoRTF2DOC()
		{
			object objUnknown=System.Type.Missing;
			Word.Application newApp=new Word.ApplicationClass();
			newApp.Visible=false;
			object FileName=srcfile;
			object SavePath=dstfile;
			newApp.Documents.Open(ref FileName,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown);
			object SaveFormat=Word.WdSaveFormat.wdFormatDocument;
			newApp.ActiveDocument.SaveAs(ref SavePath,ref SaveFormat,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown);
			newApp.Quit(ref objUnknown, ref objUnknown, ref objUnknown);
		}

		/// <summary>
		/// Word resaves the RTF source as full Word HTML.
		/// </summary>
		private static void DoRTF2HTM()
		{
			object objUnknown=System.Type.Missing;
			Word.Application newApp=new Word.ApplicationClass();
			newApp.Visible=false;
			object FileName=srcfile;
			object SavePath=dstfile;
			newApp.Documents.Open(ref FileName,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown);
			object SaveFormat=Word.WdSaveFormat.wdFormatHTML;
			newApp.ActiveDocument.SaveAs(ref SavePath,ref SaveFormat,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown);
			newApp.Quit(ref objUnknown, ref objUnknown, ref objUnknown);
		}
		/// <summary>
		/// The HTML source, opened in Word, is written out as RTF.
		/// </summary>
		private static void DoHTM2RTF()
		{
			object objUnknown=System.Type.Missing;
			Word.Application newApp=new Word.ApplicationClass();
			newApp.Visible=false;
			object FileName=srcfile;
			object SavePath=dstfile;
			newApp.Documents.Open(ref FileName,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown);
			object SaveFormat=Word.WdSaveFormat.wdFormatRTF;
			newApp.ActiveDocument.SaveAs(ref SavePath,ref SaveFormat,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown);
			newApp.Quit(ref objUnknown, ref objUnknown, ref objUnknown);
		}

		/// <summary>
		/// wdFormatFilteredHTML writes HTML without Word's Office-specific markup, unlike the
		/// wdFormatHTML used in DoDOC2HTM and DoRTF2HTM. Output therefore need not match the source
		/// HTML.
		/// </summary>
		private static void DoHTM2HTM()
		{
			object objUnknown=System.Type.Missing;
			Word.Application newApp=new Word.ApplicationClass();
			newApp.Visible=false;
			object FileName=srcfile;
			object SavePath=dstfile;
			newApp.Documents.Open(ref FileName,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown);
			object SaveFormat=Word.WdSaveFormat.wdFormatFilteredHTML;
			newApp.ActiveDocument.SaveAs(ref SavePath,ref SaveFormat,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown);
			newApp.Quit(ref objUnknown, ref objUnknown, ref objUnknown);
		}

		/// <summary>
		/// Word HTML is written in the same format as DoRTF2HTM, including Word's Office-specific
		/// markup.
		/// </summary>
		private static void DoDOC2HTM()
		{
			object objUnknown=System.Type.Missing;
			Word.Application newApp=new Word.ApplicationClass();
			newApp.Visible=false;
			object FileName=srcfile;
			object SavePath=dstfile;
			newApp.Documents.Open(ref FileName,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown);
			object SaveFormat=Word.WdSaveFormat.wdFormatHTML;
			newApp.ActiveDocument.SaveAs(ref SavePath,ref SaveFormat,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown);
			newApp.Quit(ref objUnknown, ref objUnknown, ref objUnknown);
		}

		/// <summary>
		/// The text passes through Word and is saved in Word's DOS text-with-line-breaks format. As
		/// a result, the output need not match the input byte for byte.
		/// </summary>
		private static void DoTXT2TXT()
		{
			object objUnknown=System.Type.Missing;
			Word.Application newApp=new Word.ApplicationClass();
			newApp.Visible=false;
			object FileName=srcfile;
			object SavePath=dstfile;
			newApp.Documents.Open(ref FileName,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown);
			object SaveFormat=Word.WdSaveFormat.wdFormatDOSTextLineBreaks;
			newApp.ActiveDocument.SaveAs(ref SavePath,ref SaveFormat,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown);
			newApp.Quit(ref objUnknown, ref objUnknown, ref objUnknown);
		}

		/// <summary>
		/// The DOC source is written out as RTF through wdFormatRTF.
		/// </summary>
		private static void DoDOC2RTF()
		{
			object objUnknown=System.Type.Missing;
			Word.Application newApp=new Word.ApplicationClass();
			newApp.Visible=false;
			object FileName=srcfile;
			object SavePath=dstfile;
			newApp.Documents.Open(ref FileName,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown);
			object SaveFormat=Word.WdSaveFormat.wdFormatRTF;
			newApp.ActiveDocument.SaveAs(ref SavePath,ref SaveFormat,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown);
			newApp.Quit(ref objUnknown, ref objUnknown, ref objUnknown);
		}

		/// <summary>
		/// The HTML source, opened in Word, is saved as a binary .doc.
		/// </summary>
		private static void DoHTM2DOC()
		{
			object objUnknown=System.Type.Missing;
			Word.Application newApp=new Word.ApplicationClass();
			newApp.Visible=false;
			object FileName=srcfile;
			object SavePath=dstfile;
			newApp.Documents.Open(ref FileName,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown);
			object SaveFormat=Word.WdSaveFormat.wdFormatDocument;
			newApp.ActiveDocument.SaveAs(ref SavePath,ref SaveFormat,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown,ref objUnknown);
			newApp.Quit(ref objUnknown, ref objUnknown, ref objUnknown);
		}

		/// <summary>
		/// PowerPoint opens srcfile and saves it with ppSaveAsMetaFile to dstfile. The three
		/// msoFalse arguments open the file read-write, not as an untitled copy, and without a
		/// window.
		/// </summary>
		private static void DoPPT2WMF()
		{
			PowerPoint.Application pptApp;
			pptApp=new PowerPoint.ApplicationClass();
			PowerPoint.Presentation pptPrs;
			pptPrs=pptApp.Presentations.Open(srcfile,Microsoft.Office.Core.MsoTriState.msoFalse,Microsoft.Office.Core.MsoTriState.msoFalse,Microsoft.Office.Core.MsoTriState.msoFalse);
			pptPrs.SaveAs(dstfile,PowerPoint.PpSaveAsFileType.ppSaveAsMetaFile,Microsoft.Office.Core.MsoTriState.msoFalse);
			pptApp.Quit();
		}

		/// <summary>
		/// Opens srcfile the same way, then SaveAs writes PowerPoint HTML to dstfile.
		/// </summary>
		private static void DoPPT2HTM()
		{
			PowerPoint.Application pptApp;
			pptApp=new PowerPoint.ApplicationClass();
			PowerPoint.Presentation pptPrs;
			pptPrs=pptApp.Presentations.Open(srcfile,Microsoft.Office.Core.MsoTriState.msoFalse,Microsoft.Office.Core.MsoTriState.msoFalse,Microsoft.Office.Core.MsoTriState.msoFalse);
			pptPrs.SaveAs(dstfile,PowerPoint.PpSaveAsFileType.ppSaveAsHTML,Microsoft.Office.Core.MsoTriState.msoFalse);
			pptApp.Quit();
		}

		/// <summary>
		/// An HTML source opened in PowerPoint is saved as a presentation to dstfile.
		/// </summary>
		private static void DoHTM2PPT()
		{
			PowerPoint.Application pptApp;
			pptApp=new PowerPoint.ApplicationClass();
			PowerPoint.Presentation pptPrs;
			pptPrs=pptApp.Presentations.Open(srcfile,Microsoft.Office.Core.MsoTriState.msoFalse,Microsoft.Office.Core.MsoTriState.msoFalse,Microsoft.Office.Core.MsoTriState.msoFalse);
			pptPrs.SaveAs(dstfile,PowerPoint.PpSaveAsFileType.ppSaveAsPresentation,Microsoft.Office.Core.MsoTriState.msoFalse);
			pptApp.Quit();
		}

		/// <summary>
		/// PowerPoint writes each slide as an EMF under WorkDir\temp. PPTInsertHelper loads those
		/// files into the emptied database, and DtoD2.rpt exports them to PDF. This method never
		/// deletes the temp folder.
		/// </summary>
		private static void DoPPT2PDF()
		{
			PowerPoint.Application pptApp;
			pptApp=new PowerPoint.ApplicationClass();
			PowerPoint.Presentation pptPrs;
			pptPrs=pptApp.Presentations.Open(srcfile,Microsoft.Office.Core.MsoTriState.msoFalse,Microsoft.Office.Core.MsoTriState.msoFalse,Microsoft.Office.Core.MsoTriState.msoFalse);
			pptPrs.SaveAs(WorkDir+"\\temp",PowerPoint.PpSaveAsFileType.ppSaveAsEMF,Microsoft.Office.Core.MsoTriState.msoFalse);
			pptApp.Quit();
			
			nCoreHlp.EmptyDB(WorkDir+"\\"+Database);
			// PPTInsertHelper receives WorkDir and the bare database name separately, unlike
			// InsertDB, which is given already-joined full paths.
			nCoreHlp.PPTInsertHelper(WorkDir,Database);

			CrystalDecisions.CrystalReports.Engine.ReportDocument myRePo=new CrystalDecisions.CrystalReports.Engine.ReportDocument();
			// DtoD2.rpt is used here instead of DtoD.rpt, but it still reads its table from the
			// same DtoD.mdb file in WorkDir.
			myRePo.Load(WorkDir+"\\DtoD2.rpt");

			myRePo.Database.Tables[0].Location=WorkDir+"\\DtoD.mdb";
			myRePo.ExportOptions.ExportFormatType=CrystalDecisions.Shared.ExportFormatType.PortableDocFormat;
			myRePo.ExportOptions.ExportDestinationType=CrystalDecisions.Shared.ExportDestinationType.DiskFile;

			CrystalDecisions.Shared.DiskFileDestinationOptions myDFD=new CrystalDecisions.Shared.DiskFileDestinationOptions();
			
			myDFD.DiskFileName=dstfile;
			myRePo.ExportOptions.DestinationOptions=myDFD;

			myRePo.Export();

			myRePo.Close();
		}
	}
}
