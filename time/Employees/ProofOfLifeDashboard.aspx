<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.Common_ProofOfLifeDashboard" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelStartDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelFilter" runat="server" />
    <dx:ASPxRadioButtonList ID="ASPxRadioButtonList" runat="server"><Items><dx:ListEditItem Text="0" Value="0" Selected="true" /><dx:ListEditItem Text="1" Value="1" /><dx:ListEditItem Text="2" Value="2" /></Items></dx:ASPxRadioButtonList>
    <div id="divSideBar" runat="server"></div>
    <dx:ASPxDateEdit ID="ASPxDateEditDatedashboard" runat="server" OnDateChanged="ASPxDateEditDatedashboard_DateChanged" />
    <asp:ImageButton ID="ImageButton1" runat="server" OnClick="ImageButton1_Click" />
    <script type="text/javascript">
        // The source page's proofs of life for the chosen dates and filter (Consult posts them back), one block each.
        function LoadProofOfLife() {
            var option = document.querySelector('input[name="<%= ASPxRadioButtonList.UniqueID %>"]:checked');
            var div = document.getElementById('<%= divSideBar.ClientID %>');
            fetch('ProofOfLifeDashboardSource.aspx?startDate=' + document.getElementById('<%= ASPxDateEditStartDate.ClientID %>').value + '&endDate=' + document.getElementById('<%= ASPxDateEditEndDate.ClientID %>').value + '&optionSelected=' + (option ? option.value : '0'))
                .then(function (r) { return r.text(); }).then(function (text) {
                    div.innerHTML = '';
                    JSON.parse(text.match(/dataSourceProofOfLife = (\[.*\]);/)[1]).forEach(function (p) {
                        var item = div.appendChild(document.createElement('div'));
                        item.className = p.divClass;
                        item.textContent = '<%= textNumber %>' + p.Number + ' <%= textName %>' + p.Name + ' <%= textDepartment %>' + p.Department + ' <%= textDateProofOfLife %>' + p.DateProofOfLife + ' <%= textDateNextProofOfLife %>' + p.DateNextProofOfLife + ' <%= textNotes %>' + p.Notes;
                    });
                    if (!div.firstChild) div.textContent = '<%= textNoData %>';
                });
        }
        LoadProofOfLife();
    </script>
</asp:Content>
