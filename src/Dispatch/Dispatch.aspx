<%@ Page Language="C#" AutoEventWireup="true" CodeFile="dispatch.aspx.cs" Inherits="Dispatch" %>
<html>
<head>
    <title>Dispatch register</title>
    <script type="text/javascript" src="dispatch.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Image ID="Image1" runat="server" ImageUrl="~/Dispatch/img/in_register.jpg" />
        <h3>Dispatch register: <asp:Label ID="header" runat="server" /></h3>
        <asp:HyperLink ID="linkLogout" runat="server" Text="Logout" />
        <table>
            <tr><td>Register</td><td>
                <asp:RadioButtonList ID="DispatchType" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="DispatchType_SelectedIndexChanged">
                    <asp:ListItem Text="In" Value="1" Selected="True" />
                    <asp:ListItem Text="Out" Value="0" />
                </asp:RadioButtonList></td></tr>
            <tr><td>Serial no</td><td>
                <asp:TextBox ID="SerialNo" runat="server" />
                <asp:TextBox ID="SerialNoAlpha" runat="server" Width="40" /></td></tr>
            <tr><td>Date</td><td><asp:Label ID="CurrentDateLabel" runat="server" /></td></tr>
            <tr id="LetterNoRow" runat="server"><td>Letter no</td><td><asp:TextBox ID="LetterNo" runat="server" /></td></tr>
            <tr id="letterdateRow" runat="server"><td>Letter date</td><td>
                <asp:TextBox ID="LetterDate" runat="server" />
                <asp:HyperLink ID="hplPostRecRelDOB" runat="server" Text="Pick" />
                <asp:RegularExpressionValidator ID="revDOB" runat="server" ControlToValidate="LetterDate"
                    ValidationExpression="^\d{2}[-/]\d{2}[-/]\d{4}$" ErrorMessage="Enter the date as dd-mm-yyyy" /></td></tr>
            <tr><td>Sender</td><td>
                <asp:DropDownList ID="ddSelectsr" runat="server" />
                <asp:TextBox ID="Sender" runat="server" /></td></tr>
            <tr><td>Receiver</td><td>
                <asp:DropDownList ID="ddSelectrcv" runat="server" />
                <asp:TextBox ID="Receiver" runat="server" /></td></tr>
            <tr><td>Subject</td><td><asp:TextBox ID="Subject" runat="server" TextMode="MultiLine" /></td></tr>
        </table>
        <asp:Label ID="ConstraintValidator" runat="server" ForeColor="Red" /><br />
        <asp:Button ID="SaveButton" runat="server" Text="Save" OnClick="SaveButton_Click" />
        <asp:Button ID="UpdateButton" runat="server" Text="Update" OnClick="Update_Click" CausesValidation="false" />
        <asp:Button ID="ReportButton" runat="server" Text="Report" OnClick="Report_Click" CausesValidation="false" />
    </form>
</body>
</html>
