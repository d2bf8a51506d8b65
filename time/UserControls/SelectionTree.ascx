<%@ Control Language="C#" Inherits="SelectionTree" %>
<dx:ASPxDropDownEdit ID="ddNodes" runat="server" OnTextChanged="ddNodes_TextChanged">
    <DropDownWindowTemplate>
        <dx:ASPxTreeList ID="TreeDeps" runat="server" KeyFieldName="Id" ParentFieldName="FatherId" />
    </DropDownWindowTemplate>
</dx:ASPxDropDownEdit>
