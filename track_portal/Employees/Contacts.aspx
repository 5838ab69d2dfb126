<%@ Page Language="C#" AutoEventWireup="true" Inherits="ContactsList" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Contacts</title></head>
<body>
<%= MenuHtml %>
<form id="form1" runat="server">
    <asp:ScriptManager runat="server" />
    <h1><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <p>
        <dx:ASPxLabel ID="ASPxLabel3" runat="server" /> <uc:SelectionTree ID="SelectionTree" runat="server" />
        <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    </p>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" />
            <dx:GridViewDataTextColumn FieldName="CompanyPhoneDecrypt" />
            <dx:GridViewDataTextColumn FieldName="CompanyMobilePhoneDecrypt" />
            <dx:GridViewDataTextColumn FieldName="CompanyEmailDecrypt" />
        </Columns>
    </dx:ASPxGridView>
</form>
</body>
</html>
