using System;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web;
using track.domain;
using track.infrastructure.export.Helpers;
using track.application.Dtos.Aggregates;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace time.track_portal.Temperature
{
    public class ProofOfLifeDashboardSource : BasePageExtended
    {
        protected string _result;
        protected string dataSourceProofOfLife;
        protected string dataSourceProofOfLifePie;
        protected string dataSourceProofOfLifeLine;
        protected string dataSourceProofOfLifeBar;

        private int optionSelected;

        protected void Page_Load(object sender, EventArgs e)
        {   
            try{
                var startDate = DateTime.Now;
                var endDate = DateTime.Now;
                optionSelected = 0;
                try 
                {
                    if((Request["startDate"] ?? "") != "")
                    {
                        startDate = DateTime.Parse(Request["startDate"]??"");
                    }
                    if((Request["endDate"] ?? "") != "")
                    {
                        endDate = DateTime.Parse(Request["endDate"]??"");
                    }

                    if((Request["optionSelected"] ?? "") != "")
                    {
                        optionSelected = int.Parse(Request["optionSelected"]??"");
                    }
                }
                catch (Exception ex)
                {
                    AppLog.Log.Error("PageLoad error: " + ex.Message, ex);
                }

                loadLanguageResources();
                updateGraphs(startDate, endDate);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("PageLoad error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Load language resources
        /// </summary>
        private void loadLanguageResources()
        {
        }

        /* GRAPHS */

        public void updateGraphs(DateTime startDate, DateTime endDate)
        {
            if(TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
            {
                return;
            }
            dataSourceProofOfLife = string.Empty;
            var tabMovs = TimeTrackLogic.DbMethods.GetEmployeesProofOfLife(optionSelected, startDate, endDate, TimeTrackLogic.Logic.EmployeeDetails.DepartmentIds);
            
            if (tabMovs != null)
            {
                for(int i = 0; i < tabMovs.Rows.Count; i++)
                {
                    if(i != 0)
                    { 
                        dataSourceProofOfLife += ", ";
                    }
                    string Icon;
                    string divClass;

                    if (Convert.ToInt32(tabMovs.Rows[i]["status"]) == 0)
                    {
                        Icon = "../images/Delete.png";
                        divClass = "proofOlLifeClassRed";      
                    }
                    else
                    {   // green
                        Icon = "../images/validar.png";
                        divClass = "proofOlLifeClassGreen";
                    }
                    string proofDate = "-";
                    DateTime tempDate;
                    if (DateTime.TryParse(tabMovs.Rows[i]["DateProofOfLife"].ToString(), out tempDate))
                    {
                        proofDate = tempDate.ToString("yyyy-MM-dd");
                    }

                    string nextProofDate = "-";
                    DateTime tempNextDate;
                    if (DateTime.TryParse(tabMovs.Rows[i]["dateNextProofOfLife"].ToString(), out tempNextDate))
                    {
                        nextProofDate = tempNextDate.ToString("yyyy-MM-dd");
                    }

                    dataSourceProofOfLife += "{\"Number\": \"" + HttpUtility.JavaScriptStringEncode(tabMovs.Rows[i]["rhEmployeeNumber"].ToString()) + "\"" + 
                                            ",\"Name\": \"" + HttpUtility.JavaScriptStringEncode(tabMovs.Rows[i]["name"].ToString()) + "\"" +
                                            ",\"Department\": \"" + HttpUtility.JavaScriptStringEncode(tabMovs.Rows[i]["department"].ToString()) + "\"" +
                                            ",\"DateProofOfLife\": \"" + proofDate + "\"" +
                                            ",\"DateNextProofOfLife\": \"" + nextProofDate + "\"" + 
                                            ",\"Notes\": \"" + HttpUtility.JavaScriptStringEncode(tabMovs.Rows[i]["notes"].ToString()) + "\"" +
                                            ", \"Status\": \"" + Icon + "\"" +
                                            ", \"divClass\": \"" + divClass + "\" }";
                }
                dataSourceProofOfLifePie = " { \"language\": \"" + Resx.Suspended + "\", \"percent\": " + tabMovs.Select("status = 0").Length + ", \"color\": \"#E74E34\" },";
                dataSourceProofOfLifePie += " { \"language\": \"" + Resx.Regular + "\", \"percent\": " + tabMovs.Select("status = 1").Length + ", \"color\": \"#93C949\" }";
            }
            
            dataSourceProofOfLifeLine = "";
            DataTable chartTable = TimeTrackLogic.DbMethods.GetEmployeesProofOfLifeTotalByDay(startDate, endDate, TimeTrackLogic.Logic.EmployeeDetails.DepartmentIds);
            foreach (DataRow r in chartTable.Rows)
            {
                dataSourceProofOfLifeLine += dataSourceProofOfLifeLine == "" ? "" : ", ";
                dataSourceProofOfLifeLine += $"{{date: \"{Convert.ToDateTime(r["date"]):yyyy-MM-dd}\", total: {Convert.ToInt32(r["total"].ToString())}}}";
            }
            
            dataSourceProofOfLifeBar = "";
            var chartTable2 = TimeTrackLogic.DbMethods.GetEmployeesProofOfLifeByYear(TimeTrackLogic.Logic.EmployeeDetails.DepartmentIds);
            if (chartTable2 != null && chartTable2.Rows.Count > 0)
            {
                foreach (DataRow r in chartTable2.Rows)
                {
                    dataSourceProofOfLifeBar += dataSourceProofOfLifeBar == "" ? "" : ", ";
                    dataSourceProofOfLifeBar += $"{{year: \"{HttpUtility.JavaScriptStringEncode(r["year"].ToString())}\", totalPendent: {Convert.ToInt32(r["totalPendent"])}, totalSuspended: {Convert.ToInt32(r["totalSuspended"])}, totalSuccess: {Convert.ToInt32(r["totalSuccess"])}}}";
                }
            }

            AppLog.Log.Debug("dataSourceProofOfLife: " + dataSourceProofOfLife);
        }

    }
}
