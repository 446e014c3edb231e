<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Open_query_report.aspx.cs" Inherits="Dispatch_Open_query_report" %>
<html>
<head><title>Search the dispatch register</title></head>
<body>
    <form id="form1" runat="server">
        <h3>Search the dispatch register</h3>
        <asp:HyperLink ID="linkLogout" runat="server" Text="Logout" />
        <table>
            <tr><td>Register</td><td>
                <asp:RadioButtonList ID="DispatchType" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="DispatchType_SelectedIndexChanged">
                    <asp:ListItem Text="In" Value="1" Selected="True" />
                    <asp:ListItem Text="Out" Value="0" />
                </asp:RadioButtonList></td></tr>
            <tr><td>Serial no</td><td><asp:TextBox ID="slno" runat="server" /></td></tr>
            <tr id="letterNoDate" runat="server"><td>Letter no</td><td>
                <asp:TextBox ID="txtletterno" runat="server" />
                Letter date <input type="text" id="letterDate" runat="server" placeholder="dd-mm-yyyy" /></td></tr>
            <tr><td>Date from</td><td>
                <input type="text" id="dateFrom" runat="server" placeholder="dd-mm-yyyy" />
                to <input type="text" id="dateTo" runat="server" placeholder="dd-mm-yyyy" /></td></tr>
            <tr><td>Sender</td><td><asp:TextBox ID="txtsender" runat="server" /></td></tr>
            <tr><td>Subject</td><td><asp:TextBox ID="subject" runat="server" /></td></tr>
            <tr><td>Receiver</td><td><asp:TextBox ID="receiver" runat="server" /></td></tr>
        </table>
        <asp:Label ID="errorlabel" runat="server" ForeColor="Red" /><br />
        <asp:Button ID="SearchButton" runat="server" Text="Search" OnClick="Search" />
        <asp:Button ID="BackButton" runat="server" Text="Back" OnClick="BackButton_Click" />
    </form>
</body>
</html>
