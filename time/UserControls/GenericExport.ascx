<%@ Control Language="C#" Inherits="GenericExport" %>
<asp:ImageButton ID="ImageButtonPDF" runat="server" ImageUrl="~/Content/Images/svg/pdf.svg" AlternateText="PDF" OnClick="ImageButtonPDF_Click1" />
<asp:ImageButton ID="ImageButtonXLS" runat="server" ImageUrl="~/Content/Images/svg/excel.svg" AlternateText="Excel" OnClick="ImageButtonXLS_Click1" />
