using DevExpress.Web;
using System;
using System.Collections;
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
using Resources = track.resources.Resources;
using track.domain.Entities;

public partial class ListCanteenMenuReservation : BasePageExtended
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


            // inicializações 
            if (IsCallback || IsPostBack)
            {
                //se for um callback ou postback duma operação da gridview
                // e tivermos a variavel de sessão preenchida - GenericExport-005
                if (dtListCanteenMenuReservation != null)
                {
                    //voltar a por valores no datasource se perdermos
                    ASPxGridView1.DataSource = dtListCanteenMenuReservation;
                    //depois dum databind as settings da grelha perdem-se
                    ASPxGridView1.DataBind();
                }
            }

            // Only the first load records the audit entry, clears the previous search and fills
            // the combos, so a postback keeps the user's choices.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Reservas", "");

                //proecura limpa pois será a primeira vez
                dtListCanteenMenuReservation = null;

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
        UpdateBreadcrumbText(Resources.Localization.Resx.Canteen, "Reservas");

        //Atualizar qual o MenuItem selecionado e se for submenu as ligações aos parents
        SetActiveMenuItems("ParentCanteen", "ListCanteenMenuReservation");

        // Gridview, trabalhar nas settings das colunas e actualizar titulos
        ConfigureGridResources(ASPxGridView1);

        //Page texts
        PageHeaderLabel.Text = "Reservas";
    }

    private void LoadInitData()
    {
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


        #region Load Date Werks
        // The week combo's selected index is also the position in weeks, because both are filled
        // in the same loop order in LoadWeekArrayListData.
        WeekDto week = (WeekDto)weeks[Convert.ToInt32(ASPxComboBoxWeek.SelectedIndex)];
        #endregion Load Date Werks

        #region RefreshData

        // The radio list value is passed as the status filter, and the grid is rebound from the
        // stored table on later postbacks and callbacks.
        dtListCanteenMenuReservation = TimeTrackLogic.DbMethods.GetListCanteenMenuReservations(ASPxComboBoxMenu.Value.ToString(), week.StartDate, week.EndDate, Convert.ToInt32(ASPxRadioButtonList.Value));

        ASPxGridView1.DataSource = dtListCanteenMenuReservation;
        ASPxGridView1.DataBind();
        #endregion RefreshData
    }

    protected void ASPxComboBoxMonth_SelectedIndexChanged(object sender, EventArgs e)
    {
        LoadWeekArrayListData();
    }

    private void LoadComboMonth()
    {
        //Carregar dados combos com os dados de todos os meses definidos na Parametrização de Assiduidade
        if (TimeTrackLogic.Logic.Parameters.Months.Count != 0)
        {
            ASPxComboBoxMonth.Items.Clear();
            ASPxComboBoxMonth.Items.AddRange(TimeTrackLogic.Logic.Parameters.Months);

            //Selecionar o mês atual (mesmo para as mudanças de ano)
            ASPxComboBoxMonth.SelectedIndex = DateTime.Now.Month - 1;
        }
    }
    private void LoadWeekArrayListData()
    {
        dtWeeks.Rows.Clear();

        //Índice do mês
        //O +1 -> por-causa de ser indice + 1
        int month = ASPxComboBoxMonth.SelectedIndex + 1;
        // The year combo is filled with last year, this year and next year, so index 0 maps to the
        // current year minus one; for example, index 1 in 2024 gives 2024.
        int year = ASPxComboBoxYear.SelectedIndex + (DateTime.Now.Year - 1);

        weeks = GetWeeks(new DateTime(year, month, 1));

        //posição na combo de semanas
        int weekPosition = 0;

        // The week id shown in the combo is the week of the year for day 1, 8, 15 and so on of the
        // chosen month, counting weeks from Monday.
        for (int i = 0; i < weeks.Count; i++)
        {
            //ciclo para saber se a semana selecionada é no mês em que estamos
            //--> Como temos semanas com 2 meses e temos que definir assim uma qualquer
            //--> vou pegar no mês que é comum (que pertence à data grégora de semana) e 
            //--> ir avançando semanas e vendo.
            DateTime date = new DateTime(year, month, Math.Min(i * 7 + 1, DateTime.DaysInMonth(year, month)));
            int weekOfYear = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(date, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday);

            WeekDto week = (WeekDto)weeks[i];

            dtWeeks.Rows.Add(new object[] { weekOfYear, week.Name });

            //para depois conseguir comparar a data de hoje com as semanas

            if (DateTime.Now >= week.StartDate && DateTime.Now <= week.EndDate)
            {
                weekPosition = i;
            }
        }

        ASPxComboBoxWeek.DataSource = dtWeeks;
        ASPxComboBoxWeek.ValueField = "id";
        ASPxComboBoxWeek.TextField = "name";
        ASPxComboBoxWeek.DataBind();

        ASPxComboBoxWeek.SelectedIndex = weekPosition;
    }

    /// <summary>
    /// Devolve as semanas do mês passado por parãmetro
    /// </summary>
    /// <param name="month"></param>
    /// <returns></returns>
    public ArrayList GetWeeks(DateTime month)
    {
        ArrayList monthWeeks = new ArrayList();
        foreach (WeekDto t in WeekDto.GetData(month.Year, month.Month))
        {
            monthWeeks.Add(t);
        }
        
        return monthWeeks;
    }

    private void LoadDataComboBoxYear()
    {
        ASPxComboBoxYear.Items.Clear();
        ASPxComboBoxYear.Items.Add(Convert.ToString(DateTime.Now.Year - 1), DateTime.Now.Year - 1);
        ASPxComboBoxYear.Items.Add(Convert.ToString(DateTime.Now.Year), DateTime.Now.Year);
        ASPxComboBoxYear.Items.Add(Convert.ToString(DateTime.Now.Year + 1), DateTime.Now.Year + 1);
        // Index 1 is the current year, which is also the base year used in LoadWeekArrayListData.
        ASPxComboBoxYear.SelectedIndex = 1;
    }
}
