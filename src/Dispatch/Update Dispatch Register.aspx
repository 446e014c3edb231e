<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Update_Dispatch_Register.aspx.cs" Inherits="Dispatch_Update_Dispatch_Register" %>
<html>
<head>
    <title>Update dispatch register</title>
    <script type="text/javascript" src="dispatch.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h3>Update dispatch register: <asp:Label ID="header" runat="server" /></h3>
        <asp:HyperLink ID="LinkLogout" runat="server" Text="Logout" />
        <table>
            <tr><td>Register</td><td>
                <asp:RadioButtonList ID="DispatchType" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="DispatchType_SelectedIndexChanged">
                    <asp:ListItem Text="In" Value="1" Selected="True" />
                    <asp:ListItem Text="Out" Value="0" />
                </asp:RadioButtonList></td></tr>
            <tr><td>Serial no</td><td>
                <asp:TextBox ID="SerialNo" runat="server" />
                <asp:TextBox ID="SerialNoAlpha" runat="server" Width="40" />
                <asp:Button ID="btnFind" runat="server" Text="Find" OnClick="btnFind_Click" />
                <asp:Label ID="updateerrormessage" runat="server" ForeColor="Red" />
                <asp:Label ID="serialNumberValidator" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>Date</td><td><asp:Label ID="CurrentDateLabel" runat="server" /></td></tr>
            <tr id="letterNoRow" runat="server"><td>Letter no</td><td><asp:TextBox ID="LetterNo" runat="server" /></td></tr>
            <tr id="letterdaterow" runat="server"><td>Letter date</td><td>
                <asp:TextBox ID="LetterDate" runat="server" />
                <asp:HyperLink ID="hplPostRecRelDOB" runat="server" Text="Pick" /></td></tr>
            <tr><td>Sender</td><td>
                <asp:DropDownList ID="ddSelectsr" runat="server" />
                <asp:TextBox ID="Sender" runat="server" /></td></tr>
            <tr><td>Receiver</td><td>
                <asp:DropDownList ID="ddSelectrcv" runat="server" />
                <asp:TextBox ID="Receiver" runat="server" /></td></tr>
            <tr><td>Subject</td><td><asp:TextBox ID="Subject" runat="server" TextMode="MultiLine" /></td></tr>
        </table>
        <asp:Label ID="Success" runat="server" /><br />
        <asp:Button ID="UpdateButton" runat="server" Text="Update" OnClick="Update_Click1" />
        <asp:Button ID="BackButton" runat="server" Text="Back" OnClick="Back_Click" />
    </form>
</body>
</html>
