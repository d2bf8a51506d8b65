/*
 * Turns the stored vacation summaries of a set of employees into display rows. The employee
 * display map and photo map are built once; then each loaded summary becomes a row carrying that
 * employee's identity. Numbers and flags are formatted by the shared helper, and the rows are
 * sorted by employee number and then name. An empty id list returns an empty list before anything
 * is loaded.
 */
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;
using System;
using System.Collections.Generic;
using System.Linq;

namespace track.application.Reporting.Advanced.EmployeeFile;

public static class AdvancedEmployeeVacationResumeReportMapper
{
    public static List<VacationResumeRowViewModel> Map(
        ILogicContext logic,
        IReadOnlyList<Guid> employeeIds)
    {
        var rows = new List<VacationResumeRowViewModel>();
        if (employeeIds.Count == 0)
            return rows;

        var employeeDisplayMap = AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);
        var photoMap = AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);

        var resumes = AdvancedEmployeeFileReportDataLoader.LoadVacationResumes(logic, employeeIds);
        // One row per summary record, so an employee with several years gets several rows and one
        // with none gets no row.
        foreach (var resume in resumes)
        {
            var row = CreateRow(resume.IdEmployee, employeeDisplayMap, photoMap);
            row.Year = resume.Year.ToString();
            // Null code and notes become empty strings so the row never holds null text.
            row.Code = resume.Code ?? string.Empty;
            row.Total = AdvancedEmployeeReportMapperHelper.FormatFloat(resume.Total);
            row.Older = AdvancedEmployeeReportMapperHelper.FormatFloat(resume.Older);
            row.Used = AdvancedEmployeeReportMapperHelper.FormatFloat(resume.Used);
            row.Available = AdvancedEmployeeReportMapperHelper.FormatFloat(resume.Available);
            row.OlderApproved = AdvancedEmployeeReportMapperHelper.FormatBool(resume.OlderApproved);
            row.ManuallyClassified = AdvancedEmployeeReportMapperHelper.FormatBool(resume.ManualyClassified);
            row.Notes = resume.Notes ?? string.Empty;
            rows.Add(row);
        }

        // LINQ ordering is stable, so rows of the same employee keep the loader's order; name ties
        // compare case-insensitively in the current culture.
        return rows
            .OrderBy(row => row.EmployeeNumber)
            .ThenBy(row => row.EmployeeName, StringComparer.CurrentCultureIgnoreCase)
            .ToList();
    }

    /// <summary>
    /// Creates an empty row and fills the employee's identity from the prebuilt maps.
    /// </summary>
    private static VacationResumeRowViewModel CreateRow(
        Guid employeeId,
        IReadOnlyDictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
        IReadOnlyDictionary<Guid, byte[]> photoByEmployeeId)
    {
        var row = new VacationResumeRowViewModel();
        AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(row, employeeId, employeeDisplayMap, photoByEmployeeId);
        return row;
    }
}
