/*
 * Builds an Oracle SELECT over T_DISPATCH from filter values that an earlier page left in session,
 * runs it, and binds the rows to a Crystal Reports viewer. Session "dispatchtype" decides both the
 * column list and which report file is loaded: session "Report" for type "1", otherwise
 * "OutReport". Each non-empty filter appends one "and" clause to the base query, and the result is
 * ordered by serial_no. The ReportDocument field is loaded in Page_Load and closed and disposed in
 * Page_Unload, so it lives for a single request. With no session user id the page redirects to
 * logon, and an exception while querying or loading the report redirects to ErrorPage.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CrystalDecisions.CrystalReports.Engine;
using System.Data.OracleClient;
public partial class Dispatch_OpenQueryReportViewer : System.Web.UI.Page
{
    /// <summary>
    /// Each page instance creates its own document. Page_Load loads it only when the query returns
    /// rows, while Page_Unload closes and disposes it either way.
    /// </summary>
    public ReportDocument report = new ReportDocument();
    /// <summary>
    /// Doubles single quotes so the value can sit inside a SQL string literal, and turns null into
    /// an empty string. For example, O'Neil becomes O''Neil.
    /// </summary>
    static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Every session key read below must exist, because ToString on a missing entry throws
        // before the try block is reached.
        if (Session["userid"] != null)
        {
            string reportPath = HttpContext.Current.Session["Report"].ToString();
            string outReportPath = HttpContext.Current.Session["OutReport"].ToString();
            string slnoval = HttpContext.Current.Session["slno"].ToString();
            string dispatchtypeval = HttpContext.Current.Session["dispatchtype"].ToString();
            string letternoval = HttpContext.Current.Session["letterno"].ToString();
            string letterDateval = HttpContext.Current.Session["letterDate"].ToString();
            string senderval = HttpContext.Current.Session["sender"].ToString();
            string subjectval = HttpContext.Current.Session["subject"].ToString();
            string receiverval = HttpContext.Current.Session["receiver"].ToString();
            string fromdateval = HttpContext.Current.Session["fromdate"].ToString();
            string todateval = HttpContext.Current.Session["todate"].ToString();
            // The "where 1=1" lets every filter begin with "and", whichever filters are present.
            // rownum numbers the output rows, and decode shows TTYPE 1 as IN and any other value
            // as OUT.
            string query = "SELECT rownum sl,to_char(SERIAL_NO) ||' '||SERIAL_NO_ALPHA SERIAL_NO, decode(TTYPE,1,'IN','OUT')TTYPE, CURR_DATE, to_char(LETTER_NO) LETTER_NO, LETTER_DATE, SUBJECT, SR_NAME, RECEIVER FROM T_DISPATCH where 1=1 ";

            // Type "1" keeps LETTER_NO in the select list and can also filter on letter number and
            // letter date. Any other type rebuilds the query without LETTER_NO.
            if (dispatchtypeval.ToString() == "1")
            {
                // Dates are expected as dd-mm-rrrr text. Both dates give an inclusive BETWEEN
                // range, and only a from date gives an exact match. Only a to date adds no date
                // filter at all.
                if (fromdateval.ToString() != "" && todateval.ToString() != "")
                {
                    query = query + "and curr_date between to_date('" + SqlText(fromdateval.ToString()) + "','dd-mm-rrrr') and to_date('" + SqlText(todateval.ToString()) + "','dd-mm-rrrr') ";

                }
                if (fromdateval.ToString() != "" && todateval.ToString() == "")
                {
                    // This clause ends without a space, so the next clause's "and" follows the
                    // closing parenthesis directly, which Oracle still parses.
                    query = query + "and curr_date = to_date('" + SqlText(fromdateval.ToString()) + "','dd-mm-rrrr')";
                }

                if (letternoval.ToString() != "")
                {
                    query = query + "and letter_no = '" + SqlText(letternoval.ToString()) + "' ";
                }
                if (dispatchtypeval.ToString() != "")
                {
                    query = query + "and ttype = '" + SqlText(dispatchtypeval.ToString()) + "' ";
                }
                if (letterDateval.ToString() != "")
                {
                    query = query + "and letter_date = to_date('" + SqlText(letterDateval.ToString()) + "','dd-mm-rrrr') ";
                }
                if (slnoval.ToString() != "")
                {
                    query = query + "and serial_no = '" + SqlText(slnoval.ToString()) + "' ";
                }
                if (senderval != "")
                {
                    query = query + "and sr_name = '" + SqlText(senderval.ToString()) + "' ";
                }
                if (subjectval != "")
                {
                    // Uppercasing both the column and the value makes this a case-insensitive
                    // substring match. For example, "fee" matches "Annual FEE notice". % and _
                    // typed by the user still act as LIKE wildcards.
                    query = query + "and upper(subject) like '%" + SqlText(subjectval.ToString().ToUpper()) + "%' ";
                }
                if (receiverval != "")
                {
                    query = query + "and receiver = '" + SqlText(receiverval.ToString()) + "' ";
                }
            }
            else
            {
                // This replaces the base query with one that has no LETTER_NO column. The same
                // date, type, serial, sender, subject and receiver filters follow.
                query = "SELECT rownum sl,to_char(SERIAL_NO) ||' '||SERIAL_NO_ALPHA SERIAL_NO, decode(TTYPE,1,'IN','OUT')TTYPE, CURR_DATE, SUBJECT, SR_NAME, RECEIVER FROM T_DISPATCH where 1=1 ";

                if (fromdateval.ToString() != "" && todateval.ToString() != "")
                {
                    query = query + "and curr_date between to_date('" + SqlText(fromdateval.ToString()) + "','dd-mm-rrrr') and to_date('" + SqlText(todateval.ToString()) + "','dd-mm-rrrr') ";
                }
                if (fromdateval.ToString() != "" && todateval.ToString() == "")
                {
                    query = query + "and curr_date = to_date('" + SqlText(fromdateval.ToString()) + "','dd-mm-rrrr')";
                }
                if (dispatchtypeval.ToString() != "")
                {
                    query = query + "and ttype = '" + SqlText(dispatchtypeval.ToString()) + "' ";
                }
                if (slnoval.ToString() != "")
                {
                    query = query + "and serial_no = '" + SqlText(slnoval.ToString()) + "' ";
                }
                if (senderval != "")
                {
                    query = query + "and sr_name = '" + SqlText(senderval.ToString()) + "' ";
                }
                if (subjectval != "")
                {
                    query = query + "and upper(subject) like '%" + SqlText(subjectval.ToString().ToUpper()) + "%' ";
                }
                if (receiverval != "")
                {
                    query = query + "and receiver = '" + SqlText(receiverval.ToString()) + "' ";
                }
            }
            PHRMS.DAL.DataBaseHelper database = new PHRMS.DAL.DataBaseHelper();
            try
            {
                query = query + " order by serial_no ";
                DataTable table = database.getTable(PHRMS.DAL.DataBaseHelper.COMMAND_TYPE.QUERY, query);
                // With zero rows nothing is loaded, so the viewer is left without a report source.
                if (table.Rows.Count > 0)
                {
                    // The same dispatchtype test that shaped the query picks the report file,
                    // which pairs each report with its column set.
                    if (dispatchtypeval.ToString() == "1")
                    {
                        report.Load(reportPath);
                    }
                    else
                    {
                        report.Load(outReportPath);
                    }
                    report.SetDatabaseLogon("YOUR_DB_USER", "YOUR_DB_PASSWORD");
                    // The report gets the DataTable that was already fetched, and the logon prompt
                    // is switched off for the viewer.
                    report.SetDataSource(table);
                    CrystalReportViewerOpenQuery.ReportSource = report;
                    CrystalReportViewerOpenQuery.EnableDatabaseLogonPrompt = false;
                }
            }
            catch (Exception)
            {
                this.Page.Response.Redirect("ErrorPage.aspx");
            }  
        }
        else
        {
            this.Page.Response.Redirect("~/logon.aspx");
        }
    }
    /// <summary>
    /// Runs at the end of every request, including when no report was loaded, and releases the
    /// document's resources.
    /// </summary>
    protected void Page_Unload(object sender, EventArgs e)
    {
        report.Close();
        report.Dispose();
    }
}
