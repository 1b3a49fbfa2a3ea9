<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Customers.aspx.cs" Inherits="SampleWeb.Projects.SampleWeb.Customers, SampleWeb" %>
<html>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="lblTitle" runat="server" />
    </form>
</body>
</html>
