/*
 * Builds the data for a temperature dashboard: each temperature record becomes a JSON-style object
 * in dataSourceMoviments, which the page markup embeds. Page_Load calls updateGraphs on every
 * request, which runs buildDataSourceMoviments; GetTable supplies the rows and also stores the
 * table in sDtMovs. Records whose elevated flag is true are styled red and all others green. Any
 * exception empties the string and is logged.
 */
using System;
using System.Data;
using System.Drawing.Imaging;
using System.Web;
using track.domain;
using track.infrastructure.export.Helpers;
using track.application.Dtos.Aggregates;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace time.track_portal.Temperature
{
    public class DashTemperatureSource : BasePageExtended
    {
        protected string _result;
        /// <summary>
        /// Comma-separated object literals without enclosing brackets; the markup supplies them.
        /// </summary>
        protected string dataSourceMoviments;
        /// <summary>
        /// Overwritten on each row, so it ends with the last row's class.
        /// </summary>
        protected string classDivMovimentType;

        /// <summary>
        /// Errors are only logged, so the page renders even when loading fails.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {   
            try{
                loadLanguageResources();
                updateGraphs();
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

        public void updateGraphs()
        {   // Moviments data
            try
            {
                buildDataSourceMoviments();
            }
            catch (Exception ex)
            {
                // Partly built text is dropped on failure.
                dataSourceMoviments = "";
                AppLog.Log.Error("buildDataSourceMoviments error: " + ex.Message, ex);
            }
            AppLog.Log.Debug("dataSourceMoviments: " + dataSourceMoviments);
        }

        #region MOVIMENTS

        public void buildDataSourceMoviments()
        {
            dataSourceMoviments = string.Empty;
            // Null when the session logic or employee details are missing, which leaves the string
            // empty.
            var tabMovs = GetTable();

            if (tabMovs != null)
            {
                for(int i = 0; i < tabMovs.Rows.Count; i++)
                {
                    if(i != 0)
                    {
                        // A separator goes before every object except the first.
                        dataSourceMoviments += ", ";
                    }

                    string ImageMovimentType;
                    string EmployeeClass;
                    // A DBNull elevated value cannot be converted and throws, and updateGraphs
                    // then empties the data source.
                    if (Convert.ToBoolean(tabMovs.Rows[i]["elevated"]) == true)
                    {   // red
                        ImageMovimentType = "../images/image_moviment_type_red_temperature.png";
                        classDivMovimentType = "divMovimentTypeRed";
                        EmployeeClass = "red";
                    }
                    else
                    {   // green
                        ImageMovimentType = "../images/image_moviment_type_green_temperature.png";
                        classDivMovimentType = "divMovimentType";
                        EmployeeClass = "green";
                    }
                    DateTime tempDate = Convert.ToDateTime(tabMovs.Rows[i]["date"]);
                    string MovimentDate = tempDate.ToString("yyyy-MM-dd");
                    string MovimentHour = tempDate.ToString("HH:mm");
           
                    // Database values go through JavaScriptStringEncode; the fixed paths, classes
                    // and formatted dates do not.
                    dataSourceMoviments += 
                    "{\"ID\": \"" + HttpUtility.JavaScriptStringEncode(tabMovs.Rows[i]["idTemperatureRecord"].ToString()) + "\"" + 
                    ",\"divMovimentType\": \"" + classDivMovimentType + "\"" + 
                    ",\"EmployeeClass\": \"" + EmployeeClass + "\"" + 
                    ", \"Temperature\": \"" + HttpUtility.JavaScriptStringEncode(tabMovs.Rows[i]["temperature"].ToString()) + "\"" + 
                    ", \"ImageMovimentType\": \"" + ImageMovimentType + "\"" + 
                    ", \"MovimentDate\": \"" + MovimentDate + "\"" + 
                    ", \"MovimentHour\": \"" + MovimentHour + "\"" + 
                    ", \"Device\": \"" + HttpUtility.JavaScriptStringEncode(tabMovs.Rows[i]["device"].ToString()) + "\"" + 
                    " }";
                }
            }
        }

        private DataTable GetTable() {
            // The chain guards against missing session logic; Role itself is not checked before
            // use.
            if(TimeTrackLogic != null && TimeTrackLogic.Logic != null && TimeTrackLogic.Logic.EmployeeDetails != null) {
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool == true)
                {
                    // For a role with OnlyIsDataBool set, the call uses filter 0 with the same
                    // fixed date as both bounds.
                    DataTable dt = TimeTrackLogic.DbMethods.GetTemperatureRecord(0, new DateTime(1999, 1, 1), new DateTime(1999, 1, 1));
                    sDtMovs = dt;
                    if (sDtMovs.Rows.Count > 0) {
                        // The primary key on idTemperatureRecord is set only when rows came back.
                        dt.PrimaryKey = new DataColumn[] { dt.Columns["idTemperatureRecord"] };
                    }
                    return (dt);
                }
                else
                {
                    // Other roles use the selected filter value over today, from midnight up to
                    // now.
                    DataTable dt = TimeTrackLogic.DbMethods.GetTemperatureRecord(radioButtonTemperatureFilterSelected, DateTime.Now.Date, DateTime.Now);
                    sDtMovs = dt;
                    if (sDtMovs.Rows.Count > 0) {
                        dt.PrimaryKey = new DataColumn[] { dt.Columns["idTemperatureRecord"] };
                    }
                    return (dt);
                }
            }
            return null;
        }

        #endregion MOVIMENTS

    }
}
