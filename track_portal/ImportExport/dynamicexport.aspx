<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.ImportExport.DynamicExport" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Exportation</title></head>
<body>
<%= MenuHtml %>
<form id="form1" runat="server">
    <asp:ScriptManager runat="server" />
    <h1><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <p>
        <dx:ASPxLabel ID="ASPxLabelModel" runat="server" />
        <dx:ASPxComboBox ID="ASPxComboBoxModel" runat="server" ValueField="Id" TextField="Name" AutoPostBack="true"
            OnSelectedIndexChanged="ASPxComboBoxModel_SelectedIndexChanged" />
    </p>
    <p>
        <dx:ASPxLabel ID="ASPxLabelTypes" runat="server" />
        <dx:ASPxDropDownEdit ID="ASPxDropDownEditTypes" runat="server">
            <DropDownWindowTemplate>
                <dx:ASPxListBox ID="listBoxTypes" runat="server" SelectionMode="Multiple" ValueField="Id" TextField="Name" />
            </DropDownWindowTemplate>
        </dx:ASPxDropDownEdit>
    </p>
    <p><dx:ASPxLabel ID="ASPxLabelEmployees" runat="server" /> <uc:SelectionTree ID="SelectionTree" runat="server" /></p>
    <p>
        <dx:ASPxLabel ID="ASPxLabelStartDate" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
    </p>
    <p>
        <dx:ASPxCheckBox ID="ASPxCheckBoxExportVacationsInHours" runat="server" />
        <dx:ASPxCheckBox ID="ASPxCheckBoxExportAbsencesWithEndDate" runat="server" Text="Absences with end date" />
        <dx:ASPxCheckBox ID="ASPxCheckBoxRoundAbsences" runat="server" />
        <dx:ASPxCheckBox ID="ASPxCheckBoxExcelPeriodHeader" runat="server" Text="Period header" />
        <dx:ASPxCheckBox ID="ASPxCheckBoxGroupExtraHours" runat="server" Text="Group extra hours" />
        <dx:ASPxCheckBox ID="ASPxCheckBoxDiscountMealVacations" runat="server" Text="Discount meal allowance on vacations" />
        <dx:ASPxCheckBox ID="ASPxCheckBoxCreateF40" runat="server" Text="F40" />
    </p>
    <p>
        <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
        <dx:ASPxButton ID="ButtonCreate" runat="server" OnClick="ButtonCreate_Click" />
    </p>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" />
</form>
</body>
</html>
