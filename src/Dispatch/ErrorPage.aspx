<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ErrorPage.aspx.cs" Inherits="Dispatch_ErrorPage" %>
<html>
<head><title>Dispatch register: error</title></head>
<body>
    <form id="form1" runat="server">
        <h3>Sorry, the report could not be shown.</h3>
        <a href="Open query report.aspx">Back to the search</a>
    </form>
</body>
</html>
