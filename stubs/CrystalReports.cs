// Stand-in for Crystal Reports (a report renderer, not rebuilt here): ReportDocument loads a report
// file and keeps its data source until it is closed; CrystalReportViewer shows the report's name and its data as a table.
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument : IDisposable
    {
        public string FileName { get; private set; }
        public DataTable DataSource { get; private set; }

        public void Load(string filename)
        {
            if (!File.Exists(filename))
                throw new IOException("Load report failed: " + filename);
            FileName = filename;
        }

        /// <summary>
        /// This stub ignores the credentials, while the real ReportDocument applies them to the
        /// report's database connections.
        /// </summary>
        public void SetDatabaseLogon(string user, string password) { }

        public void SetDataSource(DataTable table) { DataSource = table; }

        public void Close() { DataSource = null; }

        public void Dispose() { Close(); }
    }
}

namespace CrystalDecisions.Web
{
    public class CrystalReportViewer : Control
    {
        public object ReportSource { get; set; }
        public bool EnableDatabaseLogonPrompt { get; set; }

        /// <summary>
        /// Renders only the file name and a plain table of the data, unlike the real viewer, which
        /// renders the report's layout.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            ReportDocument report = ReportSource as ReportDocument;
            if (report == null || report.DataSource == null)
                return;
            writer.Write("<h4>" + HttpUtility.HtmlEncode(Path.GetFileNameWithoutExtension(report.FileName)) + "</h4><table border=\"1\"><tr>");
            foreach (DataColumn column in report.DataSource.Columns)
                writer.Write("<th>" + HttpUtility.HtmlEncode(column.ColumnName) + "</th>");
            writer.Write("</tr>");
            foreach (DataRow row in report.DataSource.Rows)
            {
                writer.Write("<tr>");
                foreach (object value in row.ItemArray)
                    writer.Write("<td>" + HttpUtility.HtmlEncode(value is DateTime ? ((DateTime)value).ToString("dd-MM-yyyy") : Convert.ToString(value)) + "</td>");
                writer.Write("</tr>");
            }
            writer.Write("</table>");
        }
    }
}
