<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.ImportExport.GerhupPresences" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>GerhupPresences</title></head>
<body>
<%= MenuHtml %>
<form id="form1" runat="server">
    <asp:ScriptManager runat="server" />
    <h1><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <p><dx:ASPxLabel ID="ASPxLabel2" runat="server" /> <uc:SelectionTree ID="SelectionTree" runat="server" /></p>
    <p>
        <dx:ASPxLabel ID="ASPxLabel5" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
        <dx:ASPxLabel ID="ASPxLabel1" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
        <dx:ASPxCheckBox ID="ASPxCheckBoxDiscount" runat="server" />
    </p>
    <p>
        <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
        <dx:ASPxButton ID="ButtonCreate" runat="server" OnClick="ButtonCreate_Click" />
    </p>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" />
</form>
</body>
</html>
