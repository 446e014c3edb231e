/*
 * Edits one row of T_DISPATCH. btnFind loads a row into the form by serial number, optional
 * alphabetic suffix and dispatch type. Update_Click1 writes the edited fields back with a
 * string-built UPDATE, chosen by which of serial, suffix and type are filled. The suffix typed at
 * find time is kept in Session["alpha_find"], so the update can still locate the row after the
 * suffix box is edited. Page_Load requires Session["userid"] and rebuilds the sender and receiver
 * lists on every request, while the type-change handler clears the form and switches layout.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Data.Sql;
using PHRMS.DAL;
using System.Drawing;
public partial class Dispatch_Update_Dispatch_Register : System.Web.UI.Page
{
    
    protected void Page_Load(object sender, EventArgs e)
    {


        // Session["userid"] is the login check; without it nothing below runs and the user is sent
        // to logon.
        if (Session["userid"] != null)
        {          
            SerialNo.Focus();
            // The calendar link and both onChange handlers are given client IDs, because rendered
            // IDs differ from server IDs. Each list is tied to the text box beside it through the
            // client-side EditableDropDownList call.
            string LetterDateclientID = LetterDate.ClientID.ToString();
            hplPostRecRelDOB.NavigateUrl = "javascript:calendarPicker('" + LetterDateclientID + "');";

            string ddClientID = ddSelectsr.ClientID.ToString();
            string SenderClientID =Sender.ClientID.ToString();
            string ddClientIDcv = ddSelectrcv.ClientID.ToString();
            string ReceiverClientIDcv = Receiver.ClientID.ToString();
            ddSelectsr.Attributes.Add("onChange", "EditableDropDownList('" + ddClientID + "', '" + SenderClientID + "');");
            ddSelectrcv.Attributes.Add("onChange", "EditableDropDownList('" + ddClientIDcv + "', '" + ReceiverClientIDcv + "');");

            // With no IsPostBack check, the lists are rebuilt from the current type on every
            // request, postbacks included, before any click handler runs. Type "1" loads senders
            // from the branch table and offers a fixed receiver list. Any other type hides the
            // sender list, makes Sender read-only and loads receivers from the branch table.
            if (DispatchType.SelectedValue == "1")
            {
                    ddSelectsr.Visible = true;
                    Sender.ReadOnly = false;
                    header.ForeColor = System.Drawing.Color.Brown;
                    header.Text = DispatchType.SelectedItem.Text.ToString();
                    LoadDdl(ddSelectsr);
                    ddSelectrcv.Items.Clear();
                    ddSelectrcv.Items.Add(new ListItem("AGM2", "AGM2"));
                    ddSelectrcv.Items.Add(new ListItem("AGM3", "AGM3"));
                    ddSelectrcv.Items.Add(new ListItem("Tariq Noor", "Tariq Noor"));
                    ddSelectrcv.Items.Add(new ListItem("Imran", "Imran"));
                    ddSelectrcv.Items.Add(new ListItem("Rashed", "Rashed"));
                    ddSelectrcv.Items.Add(new ListItem("Jamil", "Jamil"));
                    // Unlike the other entries, this one's text and value differ: its value is
                    // "0".
                    ddSelectrcv.Items.Add(new ListItem("Not recieved yet", "0"));
            }
            else
            {
                header.ForeColor = System.Drawing.Color.Blue;
                header.Text ="Out";
                ddSelectsr.Visible = false;
                Sender.ReadOnly = true;
                    LoadDdl(ddSelectrcv);
            }


            
            LinkLogout.NavigateUrl = "~/logon.aspx";
            // Hidden on each load, so a message set by btnFind or Update_Click1 shows only on the
            // postback that set it.
            updateerrormessage.Visible = false;
        }
        else
        {
            this.Page.Response.Redirect("~/logon.aspx");
        }
    }
    protected void btnFind_Click(object sender, EventArgs e)
    {
        // Saved before the search so Update_Click1 can match the row by the suffix it had when
        // found, even if the suffix box is edited afterwards. A blank box stores an empty string.
        Session["alpha_find"] = SerialNoAlpha.Text.ToString();
            string serial_no = SerialNo.Text.ToString();
            Program.GetConnection();
        // This is the default search, by serial number alone. With a blank serial, SqlNumber
        // yields '' and Oracle treats an empty string as null, so no row matches.
        string select = @"SELECT SERIAL_NO, SERIAL_NO_ALPHA, TTYPE, TO_CHAR(CURR_DATE,'DD/MM/RRRR') CURR_DATE, 
                                           LETTER_NO, TO_CHAR(LETTER_DATE,'DD/MM/RRRR') LETTER_DATE, SUBJECT, 
                                           SR_NAME, RECEIVER 
                                           FROM T_DISPATCH where serial_no= " + SqlNumber(serial_no) + " ";

            // Serial without suffix filters by serial and the selected type; both branches build
            // the same text.
            if (SerialNo.Text != "" && SerialNoAlpha.Text == "")
            {
                if (DispatchType.SelectedValue == "1")
                {
                    select = @"SELECT SERIAL_NO, SERIAL_NO_ALPHA, TTYPE, TO_CHAR(CURR_DATE,'DD/MM/RRRR') CURR_DATE, 
                                           LETTER_NO, TO_CHAR(LETTER_DATE,'DD/MM/RRRR') LETTER_DATE, SUBJECT, 
                                           SR_NAME, RECEIVER 
                                           FROM T_DISPATCH where serial_no= " + SqlNumber(serial_no) + " and ttype=" + SqlNumber(DispatchType.SelectedValue);
                }
                else
                {
                    select = @"SELECT SERIAL_NO, SERIAL_NO_ALPHA, TTYPE, TO_CHAR(CURR_DATE,'DD/MM/RRRR') CURR_DATE, 
                                           LETTER_NO, TO_CHAR(LETTER_DATE,'DD/MM/RRRR') LETTER_DATE, SUBJECT, 
                                           SR_NAME, RECEIVER 
                                           FROM T_DISPATCH where serial_no= " + SqlNumber(serial_no) + " and ttype=" + SqlNumber(DispatchType.SelectedValue);
                }

            }
            // Serial with suffix appends the upper-cased suffix and the type to the default
            // search.
            if (SerialNo.Text != "" && SerialNoAlpha.Text != "")
            {
                select = select + "and serial_no_alpha = '" + SqlText(SerialNoAlpha.Text.ToString().ToUpper()) + "' and ttype=" + SqlNumber(DispatchType.SelectedValue);
            }
            DataBaseHelper database = new DataBaseHelper();

            DataTable Searchtable = database.getTable(false, select);
            // Exactly one match fills the form, including the type list. Two or more ask for a
            // suffix, and none reports an invalid serial.
            if (Searchtable.Rows.Count == 1)
            {
                SerialNoAlpha.Text = Searchtable.Rows[0]["serial_no_alpha"].ToString();
                CurrentDateLabel.Text = Searchtable.Rows[0]["curr_date"].ToString();
                DispatchType.SelectedValue = Searchtable.Rows[0]["ttype"].ToString();
                LetterNo.Text = Searchtable.Rows[0]["letter_no"].ToString();
                LetterDate.Text = Searchtable.Rows[0]["letter_date"].ToString();
                Sender.Text = Searchtable.Rows[0]["sr_name"].ToString();
                Subject.Text = Searchtable.Rows[0]["subject"].ToString();
                Receiver.Text = Searchtable.Rows[0]["receiver"].ToString();
            }
            if (Searchtable.Rows.Count > 1)
            {
                updateerrormessage.Visible = true;
                updateerrormessage.Text = "There are multiple rows with this serial no please specify serial no alpha";
            }
            if (Searchtable.Rows.Count < 1)
            {
                updateerrormessage.Visible = true;
                updateerrormessage.Text = "Please enter a valid serial no";
            }
    }
    protected void Update_Click1(object sender, EventArgs e)
    {
        string msg = "";
        // This is the suffix recorded by btnFind. Convert.ToString turns a missing Session entry
        // into an empty string, which is handled as "found without suffix".
        string alphaFind = Convert.ToString(Session["alpha_find"]);
        string query = "";
        // With serial and suffix both filled, type "1" writes the suffix and the letter fields.
        // Other types write the suffix and the type but leave the letter fields alone. The WHERE
        // uses the old suffix when there was one, otherwise the serial alone (plus ttype='1' for
        // type 1). Example: a row found as 12/A and edited to 12/B gives, for type 1, set
        // serial_no_alpha='B' ... where serial_no=12 and serial_no_alpha='A' and ttype='1'.
        if (SerialNoAlpha.Text.ToString() != "" && SerialNo.Text.ToString() != "")
	{
            if (DispatchType.SelectedValue == "1")
            {
                if (alphaFind.ToString() != "")
                {

                    query = "update t_dispatch set serial_no_alpha='"
                        + SqlText(SerialNoAlpha.Text.ToUpper().ToString()) + "', letter_no="
                        + SqlNumber(LetterNo.Text.ToString()) + ",letter_date=to_date('"
                        + SqlText(LetterDate.Text.ToString()) + "','dd-mm-rrrr'),subject='"
                        + SqlText(Subject.Text.ToString()) + "',sr_name='"
                        + SqlText(Sender.Text.ToString()) + "',receiver='"
                        + SqlText(Receiver.Text.ToString()) + "' where serial_no="
                        + SqlNumber(SerialNo.Text.ToString()) + " and serial_no_alpha='"
                        + SqlText(alphaFind.ToUpper().ToString()) + "' and ttype='1'";
                }
                if (alphaFind.ToString() == "")
                {
                    query = "update t_dispatch set serial_no_alpha='"
                        + SqlText(SerialNoAlpha.Text.ToUpper().ToString()) + "', letter_no="
                        + SqlNumber(LetterNo.Text.ToString()) + ",letter_date=to_date('"
                        + SqlText(LetterDate.Text.ToString()) + "','dd-mm-rrrr'),subject='"
                        + SqlText(Subject.Text.ToString()) + "',sr_name='"
                        + SqlText(Sender.Text.ToString()) + "',receiver='"
                        + SqlText(Receiver.Text.ToString()) + "' where serial_no="
                        + SqlNumber(SerialNo.Text.ToString()) + " and ttype='1'";
                }
            }
            else
            {
                if (alphaFind.ToString() != "")
                {
                    query = "update t_dispatch set serial_no_alpha='"
                        + SqlText(SerialNoAlpha.Text.ToUpper().ToString()) + "', ttype="
                        + SqlNumber(DispatchType.SelectedValue) + ",subject='"
                        + SqlText(Subject.Text.ToString()) + "',sr_name='"
                        + SqlText(Sender.Text.ToString()) + "',receiver='"
                        + SqlText(Receiver.Text.ToString()) + "' where serial_no="
                        + SqlNumber(SerialNo.Text.ToString()) + " and serial_no_alpha='" + SqlText(alphaFind.ToUpper().ToString()) + "'";
                }
                if (alphaFind.ToString() == "")
                {
                    query = "update t_dispatch set serial_no_alpha='"
                        + SqlText(SerialNoAlpha.Text.ToUpper().ToString()) + "', ttype="
                        + SqlNumber(DispatchType.SelectedValue) + ",subject='"
                        + SqlText(Subject.Text.ToString()) + "',sr_name='"
                        + SqlText(Sender.Text.ToString()) + "',receiver='"
                        + SqlText(Receiver.Text.ToString()) + "' where serial_no="
                        + SqlNumber(SerialNo.Text.ToString()) + "";
                }

            }
        }
        // With the serial filled and the suffix cleared, type "0" updates subject, sender and
        // receiver. If the row was found with a suffix, it also nulls serial_no_alpha and matches
        // on that old suffix. Any other type always nulls the suffix, writes the letter fields and
        // filters by ttype='1'.
        if (SerialNo.Text.ToString() != "" && SerialNoAlpha.Text.ToString() == "")
        {
            if (DispatchType.SelectedValue == "0")
            {
                if (alphaFind.ToString() != "")
                {
                    query = "update t_dispatch set serial_no_alpha = null, subject='"
                        + SqlText(Subject.Text.ToString()) + "',sr_name='"
                        + SqlText(Sender.Text.ToString()) + "',receiver='"
                        + SqlText(Receiver.Text.ToString()) + "' where serial_no="
                        + SqlNumber(SerialNo.Text.ToString()) + " and ttype='0' and serial_no_alpha='" + SqlText(alphaFind.ToUpper().ToString()) + "'";
                }
                if (alphaFind.ToString() == "")
                {
                    query = "update t_dispatch set subject='"
                        + SqlText(Subject.Text.ToString()) + "',sr_name='"
                        + SqlText(Sender.Text.ToString()) + "',receiver='"
                        + SqlText(Receiver.Text.ToString()) + "' where serial_no="
                        + SqlNumber(SerialNo.Text.ToString()) + " and ttype='0' ";
                }
            }
            else
            {
                if (alphaFind.ToString() != "")
                {
                    query = "update t_dispatch set serial_no_alpha= null ,subject='"
                        + SqlText(Subject.Text.ToString()) + "', letter_no = "
                        + SqlNumber(LetterNo.Text.ToString()) + ",letter_date=to_date('"
                        + SqlText(LetterDate.Text.ToString()) + "','dd-mm-rrrr'),sr_name='"
                        + SqlText(Sender.Text.ToString()) + "',receiver='"
                        + SqlText(Receiver.Text.ToString()) + "' where serial_no="
                        + SqlNumber(SerialNo.Text.ToString()) + " and serial_no_alpha='" + SqlText(alphaFind.ToString().ToUpper())
                        + "' and ttype='1'";
                }
                if (alphaFind.ToString() == "")
                {
                    query = "update t_dispatch set serial_no_alpha= null ,subject='"
                        + SqlText(Subject.Text.ToString()) + "', letter_no = "
                        + SqlNumber(LetterNo.Text.ToString()) + ",letter_date=to_date('"
                        + SqlText(LetterDate.Text.ToString()) + "','dd-mm-rrrr'),sr_name='"
                        + SqlText(Sender.Text.ToString()) + "',receiver='"
                        + SqlText(Receiver.Text.ToString()) + "' where serial_no="
                        + SqlNumber(SerialNo.Text.ToString()) + "  and ttype='1'";
                }
                
            }
        }
        // The result of InsUpdDelByStr is treated as error text, with an empty string meaning
        // success; on success the user is redirected to Dispatch.aspx.
        Program.GetConnection();
        msg = Program.InsUpdDelByStr(query);
        if (msg == "")
        {
            Success.Text = "Successfully Saved data with serial no " + SerialNo + SerialNoAlpha;
            this.Page.Response.Redirect("Dispatch.aspx");
        }
        else
        {
            // A message containing UK_TDISPATCH is shown in the validator as a duplicate serial
            // number; any other message goes to the Success label.
            if (msg.Contains("UK_TDISPATCH"))
            {
                serialNumberValidator.Text = "Serial Number Already Exists";
            }
            else
            {
                Success.Text = msg;
            }
        }
    }
    protected void Back_Click(object sender, EventArgs e)
    {




        this.Page.Response.Redirect("Dispatch.aspx");
    }
    /// <summary>
    /// clear() empties the detail fields first, so values from a row found earlier don't carry into
    /// the other type's layout. Type "0" hides both letter rows and widens the receiver pair; other
    /// types narrow it and restore the fixed receiver list. In both layouts the list stays 22 px
    /// wider than the absolutely positioned text box (310/332 and 156/178).
    /// </summary>
    protected void DispatchType_SelectedIndexChanged(object sender, EventArgs e)
    {
        clear();
            if (DispatchType.SelectedValue == "0")
            {
                letterNoRow.Visible = false;
                letterdaterow.Visible = false;
                Receiver.Attributes.Add("style", "width:310px;position:absolute;");
                ddSelectrcv.Width = 332;
                LoadDdl(ddSelectrcv);
                
            }
            else
            {
                letterNoRow.Visible = true;
                letterdaterow.Visible = true;
                Receiver.Attributes.Add("style", "width:156px;position:absolute;");
                ddSelectrcv.Width = 178;

                ddSelectrcv.Items.Clear();
                ddSelectrcv.Items.Add(new ListItem("AGM2", "AGM2"));
                ddSelectrcv.Items.Add(new ListItem("AGM3", "AGM3"));
                ddSelectrcv.Items.Add(new ListItem("Tariq Noor", "Tariq Noor"));
                ddSelectrcv.Items.Add(new ListItem("Imran", "Imran"));
                ddSelectrcv.Items.Add(new ListItem("Rashed", "Rashed"));
                ddSelectrcv.Items.Add(new ListItem("Jamil", "Jamil"));
                ddSelectrcv.Items.Add(new ListItem("Not recieved yet", "0"));
            }
    }
    /// <summary>
    /// Leaves SerialNo, SerialNoAlpha and Session["alpha_find"] as they are, so a later update
    /// still uses the identifiers from the last find.
    /// </summary>
    private void clear()
    {
        CurrentDateLabel.Text = "";
        LetterNo.Text = "";
        LetterDate.Text = "";
        Sender.Text = "";
        Subject.Text = "";
        Receiver.Text = "";
    }
    /// <summary>
    /// Binds rows of hrm.tgbran whose brcod is above 8999, using brnam as both text and value;
    /// Columns[...].ToString() yields the column name. With no rows, DataBind is skipped and the
    /// list keeps its previous items.
    /// </summary>
    private void LoadDdl(DropDownList ddl)
    {
        string query = "select * from hrm.tgbran where brcod>8999";
        DataBaseHelper dbh = new DataBaseHelper();
        DataTable dt = dbh.getTable(false, query);
        ddl.DataSource = dt;
        if (dt.Rows.Count > 0)
        {
            ddl.DataTextField = dt.Columns["brnam"].ToString();
            ddl.DataValueField = dt.Columns["brnam"].ToString();
            ddl.DataBind();
        }
        
    }
    /// <summary>
    /// Same quoting as on the search page: single quotes are doubled, and null becomes an empty
    /// string.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }
    /// <summary>
    /// Integer input is written bare after trimming; any other input is quoted, so a blank field
    /// becomes '' in the SQL.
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
