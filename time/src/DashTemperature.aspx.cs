/*
 * Shows a temperature dashboard once the access check on the temperature licence module passes.
 * Its labels and filter texts are localized on every request. On the first non-callback load only,
 * it restores the stored filter choice and fills two text blocks with today's counts of normal and
 * elevated temperature records. Changing the filter stores the new choice as an integer and asks
 * the browser to run LoadDataUpdateCharts, so refreshing the charts is left to that script.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using DevExpress.Web;
using track.infrastructure.logging;
using track.resources;
using track.resources.Resources.Localization;
using track.application.Logic;
using Log = track.infrastructure.logging.AppLog;
using track.domain;
using Resources = track.resources.Resources;

public class Common_DashTemperature : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxLabel ASPxLabel1;
    protected ASPxRadioButtonList ASPxRadioButtonList;
    protected HtmlGenericControl divOnlineTemperatureNormal;
    protected HtmlGenericControl divOnlineTemperatureElevated;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (ValidateUserAccess(null, TimeTrackLogic?.fLicence?.ModuleTemperature))
        {
            loadLanguageResources();

            // Counts and the stored filter are set only on the first plain request. Postbacks and
            // callbacks keep what the controls already hold, while the localized texts are
            // reassigned on every request.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("DashboardPreferences", "");

                ASPxRadioButtonList.Value = radioButtonTemperatureFilterSelected.ToString();

                // The range runs from today's midnight to one second before the next midnight,
                // i.e. 00:00:00 to 23:59:59. Code 2 is counted as normal and code 1 as elevated,
                // the same values the filter items "2" and "1" are labelled with.
                divOnlineTemperatureNormal.InnerText = Resources.Localization.Resx.NormalTemperature + ": " + TimeTrackLogic.DbMethods.GetTemperatureRecord(2, DateTime.Now.Date, DateTime.Now.Date.AddDays(1).AddSeconds(-1)).Rows.Count.ToString();
                divOnlineTemperatureElevated.InnerText = Resources.Localization.Resx.ElevatedTemperature + ": " + TimeTrackLogic.DbMethods.GetTemperatureRecord(1, DateTime.Now.Date, DateTime.Now.Date.AddDays(1).AddSeconds(-1)).Rows.Count.ToString();
            }
        }
    }

    /// <summary>
    /// These are default texts exposed to the markup, and loadLanguageResources replaces them with
    /// localized resource text on every request that passes the access check.
    /// </summary>
    protected string textMore = "Mais";
    protected string textNoData = "Sem dados";
    protected string textLoading = "A carregar";
    protected string textRelease = "Solte para atualizar";
    protected string textPull = "Puxe para atualizar";
    protected string textRefresh = "A atualizar";

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Temperature, Resources.Localization.Resx.TemperatureDashboard);
        SetActiveMenuItems("ParentTemperature", "TemperatureDashboard");

        PageHeaderLabel.Text = Resources.Localization.Resx.TemperatureDashboard;
        textMore = Resources.Localization.Resx.More;
        textNoData = Resources.Localization.Resx.NoData;
        textLoading = Resources.Localization.Resx.Loading;
        textRelease = Resources.Localization.Resx.ReleaseToRefresh;
        textPull = Resources.Localization.Resx.PullToRefresh;
        textRefresh = Resources.Localization.Resx.Updating;

        ASPxLabel1.Text = Resources.Localization.Resx.Filter + ":";

        // Items are matched by value, not position, so reordering them in markup keeps the labels
        // right. Any value other than "0", "1" or "2" keeps its markup text.
        for (int i = 0; i < ASPxRadioButtonList.Items.Count; i++)
        {
            if (Equals(ASPxRadioButtonList.Items[i].Value, "0"))
                ASPxRadioButtonList.Items[i].Text = Resources.Localization.Resx.AllM;
            else if (Equals(ASPxRadioButtonList.Items[i].Value, "1"))
                ASPxRadioButtonList.Items[i].Text = Resources.Localization.Resx.ElevatedTemperature;
            else if (Equals(ASPxRadioButtonList.Items[i].Value, "2"))
                ASPxRadioButtonList.Items[i].Text = Resources.Localization.Resx.NormalTemperature;
        }
    }

    protected void ASPxDateEditDateDashTemperature_DateChanged(object sender, EventArgs e)
    {

    }
    protected void ASPxRadioButtonList_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The item values are "0" to "2", so the value converts directly. The script key is fixed,
        // so registering it again within one response does not add a second call.
        radioButtonTemperatureFilterSelected = Convert.ToInt32(ASPxRadioButtonList.Value);

        ScriptManager.RegisterStartupScript(this, this.GetType(), "CallLoadDataUpdateCharts", "LoadDataUpdateCharts();", true);
    }
}
