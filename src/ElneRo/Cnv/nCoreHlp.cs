using System;
using System.Data;
using System.IO;
using System.Linq;

namespace ElneRo.Cnv
{
	/// <summary>
	/// Keeps the pages that the reports print in the pages database: a DataSet saved with its
	/// schema, whose first table holds a page number and the bytes of that page's picture.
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
		public static void InsertDB1(string dbFile,string imageFile,int page)
		{
			DataSet db=OpenDB(dbFile);
			db.Tables[0].Rows.Add(page,File.ReadAllBytes(imageFile));
			SaveDB(db,dbFile);
		}

		/// <summary>
		/// Stores the slides that PowerPoint saved as EMF in workDir\temp as pages 1, 2, ... in
		/// slide order. Of two names the shorter comes first, so Slide2 goes before Slide10.
		/// </summary>
		public static void PPTInsertHelper2(string workDir,string database)
		{
			string[] slides=Directory.GetFiles(workDir+"\\temp","*.emf").OrderBy(f=>f.Length).ThenBy(f=>f,StringComparer.Ordinal).ToArray();
			DataSet db=OpenDB(workDir+"\\"+database);
			for (int i=0;i<slides.Length;i++)
			{
				db.Tables[0].Rows.Add(i+1,File.ReadAllBytes(slides[i]));
			}
			SaveDB(db,workDir+"\\"+database);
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
