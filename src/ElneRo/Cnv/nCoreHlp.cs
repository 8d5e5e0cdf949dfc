using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace ElneRo.Cnv
{
	/// <summary>
	/// Keeps the pages that the reports print in the pages database: a DataSet saved with its
	/// schema, whose first table holds a page number and the bytes of that page's picture; and
	/// writes pictures as EMF.
	/// </summary>
	public class nCoreHlp
	{
		/// <summary>
		/// Removes every stored page.
		/// </summary>
		public static void EmptyDB(string dbFile)
		{
			DataSet db=OpenDB(dbFile);
			db.Tables[0].Rows.Clear();
			SaveDB(db,dbFile);
		}

		/// <summary>
		/// Stores the bytes of the picture file under the page number.
		/// </summary>
		public static void InsertDB(string dbFile,string imageFile,int page)
		{
			DataSet db=OpenDB(dbFile);
			db.Tables[0].Rows.Add(page,File.ReadAllBytes(imageFile));
			SaveDB(db,dbFile);
		}

		/// <summary>
		/// Stores the slides that PowerPoint saved as EMF in workDir\temp as pages 1, 2, ... in
		/// slide order. Of two names the shorter comes first, so Slide2 goes before Slide10.
		/// </summary>
		public static void PPTInsertHelper(string workDir,string database)
		{
			string[] slides=Directory.GetFiles(workDir+"\\temp","*.emf").OrderBy(f=>f.Length).ThenBy(f=>f,StringComparer.Ordinal).ToArray();
			DataSet db=OpenDB(workDir+"\\"+database);
			for (int i=0;i<slides.Length;i++)
			{
				db.Tables[0].Rows.Add(i+1,File.ReadAllBytes(slides[i]));
			}
			SaveDB(db,workDir+"\\"+database);
		}

		/// <summary>
		/// Writes the picture as an enhanced metafile. GDI+ has no EMF encoder (Image.Save writes
		/// PNG data instead), so the picture's DIB, its BMP less the file header, goes into one
		/// StretchDIBits record between the header and the end record. The picture keeps its size
		/// on a 96 dpi device, w by h; a bitmap keeps its pixels, a metafile is drawn at w by h. The
		/// DIB has no transparency, so the picture is laid on white first.
		/// </summary>
		public static void SaveEMF(Image picture,string file)
		{
			int w=(int)(picture.Width*96/picture.HorizontalResolution);
			int h=(int)(picture.Height*96/picture.VerticalResolution);
			Size pixels=picture is Metafile ? new Size(w,h) : picture.Size;
			MemoryStream bmp=new MemoryStream();
			using (Bitmap white=new Bitmap(pixels.Width,pixels.Height))
			using (Graphics g=Graphics.FromImage(white))
			{
				g.Clear(Color.White);
				g.DrawImage(picture,0,0,pixels.Width,pixels.Height);
				white.Save(bmp,ImageFormat.Bmp);
			}
			byte[] dib=bmp.ToArray();
			int dibSize=dib.Length-14;
			int infoSize=BitConverter.ToInt32(dib,10)-14;
			using (BinaryWriter emf=new BinaryWriter(File.Create(file)))
			{
				// EMR_HEADER: bounds, frame in 0.01 mm, signature, version, bytes, records, handles,
				// no description or palette, and a reference device of 1920x1440 pixels = 508x381 mm.
				// Then EMR_STRETCHDIBITS: bounds, destination, source, where the DIB's info and bits
				// stand, DIB_RGB_COLORS, SRCCOPY and the destination size.
				foreach (int n in new int[]{1,88,0,0,w-1,h-1,0,0,w*2540/96-1,h*2540/96-1,0x464D4520,0x10000,88+80+dibSize+20,3,1,0,0,0,1920,1440,508,381,
					81,80+dibSize,0,0,w-1,h-1,0,0,0,0,pixels.Width,pixels.Height,80,infoSize,80+infoSize,dibSize-infoSize,0,0x00CC0020,w,h})
				{
					emf.Write(n);
				}
				emf.Write(dib,14,dibSize);
				// EMR_EOF: no palette entries.
				foreach (int n in new int[]{14,20,0,16,20})
				{
					emf.Write(n);
				}
			}
		}

		private static DataSet OpenDB(string dbFile)
		{
			DataSet db=new DataSet();
			using (FileStream fs=File.OpenRead(dbFile))
			{
				db.ReadXml(fs);
			}
			return db;
		}

		private static void SaveDB(DataSet db,string dbFile)
		{
			using (FileStream fs=File.Create(dbFile))
			{
				db.WriteXml(fs,XmlWriteMode.WriteSchema);
			}
		}
	}
}
