<%@ Page Language="C#" AutoEventWireup="true" Inherits="ScaleServiceDetails" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Services</title></head>
<body>
<%= MenuHtml %>
<form id="form1" runat="server">
    <asp:ScriptManager runat="server" />
    <h1><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <p>
        <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
        <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    </p>
    <p><dx:ASPxLabel ID="ASPxLabelName" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" /></p>
    <p><dx:ASPxLabel ID="ASPxLabelDescr" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxDescr" runat="server" /></p>
    <p>
        <dx:ASPxLabel ID="ASPxLabelMinColab" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditMinColab" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelMaxColab" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditMaxColab" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelNumberOfHoursPerWorkingDay" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditNumberOfHoursPerWorkingDay" runat="server" />
    </p>
    <h2><asp:Label ID="Label1" runat="server" /></h2>
    <dx:ASPxGridView ID="ASPxGridViewSchedules" runat="server" KeyFieldName="IdScalesServicesSchedules"
        OnRowInserting="ASPxGridViewSchedules_RowInserting" OnRowDeleting="ASPxGridViewSchedules_RowDeleting"
        OnRowUpdating="ASPxGridViewSchedules_RowUpdating" OnRowValidating="ASPxGridViewSchedules_RowValidating"
        OnInitNewRow="ASPxGridViewSchedules_InitNewRow">
        <Columns>
            <dx:GridViewCommandColumn ShowSelectCheckbox="true" ShowEditButton="true" ShowDeleteButton="true" ShowNewButtonInHeader="true" />
            <dx:GridViewDataComboBoxColumn FieldName="IdSchedules" Caption="Schedule">
                <PropertiesComboBox ValueField="IdSchedules" TextField="Name" />
            </dx:GridViewDataComboBoxColumn>
            <dx:GridViewDataCheckColumn FieldName="Seg" />
            <dx:GridViewDataCheckColumn FieldName="Ter" />
            <dx:GridViewDataCheckColumn FieldName="Qua" />
            <dx:GridViewDataCheckColumn FieldName="Qui" />
            <dx:GridViewDataCheckColumn FieldName="Sex" />
            <dx:GridViewDataCheckColumn FieldName="Sab" />
            <dx:GridViewDataCheckColumn FieldName="Dom" />
            <dx:GridViewDataCheckColumn FieldName="Fer" />
            <dx:GridViewDataSpinEditColumn FieldName="NumberOfEmpl" />
            <dx:GridViewDataSpinEditColumn FieldName="NumberOfHoursCompensation" />
        </Columns>
    </dx:ASPxGridView>
    <p><dx:ASPxButton ID="ButtonDeleteSchedule" runat="server" OnClick="ButtonDeleteSchedule_Click" /></p>
    <h2><asp:Label ID="LabelRules" runat="server" /></h2>
    <dx:ASPxGridView ID="ASPxGridViewRules" runat="server" KeyFieldName="IdScalesServicesRules"
        OnRowInserting="ASPxGridViewRules_RowInserting" OnRowDeleting="ASPxGridViewRules_RowDeleting"
        OnRowUpdating="ASPxGridViewRules_RowUpdating" OnRowValidating="ASPxGridViewRules_RowValidating"
        OnInitNewRow="ASPxGridViewRules_InitNewRow">
        <Columns>
            <dx:GridViewCommandColumn ShowSelectCheckbox="true" ShowEditButton="true" ShowDeleteButton="true" ShowNewButtonInHeader="true" />
            <dx:GridViewDataComboBoxColumn FieldName="IdScalesRules" Caption="Rule">
                <PropertiesComboBox ValueField="IdScaleRules" />
            </dx:GridViewDataComboBoxColumn>
            <dx:GridViewDataColorEditColumn FieldName="BackColorAsColor" />
            <dx:GridViewDataColorEditColumn FieldName="TextColorAsColor" />
            <dx:GridViewDataTextColumn FieldName="Restriction1" />
            <dx:GridViewDataTextColumn FieldName="Restriction2" />
        </Columns>
    </dx:ASPxGridView>
    <p><dx:ASPxButton ID="ButtonDeleteRule" runat="server" OnClick="ButtonDeleteRule_Click" /></p>
</form>
</body>
</html>
