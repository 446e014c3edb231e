/*
 * Data-entry page for the dispatch register, where DispatchType value "1" records an incoming
 * letter and "0" an outgoing one, and saving inserts one row into t_dispatch. Page_Load runs on
 * every request: it checks the session user, wires client scripts and rebuilds the sender and
 * receiver dropdowns for the current type. Changing the type shows or hides the letter number and
 * letter date rows and fetches a fresh serial number. GetSerialno proposes the next serial for the
 * selected type, and clear resets the form and fetches the next serial after a successful save. A
 * client-side script copies dropdown choices into the Sender and Receiver text boxes that the
 * insert reads.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing;
using System.Data.OracleClient;
public partial class Dispatch : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["userid"] != null)
        {
            // The serial is fetched only on first load. After that it is refreshed by a type
            // change or after a save, so a hand-edited SerialNo survives other postbacks.
            if (!IsPostBack)
                GetSerialno();

            String ClientSideddSender = ddSelectsr.ClientID.ToString();
            String txtSenderHiddenBox = Sender.ClientID.ToString();
            String ClientSideddReceiver = ddSelectrcv.ClientID.ToString();
            String txtReceiverHiddenBox = Receiver.ClientID.ToString();

            // Passes the rendered client ids so that EditableDropDownList receives both the
            // dropdown and the text box it fills.
            ddSelectsr.Attributes.Add("onChange", "EditableDropDownList('" + ClientSideddSender + "', '" + txtSenderHiddenBox + "');");
            ddSelectrcv.Attributes.Add("onChange", "EditableDropDownList('" + ClientSideddReceiver + "', '" + txtReceiverHiddenBox + "');");

            String ClientSideControl = LetterDate.ClientID.ToString();
            // The link opens calendarPicker for the letter date box.
            hplPostRecRelDOB.NavigateUrl = "javascript:calendarPicker('" + ClientSideControl + "');";

            CurrentDateLabel.Text = System.DateTime.Now.ToString("dd-MM-yyyy");
            LetterNo.Focus();
            linkLogout.NavigateUrl = "~/logon.aspx";
            if (!IsPostBack)
            {
                if (DispatchType.SelectedValue == "1")
                {
                    Sender.Text = "";
                }

            }
            // This runs on every request, postbacks included, so the dropdown items are rebuilt
            // each time. For incoming letters, senders come from the branch table and receivers
            // from a fixed list that ends with a "Not recieved yet" item whose value is "0".
            if (DispatchType.SelectedValue == "1")
            {
                ddSelectsr.Visible = true;
                Sender.ReadOnly = false;
                header.ForeColor = System.Drawing.Color.Brown;
                header.Text = DispatchType.SelectedItem.Text.ToString();
                LoadDdl(ddSelectsr);
                ddSelectrcv.Items.Clear();
                ddSelectrcv.Items.Add(new ListItem("AGM2"));
                ddSelectrcv.Items.Add(new ListItem("AGM3"));
                ddSelectrcv.Items.Add(new ListItem("Karim Rahman"));
                ddSelectrcv.Items.Add(new ListItem("Tariq"));
                ddSelectrcv.Items.Add(new ListItem("Nasir"));
                ddSelectrcv.Items.Add(new ListItem("Jamil"));
                ddSelectrcv.Items.Add(new ListItem("Not recieved yet", "0"));

            }
            else
            {
                header.ForeColor = System.Drawing.Color.Blue;
                header.Text = "Out";
                // For outgoing letters the sender is fixed and read-only, its dropdown is hidden,
                // and receivers come from the branch table.
                ddSelectsr.Visible = false;
                Sender.Text = "IT Division";
                Sender.ReadOnly = true;
                LetterNo.Focus();
                LoadDdl(ddSelectrcv);
            }
        }
        else
        {
            this.Page.Response.Redirect("~/logon.aspx");
        }
    }
    static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }
    /// <summary>
    /// Builds the INSERT by concatenation, with text quoted through SqlText and the type value
    /// inserted unquoted as a number. Incoming rows also store letter_no and letter_date.
    /// InsUpdDelByStr returns an empty string when the insert succeeds.
    /// </summary>
    protected void SaveButton_Click(object sender, EventArgs e)
    {
        String msg = "";
        String query = "";

        PHRMS.DAL.Program.GetConnection();

        if (DispatchType.SelectedValue == "1")
        {
            query = "Insert into t_dispatch(serial_no,serial_no_alpha,ttype,curr_date,letter_no,letter_date,subject,sr_name,receiver) values('" + SqlText(SerialNo.Text.ToString()) + "','" + SqlText(SerialNoAlpha.Text.ToString().ToUpper()) + "'," + DispatchType.SelectedValue.ToString() + ",to_date('" + SqlText(CurrentDateLabel.Text.ToString()) + "','dd-mm-rrrr'),'" + SqlText(LetterNo.Text.ToString()) + "',to_date('" + SqlText(LetterDate.Text.ToString()) + "','dd,mm,rrrr'),'" + SqlText(Subject.Text.ToString()) + "','" + SqlText(Sender.Text.ToString()) + "','" + SqlText(Receiver.Text.ToString()) + "')";
            msg = PHRMS.DAL.Program.InsUpdDelByStr(query);

        }
        else
        {
            query = "Insert into t_dispatch(serial_no,serial_no_alpha,ttype,curr_date,subject,sr_name,receiver) values('" + SqlText(SerialNo.Text.ToString()) + "','" + SqlText(SerialNoAlpha.Text.ToString().ToUpper()) + "'," + DispatchType.SelectedValue.ToString() + ",to_date('" + SqlText(CurrentDateLabel.Text.ToString()) + "','dd-mm-rrrr'),'" + SqlText(Subject.Text.ToString()) + "','" + SqlText(Sender.Text.ToString()) + "','" + SqlText(Receiver.Text.ToString()) + "')";
            msg = PHRMS.DAL.Program.InsUpdDelByStr(query);
        }
        // An empty message clears the form for the next entry. A message naming the UK_TDISPATCH
        // constraint means a duplicate serial, and any other non-empty message shows a general
        // error.
        if (msg == "")
        {
            clear();

        }

        if (msg.Contains("UK_TDISPATCH"))
        {
            ConstraintValidator.Text = "Serial Number Already Exists";
        }
        if (!(msg.Contains("UK_TDISPATCH")) && msg != "")
        {
            ConstraintValidator.Text = "Something is probably wrong contact Rowan";
        }
    }
    /// <summary>
    /// Asks for the largest numeric SERIAL_NO of the selected type plus one, and nvl yields 1 when
    /// the type has no rows. For example, existing serials 5 and 7 give 8. Convert.ToInt16 throws
    /// if the selected value is not a number in the Int16 range.
    /// </summary>
    void GetSerialno()
    {
        string serial = "select nvl(max(to_number(SERIAL_NO)),0)+1 v_id from t_dispatch where ttype = " + Convert.ToInt16(DispatchType.SelectedValue.ToString());
        PHRMS.DAL.DataBaseHelper getid = new PHRMS.DAL.DataBaseHelper();
        DataTable idTable = getid.getTable(PHRMS.DAL.DataBaseHelper.COMMAND_TYPE.QUERY, serial);
        // When no row comes back, SerialNo keeps its previous text.
        if (idTable != null && idTable.Rows.Count >= 1)
        {
            SerialNo.Text = idTable.Rows[0]["v_id"].ToString();
        } 
    }
    void LoadDdl(DropDownList ddl)
    {
        // Lists the branches whose brcod is above 8999. brnam serves as both the text and the
        // value, so the name itself is what gets chosen. With no rows the bind is skipped and any
        // existing items stay.
        String query = "select * from hrm.tgbran where brcod>8999";
        PHRMS.DAL.DataBaseHelper database = new PHRMS.DAL.DataBaseHelper();
        DataTable branchTable = database.getTable(PHRMS.DAL.DataBaseHelper.COMMAND_TYPE.QUERY, query);
        ddl.DataSource = branchTable;
        if (branchTable.Rows.Count > 0)
        {
            ddl.DataTextField = branchTable.Columns["brnam"].ToString();
            ddl.DataValueField = branchTable.Columns["brnam"].ToString();
            ddl.DataBind();
        }
    }
    protected void Update_Click(object sender, EventArgs e)
    {
        this.Page.Response.Redirect("Update Dispatch Register.aspx");
    }
    protected void Report_Click(object sender, EventArgs e)
    {
        Response.Redirect("Open query report.aspx");
    }
    void clear()
    {
        // Outgoing entries reset the sender to "IT Division" and the letter date to today, while
        // incoming entries blank both. Both types then fetch a new serial and today's date, but
        // focus goes to a different field.
        if (DispatchType.SelectedValue == "0")
        {
            Sender.Text = "IT Division";
        }
        else
        {
            Sender.Text = "";
        }
        LetterNo.Text = "";

        if (DispatchType.SelectedValue == "0")
        {
            LetterDate.Text = System.DateTime.Now.ToString("dd-MM-yyyy");
        }
        else
        {
            LetterDate.Text = "";
        }
        ConstraintValidator.Text = "";
        Subject.Text = "";
        Receiver.Text = "";
        SerialNoAlpha.Text = "";
        if (DispatchType.SelectedValue == "0")
        {
            GetSerialno();
            CurrentDateLabel.Text = System.DateTime.Now.ToString("dd-MM-yyyy");
            Subject.Focus();
            
        }
        else
        {
            GetSerialno();
            CurrentDateLabel.Text = System.DateTime.Now.ToString("dd-MM-yyyy");
            LetterNo.Focus();

        }
    }
    /// <summary>
    /// Choosing outgoing hides the letter number and date rows and the date picker, and disables
    /// revDOB so the hidden date is not validated. Choosing incoming restores them. Both types
    /// reload the serial for the new type.
    /// </summary>
    protected void DispatchType_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (DispatchType.SelectedValue == "0")
        {
            Sender.Text = "IT Division";
            LetterDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
            LetterNoRow.Visible = false;
            Image1.ImageUrl = "~/Dispatch/img/out_register.jpg";
            letterdateRow.Visible = false;
            hplPostRecRelDOB.Visible = false;
            revDOB.Enabled = false;
            Subject.Focus();
            GetSerialno();
        }
        else
        {
            Image1.ImageUrl = "~/Dispatch/img/in_register.jpg";  
            LetterNoRow.Visible = true;
            letterdateRow.Visible = true;
            LetterDate.ReadOnly = false;
            hplPostRecRelDOB.Visible = true;
            LetterDate.Text = "";
            Sender.Text = "";
            revDOB.Enabled = true;
            LetterNo.Focus();
            GetSerialno();
        }
    }
}
