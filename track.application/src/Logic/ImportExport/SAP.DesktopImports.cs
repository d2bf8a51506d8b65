using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using track.domain.Entities;

namespace track.application.Logic.ImportExport
{
    /// <summary>
    /// The desktop's Pelbevo imports: the absence types (ImportAbsencesFromWS) and work schedules
    /// (ImportSchedulesToWS) of the customer's SAP web service (parameters integration_sap.*), and
    /// their storing as reasons and schedules of this database, matched by code (the code the
    /// exports send to SAP: a reason's Code as Subty, a schedule's Code as the SAP schedule code).
    /// </summary>
    public partial class SAP
    {
        public DataTable GetPelbevoMoabw() => ImportAbsencesFromWS(GetUrl(), GetUsername(), GetPassword());

        public DataTable GetPelbevoSchedules() => ImportSchedulesToWS(GetUrl(), GetUsername(), GetPassword());

        /// <summary>Adds the reasons whose code is new and renames the others, as the reasons import of a sheet does.</summary>
        public Task ExportPelbevoReasons(List<ReasonDto> reasons)
        {
            return Task.Run(() =>
            {
                var sheet = new DataTable();
                foreach (string column in new[] { "code", "name", "description", "abbreviation" })
                {
                    sheet.Columns.Add(column, typeof(string));
                }
                sheet.Rows.Add("code", "name", "description", "abbreviation");
                foreach (ReasonDto reason in reasons)
                {
                    ReasonDto stored = _logic.AuxiliarTables.Reasons.FirstOrDefault(r => r.Code == reason.Code?.Trim());
                    sheet.Rows.Add(reason.Code, reason.Name, stored?.Description ?? reason.Description, stored?.Abbreviation ?? reason.Abbreviation);
                }
                IntegrationExcelReasonsPortalImport.Commit(_logic, sheet);
            });
        }

        /// <summary>Adds the schedules whose code (Schkz) is new, named by their text (Rtext), and renames the others.</summary>
        public Task ExportPelbevoSchedules(List<OWorkConditionDto> schedules)
        {
            return Task.Run(() =>
            {
                foreach (OWorkConditionDto item in schedules.Where(s => !string.IsNullOrWhiteSpace(s.Schkz)))
                {
                    string code = item.Schkz.Trim();
                    ScheduleDto stored = _logic.CrudService.GetByColumn<ScheduleDto>(code, "Code").FirstOrDefault(s => s.DeletedAt == null);
                    if (stored == null)
                    {
                        var schedule = new ScheduleDto { Code = code, Name = item.Rtext, Abbreviation = string.Empty, Color = "White", TextColor = "Black",
                            MinEmpQuant = 1, MaxEmpQuant = 1, AvailableToAllDepartments = true, Enabled = true };
                        _logic.CrudService.Add(schedule);
                        _logic.AuxiliarTables.Schedules.Add(schedule);
                    }
                    else if (stored.Name != item.Rtext)
                    {
                        stored.Name = item.Rtext;
                        _logic.CrudService.Update(stored);
                    }
                }
            });
        }
    }
}
