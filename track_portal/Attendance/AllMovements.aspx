<%@ Page Language="C#" AutoEventWireup="true" Inherits="AllMovements" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>AllMovements</title></head>
<body>
<%= MenuHtml %>
<form id="form1" runat="server">
    <asp:ScriptManager runat="server" />
    <h1><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <p><dx:ASPxLabel ID="ASPxLabelEmployees" runat="server" /> <uc:SelectionTree ID="SelectionTree" runat="server" /></p>
    <p>
        <dx:ASPxLabel ID="ASPxLabelStartDate" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
        <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    </p>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdMoviments"
        OnRowDeleting="ASPxGridView1_RowDeleting" OnHtmlRowCreated="ASPxGridView1_HtmlRowCreated">
        <Columns>
            <dx:GridViewCommandColumn ShowDeleteButton="true" />
            <dx:GridViewDataTextColumn FieldName="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" />
            <dx:GridViewDataDateColumn FieldName="Date" />
            <dx:GridViewDataTextColumn FieldName="MovementTypeName" />
            <dx:GridViewDataTextColumn FieldName="DeviceName" />
            <dx:GridViewDataTextColumn FieldName="ZoneName" />
            <dx:GridViewDataTextColumn FieldName="Justification" />
            <dx:GridViewDataTextColumn FieldName="StreetName" />
            <dx:GridViewDataTextColumn FieldName="Coordinates">
                <DataItemTemplate>
                    <asp:Image ID="ImageButtonCoordinates" runat="server" AlternateText='<%# Eval("Coordinates") %>' />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
</form>
</body>
</html>
