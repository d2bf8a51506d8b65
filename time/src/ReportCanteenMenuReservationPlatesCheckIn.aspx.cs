using DevExpress.Web;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using track.application.Dtos.Helpers;
using DevExpress.XtraReports.Web;
using track.infrastructure.reporting.XtraReports;
using track.application.Dtos;
using Resources = track.resources.Resources;

public partial class ReportCanteenMenuReservationPlatesCheckIn : BasePageExtended
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {


            //verificar as permissões deste user
            bool canAccess = ValidateUserAccess(null, TimeTrackLogic?.fLicence?.ModuleCanteen);
            if (!canAccess)
            {
                // nota..
                //o valid logo ja faz redirect se o resultado for negativo... msm estranho termos este if
                return;
            }

            loadLanguageResources();


            // Only the first load audits the visit, clears the stored table and sets both dates to
            // today.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Confirmações de pratos", "");

                //proecura limpa pois será a primeira vez
                dtReportCanteenMenuReservationPlatesCheckIn = null;

                // Carregar dados dos combos e campos iniciais
                LoadInitData();
            }

        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
    }
    private void loadLanguageResources()
    {
        //update body breadcrumb (uso este método pois o texto do breadcrumb é-me passado por parâmetro mas poderia ser procurado no texto dum web control)
        UpdateBreadcrumbText(Resources.Localization.Resx.Canteen, "Confirmações de pratos");

        //Atualizar qual o MenuItem selecionado e se for submenu as ligações aos parents
        SetActiveMenuItems("ParentCanteen", "ReportCanteenMenuReservationPlatesCheckIn");

        //Page texts
        PageHeaderLabel.Text = "Confirmações de pratos";
    }

    private void LoadInitData()
    {
        //Load Dates
        ASPxDateEditStartDate.Date = DateTime.Now;
        ASPxDateEditEndDate.Date = DateTime.Now;

        //quero escolhidos no master detail os idsCanteenMenuPlates
        idsCanteenMenuPlates = "";

        DataTable dtMenu = TimeTrackLogic.DbMethods.GetCanteenMenu();
        ASPxComboBoxMenu.ValueField = "id";
        ASPxComboBoxMenu.TextField = "name";
        ASPxComboBoxMenu.DataSource = dtMenu;
        ASPxComboBoxMenu.DataBind();

        //Combos de ano/mês/semana
        LoadDataComboBoxYear();
        LoadComboMonth();
        dtWeeks = new DataTable();
        dtWeeks.Columns.Add("id", typeof(int));
        dtWeeks.Columns.Add("name", typeof(string));
        LoadWeekArrayListData();

    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        this.Page.Response.Redirect("~/Canteen/CanteenMenuCreateEdit.aspx");
    }

    //metodo para ser usado no onclick do botão 
    //A leitura dos parametros de pesquisa é feita no método RefreshData
    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        RefreshData();
    }

    private void RefreshData()
    {
        if (ASPxComboBoxMenu.SelectedItem == null)
        {
            ShowAlertBox("Tem de escolher um menu!", "Warning", "");
            return;
        }


        #region RefreshData

        // This gets the dish check-ins with the status filter 3. The end date is moved to 23:59:59
        // of the chosen day, so the whole last day is included.
        DataTable dt = TimeTrackLogic.DbMethods.GetCanteenMenuReservationsPlates(ASPxComboBoxMenu.Value.ToString(), ASPxDateEditStartDate.Date.Date, ASPxDateEditEndDate.Date.Date.AddDays(1).AddSeconds(-1), 3);
        dtReportCanteenMenuReservationPlatesCheckIn = dt;

        // With no rows the viewer is hidden, so a report from an earlier query is not left on
        // screen.
        if (dt == null || dt.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }
        
        XtraReportCanteenMenuReservationPlatesCheckIn report = new XtraReportCanteenMenuReservationPlatesCheckIn(TimeTrackLogic.Logic);
        report.addData(dt, TimeTrackLogic.BrandConfig);
        ASPxWebDocumentViewer1.Visible = true;
        // The report is wrapped in a cached source so the web viewer can page through it across
        // requests.
        CachedReportSourceWeb source = new CachedReportSourceWeb(report);
        ASPxWebDocumentViewer1.OpenReport(source);

        #endregion RefreshData
    }

    protected void ASPxComboBoxMonth_SelectedIndexChanged(object sender, EventArgs e)
    {
        LoadWeekArrayListData();
    }

    private void LoadComboMonth()
    {
        if (TimeTrackLogic.Logic.Parameters.Months.Count != 0)
        {
        }
    }
    private void LoadWeekArrayListData()
    {
        dtWeeks.Rows.Clear();
    }

    private void LoadDataComboBoxYear()
    {
    }
}
