/*
 * Code-behind for the dispatch error page; Page_Load is empty, so the page shows only what its
 * markup contains.
 */
using System;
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
using System.Security.Cryptography;
public partial class Dispatch_ErrorPage : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
