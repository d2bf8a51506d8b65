/*
 * Prepares the DevExpress grid views of the EmployeeDetails page: one routine passes every grid to
 * the shared ConfigureGridResources helper, and a set of Bind methods fills the grids with data.
 * Most Bind methods first find a combo box column by its field name and give it a lookup list, so
 * that stored identifiers show as readable items. That list comes from AuxiliarTables, from a DTO
 * helper's GetData, or from the enabled-employee list. Each Bind method then makes the matching
 * EmployeeAggregate list the grid's DataSource and calls DataBind, and does neither when that list
 * is null. The lookup source is set before DataBind, so the combo column has its items when the
 * rows are bound. EmployeeAggregate and the lookup sources must already be filled before any Bind
 * method runs.
 */
using System;
using System.Linq;
using DevExpress.Web;
using System.Collections.Generic;
using track.domain.Entities;
using track.domain;
using track.application.Dtos.Helpers;

public partial class EmployeeDetails : BasePageExtended
{
    /// <summary>
    /// Applies the shared grid configuration to every grid view on the page.
    /// </summary>
    private void SetGridResources()
    {
        // The same four null arguments are passed for every grid. The list also covers grids such
        // as Training, Skill, OperationalSkill and Terminals, which none of the Bind methods below
        // fill.
        ConfigureGridResources(ASPxGridViewEmployeeWorkCity, null, null, null, null);
        ConfigureGridResources(ASPxGridViewEmployeeSuperior, null, null, null, null);
        ConfigureGridResources(ASPxGridViewVacationResume, null, null, null, null);
        ConfigureGridResources(ASPxGridViewEmployeeNotAllowVacation, null, null, null, null);
        ConfigureGridResources(ASPxGridViewEmployeeProfile, null, null, null, null);
        ConfigureGridResources(ASPxGridViewEmployeeScaleService, null, null, null, null);
        ConfigureGridResources(ASPxGridViewHourPackage, null, null, null, null);
        ConfigureGridResources(ASPxGridViewHourPackageManualAdjustment, null, null, null, null);
        ConfigureGridResources(ASPxGridViewEmployeeTypeExtraHour, null, null, null, null);
        ConfigureGridResources(ASPxGridViewEmployeeContingent, null, null, null, null);
        ConfigureGridResources(ASPxGridViewEmployeeContingentValue, null, null, null, null);
        ConfigureGridResources(ASPxGridViewEmployeeAutomaticInOut, null, null, null, null);
        ConfigureGridResources(ASPxGridViewEmployeeWorkRegime, null, null, null, null);
        ConfigureGridResources(ASPxGridViewEmployeeZone, null, null, null, null);
        ConfigureGridResources(ASPxGridViewEmployeeTaskManagement, null, null, null, null);
        ConfigureGridResources(ASPxGridViewTraining, null, null, null, null);
        ConfigureGridResources(ASPxGridViewContract, null, null, null, null);
        ConfigureGridResources(ASPxGridViewEmployeeSkill, null, null, null, null);
        ConfigureGridResources(ASPxGridViewEmployeeOperationalSkill, null, null, null, null);
        ConfigureGridResources(ASPxGridViewEmployeeCareerFunction, null, null, null, null);
        ConfigureGridResources(ASPxGridViewAptitudeExamEmployee, null, null, null, null);
        ConfigureGridResources(ASPxGridViewDocument, null, null, null, null);
        ConfigureGridResources(ASPxGridViewEmployeeSalary, null, null, null, null);
        ConfigureGridResources(ASPxGridViewEmployeeDocumentType, null, null, null, null);
        ConfigureGridResources(ASPxGridViewEmployeeTerminals, null, null, null, null);
    }

    /// <summary>
    /// Binds the contract rows and resolves their IdContract values through the Contracts lookup
    /// table.
    /// </summary>
    private void BindContracts()
    {
        // The column is matched by its FieldName string. If the field is renamed in the grid
        // markup, FirstOrDefault returns null and the lookup is quietly not attached instead of
        // throwing. Every combo lookup below follows this same pattern.
        var comboColumn = ASPxGridViewContract.Columns
            .OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "IdContract");

        if (comboColumn != null)
        {
            comboColumn.PropertiesComboBox.DataSource = AuxiliarTables.Contracts;
        }

        // A null list leaves the grid's DataSource and rows as they were. An empty list is still
        // bound and shows a grid with no rows.
        if (EmployeeAggregate.EmployeeContractList != null)
        {
            ASPxGridViewContract.DataSource = EmployeeAggregate.EmployeeContractList;
            ASPxGridViewContract.DataBind();
        }
    }

    /// <summary>
    /// Binds the work city rows, with IdCity shown through the Cities lookup.
    /// </summary>
    private void BindEmployeeWorkCity()
    {
        var comboColumn = ASPxGridViewEmployeeWorkCity.Columns
            .OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "IdCity");

        if (comboColumn != null)
        {
            comboColumn.PropertiesComboBox.DataSource = AuxiliarTables.Cities;
        }

        if (EmployeeAggregate.EmployeeWorkCityList != null)
        {
            ASPxGridViewEmployeeWorkCity.DataSource = EmployeeAggregate.EmployeeWorkCityList;
            ASPxGridViewEmployeeWorkCity.DataBind();
        }
    }

    /// <summary>
    /// Binds the superior rows. The picker is filled from the enabled-employee list on the shared
    /// logic object rather than from AuxiliarTables.
    /// </summary>
    private void BindEmployeeSuperior()
    {
        var comboColumn = ASPxGridViewEmployeeSuperior.Columns
            .OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "IdEmployeesSuperior");

        if (comboColumn != null)
        {
            // A stored IdEmployeesSuperior that is not in this enabled-employee list has no
            // matching item in the combo.
            comboColumn.PropertiesComboBox.DataSource = TimeTrackLogic.Logic.EmployeeDetails.EmployeeEnabledList;
        }

        if (EmployeeAggregate.EmployeeSuperiorList != null)
        {
            ASPxGridViewEmployeeSuperior.DataSource = EmployeeAggregate.EmployeeSuperiorList;
            ASPxGridViewEmployeeSuperior.DataBind();
        }
    }

    /// <summary>
    /// Vacation summary rows have no lookup column to prepare, so only the null-guarded bind is
    /// done.
    /// </summary>
    private void BindVacationResume()
    {
        if (EmployeeAggregate.VacationResumeList != null)
        {
            ASPxGridViewVacationResume.DataSource = EmployeeAggregate.VacationResumeList;
            ASPxGridViewVacationResume.DataBind();
        }
    }

    /// <summary>
    /// Like the vacation summary grid, this grid needs no combo source and is bound only when its
    /// list exists.
    /// </summary>
    private void BindEmployeeNotAllowVacation()
    {
        if (EmployeeAggregate.EmployeeNotAllowVacationList != null)
        {
            ASPxGridViewEmployeeNotAllowVacation.DataSource = EmployeeAggregate.EmployeeNotAllowVacationList;
            ASPxGridViewEmployeeNotAllowVacation.DataBind();
        }
    }

    /// <summary>
    /// Binds the employee profile rows, with IdProfile resolved through the Profiles lookup.
    /// </summary>
    private void BindEmployeeProfile()
    {
        var comboColumn = ASPxGridViewEmployeeProfile.Columns
            .OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "IdProfile");

        if (comboColumn != null)
        {
            comboColumn.PropertiesComboBox.DataSource = AuxiliarTables.Profiles;
        }

        if (EmployeeAggregate.EmployeeProfileList != null)
        {
            ASPxGridViewEmployeeProfile.DataSource = EmployeeAggregate.EmployeeProfileList;
            ASPxGridViewEmployeeProfile.DataBind();
        }
    }

    /// <summary>
    /// Binds the scale service rows. Unlike the other lookups, this field name contains an
    /// underscore, and it must match the column's FieldName exactly or the ScalesServices list is
    /// not attached.
    /// </summary>
    private void BindEmployeeScaleService()
    {
        var comboColumn = ASPxGridViewEmployeeScaleService.Columns
            .OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "Id_ScalesServices");

        if (comboColumn != null)
        {
            comboColumn.PropertiesComboBox.DataSource = AuxiliarTables.ScalesServices;
        }

        if (EmployeeAggregate.EmployeeScaleServiceList != null)
        {
            ASPxGridViewEmployeeScaleService.DataSource = EmployeeAggregate.EmployeeScaleServiceList;
            ASPxGridViewEmployeeScaleService.DataBind();
        }
    }

    /// <summary>
    /// Both hour package grids take their Month items from MonthDto.GetData(), so the month choices
    /// match across the two grids.
    /// </summary>
    private void BindHourPackage()
    {
        var comboColumn = ASPxGridViewHourPackage.Columns
            .OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "Month");

        if (comboColumn != null)
        {
            comboColumn.PropertiesComboBox.DataSource = MonthDto.GetData();
        }

        if (EmployeeAggregate.HourPackageList != null)
        {
            ASPxGridViewHourPackage.DataSource = EmployeeAggregate.HourPackageList;
            ASPxGridViewHourPackage.DataBind();
        }
    }

    /// <summary>
    /// Same shape as BindHourPackage, but it binds the manual adjustment list to its own grid.
    /// </summary>
    private void BindHourPackageManualAdjustment()
    {
        var comboColumn = ASPxGridViewHourPackageManualAdjustment.Columns
            .OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "Month");

        if (comboColumn != null)
        {
            comboColumn.PropertiesComboBox.DataSource = MonthDto.GetData();
        }

        if (EmployeeAggregate.HourPackageManualAdjustmentList != null)
        {
            ASPxGridViewHourPackageManualAdjustment.DataSource = EmployeeAggregate.HourPackageManualAdjustmentList;
            ASPxGridViewHourPackageManualAdjustment.DataBind();
        }
    }

    /// <summary>
    /// The extra hour type grid has no combo column prepared here, so it is only bound when its
    /// list is not null.
    /// </summary>
    private void BindEmployeeTypeExtraHour()
    {
        if (EmployeeAggregate.EmployeeTypeExtraHourList != null)
        {
            ASPxGridViewEmployeeTypeExtraHour.DataSource = EmployeeAggregate.EmployeeTypeExtraHourList;
            ASPxGridViewEmployeeTypeExtraHour.DataBind();
        }
    }

    /// <summary>
    /// The contingent grid has four lookup columns. Each is searched for on its own, so a column
    /// missing from the grid skips only its own data source and the others are still set.
    /// </summary>
    private void BindEmployeeContingent()
    {
        var comboColumn = ASPxGridViewEmployeeContingent.Columns
            .OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "IdContingent");

        if (comboColumn != null)
        {
            comboColumn.PropertiesComboBox.DataSource = AuxiliarTables.Contingents;
        }

        // CalcValues items come from a DTO helper rather than from AuxiliarTables.
        var comboCalcColumn = ASPxGridViewEmployeeContingent.Columns
            .OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "CalcValues");

        if (comboCalcColumn != null)
        {
            comboCalcColumn.PropertiesComboBox.DataSource = ContingentCalcValuesDto.GetData();
        }

        // The Period column gets its items from the ContingentPeriodDto helper in the same way.
        var comboPeriodColumn = ASPxGridViewEmployeeContingent.Columns
            .OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "Period");

        if (comboPeriodColumn != null)
        {
            comboPeriodColumn.PropertiesComboBox.DataSource = ContingentPeriodDto.GetData();
        }

        // The DaysOrHours column is the last lookup and is prepared before the single DataBind
        // below.
        var comboDaysOrHoursColumn = ASPxGridViewEmployeeContingent.Columns
            .OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "DaysOrHours");

        if (comboDaysOrHoursColumn != null)
        {
            comboDaysOrHoursColumn.PropertiesComboBox.DataSource = ContingentDaysOrHoursDto.GetData();
        }

        // Binding happens only after all four combo sources are in place.
        if (EmployeeAggregate.EmployeeContingentList != null)
        {
            ASPxGridViewEmployeeContingent.DataSource = EmployeeAggregate.EmployeeContingentList;
            ASPxGridViewEmployeeContingent.DataBind();
        }
    }

    /// <summary>
    /// Uses the same Contingents table as the contingent grid, so IdContingent values read the same
    /// in both grids.
    /// </summary>
    private void BindEmployeeContingentValue()
    {
        var comboColumn = ASPxGridViewEmployeeContingentValue.Columns
            .OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "IdContingent");

        if (comboColumn != null)
        {
            comboColumn.PropertiesComboBox.DataSource = AuxiliarTables.Contingents;
        }

        if (EmployeeAggregate.EmployeeContingentValueList != null)
        {
            ASPxGridViewEmployeeContingentValue.DataSource = EmployeeAggregate.EmployeeContingentValueList;
            ASPxGridViewEmployeeContingentValue.DataBind();
        }
    }

    /// <summary>
    /// Binds automatic entry and exit rows. Their MovimentType combo is limited to a subset of the
    /// movement types.
    /// </summary>
    private void BindEmployeeAutomaticInOut()
    {
        var comboColumn = ASPxGridViewEmployeeAutomaticInOut.Columns
            .OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "MovimentType");

        if (comboColumn != null)
        {
            // Only the four movement types named in AppIdentifiers are offered. Where keeps the
            // order of AuxiliarTables.MovimentTypes, not the order of this list. For example, if
            // the exit work type comes first in that table, it is listed first. An id that is not
            // in the table simply gives fewer items.
            var ids = new List<Guid>() { AppIdentifiers.idMovimentsTypeEntryWork, AppIdentifiers.idMovimentsTypeExitForBreak, AppIdentifiers.idMovimentsTypeEntryAfterBreak, AppIdentifiers.idMovimentsTypeExitWork };
            // ToList evaluates the filter once, so the combo receives a fixed list rather than a
            // deferred query.
            var movimentType = AuxiliarTables.MovimentTypes.Where(m => ids.Contains(m.IdMovimentsType)).ToList();

            comboColumn.PropertiesComboBox.DataSource = movimentType;
        }

        if (EmployeeAggregate.EmployeeAutomaticInOutList != null)
        {
            ASPxGridViewEmployeeAutomaticInOut.DataSource = EmployeeAggregate.EmployeeAutomaticInOutList;
            ASPxGridViewEmployeeAutomaticInOut.DataBind();
        }
    }

    /// <summary>
    /// The work regime grid has no lookup to prepare and is bound only when its list exists.
    /// </summary>
    private void BindEmployeeWorkRegime()
    {
        if (EmployeeAggregate.EmployeeWorkRegimeList != null)
        {
            ASPxGridViewEmployeeWorkRegime.DataSource = EmployeeAggregate.EmployeeWorkRegimeList;
            ASPxGridViewEmployeeWorkRegime.DataBind();
        }
    }

    /// <summary>
    /// Binds the employee zone rows, with IdZones resolved through the Zones lookup.
    /// </summary>
    private void BindEmployeeZone()
    {
        var comboColumn = ASPxGridViewEmployeeZone.Columns
            .OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "IdZones");

        if (comboColumn != null)
        {
            comboColumn.PropertiesComboBox.DataSource = AuxiliarTables.Zones;
        }

        if (EmployeeAggregate.EmployeeZoneList != null)
        {
            ASPxGridViewEmployeeZone.DataSource = EmployeeAggregate.EmployeeZoneList;
            ASPxGridViewEmployeeZone.DataBind();
        }
    }

    /// <summary>
    /// Binds the task management rows, with IdTaskManagement resolved through the TaskManagements
    /// lookup.
    /// </summary>
    private void BindEmployeeTaskManagement()
    {
        var comboColumn = ASPxGridViewEmployeeTaskManagement.Columns
            .OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "IdTaskManagement");

        if (comboColumn != null)
        {
            comboColumn.PropertiesComboBox.DataSource = AuxiliarTables.TaskManagements;
        }

        if (EmployeeAggregate.EmployeeTaskManagementList != null)
        {
            ASPxGridViewEmployeeTaskManagement.DataSource = EmployeeAggregate.EmployeeTaskManagementList;
            ASPxGridViewEmployeeTaskManagement.DataBind();
        }
    }

    /// <summary>
    /// Uses the same DocumentTypes table and the same IdDocumentsType field name as BindDocument,
    /// so a renamed field must be changed in both grids.
    /// </summary>
    private void BindEmployeeDocumentType()
    {
        var comboColumn = ASPxGridViewEmployeeDocumentType.Columns
            .OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "IdDocumentsType");

        if (comboColumn != null)
        {
            comboColumn.PropertiesComboBox.DataSource = AuxiliarTables.DocumentTypes;
        }

        if (EmployeeAggregate.EmployeeDocumentTypeList != null)
        {
            ASPxGridViewEmployeeDocumentType.DataSource = EmployeeAggregate.EmployeeDocumentTypeList;
            ASPxGridViewEmployeeDocumentType.DataBind();
        }
    }

    /// <summary>
    /// Binds the salary rows, with IdSalaryType shown through the SalaryTypes lookup.
    /// </summary>
    private void BindEmployeeSalary()
    {
        var comboColumn = ASPxGridViewEmployeeSalary.Columns
            .OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "IdSalaryType");

        if (comboColumn != null)
        {
            comboColumn.PropertiesComboBox.DataSource = AuxiliarTables.SalaryTypes;
        }

        if (EmployeeAggregate.EmployeeSalaryList != null)
        {
            ASPxGridViewEmployeeSalary.DataSource = EmployeeAggregate.EmployeeSalaryList;
            ASPxGridViewEmployeeSalary.DataBind();
        }
    }

    /// <summary>
    /// Binds the document rows against the DocumentTypes table that the employee document type grid
    /// also uses.
    /// </summary>
    private void BindDocument()
    {
        var comboColumn = ASPxGridViewDocument.Columns
            .OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "IdDocumentsType");

        if (comboColumn != null)
        {
            comboColumn.PropertiesComboBox.DataSource = AuxiliarTables.DocumentTypes;
        }

        if (EmployeeAggregate.DocumentList != null)
        {
            ASPxGridViewDocument.DataSource = EmployeeAggregate.DocumentList;
            ASPxGridViewDocument.DataBind();
        }
    }

    /// <summary>
    /// Binds the aptitude exam rows, with IdAptitudeExam resolved through the AptitudeExams lookup.
    /// </summary>
    private void BindAptitudeExamEmployee()
    {
        var comboColumn = ASPxGridViewAptitudeExamEmployee.Columns
            .OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "IdAptitudeExam");

        if (comboColumn != null)
        {
            comboColumn.PropertiesComboBox.DataSource = AuxiliarTables.AptitudeExams;
        }

        if (EmployeeAggregate.AptitudeExamEmployeeList != null)
        {
            ASPxGridViewAptitudeExamEmployee.DataSource = EmployeeAggregate.AptitudeExamEmployeeList;
            ASPxGridViewAptitudeExamEmployee.DataBind();
        }
    }

    /// <summary>
    /// Binds the career function rows, with IdCareerFunction resolved through the CareerFunctions
    /// lookup. A null EmployeeCareerFunctionList leaves this grid unbound.
    /// </summary>
    private void BindEmployeeCareerFunction()
    {
        var comboColumn = ASPxGridViewEmployeeCareerFunction.Columns
            .OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "IdCareerFunction");

        if (comboColumn != null)
        {
            comboColumn.PropertiesComboBox.DataSource = AuxiliarTables.CareerFunctions;
        }

        if (EmployeeAggregate.EmployeeCareerFunctionList != null)
        {
            ASPxGridViewEmployeeCareerFunction.DataSource = EmployeeAggregate.EmployeeCareerFunctionList;
            ASPxGridViewEmployeeCareerFunction.DataBind();
        }
    }
}
