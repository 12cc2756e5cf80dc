<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="report_redeem.aspx.cs" Inherits="POSMySQL.Report_Redeem" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>Redeem Report</title>
    <script type="text/javascript" src="report_redeem.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h3><asp:Label ID="Label1" runat="server" Text="Redeem Report" /></h3>
        <asp:UpdatePanel ID="updatePanelOK" runat="server">
            <ContentTemplate>
                <p>
                    <asp:RadioButton ID="rd1" runat="server" GroupName="period" Text="Date" />
                    <select id="day1" name="day1"></select> <select id="month1" name="month1"></select> <select id="year1" name="year1"></select>
                </p>
                <p>
                    <asp:RadioButton ID="rd2" runat="server" GroupName="period" Text="Month" />
                    <select id="month2" name="month2"></select> <select id="year2" name="year2"></select>
                </p>
                <p>
                    <asp:RadioButton ID="rd3" runat="server" GroupName="period" Text="Period" />
                    <select id="day3" name="day3"></select> <select id="month3" name="month3"></select> <select id="year3" name="year3"></select>
                    <asp:Label ID="Label4" runat="server" />
                    <select id="day4" name="day4"></select> <select id="month4" name="month4"></select> <select id="year4" name="year4"></select>
                </p>
                <p>
                    <asp:Label ID="Label2" runat="server" /> <asp:DropDownList ID="DdlMaterial" runat="server" />
                    <asp:Label ID="Label3" runat="server" /> <asp:DropDownList ID="DdlProductlevel" runat="server" />
                    <asp:Button ID="bntOK" runat="server" OnClick="bntOK_Click" />
                </p>
            </ContentTemplate>
        </asp:UpdatePanel>
        <p><asp:LinkButton ID="expotExcel" runat="server" OnClick="expotExcel_Click" Text="Export to Excel" /></p>
        <asp:UpdateProgress ID="PageUpdateProgress" runat="server">
            <ProgressTemplate>Loading...</ProgressTemplate>
        </asp:UpdateProgress>
        <asp:UpdatePanel ID="updateGrid" runat="server">
            <ContentTemplate>
                <asp:Label ID="lbTable" runat="server" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
