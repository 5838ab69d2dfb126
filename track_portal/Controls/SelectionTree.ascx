<%@ Control Language="C#" AutoEventWireup="true" Inherits="SelectionTree" %>
<dx:ASPxDropDownEdit ID="DdNodes" runat="server" />
<dx:ASPxTreeList ID="TreeDeps" runat="server" KeyFieldName="Id" ParentFieldName="FatherId">
    <Columns>
        <dx:TreeListDataColumn FieldName="Number" />
        <dx:TreeListDataColumn FieldName="Name" />
    </Columns>
</dx:ASPxTreeList>
