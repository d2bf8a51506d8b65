<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="SportTeamClassDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxLabel ID="ASPxLabelName" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelCode" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxCode" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxActive" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMonday" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditMonday" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBoxMonday" runat="server" ValueField="IdSportClasses" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxLabel ID="ASPxLabelTuesday" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditTuesday" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBoxTuesday" runat="server" ValueField="IdSportClasses" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxLabel ID="ASPxLabelWednesday" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditWednesday" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBoxWednesday" runat="server" ValueField="IdSportClasses" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxLabel ID="ASPxLabelThursday" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditThursday" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBoxThursday" runat="server" ValueField="IdSportClasses" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxLabel ID="ASPxLabelFriday" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditFriday" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBoxFriday" runat="server" ValueField="IdSportClasses" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxLabel ID="ASPxLabelSaturday" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditSaturday" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBoxSaturday" runat="server" ValueField="IdSportClasses" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxLabel ID="ASPxLabelSunday" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditSunday" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBoxSunday" runat="server" ValueField="IdSportClasses" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
</asp:Content>
