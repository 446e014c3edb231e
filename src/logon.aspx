<%-- Stand-in for the PHRMS sign-in page, which can't be had here: takes any user id. --%>
<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
            Session.Clear();
    }
    protected void SignIn_Click(object sender, EventArgs e)
    {
        if (!IsValid) return;
        Session["userid"] = UserId.Text;
        Response.Redirect("~/Dispatch/Dispatch.aspx");
    }
</script>
<html>
<head><title>PHRMS sign in</title></head>
<body>
    <form id="form1" runat="server">
        <h3>PHRMS sign in</h3>
        User id: <asp:TextBox ID="UserId" runat="server" />
        <asp:RequiredFieldValidator ID="UserIdRequired" runat="server" ControlToValidate="UserId" ErrorMessage="Enter your user id" />
        <asp:Button ID="SignIn" runat="server" Text="Sign in" OnClick="SignIn_Click" />
    </form>
</body>
</html>
