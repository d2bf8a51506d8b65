    using System.Web.UI.WebControls;

    public partial class GenericExport
    {
        protected ImageButton ImageButtonPDF;

        protected ImageButton ImageButtonXLS;
    }
