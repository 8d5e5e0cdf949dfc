// Stand-in for the report engine: a renderer that these machines lack. It has only the members
// that nCore calls. A report file holds the page size (CSS, "width height"); Export lays the
// pages stored in the database out one picture a page and hands them on to LibreOffice.
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using CrystalDecisions.Shared;
using Stubs;

namespace CrystalDecisions.Shared
{
	public enum ExportFormatType {PortableDocFormat,Excel,HTML40,RichText};

	public enum ExportDestinationType {DiskFile};

	public class ExportOptions
	{
		public ExportFormatType ExportFormatType;
		public ExportDestinationType ExportDestinationType;
		public object DestinationOptions;
	}

	public class DiskFileDestinationOptions
	{
		public string DiskFileName;
	}
}

namespace CrystalDecisions.CrystalReports.Engine
{
	public class Table
	{
		/// <summary>
		/// The pages database: a DataSet saved with its schema, page numbers in the first
		/// column and the pictures' bytes in the second.
		/// </summary>
		public string Location;
	}

	public class Database
	{
		public Table[] Tables={new Table()};
	}

	public class ReportDocument
	{
		private string pageSize;
		public Database Database=new Database();
		public ExportOptions ExportOptions=new ExportOptions();

		public void Load(string file)
		{
			pageSize=File.ReadAllText(LibreOffice.Local(file)).Trim();
		}

		/// <summary>
		/// Writes the pages to the disk file. Writer makes PDF, RTF and HTML of them; Calc takes
		/// the pictures only from files, and writes them into an XLS only by way of XLSX.
		/// </summary>
		public void Export()
		{
			DataSet db=new DataSet();
			using (FileStream fs=File.OpenRead(LibreOffice.Local(Database.Tables[0].Location)))
			{
				db.ReadXml(fs);
			}
			bool excel=ExportOptions.ExportFormatType==ExportFormatType.Excel;
			string target=((DiskFileDestinationOptions)ExportOptions.DestinationOptions).DiskFileName;
			LibreOffice lo=new LibreOffice(Path.GetFileNameWithoutExtension(LibreOffice.Local(target))+".html");
			// The pictures fit into the page less its margins of 1 cm and room for the table and
			// the line after it.
			string[] size=pageSize.Split(' ');
			double boxWidth=(Centimetres(size[0])-3.5)*96/2.54;
			double boxHeight=(Centimetres(size[1])-3.5)*96/2.54;
			StringBuilder html=new StringBuilder("<html><head><style>@page { size: "+pageSize+"; margin: 1cm }</style></head><body>");
			string pageBreak="";
			DataTable pages=db.Tables[0];
			foreach (DataRow page in pages.Select("",pages.Columns[0].ColumnName))
			{
				byte[] picture=(byte[])page[1];
				string src="data:;base64,"+System.Convert.ToBase64String(picture);
				if (excel)
				{
					src="page"+page[0]+".emf";
					File.WriteAllBytes(Path.Combine(Path.GetDirectoryName(lo.File),src),picture);
				}
				using (Image image=Image.FromStream(new MemoryStream(picture)))
				{
					double width=image.Width*96/image.HorizontalResolution;
					double height=image.Height*96/image.VerticalResolution;
					double scale=Math.Min(1,Math.Min(boxWidth/width,boxHeight/height));
					html.AppendFormat("<table{0}><tr><td><img src=\"{1}\" width=\"{2}\" height=\"{3}\"></td></tr></table>",pageBreak,src,(int)(width*scale),(int)(height*scale));
				}
				pageBreak=" style=\"page-break-before: always\"";
			}
			File.WriteAllText(lo.File,html.Append("</body></html>").ToString());
			string[] formats={"pdf","xlsx","html:HTML (StarWriter)","rtf"};
			lo.Convert(formats[(int)ExportOptions.ExportFormatType],excel ? "HTML (StarCalc)" : null);
			if (excel)
			{
				lo.Convert("xls:MS Excel 97");
			}
			lo.SaveAs(target);
		}

		public void Close()
		{
		}

		private static double Centimetres(string length)
		{
			return double.Parse(length.Replace("cm",""),CultureInfo.InvariantCulture);
		}
	}
}
