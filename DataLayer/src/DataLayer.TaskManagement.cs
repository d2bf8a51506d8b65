using System;

namespace DataLayer
{
    public partial class DataLayer
    {
        /// <summary>
        /// The named form in which the portal's WBS project import saves a task ("-1" inserts): the
        /// profile, state (active), unit, cost centre, abbreviation (the name shown on the devices),
        /// description (observations), end date (expected hours), icon, bar code and auxiliary code go
        /// to their columns through AddOrUpdateTaskManagement. The task table has no columns for the
        /// other values, which the import passes empty. moveCode comes first so that no positional call
        /// of the 31-parameter form binds here.
        /// </summary>
        public string AddOrUpdateTaskManagement(bool moveCode, string idTaskManagement, string code, string name, string idTaskManagementUser,
            int state, string externalProcessingBlockedDesc, string description, string controversy, string idTaskManagementUnit,
            int isPredictableTime, int isLunchDiscounted, int isAutomaticTimeEvaluation, double predictedManHour, string idCostCenter,
            string abbreviation, string globalCode, DateTime endDate, string idIcon, string dateEntry, string barCode, string codeAuxiliar,
            string udf1, string udf2, string udf3, string udf4, string udf5, string udf6, string udf7, string udf8, string udf9)
        {
            return AddOrUpdateTaskManagement(idTaskManagement, code, name, idTaskManagementUser, state, barCode ?? "", "", "",
                idTaskManagementUnit, 0, 0, 0, 0, idCostCenter, abbreviation, description, endDate, "", idIcon, null, codeAuxiliar, "");
        }
    }
}
