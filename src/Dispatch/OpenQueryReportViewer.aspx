<%@ Page Language="C#" AutoEventWireup="true" CodeFile="OpenQueryReportViewer.aspx.cs" Inherits="Dispatch_OpenQueryReportViewer" %>
<%@ Register Assembly="Stubs" Namespace="CrystalDecisions.Web" TagPrefix="CR" %>
<html>
<head><title>Dispatch register report</title></head>
<body>
    <form id="form1" runat="server">
        <a href="Open query report.aspx">New search</a>
        <CR:CrystalReportViewer ID="CrystalReportViewerOpenQuery" runat="server" />
    </form>
</body>
</html>
