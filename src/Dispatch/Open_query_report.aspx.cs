/*
 * Collects dispatch-register search filters from the form and stores each in Session. It then
 * builds a SELECT over T_DISPATCH from the non-blank filters, only to test whether any row
 * matches. On a match it redirects to OpenQueryReportViewer.aspx with no query string, so the
 * Session entries written in Search are what carry the filters and the two report paths onward.
 * Otherwise it shows an error label. SqlText and SqlNumber turn user input into SQL literals for
 * the string-built query.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OracleClient;
using System.Data.Sql;
using System.Data.OleDb;


using PHRMS.DAL;
public partial class Dispatch_Open_query_report : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Set on every request, postbacks included, since there is no IsPostBack check.
        linkLogout.NavigateUrl = "~/logon.aspx";


    }
    protected void Search(object sender,EventArgs e)
    {
        // Both report paths are resolved against this page's folder. Along with the filter values
        // below, these Session entries are all that Search hands on.
        Session["Report"] = Server.MapPath("Dispatch.rpt");
        Session["OutReport"] = Server.MapPath("DispatchOut.rpt");
        Session["slno"] = slno.Text.ToString();
        Session["dispatchtype"] = DispatchType.SelectedValue.ToString();
        Session["letterno"] = txtletterno.Text.ToString();
        Session["letterDate"] = letterDate.Value.ToString();
        Session["sender"] = txtsender.Text.ToString();
        Session["subject"] = subject.Text.ToString();



        Session["receiver"] = receiver.Text.ToString();
        Session["fromdate"] = dateFrom.Value.ToString();
        Session["todate"] = dateTo.Value.ToString();

        // The filters are read back from Session rather than from the controls, so the query uses
        // exactly what was stored.
        string serialNo = Session["slno"].ToString();
        string dispatchtype = Session["dispatchtype"].ToString();
        string letterno = Session["letterno"].ToString();
        string letterDateValue = Session["letterDate"].ToString();
        string senderName = Session["sender"].ToString();
        string subjectText = Session["subject"].ToString();
        string receiverName = Session["receiver"].ToString();
        string fromdate = Session["fromdate"].ToString();
        string todate = Session["todate"].ToString();

        // Every filter is appended as "and ..." after where 1=1, so each block can be added on its
        // own. decode shows TTYPE 1 as IN and any other value as OUT.
        string query = @"SELECT to_char(SERIAL_NO) SERIAL_NO, SERIAL_NO_ALPHA, decode(TTYPE,1,'IN','OUT')TTYPE, CURR_DATE, to_char(LETTER_NO) LETTER_NO, LETTER_DATE, SUBJECT, SR_NAME, RECEIVER FROM T_DISPATCH where 1=1 ";
        // Type "1" selects LETTER_NO and also allows letter number and letter date filters; the
        // other branch leaves that column and those filters out.
        if (dispatchtype.ToString() == "1")
        {
             query = @"SELECT to_char(SERIAL_NO) SERIAL_NO, SERIAL_NO_ALPHA, decode(TTYPE,1,'IN','OUT')TTYPE, CURR_DATE, to_char(LETTER_NO) LETTER_NO, LETTER_DATE, SUBJECT, SR_NAME, RECEIVER FROM T_DISPATCH where 1=1 ";
             // A from date plus a to date gives an inclusive range, and a from date alone compares
             // CURR_DATE for equality with that date. A to date alone adds nothing. Dates are
             // parsed as dd-mm-rrrr.
             if (fromdate.ToString() != "" && todate.ToString() != "")
             {
                 query = query + "and curr_date between to_date('" + SqlText(fromdate.ToString()) + "','dd-mm-rrrr') and to_date('" + SqlText(todate.ToString()) + "','dd-mm-rrrr') ";
             }
             if (fromdate.ToString() != "" && todate.ToString() == "")
             {
                 query = query + "and curr_date = to_date('" + SqlText(fromdate.ToString()) + "','dd-mm-rrrr')";
             }
             if (letterno.ToString() != "")
             {
                 query = query + "and letter_no = " + SqlNumber(letterno.ToString()) + " ";
             }
             if (dispatchtype.ToString() != "")
             {
                 query = query + "and ttype = " + SqlNumber(dispatchtype.ToString()) + " ";
             }
             if (letterDateValue.ToString() != "")
             {
                 query = query + "and letter_date = to_date('" + SqlText(letterDateValue.ToString()) + "','dd-mm-rrrr') ";
             }

             if (serialNo.ToString() != "")
             {
                 query = query + "and serial_no = " + SqlNumber(serialNo.ToString()) + " ";
             }
             if (senderName != "")
             {
                 query = query + "and sr_name = '" + SqlText(senderName.ToString()) + "' ";
             }
             if (subjectText != "")
             {
                 // Case-insensitive substring match: input "dam" becomes like '%DAM%'. A % or _
                 // typed by the user still acts as a wildcard, because SqlText only doubles
                 // quotes.
                 query = query + "and upper(subject) like '%" + SqlText(subjectText.ToString().ToUpper()) + "%' ";
             }
             if (receiverName != "")
             {
                 query = query + "and receiver = '" + SqlText(receiverName.ToString()) + "' ";
             }
        }
        else
        {
            
            query= @"SELECT to_char(SERIAL_NO) SERIAL_NO, SERIAL_NO_ALPHA, decode(TTYPE,1,'IN','OUT')TTYPE, CURR_DATE, SUBJECT, SR_NAME, RECEIVER FROM T_DISPATCH where 1=1 ";
                if (fromdate.ToString() != "" && todate.ToString() != "")
                {
                    query = query + "and curr_date between to_date('" + SqlText(fromdate.ToString()) + "','dd-mm-rrrr') and to_date('" + SqlText(todate.ToString()) + "','dd-mm-rrrr') ";
                }
                if (fromdate.ToString() != "" && todate.ToString() == "")
                {
                    query = query + "and curr_date = to_date('" + SqlText(fromdate.ToString()) + "','dd-mm-rrrr')";
                }
                if (dispatchtype.ToString() != "")
                {
                    query = query + "and ttype = " + SqlNumber(dispatchtype.ToString()) + " ";
                }

                if (serialNo.ToString() != "")
                {
                    query = query + "and serial_no = " + SqlNumber(serialNo.ToString()) + " ";
                }
                if (senderName != "")
                {
                    query = query + "and sr_name = '" + SqlText(senderName.ToString()) + "' ";
                }
                if (subjectText != "")
                {
                    query = query + "and upper(subject) like '%" + SqlText(subjectText.ToString().ToUpper()) + "%' ";
                }
                if (receiverName != "")
                {
                    query = query + "and receiver = '" + SqlText(receiverName.ToString()) + "' ";
                }
        }
        DataBaseHelper database = new DataBaseHelper();
        try
        {
            // The table is used only for its row count. Any exception from the query shows the
            // same "Nothing found" text as an empty result.
            DataTable table = database.getTable(false,query);
        
            if (table.Rows.Count > 0)
            {
                this.Page.Response.Redirect("OpenQueryReportViewer.aspx");
            }
            else
            {
                errorlabel.Text = "Nothing found!!!";
            }
        }
        catch
        {
            errorlabel.Text = "Nothing found!!!";
        }
    
    }
    protected void BackButton_Click(object sender, EventArgs e)
    {
        this.Page.Response.Redirect("Dispatch.aspx");
    }
    /// <summary>
    /// Hiding the panel does not clear its fields, so Search still copies the letter number into
    /// Session; only the type "1" query uses it.
    /// </summary>
    protected void DispatchType_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (DispatchType.SelectedValue == "0")
        {
            letterNoDate.Visible = false;
        }
        else
        {
            letterNoDate.Visible = true;
        }
    }
    /// <summary>
    /// Doubles each single quote so the value can sit inside a quoted SQL literal: it's becomes
    /// it''s. Null becomes an empty string.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }
    /// <summary>
    /// An integer, with optional sign and surrounding spaces under the invariant culture, is
    /// returned bare and trimmed: " 42 " gives 42. Anything else, such as 4a, is returned quoted as
    /// '4a', leaving Oracle to convert or reject it.
    /// </summary>
    private static string SqlNumber(string value)
    {
        long number;
        if (long.TryParse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out number))
        {
            return value.Trim();
        }
        return "'" + SqlText(value) + "'";
    }
}
