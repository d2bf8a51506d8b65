/*
 * Base page for the portal's web forms. It keeps per-user state in the ASP.NET session through
 * typed properties, sets a client audit context and the thread culture on each load, and offers
 * helpers for access checks, grid localisation, file downloads, alert scripts and list-box
 * selection. Most properties go through GetSessionValue and SetSessionValue. The shortcuts derived
 * from TimeTrackLogic instead read through the TimeTrack object that LoadTimeTrack builds and
 * stores in the session. That object, with its Logic and EmployeeDetails filled, must be loaded
 * before the permission, refresh, download and audit helpers are called; IsSessionReady and
 * ValidateUserAccess test for it. The audit context is set at the start of OnLoad and cleared in
 * OnUnload.
 */
using DevExpress.Utils;
using DevExpress.Web;
using DevExpress.Web.ASPxTreeList;
using DevExpress.Web.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Security;
using System.Web.UI;
using time.track.framework;
using TimeLogic;
using track.application;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Logic;
using track.application.Models;
using track.application.Reporting;
using track.application.ViewModels;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;
using track.infrastructure.export.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

/// <summary>
/// Holds no fields of its own: everything it remembers lives in Session entries or on the current
/// thread's culture, so derived pages share state across requests only through those entries.
/// </summary>
public class BasePageExtended : BasePage
{
    #region Helper Methods

    /// <summary>
    /// Returns default(T) when there is no session, the key is absent or the stored object is not a
    /// T. The catch turns a failed cast into default, so a Guid property reads Guid.Empty and an
    /// int property reads 0 both when nothing was stored and when another type sits under the key.
    /// Callers cannot tell a missing entry from a stored default.
    /// </summary>
    protected T GetSessionValue<T>(string key)
    {
        try
        {
            return Session?[key] != null ? (T)Session[key] : default;
        }
        catch
        {
            return default;
        }
    }

    /// <summary>
    /// Writes are dropped silently when the page has no session. Assigning null stores a null
    /// entry, which GetSessionValue reads back as default.
    /// </summary>
    protected void SetSessionValue(string key, object value)
    {
        if (Session == null) return;

        Session[key] = value;
    }


    #endregion

    #region Properties

    /// <summary>
    /// Root of the per-user application state. LoadTimeTrack stores the TimeTrack built for this
    /// user here, and the shortcuts below that reach into it return null until it is set.
    /// </summary>
    public TimeTrack TimeTrackLogic
    {
        get { return GetSessionValue<TimeTrack>("timeTrackLogic"); }
        set { SetSessionValue("timeTrackLogic", value); }
    }

    public string AiAccessToken
    {
        get => GetSessionValue<string>("AiAccessToken");
        set => SetSessionValue("AiAccessToken", value);
    }

    public List<Guid> EmployeesDataAssignmentIdsSelected
    {
        get => GetSessionValue<List<Guid>>("EmployeesDataAssignmentIdsSelected");
        set => SetSessionValue("EmployeesDataAssignmentIdsSelected", value);
    }

    /// <summary>
    /// Each of these shortcuts walks TimeTrackLogic.Logic with null-conditional access, so none
    /// throws when the session holds no TimeTrack, but each can return null and callers must check
    /// before use.
    /// </summary>
    public ParameterSettings ParametersDto => TimeTrackLogic?.Logic?.Parameters?.ParametersDto;

    public EmployeeDetailsDto EmployeeDetails => TimeTrackLogic?.Logic?.EmployeeDetails;

    public Core Core => TimeTrackLogic?.Logic?.Core;

    public AuxiliarTablesDto AuxiliarTables => TimeTrackLogic?.Logic?.AuxiliarTables;

    public ReportsManager ReportsManager
        => TimeTrackLogic?.Logic?.ReportsManager;

    public IUserService UserService => TimeTrackLogic?.Logic?.UserService;

    public ICrudService CrudService => TimeTrackLogic?.Logic?.CrudService;

    public track.composition.Logic Logic => TimeTrackLogic?.Logic;

    public track.application.Logic.Parameters Parameters => TimeTrackLogic?.Logic?.Parameters;

    public DataLayer.DataLayer DbMethods => TimeTrackLogic?.DbMethods;

    /// <summary>
    /// The ?? false makes this read false, never null, when no TimeTrack is loaded.
    /// </summary>
    public bool BrandConfig => TimeTrackLogic?.BrandConfig ?? false;

    public List<EmployeeTreatmentViewModel> EmployeesTreatmentList
    {
        get => GetSessionValue<List<EmployeeTreatmentViewModel>>("EmployeesTreatmentList");
        set => SetSessionValue("EmployeesTreatmentList", value);
    }

    public EmployeeTreatmentViewModel EmployeeTreatmentViewModelSelected
    {
        get => GetSessionValue<EmployeeTreatmentViewModel>("EmployeeTreatmentViewModelSelected");
        set => SetSessionValue("EmployeeTreatmentViewModelSelected", value);
    }

    public List<AbsenceWithReasonDto> PanelAbsenceDtoList
    {
        get => GetSessionValue<List<AbsenceWithReasonDto>>("PanelAbsenceDtoList");
        set => SetSessionValue("PanelAbsenceDtoList", value);
    }

    public AbsenceWithReasonDto PanelAbsenceAbsenceSelected
    {
        get => GetSessionValue<AbsenceWithReasonDto>("PanelAbsenceAbsenceSelected");
        set => SetSessionValue("PanelAbsenceAbsenceSelected", value);
    }

    public List<VacationViewModel> PanelVacationDtoList
    {
        get => GetSessionValue<List<VacationViewModel>>("PanelVacationDtoList");
        set => SetSessionValue("PanelVacationDtoList", value);
    }

    public VacationViewModel PanelVacationVacationSelected
    {
        get => GetSessionValue<VacationViewModel>("PanelVacationVacationSelected");
        set => SetSessionValue("PanelVacationVacationSelected", value);
    }


    /// <summary>
    /// Value-type entries like this Guid read Guid.Empty when nothing was stored, so an empty id
    /// means either unset or explicitly cleared.
    /// </summary>
    public Guid IdMovimentsToPanel
    {
        get => GetSessionValue<Guid>("IdMovimentsToPanel");
        set => SetSessionValue("IdMovimentsToPanel", value);
    }

    /// <summary>
    /// Stored under the key dateEmployeeEdit rather than under its own name, so anything reading
    /// that key shares this value; when unset it reads DateTime.MinValue.
    /// </summary>
    public DateTime DateMovimentToPanel
    {
        get => GetSessionValue<DateTime>("dateEmployeeEdit");
        set => SetSessionValue("dateEmployeeEdit", value);
    }

    public Guid IdEmployeeToPanel
    {
        get => GetSessionValue<Guid>("IdEmployeeToPanel");
        set => SetSessionValue("IdEmployeeToPanel", value);
    }

    public string IdProfile
    {
        get => GetSessionValue<string>("IdProfile");
        set => SetSessionValue("IdProfile", value);
    }

    public string languageSession
    {
        get => GetSessionValue<string>("languageSession");
        set => SetSessionValue("languageSession", value);
    }

    public bool EditTask
    {
        get => GetSessionValue<bool>("EditTask");
        set => SetSessionValue("EditTask", value);
    }

    public string idMovementTelework
    {
        get => GetSessionValue<string>("idMovementTelework");
        set => SetSessionValue("idMovementTelework", value);
    }

    public string idDepartmentFilterSelected
    {
        get => GetSessionValue<string>("idDepartmentFilterSelected");
        set => SetSessionValue("idDepartmentFilterSelected", value);
    }

    /// <summary>
    /// Reads 0 when unset, so a stored 0 and an absent entry look the same to callers.
    /// </summary>
    public int radioButtonTemperatureFilterSelected
    {
        get => GetSessionValue<int>("radioButtonTemperatureFilterSelected");
        set => SetSessionValue("radioButtonTemperatureFilterSelected", value);
    }

    public System.Data.DataTable dtReportTemperature
    {
        get => GetSessionValue<System.Data.DataTable>("dtReportTemperature");
        set => SetSessionValue("dtReportTemperature", value);
    }

    public System.Data.DataTable dtTasks
    {
        get => GetSessionValue<System.Data.DataTable>("dtTasks");
        set => SetSessionValue("dtTasks", value);
    }


    public System.Data.DataTable dtCanteenPlatesType
    {
        get => GetSessionValue<System.Data.DataTable>("dtCanteenPlatesType");
        set => SetSessionValue("dtCanteenPlatesType", value);
    }

    public System.Data.DataTable dtCanteenPlates
    {
        get => GetSessionValue<System.Data.DataTable>("dtCanteenPlates");
        set => SetSessionValue("dtCanteenPlates", value);
    }

    public string idTaskManagementSectorsValidationEdit
    {
        get => GetSessionValue<string>("idTaskManagementSectorsValidationEdit");
        set => SetSessionValue("idTaskManagementSectorsValidationEdit", value);
    }

    public string idExceptionTrated
    {
        get => GetSessionValue<string>("idExceptionTrated");
        set => SetSessionValue("idExceptionTrated", value);
    }

    public string idsCanteenMenuPlates
    {
        get => GetSessionValue<string>("idsCanteenMenuPlates");
        set => SetSessionValue("idsCanteenMenuPlates", value);
    }

    public DataTable dtCanteenMenuBuild
    {
        get => GetSessionValue<System.Data.DataTable>("dtCanteenMenuBuild");
        set => SetSessionValue("dtCanteenMenuBuild", value);
    }

    public ArrayList weeks
    {
        get => GetSessionValue<System.Collections.ArrayList>("weeks");
        set => SetSessionValue("weeks", value);
    }

    public DataTable dtWeeks
    {
        get => GetSessionValue<System.Data.DataTable>("dtWeeks");
        set => SetSessionValue("dtWeeks", value);
    }


    public System.Data.DataTable dtCanteenMenuCreateEdit
    {
        get => GetSessionValue<System.Data.DataTable>("dtCanteenMenuCreateEdit");
        set => SetSessionValue("dtCanteenMenuCreateEdit", value);
    }

    public System.Data.DataTable dtCanteenMenu
    {
        get => GetSessionValue<System.Data.DataTable>("dtCanteenMenu");
        set => SetSessionValue("dtCanteenMenu", value);
    }

    public System.Data.DataTable dtCanteenMenuReservation
    {
        get => GetSessionValue<System.Data.DataTable>("dtCanteenMenuReservation");
        set => SetSessionValue("dtCanteenMenuReservation", value);
    }

    public System.Data.DataTable dtCanteenPlatesCreateEdit
    {
        get => GetSessionValue<System.Data.DataTable>("dtCanteenPlatesCreateEdit");
        set => SetSessionValue("dtCanteenPlatesCreateEdit", value);
    }

    public System.Data.DataTable dtCanteenPlatesTypeDetails
    {
        get => GetSessionValue<System.Data.DataTable>("dtCanteenPlatesTypeDetails");
        set => SetSessionValue("dtCanteenPlatesTypeDetails", value);
    }

    public System.Data.DataTable dtListCanteenMenuReservation
    {
        get => GetSessionValue<System.Data.DataTable>("dtListCanteenMenuReservation");
        set => SetSessionValue("dtListCanteenMenuReservation", value);
    }

    public System.Data.DataTable dtReportCanteenMenuReservation
    {
        get => GetSessionValue<System.Data.DataTable>("dtReportCanteenMenuReservation");
        set => SetSessionValue("dtReportCanteenMenuReservation", value);
    }

    public System.Data.DataTable dtReportCanteenMenuReservationCheckIn
    {
        get => GetSessionValue<System.Data.DataTable>("dtReportCanteenMenuReservationCheckIn");
        set => SetSessionValue("dtReportCanteenMenuReservationCheckIn", value);
    }

    public System.Data.DataTable dtReportCanteenMenuReservationPlates
    {
        get => GetSessionValue<System.Data.DataTable>("dtReportCanteenMenuReservationPlates");
        set => SetSessionValue("dtReportCanteenMenuReservationPlates", value);
    }

    public System.Data.DataTable dtReportCanteenMenuReservationPlatesCheckIn
    {
        get => GetSessionValue<System.Data.DataTable>("dtReportCanteenMenuReservationPlatesCheckIn");
        set => SetSessionValue("dtReportCanteenMenuReservationPlatesCheckIn", value);
    }

    public System.Data.DataTable sDtMovs
    {
        get => GetSessionValue<System.Data.DataTable>("sDtMovs");
        set => SetSessionValue("sDtMovs", value);
    }


    public string photoFileName
    {
        get => GetSessionValue<string>("photoFileName");
        set => SetSessionValue("photoFileName", value);
    }

    public string sessionPhotoPath
    {
        get => GetSessionValue<string>("sessionPhotoPath");
        set => SetSessionValue("sessionPhotoPath", value);
    }

    /// <summary>
    /// Holds the Bitmap object itself in the session entry rather than a path to an image file.
    /// </summary>
    public Bitmap companyPhoto
    {
        get => GetSessionValue<Bitmap>("companyPhoto");
        set => SetSessionValue("companyPhoto", value);
    }

    public System.Data.DataTable dtEmployeesParameters
    {
        get => GetSessionValue<System.Data.DataTable>("dtEmployeesParameters");
        set => SetSessionValue("dtEmployeesParameters", value);
    }

    public bool sessionPhotoChanged
    {
        get => GetSessionValue<bool>("sessionPhotoChanged");
        set => SetSessionValue("sessionPhotoChanged", value);
    }

    public string sessionPhotoFileName
    {
        get => GetSessionValue<string>("sessionPhotoFileName");
        set => SetSessionValue("sessionPhotoFileName", value);
    }

    public System.Data.DataTable dtApproveMovimentsAdmin
    {
        get => GetSessionValue<System.Data.DataTable>("dtApproveMovimentsAdmin");
        set => SetSessionValue("dtApproveMovimentsAdmin", value);
    }

    public System.Data.DataTable dtEmployeeMovements
    {
        get => GetSessionValue<System.Data.DataTable>("dtEmployeeMovements");
        set => SetSessionValue("dtEmployeeMovements", value);
    }

    public string idEmployeeEmployeeMovements
    {
        get => GetSessionValue<string>("idEmployeeEmployeeMovements");
        set => SetSessionValue("idEmployeeEmployeeMovements", value);
    }

    /// <summary>
    /// Month and year of the movement view are separate int entries that read 0 when unset. Neither
    /// 0 is a valid DateTime month or year, so callers can test for 0 before building a date from
    /// them.
    /// </summary>
    public int monthEmployeeMovements
    {
        get => GetSessionValue<int>("monthEmployeeMovements");
        set => SetSessionValue("monthEmployeeMovements", value);
    }

    public int yearEmployeeMovements
    {
        get => GetSessionValue<int>("yearEmployeeMovements");
        set => SetSessionValue("yearEmployeeMovements", value);
    }

    public System.Data.DataTable workRes
    {
        get => GetSessionValue<System.Data.DataTable>("workRes");
        set => SetSessionValue("workRes", value);
    }

    public System.Data.DataTable workResOriginal
    {
        get => GetSessionValue<System.Data.DataTable>("workResOriginal");
        set => SetSessionValue("workResOriginal", value);
    }

    public bool selectAll
    {
        get => GetSessionValue<bool>("selectAll");
        set => SetSessionValue("selectAll", value);
    }


    public System.Data.DataTable workRes2
    {
        get => GetSessionValue<System.Data.DataTable>("workRes2");
        set => SetSessionValue("workRes2", value);
    }

    public bool selectAll2
    {
        get => GetSessionValue<bool>("selectAll2");
        set => SetSessionValue("selectAll2", value);
    }

    public System.Data.DataTable movs
    {
        get => GetSessionValue<System.Data.DataTable>("movs");
        set => SetSessionValue("movs", value);
    }


    /// <summary>
    /// The property name has a leading underscore but the session key is dtEmployees without it.
    /// </summary>
    public System.Data.DataTable _dtEmployees
    {
        get => GetSessionValue<System.Data.DataTable>("dtEmployees");
        set => SetSessionValue("dtEmployees", value);
    }

    public System.Data.DataTable _dtAllEmployees
    {
        get => GetSessionValue<System.Data.DataTable>("dtAllEmployees");
        set => SetSessionValue("dtAllEmployees", value);
    }

    public System.Data.DataTable dtWorkResume
    {
        get => GetSessionValue<System.Data.DataTable>("dtWorkResume");
        set => SetSessionValue("dtWorkResume", value);
    }

    public System.Data.DataTable result
    {
        get => GetSessionValue<System.Data.DataTable>("result");
        set => SetSessionValue("result", value);
    }

    public System.Data.DataTable selectedEmployees
    {
        get => GetSessionValue<System.Data.DataTable>("selectedEmployees");
        set => SetSessionValue("selectedEmployees", value);
    }

    public System.Data.DataTable TotalEmployees
    {
        get => GetSessionValue<System.Data.DataTable>("TotalEmployees");
        set => SetSessionValue("TotalEmployees", value);
    }

    /// <summary>
    /// Filled by UpdateTempPath with a per-call random folder under the TimeTrack temp path.
    /// </summary>
    public string tempPath
    {
        get => GetSessionValue<string>("tempPath");
        set => SetSessionValue("tempPath", value);
    }

    public System.Data.DataTable _finalresult12
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresult12");
        set => SetSessionValue("_finalresult12", value);
    }

    public System.Data.DataTable _finalresultForm9
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresultForm9");
        set => SetSessionValue("_finalresultForm9", value);
    }

    public System.Data.DataTable _finalresultArtsoft
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresultArtsoft");
        set => SetSessionValue("_finalresultArtsoft", value);
    }


    public System.Data.DataTable _finalresult5
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresult5");
        set => SetSessionValue("_finalresult5", value);
    }

    public System.Data.DataTable _finalresultForm3
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresultForm3");
        set => SetSessionValue("_finalresultForm3", value);
    }

    public System.Data.DataTable _finalresult22
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresult22");
        set => SetSessionValue("_finalresult22", value);
    }

    public string listEmployees
    {
        get => GetSessionValue<string>("listEmployees");
        set => SetSessionValue("listEmployees", value);
    }

    public System.Data.DataTable _finalresult23
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresult23");
        set => SetSessionValue("_finalresult23", value);
    }

    public string token
    {
        get => GetSessionValue<string>("token");
        set => SetSessionValue("token", value);
    }

    public System.Data.DataTable _finalresult15
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresult15");
        set => SetSessionValue("_finalresult15", value);
    }


    public System.Data.DataTable _finalresult3
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresult3");
        set => SetSessionValue("_finalresult3", value);
    }


    public System.Data.DataTable _finalresult17
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresult17");
        set => SetSessionValue("_finalresult17", value);
    }

    public System.Data.DataTable _finalresult19
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresult19");
        set => SetSessionValue("_finalresult19", value);
    }

    public System.Data.DataTable _finalresult33
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresult33");
        set => SetSessionValue("_finalresult33", value);
    }

    public System.Data.DataTable _finalresult34
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresult34");
        set => SetSessionValue("_finalresult34", value);
    }

    public System.Data.DataTable _finalresult11
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresult11");
        set => SetSessionValue("_finalresult11", value);
    }

    public System.Data.DataTable _finalresultForm8
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresultForm8");
        set => SetSessionValue("_finalresultForm8", value);
    }


    public List<string> _emplIds
    {
        get => GetSessionValue<List<string>>("_emplIds");
        set => SetSessionValue("_emplIds", value);
    }

    public System.Data.DataTable _finalresult7
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresult7");
        set => SetSessionValue("_finalresult7", value);
    }

    public System.Data.DataTable _finalresultForm4
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresultForm4");
        set => SetSessionValue("_finalresultForm4", value);
    }

    public System.Data.DataTable dtExcel
    {
        get => GetSessionValue<System.Data.DataTable>("dtExcel");
        set => SetSessionValue("dtExcel", value);
    }

    public System.Data.DataTable dtExcel2
    {
        get => GetSessionValue<System.Data.DataTable>("dtExcel2");
        set => SetSessionValue("dtExcel2", value);
    }

    /// <summary>
    /// The session key is dtTOConlineExport, not the property's own name.
    /// </summary>
    public System.Data.DataTable dtTOConline
    {
        get => GetSessionValue<System.Data.DataTable>("dtTOConlineExport");
        set => SetSessionValue("dtTOConlineExport", value);
    }

    public string fullPathTocExport
    {
        get => GetSessionValue<string>("fullPathTocExport");
        set => SetSessionValue("fullPathTocExport", value);
    }


    public string filenameTocExport
    {
        get => GetSessionValue<string>("filenameTocExport");
        set => SetSessionValue("filenameTocExport", value);
    }

    public System.Data.DataTable _finalresult10
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresult10");
        set => SetSessionValue("_finalresult10", value);
    }


    public System.Data.DataTable _finalresultForm7
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresultForm7");
        set => SetSessionValue("_finalresultForm7", value);
    }

    public System.Data.DataTable _finalresult9
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresult9");
        set => SetSessionValue("_finalresult9", value);
    }

    public System.Data.DataTable _finalresultForm6
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresultForm6");
        set => SetSessionValue("_finalresultForm6", value);
    }

    public System.Data.DataTable dtExcel8
    {
        get => GetSessionValue<System.Data.DataTable>("dtExcel8");
        set => SetSessionValue("dtExcel8", value);
    }


    public System.Data.DataTable _finalresult2
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresult2");
        set => SetSessionValue("_finalresult2", value);
    }


    public System.Data.DataTable _finalresult
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresult");
        set => SetSessionValue("_finalresult", value);
    }

    public System.Data.DataTable _finalresultForm
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresultForm");
        set => SetSessionValue("_finalresultForm", value);
    }

    public System.Data.DataTable _finalresult16
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresult16");
        set => SetSessionValue("_finalresult16", value);
    }

    public System.Data.DataTable _finalresult14
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresult14");
        set => SetSessionValue("_finalresult14", value);
    }

    public System.Data.DataTable _finalresultForm11
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresultForm11");
        set => SetSessionValue("_finalresultForm11", value);
    }

    public System.Data.DataTable _finalresult21
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresult21");
        set => SetSessionValue("_finalresult21", value);
    }

    public System.Data.DataTable _finalresultForm13
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresultForm13");
        set => SetSessionValue("_finalresultForm13", value);
    }

    public System.Data.DataTable _finalresult20
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresult20");
        set => SetSessionValue("_finalresult20", value);
    }

    public System.Data.DataTable _finalresultForm12
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresultForm12");
        set => SetSessionValue("_finalresultForm12", value);
    }

    public System.Data.DataTable _finalresult13
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresult13");
        set => SetSessionValue("_finalresult13", value);
    }

    public System.Data.DataTable _finalresultForm10
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresultForm10");
        set => SetSessionValue("_finalresultForm10", value);
    }

    public System.Data.DataTable dtExcel7
    {
        get => GetSessionValue<System.Data.DataTable>("dtExcel7");
        set => SetSessionValue("dtExcel7", value);
    }

    public System.Data.DataTable _finalresult18
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresult18");
        set => SetSessionValue("_finalresult18", value);
    }

    public System.Data.DataTable _finalresult8
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresult8");
        set => SetSessionValue("_finalresult8", value);
    }


    public System.Data.DataTable _finalresultForm5
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresultForm5");
        set => SetSessionValue("_finalresultForm5", value);
    }

    public System.Data.DataTable _finalresult6
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresult6");
        set => SetSessionValue("_finalresult6", value);
    }

    public System.Data.DataTable dtExcel5
    {
        get => GetSessionValue<System.Data.DataTable>("dtExcel5");
        set => SetSessionValue("dtExcel5", value);
    }

    public System.Data.DataTable dtExcel6
    {
        get => GetSessionValue<System.Data.DataTable>("dtExcel6");
        set => SetSessionValue("dtExcel6", value);
    }

    public System.Data.DataTable _finalresult4
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresult4");
        set => SetSessionValue("_finalresult4", value);
    }


    public System.Data.DataTable _finalresultForm2
    {
        get => GetSessionValue<System.Data.DataTable>("_finalresultForm2");
        set => SetSessionValue("_finalresultForm2", value);
    }

    public System.Data.DataTable dtRoundMinutes
    {
        get => GetSessionValue<System.Data.DataTable>("dtRoundMinutes");
        set => SetSessionValue("dtRoundMinutes", value);
    }

    public System.Data.DataTable dtProofOfLifeReport
    {
        get => GetSessionValue<System.Data.DataTable>("dtProofOfLifeReport");
        set => SetSessionValue("dtProofOfLifeReport", value);
    }

    public System.Data.DataTable dtProofOfLifeReportEmployees
    {
        get => GetSessionValue<System.Data.DataTable>("dtProofOfLifeReportEmployees");
        set => SetSessionValue("dtProofOfLifeReportEmployees", value);
    }

    public System.Data.DataTable dtProofOfLifeReportStatistics
    {
        get => GetSessionValue<System.Data.DataTable>("dtProofOfLifeReportStatistics");
        set => SetSessionValue("dtProofOfLifeReportStatistics", value);
    }

    public bool showExtraHours
    {
        get => GetSessionValue<bool>("showExtraHours");
        set => SetSessionValue("showExtraHours", value);
    }

    public bool nightWork
    {
        get => GetSessionValue<bool>("nightWork");
        set => SetSessionValue("nightWork", value);
    }

    public bool weekreport
    {
        get => GetSessionValue<bool>("weekreport");
        set => SetSessionValue("weekreport", value);
    }

    public System.Data.DataTable resultResumeExtraHours
    {
        get => GetSessionValue<System.Data.DataTable>("resultResumeExtraHours");
        set => SetSessionValue("resultResumeExtraHours", value);
    }

    public System.Data.DataTable selectedEmployeesResumeExtraHours
    {
        get => GetSessionValue<System.Data.DataTable>("selectedEmployeesResumeExtraHours");
        set => SetSessionValue("selectedEmployeesResumeExtraHours", value);
    }

    public System.Data.DataTable resultResumeDelays
    {
        get => GetSessionValue<System.Data.DataTable>("resultResumeDelays");
        set => SetSessionValue("resultResumeDelays", value);
    }

    public System.Data.DataTable selectedEmployeesResumeDelays
    {
        get => GetSessionValue<System.Data.DataTable>("selectedEmployeesResumeDelays");
        set => SetSessionValue("selectedEmployeesResumeDelays", value);
    }

    public System.Data.DataTable dtEmployeeDayResumeMovements
    {
        get => GetSessionValue<System.Data.DataTable>("dtEmployeeDayResumeMovements");
        set => SetSessionValue("dtEmployeeDayResumeMovements", value);
    }

    /// <summary>
    /// Read as double. If another numeric type, for example an int, was stored under this key,
    /// unboxing fails and GetSessionValue returns 0 instead.
    /// </summary>
    public Double totalVacations
    {
        get => GetSessionValue<double>("totalVacations");
        set => SetSessionValue("totalVacations", value);
    }

    /// <summary>
    /// Hours and minutes of this total, and of the work, unjustified and justified totals that
    /// follow, are kept as separate int entries, each reading 0 when unset.
    /// </summary>
    public int totalMinHours
    {
        get => GetSessionValue<int>("totalMinHours");
        set => SetSessionValue("totalMinHours", value);
    }

    public int totalMinMinutes
    {
        get => GetSessionValue<int>("totalMinMinutes");
        set => SetSessionValue("totalMinMinutes", value);
    }

    public int totalWorkHours
    {
        get => GetSessionValue<int>("totalWorkHours");
        set => SetSessionValue("totalWorkHours", value);
    }

    public int totalWorkMinutes
    {
        get => GetSessionValue<int>("totalWorkMinutes");
        set => SetSessionValue("totalWorkMinutes", value);
    }

    public int totalUnjustifiedHours
    {
        get => GetSessionValue<int>("totalUnjustifiedHours");
        set => SetSessionValue("totalUnjustifiedHours", value);
    }

    public int totalUnjustifiedMinutes
    {
        get => GetSessionValue<int>("totalUnjustifiedMinutes");
        set => SetSessionValue("totalUnjustifiedMinutes", value);
    }

    public int totalJustifiedHours
    {
        get => GetSessionValue<int>("totalJustifiedHours");
        set => SetSessionValue("totalJustifiedHours", value);
    }

    public int totalJustifiedMinutes
    {
        get => GetSessionValue<int>("totalJustifiedMinutes");
        set => SetSessionValue("totalJustifiedMinutes", value);
    }

    public System.Data.DataTable result2
    {
        get => GetSessionValue<System.Data.DataTable>("result2");
        set => SetSessionValue("result2", value);
    }

    public System.Data.DataTable selectedDevices
    {
        get => GetSessionValue<System.Data.DataTable>("selectedDevices");
        set => SetSessionValue("selectedDevices", value);
    }

    public System.Data.DataTable dtResultMovementsZones
    {
        get => GetSessionValue<System.Data.DataTable>("dtResultMovementsZones");
        set => SetSessionValue("dtResultMovementsZones", value);
    }

    public System.Data.DataTable selectedZones
    {
        get => GetSessionValue<System.Data.DataTable>("selectedZones");
        set => SetSessionValue("selectedZones", value);
    }

    public System.Data.DataTable dtZones
    {
        get => GetSessionValue<System.Data.DataTable>("dtZones");
        set => SetSessionValue("dtZones", value);
    }

    public System.Data.DataTable dtResultReportDeviceMoviments
    {
        get => GetSessionValue<System.Data.DataTable>("dtResultReportDeviceMoviments");
        set => SetSessionValue("dtResultReportDeviceMoviments", value);
    }

    public int totalFinal
    {
        get => GetSessionValue<int>("totalFinal");
        set => SetSessionValue("totalFinal", value);
    }

    public System.Data.DataTable dtResult9
    {
        get => GetSessionValue<System.Data.DataTable>("dtResult9");
        set => SetSessionValue("dtResult9", value);
    }

    public System.Data.DataTable profileMonthSchedules
    {
        get => GetSessionValue<System.Data.DataTable>("profileMonthSchedules");
        set => SetSessionValue("profileMonthSchedules", value);
    }

    public string selectedProfile
    {
        get => GetSessionValue<string>("selectedProfile");
        set => SetSessionValue("selectedProfile", value);
    }

    public string idSelectedMonthSchedule
    {
        get => GetSessionValue<string>("idSelectedMonthSchedule");
        set => SetSessionValue("idSelectedMonthSchedule", value);
    }

    public string sessionIdSchedulesChange
    {
        get => GetSessionValue<string>("sessionIdSchedulesChange");
        set => SetSessionValue("sessionIdSchedulesChange", value);
    }

    public string sessionIdPrimarySchedule
    {
        get => GetSessionValue<string>("sessionIdPrimarySchedule");
        set => SetSessionValue("sessionIdPrimarySchedule", value);
    }

    public System.Data.DataTable sessionDtNotTrated
    {
        get => GetSessionValue<System.Data.DataTable>("sessionDtNotTrated");
        set => SetSessionValue("sessionDtNotTrated", value);
    }

    public System.Data.DataTable dtTask
    {
        get => GetSessionValue<System.Data.DataTable>("dtTask");
        set => SetSessionValue("dtTask", value);
    }

    /// <summary>
    /// The icon entries use keys suffixed with Machines, so their session names differ from the
    /// property names.
    /// </summary>
    public string iconPath
    {
        get => GetSessionValue<string>("iconPathMachines");
        set => SetSessionValue("iconPathMachines", value);
    }

    public string iconFileName
    {
        get => GetSessionValue<string>("iconFileNameMachines");
        set => SetSessionValue("iconFileNameMachines", value);
    }

    /// <summary>
    /// Keeps the raw uploaded bytes in the session entry.
    /// </summary>
    public byte[] iconFileBytes
    {
        get => GetSessionValue<byte[]>("iconFileBytesMachines");
        set => SetSessionValue("iconFileBytesMachines", value);
    }

    public System.Data.DataTable sessionDataTableMachines
    {
        get => GetSessionValue<System.Data.DataTable>("sessionDataTableMachines");
        set => SetSessionValue("sessionDataTableMachines", value);
    }

    public string idSectorsMovements
    {
        get => GetSessionValue<string>("idSectorsMovements");
        set => SetSessionValue("idSectorsMovements", value);
    }

    public System.Data.DataRow drTaskManagementSectors
    {
        get => GetSessionValue<DataRow>("drTaskManagementSectors");
        set => SetSessionValue("drTaskManagementSectors", value);
    }

    public string idTaskManagementSectors
    {
        get => GetSessionValue<string>("idTaskManagementSectors");
        set => SetSessionValue("idTaskManagementSectors", value);
    }

    public string idTaskManagementEmployeesOrMachinesMovements
    {
        get => GetSessionValue<string>("idTaskManagementEmployeesOrMachinesMovements");
        set => SetSessionValue("idTaskManagementEmployeesOrMachinesMovements", value);
    }

    public System.Data.DataTable resultReportTaskManagementByDepartment
    {
        get => GetSessionValue<System.Data.DataTable>("resultReportTaskManagementByDepartment");
        set => SetSessionValue("resultReportTaskManagementByDepartment", value);
    }

    public System.Data.DataTable selectCostCenter
    {
        get => GetSessionValue<System.Data.DataTable>("selectCostCenter");
        set => SetSessionValue("selectCostCenter", value);
    }

    public System.Data.DataTable resultHoursPerTaskPerSectors
    {
        get => GetSessionValue<System.Data.DataTable>("resultHoursPerTaskPerSectors");
        set => SetSessionValue("resultHoursPerTaskPerSectors", value);
    }

    public System.Data.DataTable resultEmployeesBySectors
    {
        get => GetSessionValue<System.Data.DataTable>("resultEmployeesBySectors");
        set => SetSessionValue("resultEmployeesBySectors", value);
    }

    public System.Data.DataTable resultHoursPerSectors
    {
        get => GetSessionValue<System.Data.DataTable>("resultHoursPerSectors");
        set => SetSessionValue("resultHoursPerSectors", value);
    }

    public System.Data.DataTable _dtSectors
    {
        get => GetSessionValue<System.Data.DataTable>("_dtSectors");
        set => SetSessionValue("_dtSectors", value);
    }

    public System.Data.DataTable resultMachinesBySectors
    {
        get => GetSessionValue<System.Data.DataTable>("resultMachinesBySectors");
        set => SetSessionValue("resultMachinesBySectors", value);
    }

    public System.Data.DataTable _dtMachines
    {
        get => GetSessionValue<System.Data.DataTable>("_dtMachines");
        set => SetSessionValue("_dtMachines", value);
    }

    public System.Data.DataTable dtSectors
    {
        get => GetSessionValue<System.Data.DataTable>("dtSectors");
        set => SetSessionValue("dtSectors", value);
    }

    public int lastNumber
    {
        get => GetSessionValue<int>("lastNumber");
        set => SetSessionValue("lastNumber", value);
    }

    public System.Data.DataTable dtSector
    {
        get => GetSessionValue<System.Data.DataTable>("dtSector");
        set => SetSessionValue("dtSector", value);
    }

    public System.Data.DataTable dtSectorsMovements
    {
        get => GetSessionValue<System.Data.DataTable>("dtSectorsMovements");
        set => SetSessionValue("dtSectorsMovements", value);
    }

    /// <summary>
    /// Shares the session key dtTasks with the dtTasks property declared earlier, so both names
    /// read and write one entry; setting either replaces what the other returns.
    /// </summary>
    public System.Data.DataTable DtTasks
    {
        get => GetSessionValue<System.Data.DataTable>("dtTasks");
        set => SetSessionValue("dtTasks", value);
    }

    public System.Data.DataTable sessionDataTableTaskManagement
    {
        get => GetSessionValue<System.Data.DataTable>("sessionDataTableTaskManagement");
        set => SetSessionValue("sessionDataTableTaskManagement", value);
    }

    public System.Data.DataTable dtTaskManagementMovements
    {
        get => GetSessionValue<System.Data.DataTable>("dtTaskManagementMovements");
        set => SetSessionValue("dtTaskManagementMovements", value);
    }

    public string idEmployeeTaskManagementMovements
    {
        get => GetSessionValue<string>("idEmployeeTaskManagementMovements");
        set => SetSessionValue("idEmployeeTaskManagementMovements", value);
    }

    public int monthTaskManagementMovements
    {
        get => GetSessionValue<int>("monthTaskManagementMovements");
        set => SetSessionValue("monthTaskManagementMovements", value);
    }

    public int yearTaskManagementMovements
    {
        get => GetSessionValue<int>("yearTaskManagementMovements");
        set => SetSessionValue("yearTaskManagementMovements", value);
    }

    public System.Data.DataTable dtTaskManagementMovementsValidation
    {
        get => GetSessionValue<System.Data.DataTable>("dtTaskManagementMovementsValidation");
        set => SetSessionValue("dtTaskManagementMovementsValidation", value);
    }

    public System.Data.DataTable dtTaskManagementMovementsWeekView
    {
        get => GetSessionValue<System.Data.DataTable>("dtTaskManagementMovementsWeekView");
        set => SetSessionValue("dtTaskManagementMovementsWeekView", value);
    }

    public System.Data.DataTable dtTaskManagementSectors
    {
        get => GetSessionValue<System.Data.DataTable>("dtTaskManagementSectors");
        set => SetSessionValue("dtTaskManagementSectors", value);
    }

    public System.Data.DataTable dtTaskManagementSectorsMovements
    {
        get => GetSessionValue<System.Data.DataTable>("dtTaskManagementSectorsMovements");
        set => SetSessionValue("dtTaskManagementSectorsMovements", value);
    }

    public System.Data.DataTable dtTaskManagementSectorsMovementsSimple
    {
        get => GetSessionValue<System.Data.DataTable>("dtTaskManagementSectorsMovementsSimple");
        set => SetSessionValue("dtTaskManagementSectorsMovementsSimple", value);
    }

    public System.Data.DataTable dtTaskManagementSectorsValidationEdit
    {
        get => GetSessionValue<System.Data.DataTable>("dtTaskManagementSectorsValidationEdit");
        set => SetSessionValue("dtTaskManagementSectorsValidationEdit", value);
    }

    public System.Data.DataTable dtTeleworkMovements
    {
        get => GetSessionValue<System.Data.DataTable>("dtTeleworkMovements");
        set => SetSessionValue("dtTeleworkMovements", value);
    }

    public System.Data.DataTable dtTeleworkPictures
    {
        get => GetSessionValue<System.Data.DataTable>("dtTeleworkPictures");
        set => SetSessionValue("dtTeleworkPictures", value);
    }

    public string idEmpVacSel
    {
        get => GetSessionValue<string>("idEmpVacSel");
        set => SetSessionValue("idEmpVacSel", value);
    }

    /// <summary>
    /// Reads 0 when no year was chosen.
    /// </summary>
    public int yearVacSel
    {
        get => GetSessionValue<int>("yearVacSel");
        set => SetSessionValue("yearVacSel", value);
    }

    public System.Data.DataTable dtTrackingRequest
    {
        get => GetSessionValue<DataTable>("dtTrackingRequest");
        set => SetSessionValue("dtTrackingRequest", value);
    }

    public System.Data.DataTable dtAllAbsences
    {
        get => GetSessionValue<DataTable>("dtAllAbsences");
        set => SetSessionValue("dtAllAbsences", value);
    }

    public System.Data.DataTable dtJustifications
    {
        get => GetSessionValue<System.Data.DataTable>("dtJustifications");
        set => SetSessionValue("dtJustifications", value);
    }

    public System.Data.DataTable dtMes
    {
        get => GetSessionValue<System.Data.DataTable>("dtMes");
        set => SetSessionValue("dtMes", value);
    }

    public System.Data.DataTable dtAbsencesVacations
    {
        get => GetSessionValue<DataTable>("dtAbsencesVacations");
        set => SetSessionValue("dtAbsencesVacations", value);
    }

    public System.Data.DataTable dtDepartmentVacations
    {
        get => GetSessionValue<DataTable>("dtDepartmentVacations");
        set => SetSessionValue("dtDepartmentVacations", value);
    }

    public Dictionary<string, string> conflictList
    {
        get => GetSessionValue<Dictionary<string, string>>("conflictList");
        set => SetSessionValue("conflictList", value);
    }

    public Dictionary<string, string> dicNameApprovals
    {
        get => GetSessionValue<Dictionary<string, string>>("dicNameApprovals");
        set => SetSessionValue("dicNameApprovals", value);
    }

    public Dictionary<string, DataRow> absencesList
    {
        get => GetSessionValue<Dictionary<string, DataRow>>("absencesList");
        set => SetSessionValue("absencesList", value);
    }

    public DataTable DtIntegrationCentralGest
    {
        get => GetSessionValue<System.Data.DataTable>("DtIntegrationCentralGest");
        set => SetSessionValue("DtIntegrationCentralGest", value);
    }

    public DataTable DtIntegrationPowerGest
    {
        get => GetSessionValue<System.Data.DataTable>("DtIntegrationPowerGest");
        set => SetSessionValue("DtIntegrationPowerGest", value);
    }

    public DataTable DtReportSYDALORCustomExcel
    {
        get => GetSessionValue<System.Data.DataTable>("DtReportSYDALORCustomExcel");
        set => SetSessionValue("DtReportSYDALORCustomExcel", value);
    }

    public DataTable DtToExportReportSYDALORCustomExcel
    {
        get => GetSessionValue<System.Data.DataTable>("DtToExportReportSYDALORCustomExcel");
        set => SetSessionValue("DtToExportReportSYDALORCustomExcel", value);
    }

    public DataTable DtSchedulesChangesRequestsList
    {
        get => GetSessionValue<System.Data.DataTable>("DtSchedulesChangesRequestsList");
        set => SetSessionValue("DtSchedulesChangesRequestsList", value);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Sets up the audit context and the thread culture before base.OnLoad raises the page's Load
    /// event, so Load handlers and anything after them format values and look up resources in the
    /// chosen language.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        // Runs first and outside the try, so an exception here stops the load before the culture
        // is set.
        ApplyClientAuditContextFromRequest();

        try
        {
            // A null value, or one ending in PT or containing pt-pt, gives pt-PT; EN, en-en or
            // en-gb gives en-GB; FR or fr-fr gives fr-FR; ES or es-es gives es-ES; anything else
            // falls back to pt-PT. EndsWith is case-sensitive, so a lone lowercase "fr" matches
            // nothing and lands on the default. Example: "es-ES" lowercases to "es-es" and selects
            // es-ES.
            if (languageSession==null || languageSession.EndsWith("PT") || languageSession.ToLower().Contains("pt-pt"))
                SetCulture("pt-PT");
            else if (languageSession.EndsWith("EN")||languageSession.ToLower().Contains("en-en")||languageSession.ToLower().Contains("en-gb"))
                SetCulture("en-GB");
            else if (languageSession.EndsWith("FR")||languageSession.ToLower().Contains("fr-fr"))
                SetCulture("fr-FR");
            else if (languageSession.EndsWith("ES")||languageSession.ToLower().Contains("es-es"))
                SetCulture("es-ES");
            else
                SetCulture("pt-PT");
        }
        catch
        {
            // Any exception from the mapping or from creating the culture falls back to pt-PT
            // rather than failing the page.
            SetCulture("pt-PT");
        }

        base.OnLoad(e);
    }

    /// <summary>
    /// Clears the audit context that ApplyClientAuditContextFromRequest set during OnLoad, before
    /// the base unload runs, so the context is set and cleared within the same page life cycle.
    /// </summary>
    protected override void OnUnload(EventArgs e)
    {
        track.application.Helpers.ClientAuditContextHolder.Clear();
        base.OnUnload(e);
    }

    /// <summary>
    /// Gathers the request headers into a dictionary and hands them, with the client address and
    /// user agent, to HttpAuditContextHelper. The result becomes the current audit context for the
    /// rest of this page's processing.
    /// </summary>
    private void ApplyClientAuditContextFromRequest()
    {
        // Without a request nothing is built, and whatever context was current stays as it is.
        if (Request == null)
            return;

        // Case-insensitive keys mean names such as "Accept" and "accept" land in one entry, and
        // the later one overwrites.
        var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (string headerName in Request.Headers.AllKeys)
        {
            // Blank or null header names are skipped so the dictionary never receives a null key,
            // which would throw.
            if (string.IsNullOrWhiteSpace(headerName))
                continue;

            headers[headerName] = Request.Headers[headerName];
        }

        track.application.Helpers.ClientAuditContextHolder.Current =
            track.application.Helpers.HttpAuditContextHelper.BuildClientAuditContext(
                Request.UserHostAddress,
                Request.UserAgent,
                headers);
    }

    /// <summary>
    /// Sets both the formatting culture and the UI culture used for resource lookup on the current
    /// thread; GetCultureInfo returns a cached read-only instance.
    /// </summary>
    private void SetCulture(string culture = "pt-PT")
    {
        Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo(culture);
        Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(culture);
    }

    /// <summary>
    /// Handler for an UpdatePanel's Unload event. The sender is cast to UpdatePanel, so attaching
    /// it to another control type throws InvalidCastException.
    /// </summary>
    protected void UpdatePanel_Unload(object sender, EventArgs e)
    {
        RegisterUpdatePanel((UpdatePanel)sender);
    }

    /// <summary>
    /// Registers the panel with the page's ScriptManager by invoking ScriptManager's non-public
    /// explicit implementation of IScriptManagerInternal.RegisterUpdatePanel through reflection.
    /// The method is looked up by its explicit-interface name with instance and non-public binding
    /// flags. If it cannot be found, mi is null and the call is skipped without error.
    /// </summary>
    protected void RegisterUpdatePanel(UpdatePanel panel)
    {
        var sm = System.Web.UI.ScriptManager.GetCurrent(Page);
        var mi = typeof(System.Web.UI.ScriptManager).GetMethod("System.Web.UI.IScriptManagerInternal.RegisterUpdatePanel", BindingFlags.Instance | BindingFlags.NonPublic);

        mi?.Invoke(sm, new object[] { panel });
    }

    /// <summary>
    /// Writes one info line with client id, user id, user name and the given path. TimeTrackLogic,
    /// Logic, EmployeeDetails and User are dereferenced directly, so it needs a loaded session.
    /// </summary>
    protected void SaveLog(string urlPath)
    {
        AppLog.Log.Info($"{TimeTrackLogic.ClientId}: idUser: {TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers}, username: {TimeTrackLogic.Logic.EmployeeDetails.User.Username}, URL: {urlPath}");
    }

    /// <summary>
    /// Readiness test used by the grid helpers before they touch permissions: a TimeTrack with
    /// Logic, employee details and a role must all be present.
    /// </summary>
    protected bool IsSessionReady()
    {
        return TimeTrackLogic != null &&
               TimeTrackLogic.Logic != null &&
               EmployeeDetails != null &&
               EmployeeDetails.Role != null;
    }

    /// <summary>
    /// Returns false and hides the button when the session is not ready or the visible index is
    /// negative. A null argument returns false without hiding anything. True means the session is
    /// ready and the index is 0 or more.
    /// </summary>
    protected bool EnsureSessionForGridCustomButton(ASPxGridViewCustomButtonEventArgs e)
    {
        if (e == null)
            return false;

        if (!IsSessionReady() || e.VisibleIndex < 0)
        {
            e.Visible = DefaultBoolean.False;
            return false;
        }

        return true;
    }

    /// <summary>
    /// Same readiness test as IsSessionReady, named for use at the start of grid callbacks.
    /// </summary>
    protected bool EnsureSessionForGridCallback()
    {
        return IsSessionReady();
    }

    /// <summary>
    /// Binds only when the session is ready and the grid exists. Otherwise the grid keeps whatever
    /// data source it had and no exception is raised.
    /// </summary>
    protected void BindGridViewSafe(ASPxGridView grid, object dataSource)
    {
        if (!IsSessionReady() || grid == null)
            return;

        grid.DataSource = dataSource;
        grid.DataBind();
    }

    /// <summary>
    /// Page guard. It returns false after redirecting to login when the session or its TimeTrack is
    /// missing, or the session was just created. On a first GET it also returns false, with a
    /// warning toast that sends the user to their home URL, when the required function is not
    /// granted or the module flag is false.
    /// </summary>
    protected bool ValidateUserAccess(Guid? requiredOid = null, bool? module = null)
    {
        // IsNewSession also sends the first request of a freshly created session to the login
        // page.
        if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null ||
            Session == null || Session.IsNewSession)
        {
            // RedirectToLoginN issues a non-ending redirect, so the caller must stop its own work
            // when this returns false.
            RedirectToLoginN();
            return false;
        }

        // Permission and module checks run only on the initial GET. Later postbacks and callbacks
        // of the same page are checked for session only.
        if (!IsCallback && !IsPostBack)
        {
            // A null requiredOid skips this check. An id not granted to the user shows the
            // not-allowed toast, and because a location is passed, ShowAlertBox navigates to the
            // home URL after its 2-second timer.
            if (requiredOid.HasValue && !TimeTrackLogic.Logic.FunctionExists(requiredOid.Value))
            {
                ShowAlertBox(Resx.YouAreNotAllowedToAccessThisPage, "Warning",
                    TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                return false;
            }

            // A null module skips the check and true passes; only false shows the
            // module-not-purchased toast.
            if (module != null && module.HasValue && !module.Value)
            {
                ShowAlertBox(Resx.ModuleNotPurchased, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Records a page view. It builds the audit text in PT, EN, FR and ES from resources, writes
    /// one system audit entry for the current user, logs the path and sets the page title in the
    /// current UI language. It needs a loaded session with User set.
    /// </summary>
    protected void AddViewPageAudit(string pageKey, string auxiliarkey = "")
    {
        // The ViewPage resource is a format string whose {0} receives the page-name resource in
        // the same language. Each language is fetched explicitly, so the stored audit texts do not
        // depend on the current culture.
        string descpt = string.Format(Shared.Rm_GetString("ViewPage", "PT"), Shared.Rm_GetString(pageKey, "PT"));
        string desceng = string.Format(Shared.Rm_GetString("ViewPage", "EN"), Shared.Rm_GetString(pageKey, "EN"));
        string descfr = string.Format(Shared.Rm_GetString("ViewPage", "FR"), Shared.Rm_GetString(pageKey, "FR"));
        string descesp = string.Format(Shared.Rm_GetString("ViewPage", "ES"), Shared.Rm_GetString(pageKey, "ES"));
        // An auxiliary key, when given, is appended after " - " in each language, giving text of
        // the form "<ViewPage text> - <aux text>".
        if (!string.IsNullOrWhiteSpace(auxiliarkey))
        {
            descpt = descpt + " - " + Shared.Rm_GetString(auxiliarkey, "PT");
            desceng = desceng + " - " + Shared.Rm_GetString(auxiliarkey, "EN");
            descfr = descfr + " - " + Shared.Rm_GetString(auxiliarkey, "FR");
            descesp = descesp + " - " + Shared.Rm_GetString(auxiliarkey, "ES");
        }

        // The audit type is the fixed action id, the user id is passed as text and the source as
        // "Portal".
        TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, descpt, desceng, descfr,
            descesp, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

        // SaveLog reads the same user fields, so the audit and the log line name the same user.
        SaveLog(Request.Url.AbsolutePath);

        // Uses the current UI culture set in OnLoad; a missing resource gives an empty title
        // instead of null.
        Page.Title = Resx.ResourceManager.GetString(pageKey) ?? string.Empty;
    }

    /// <summary>
    /// Localises the grid's built-in texts from Resx in the current UI culture, then applies column
    /// captions and permission-driven visibility. The optional function ids govern edit, delete,
    /// add and approve controls; a null id leaves that control as declared in markup. A null grid
    /// is ignored.
    /// </summary>
    protected void ConfigureGridResources(ASPxGridView gridView, Guid? editOid = null, Guid? deleteOid = null,
        Guid? addOid = null, Guid? approveOid = null)
    {
        if (gridView == null) return;

        gridView.SettingsText.GroupPanel = Resx.GroupColumns;
        gridView.SettingsText.EmptyDataRow = Resx.NoData;
        gridView.SettingsText.ConfirmDelete = Resx.AreYouSureYouWantToDeleteTheSelectedRecord;
        gridView.SettingsLoadingPanel.Text = Resx.Refresh;
        gridView.SettingsPager.AllButton.Text = Resx.AllF;
        gridView.SettingsPager.Summary.AllPagesText = Resx.Page02Records;
        gridView.SettingsPager.NextPageButton.Text = Resx.Next;
        gridView.SettingsPager.PrevPageButton.Text = Resx.Previous;
        gridView.SettingsCommandButton.NewButton.Text = Resx.New;

        UpdateGridViewColumnsCaptions(gridView, editOid, deleteOid, addOid, approveOid);
    }

    /// <summary>
    /// Renames columns by matching column.Name against a fixed name-to-resource map. When the
    /// session is ready, it also shows or hides columns and buttons by permission or parameter.
    /// Text columns get both captions and visibility rules, the other data column types get
    /// captions only, and command columns follow their own rules keyed on fixed names.
    /// </summary>
    private void UpdateGridViewColumnsCaptions(ASPxGridView gridView, Guid? editOid = null, Guid? deleteOid = null,
        Guid? addOid = null, Guid? approveOid = null)
    {
        if (gridView == null) return;

        // The map is rebuilt on each call, so captions reflect the UI culture at call time. Its
        // comparer ignores case, so keys written as newValue or NumberOfHours still match
        // lowercased names. Adding a key equal to an existing one ignoring case makes the
        // initializer throw ArgumentException the next time this method runs.
        var columnHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            {"edit", Resx.Edit},
            {"editar", Resx.Edit},
            {"delete", Resx.Delete},
            {"apagar", Resx.Delete},
            {"enabledisable", Resx.EnableDisable},
            {"approvereject", Resx.ApproveReject},
            {"number", Resx.Number},
            {"department", Resx.Department},
            {"depname", Resx.Department},
            {"name", Resx.Name},
            {"emplname", Resx.Name},
            {"reason", Resx.Reason},
            {"initials", Resx.Initials},
            {"phone", Resx.Phone},
            {"mobile", Resx.Mobile},
            {"email", Resx.Email},
            {"city", Resx.City},
            {"profilename", Resx.MonthlyPlan},
            {"rhemployeenumber", Resx.ErpCode},
            {"costcenter", Resx.CostCenter},
            {"description", Resx.Description},
            {"code", Resx.Code},
            {"factor", Resx.Factor},
            {"numberhours", Resx.NumberHours},
            {"defaultduration", Resx.Duration},
            {"duration", Resx.Duration},
            {"nameapprovals", Resx.WhoApproved},
            {"nameapprovalsabsences", Resx.WhoApproved},
            {"nameapprovalsvacations", Resx.WhoApproved},
            {"nameapprovalsmovements", Resx.WhoApproved},
            {"typeoftracking", Resx.Type},
            {"approvedrejected", Resx.AprovedRejected},
            {"nameemployeeapprove", Resx.NameApprover},
            {"nameemployeeswhomadetherequest", Resx.NameOfThoseWhoPlacedTheRequest},
            {"deleted", Resx.Deleted},
            {"nameemployeedeleted", Resx.NameEliminator},
            {"notes", Resx.Notes},
            {"approved", Resx.Approved},
            {"comments", Resx.Comments},
            {"approvedbysuperior", Resx.Approve},
            {"namereason", Resx.Reason},
            {"numberdays", Resx.Days},
            {"hours", Resx.Hours},
            {"minutes", Resx.Minutes},
            {"alterarestado", Resx.Approve},
            {"year", Resx.Year},
            {"older", Resx.NumberOfDays},
            {"date", Resx.Date},
            {"mtname", Resx.MovementType},
            {"movementtype", Resx.MovementType},
            {"movementdirection", Resx.MovementDirection},
            {"details", Resx.Details},
            {"expectedhours", Resx.ExpectedHours},
            {"efectivehours", Resx.EffectiveHours},
            {"late", Resx.Delay},
            {"extrahoursoriginalvalue", Resx.ExtraHours},
            {"extrahoursvalue", Resx.ExtraHours},
            {"extrahours", Resx.ExtraHours},
            {"extrahoursapproved", Resx.Approved},
            {"extrahoursmanualvalue", Resx.ExtraHours + " " + Resx.Guide},
            {"packagehoursbalancedayoriginal", Resx.PackageHours},
            {"packagehoursbalancedaymanual", Resx.ManualPackageHours},
            {"absenceinfo", Resx.AbsenceInfo},
            {"absences", Resx.Absences},
            {"vacations", Resx.Vacations},
            {"movements", Resx.Movements},
            {"approvals", Resx.Approvals},
            {"closed", Resx.Validate},
            {"packagehoursapprove", Resx.Approve},
            {"portalhideextrahours", Resx.ExtraHours},
            {"isonvacancies", Resx.OnVacation},
            {"isonabsences", Resx.InAbsence},
            {"changedschedule", Resx.ChangedSchedule},
            {"isento", Resx.Free},
            {"minworkhours", Resx.ExpectedHours},
            {"efectiveworkhours", Resx.EffectiveHours},
            {"latetime", Resx.DelayTime},
            {"fault", Resx.MissedWork},
            {"expectedbreakhours", Resx.ExpectedTimeOfPause},
            {"breakhours", Resx.PauseTime},
            {"nottratedexceptions", Resx.ContainsExceptions},
            {"streetname", Resx.Address},
            {"machine", Resx.Machine},
            {"ndiasmarcados", Resx.MarkedDays},
            {"totaldias", Resx.TotalDays},
            {"app", Resx.Approved},
            {"val/app", Resx.ValidateApprove},
            {"verdetalhes", Resx.SeeDetails},
            {"justificationname", Resx.Name},
            {"download", Resx.Download},
            {"emailstosend", Resx.Email},
            {"subjectosend", Resx.Subject},
            {"bodytosend", Resx.Body},
            {"datesend", Resx.AlertsSendDate},
            {"activetext", Resx.Active},
            {"time", Resx.Hour},
            {"justification", Resx.Justification},
            {"coordinates", Resx.Coordinates},
            {"zone", Resx.Zone},
            {"day", Resx.Day},
            {"month", Resx.Month},
            {"fixed", Resx.Fixed},
            {"halfday", Resx.HalfDay},
            {"shedulename", Resx.Schedule},
            {"tothoursscales", Resx.ExpectedHours},
            {"nhorasefe", Resx.EffectiveHours},
            {"justfunc", Resx.Info},
            {"terminal", Resx.Terminal},
            {"closedtoemployees", Resx.ValidatedForEmployeesAbbreviation},
            {"workcode", Resx.Task},
            {
                "extrahourstodisplay", Resx.ExtraHours
            },
            {
                "approvedweekday", Resx.ExtraHoursWeekdays
            },
            {"approvedsaturday", Resx.HExtraSaturday},
            {
                "truckstationcount", Resx.TruckStationConverted
            },
            {
                "remainingweekday", Resx.RemainingWeekdayOvertime
            },
            {
                "remainingsaturday", Resx.RemainingSaturdayOvertime
            },
            {
                "maxconvertible", Resx.MaxConvertibleTruckStations
            },
            {"monthdisplay", Resx.Month},
            {"compensation", Resx.Compensation},
            {"fundament", Resx.Fundament},
            {"validationobs", Resx.Observations},
            {"hesp", Resx.ExpectedHours},
            {"hrea", Resx.EffectiveHours},
            {"extrastart", Resx.StartDate},
            {"extraend", Resx.EndDate},
            {
                "saldohoras", Resx.BalanceOfHours
            },
            {"seedetails", Resx.SeeDetails},
            {"nameexception", Resx.ExceptionType},
            {"enable", Resx.Active},
            {"weekday", Resx.Weekday},
            {
                "submenunumber", Resx.Submenu
            },
            {"plates", Resx.Dishes},
            {
                "starttime", Resx.StartTime
            },
            {"endtime", Resx.EndTime},
            {
                "reservationsneedtobeinweekbefore", Resx.ReservationsUpToThePreviousWeek
            },
            {
                "onlyoneplatetype", Resx.OnlyAllowsYouToChooseOneDishOfEachType
            },
            {"allowselectindividualplates", Resx.AllowYouToChooseDishesIndividually},
            {
                "minnumberdaystomakereservation", Resx.BookingDays
            },
            {"minnumberofdaystocancel", Resx.CancellationDays},
            {
                "platestype", Resx.TypesOfDishes
            },
            {"reserved", Resx.Reserved},
            {
                "reservation", Resx.Reserve
            },
            {
                "typename", Resx.Type
            },
            {"datereservation", Resx.Date},
            {"bookingdate", Resx.BookingDate},
            {
                "canceled", Resx.Canceled
            },
            {"datecancel", Resx.CancellationDate},
            {"confirmed", Resx.Confirmed},
            {"confirmationdate", Resx.ConfirmationDate},
            {"firstyear", Resx.YearBegin},
            {"lastyear", Resx.YearEnd},
            {"numberdaystoadd", Resx.DaysToAddRemove},
            {"twodayforeachmonthofwork", Resx.TwoDaysPerMonth},
            {"onedayforeachmonthofwork", Resx.OneDayPerMonth},
            {
                "backcolor", Resx.BackColor
            },
            {"textcolor", Resx.TextColor},
            {"preview", Resx.Preview},
            {
                "repeattext", Resx.Repeat
            },
            {
                "daystorepeat", Resx.DaysToRepeat
            },
            {
                "numberdaysback", Resx.NumberDaysProcess
            },
            {
                "repeattimetext", Resx.RepeatX
            },
            {
                "timetorepeat", Resx.RepeatTime
            },
            {
                "repeatduration", Resx.RepeatDuration
            },
            {"ipaddress", Resx.IpAddress},
            {
                "serialnumber", Resx.SerialNumber
            },
            {"lastcommunication", Resx.LastCommunication},
            {
                "importemployees", Resx.ImportEmployees
            },
            {"importmovements", Resx.ImportMovements},
            {"restart", Resx.Restart},
            {"device", Resx.Terminal},
            {
                "requestdate", Resx.RequisitionDate
            },
            {"namecommandsdevicestype", Resx.OrderType},
            {"hasdone", Resx.Concluded},
            {"conclusiondate", Resx.ConclusionDate},
            {
                "privilege", Resx.Privilege
            },
            {"haspassword", Resx.Password},
            {"hascard", Resx.Card},
            {"hasfingerprint", Resx.Fingerprint},
            {"hasface", Resx.Face},
            {"facevisiblelight", Resx.Face + " V2"},
            {"biophoto", Resx.Photo},
            {"haspalm", Resx.Palm},
            {
                "startdate", Resx.StartDate
            },
            {
                "enddate", Resx.EndDate
            },
            {
                "level", Resx.Level
            },
            {
                "nametype", Resx.Type
            },
            {
                "activedirname", Resx.ChangedFields
            },
            {
                "employeename", Resx.Employee
            },
            {"oldvalue", Resx.OldValue},
            {"newValue", Resx.NewValue},
            {
                "total", Resx.Total
            },
            {
                "numberofdaystobeusedinthecurrentyeara",
                Resx.NumberOfDaysToBeUsedInTheCurrentYearA
            },
            {
                "numberofdaysnotusedinthepreviousyearb",
                Resx.NumberOfDaysNotUsedInThePreviousYearB
            },
            {
                "numberofdaysusedde", Resx.NumberOfDaysUsedDE
            },
            {
                "balancefcde", Resx.BalanceFCDE
            },
            {
                "used", Resx.UsedDays
            },
            {
                "available", Resx.Balance
            },
            {
                "previousapprovedholidays", Resx.PreviousApprovedHolidays
            },
            {
                "manualyclassified", Resx.ManuallyClassified
            },
            {
                "scale", Resx.Scale
            },
            {
                "balance", Resx.Balance
            },
            {"balancestr", Resx.BalanceHours},
            {"balancehoursformat", Resx.BalanceHours},
            {
                "contingent", Resx.Contingent
            },
            {
                "calcvalues", Resx.CalcType
            },
            {
                "fixedvalue", Resx.ValueFix
            },
            {
                "period", Resx.Period
            },
            {
                "daysorhours", Resx.DaysOrHours
            },
            {
                "dynamicbalance", Resx.AssignedValue
            },
            {
                "dynamicused", Resx.UsedValue
            },
            {
                "dynamicavailable", Resx.Available
            },
            {
                "assignedvalue", Resx.AssignedValue
            },
            {
                "usedvalue", Resx.UsedValue
            },
            {
                "contingentavailable", Resx.Available
            },
            {
                "active", Resx.Active
            },
            {
                "randomtime", Resx.Tolerance
            },
            {
                "accordingtoschedule", Resx.AccordingToSchedule
            },
            {
                "addentryexitmovements", Resx.EntryExitMovements
            },
            {
                "addbreakmovements", Resx.BreakMovements
            },
            {
                "onlyaddifhavemovements", Resx.DeviceMovementsRequired
            },
            {
                "daysofweek", Resx.DaysOfTheWeek
            },
            {
                "movimenttype", Resx.MovementType
            },
            {
                "task", Resx.Task
            },
            {
                "area", Resx.Area
            },
            {
                "initiative", Resx.Iniciative
            },
            {
                "schedule", Resx.Schedule
            },
            {
                "certified", Resx.Certificado
            },
            {
                "trainentity", Resx.TrainEntity
            },
            {
                "entityname", Resx.EntityName
            },
            {
                "theme", Resx.Theme
            },
            {
                "valuetraining", Resx.Value
            },
            {
                "efficiency", Resx.Efficiency
            },
            {
                "presence", Resx.Present
            },
            {
                "contract", Resx.Contract
            },
            {
                "skill", Resx.Competence
            },
            {
                "expirationdate", Resx.ExpirationDate
            },
            {
                "operationalrequirements", Resx.OperationalSkill
            },
            {
                "exam", Resx.Exam
            },
            {
                "examedate", Resx.ExamDate
            },
            {
                "documentstype", Resx.TypeOfDocuments
            },
            {
                "file", Resx.File
            },
            {
                "salarytype", Resx.Type
            },
            {
                "value", Resx.Value
            },
            {
                "documentname", Resx.File
            },
            {
                "requestedvalue", Resx.RequestedValue
            },
            {
                "approvedvalue", Resx.ApprovedValue
            },
            {
                "expectedpaymentdate", Resx.ExpectedPaymentDate
            },
            {
                "approvallevel", Resx.ApprovalLevel
            },
            {
                "superior", Resx.Leadership
            },
            {
                "typeofapproval", Resx.TypeOfApproval
            },
            {
                "careerfunction", Resx.ProfessionalCategory
            },
            {
                "admissiondate", Resx.AdmissionDate
            },
            {
                "NumberOfHours", Resx.NumberOfHoursAbrev
            },
            {
                "status", Resx.Status
            },
            {
                "size", Resx.Size
            },
            {
                "quantity", Resx.Quantity
            },
            {
                "type", Resx.Type
            },
            {
                "approve", Resx.Approve
            },
            {
                "photo", Resx.Photo
            },
            {
                "activef", Resx.ActiveF
            },
            {
                "activem", Resx.ActiveM
            },
            {"automaticapproval", Resx.AutomaticApproval},
            {"adminapproval", Resx.AdminPermissionsForApproval},
            {"changepasswordnextlogin", Resx.ChangePasswordForNextUse},
            {"need2fa", Resx.NeedTwoFactorAuth},
            {"allreasonsavailable", Resx.AllReasonsAvailable},
            {"allsectorsavailable", Resx.AllSectorsAvailable},
            {"allowclosetasks", Resx.AllowCompletingTasksMobileApplication},
            {"allscalesavailable", Resx.AllAvailableServiceSchedules},
            {"showalltasks", Resx.ViewAllTasksMobileApp},
            {"showallsectoronsectorsaddmovements", Resx.DisplayAllSectorsOnTheAddSectorMovementsPage},
            {"notappearonsectorsaddmovements", Resx.NotAppearingInTheEmployeeListOnTheAddSectorMovementsPage},
            {"starthour", Resx.StartTime},
            {"endhour", Resx.EndTime},
            {"ringingtimes", Resx.RingingTimeS}
        };

        // Column names are lowercased before lookup, and with the case-insensitive map any casing
        // used in markup matches; names absent from the map keep their caption.
        foreach (var column in gridView.Columns.OfType<GridViewDataTextColumn>())
        {
            if (columnHeaders.TryGetValue(column.Name.ToLower(), out string newCaption))
                column.Caption = newCaption;

            // Visibility changes only with a ready session; otherwise columns keep their markup
            // visibility. The else-if chain stops at the first matching name, so each column gets
            // at most one rule.
            if (IsSessionReady())
            {
                // edit and enabledisable follow editOid, delete follows deleteOid and
                // approvereject follows approveOid, each only when that id is given. The
                // approver-name columns show only when approval by levels is on together with the
                // matching per-area flag, and plain nameapprovals uses the vacations flag.
                // streetname hides under BrandConfig, portalhideextrahours hides when that
                // parameter is set, and packagehoursapprove hides without its approve function;
                // these three only hide and never set Visible to true.
                if (column.Name.Equals("edit", StringComparison.OrdinalIgnoreCase) && editOid != null)
                    column.Visible = TimeTrackLogic.Logic.FunctionExists((Guid)editOid);
                else if (column.Name.Equals("delete", StringComparison.OrdinalIgnoreCase) && deleteOid != null)
                    column.Visible = TimeTrackLogic.Logic.FunctionExists((Guid)deleteOid);
                else if (column.Name.Equals("enabledisable", StringComparison.OrdinalIgnoreCase) && editOid != null)
                    column.Visible = TimeTrackLogic.Logic.FunctionExists((Guid)editOid);
                else if (column.Name.Equals("approvereject", StringComparison.OrdinalIgnoreCase) && approveOid != null)
                    column.Visible = TimeTrackLogic.Logic.FunctionExists((Guid)approveOid);

                else if (column.Name.Equals("nameapprovals", StringComparison.OrdinalIgnoreCase))
                    column.Visible = (TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevels &&
                                      TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevelsVacations);
                else if (column.Name.Equals("nameapprovalsabsences", StringComparison.OrdinalIgnoreCase))
                    column.Visible = (TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevels &&
                                      TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevelsAbsences);
                else if (column.Name.Equals("nameapprovalsvacations", StringComparison.OrdinalIgnoreCase))
                    column.Visible = (TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevels &&
                                      TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevelsVacations);
                else if (column.Name.Equals("nameapprovalsmovements", StringComparison.OrdinalIgnoreCase))
                    column.Visible = (TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevels &&
                                      TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevelsMoviments);
                else if (column.Name.Equals("streetname", StringComparison.OrdinalIgnoreCase) && TimeTrackLogic.BrandConfig)
                    column.Visible = false;
                else if (column.Name.Equals("portalhideextrahours", StringComparison.OrdinalIgnoreCase) &&
                         TimeTrackLogic.Logic.Parameters.ParametersDto.PortalHideExtraHours)
                    column.Visible = false;
                else if (column.Name.Equals("packagehoursapprove", StringComparison.OrdinalIgnoreCase) &&
                         !TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalPackageHoursApprove))
                    column.Visible = false;
            }
        }

        // The remaining typed passes only set captions, using the same lowercased lookup.
        foreach (var column in gridView.Columns.OfType<GridViewDataDateColumn>())
        {
            if (columnHeaders.TryGetValue(column.Name.ToLower(), out string newCaption))
                column.Caption = newCaption;
        }

        // GridViewDataColumn is the base of the typed DevExpress data columns. This pass therefore
        // also reaches columns the typed passes already handled, writing the same caption again,
        // and any data column type that has no pass of its own.
        foreach (var column in gridView.Columns.OfType<GridViewDataColumn>())
        {
            if (columnHeaders.TryGetValue(column.Name.ToLower(), out string newCaption))
                column.Caption = newCaption;
        }

        foreach (var column in gridView.Columns.OfType<GridViewDataTimeEditColumn>())
        {
            if (columnHeaders.TryGetValue(column.Name.ToLower(), out string newCaption))
                column.Caption = newCaption;
        }

        foreach (var column in gridView.Columns.OfType<GridViewDataColorEditColumn>())
        {
            if (columnHeaders.TryGetValue(column.Name.ToLower(), out string newCaption))
                column.Caption = newCaption;
        }

        foreach (var column in gridView.Columns.OfType<GridViewDataImageColumn>())
        {
            if (columnHeaders.TryGetValue(column.Name.ToLower(), out string newCaption))
                column.Caption = newCaption;
        }

        foreach (var column in gridView.Columns.OfType<GridViewDataComboBoxColumn>())
        {
            if (columnHeaders.TryGetValue(column.Name.ToLower(), out string newCaption))
                column.Caption = newCaption;
        }

        foreach (var column in gridView.Columns.OfType<GridViewDataSpinEditColumn>())
        {
            if (columnHeaders.TryGetValue(column.Name.ToLower(), out string newCaption))
                column.Caption = newCaption;
        }


        // Check columns get their caption from the map. For closedToEmployees, the abbreviated
        // caption is paired with a tooltip carrying the full text.
        foreach (var column in gridView.Columns.OfType<GridViewDataCheckColumn>())
        {
            if (columnHeaders.TryGetValue(column.Name.ToLower(), out string newCaption))
                column.Caption = newCaption;
            if (column.Name.Equals("closedToEmployees", StringComparison.OrdinalIgnoreCase))
                column.ToolTip = Resx.ValidatedForEmployees;
        }

        // Command columns are handled by the fixed names buttons, buttonscustom, buttonscustomedit
        // and buttonscustomenable; any other command column only gets a caption from the map.
        foreach (var column in gridView.Columns.OfType<GridViewCommandColumn>())
        {
            // For the standard command column, the built-in edit and header-new buttons follow
            // editOid and addOid. Custom buttons whose ID starts with "delete" follow deleteOid,
            // showing on every data row when granted and becoming invisible otherwise. StartsWith
            // here is case-sensitive, so an ID beginning with "Delete" is left alone.
            if (column.Name.Equals("buttons", StringComparison.OrdinalIgnoreCase))
            {
                if (IsSessionReady())
                {
                    if (editOid != null)
                        column.ShowEditButton = TimeTrackLogic.Logic.FunctionExists((Guid)editOid);

                    if (addOid != null)
                        column.ShowNewButtonInHeader = TimeTrackLogic.Logic.FunctionExists((Guid)addOid);

                    foreach (var customButton in column.CustomButtons)
                    {
                        if (customButton.ID.StartsWith("delete") && deleteOid != null)
                            customButton.Visibility = TimeTrackLogic.Logic.FunctionExists((Guid)deleteOid)
                                ? GridViewCustomButtonVisibility.AllDataRows
                                : GridViewCustomButtonVisibility.Invisible;
                    }
                }
            }
            else if (column.Name.Equals("buttonscustom", StringComparison.OrdinalIgnoreCase))
            {
                // A single-space caption keeps the header visually empty regardless of any caption
                // set in markup.
                column.Caption = " ";
                if (IsSessionReady())
                {
                    foreach (var customButton in column.CustomButtons)
                    {
                        // Custom buttons are matched by ID prefix: delete follows deleteOid; edit,
                        // gridEdit and see follow editOid; add follows addOid. For example, a
                        // button with ID seeDetails shows on all data rows only if the edit
                        // function is granted. Buttons with other prefixes, or whose governing id
                        // argument is null, keep their markup visibility.
                        if (customButton.ID.StartsWith("delete") && deleteOid != null)
                            customButton.Visibility = TimeTrackLogic.Logic.FunctionExists((Guid)deleteOid)
                                ? GridViewCustomButtonVisibility.AllDataRows
                                : GridViewCustomButtonVisibility.Invisible;
                        else if ((customButton.ID.StartsWith("edit") || customButton.ID.StartsWith("gridEdit") ||
                                  customButton.ID.StartsWith("see")) && editOid != null)
                            customButton.Visibility = TimeTrackLogic.Logic.FunctionExists((Guid)editOid)
                                ? GridViewCustomButtonVisibility.AllDataRows
                                : GridViewCustomButtonVisibility.Invisible;
                        else if (customButton.ID.StartsWith("add") && addOid != null)
                            customButton.Visibility = TimeTrackLogic.Logic.FunctionExists((Guid)addOid)
                                ? GridViewCustomButtonVisibility.AllDataRows
                                : GridViewCustomButtonVisibility.Invisible;
                    }
                }
            }
            else if (column.Name.Equals("buttonscustomedit", StringComparison.OrdinalIgnoreCase))
            {
                // Fixed captions for the edit and enable/disable command columns, set whether or
                // not the session is ready.
                column.Caption = Resx.Edit;
            }
            else if (column.Name.Equals("buttonscustomenable", StringComparison.OrdinalIgnoreCase))
            {
                column.Caption = Resx.EnableDisable;
            }
            else
            {
                if (columnHeaders.TryGetValue(column.Name.ToLower(), out string newCaption))
                    column.Caption = newCaption;
            }
        }
    }

    /// <summary>
    /// Shows the button only when the current user has the function. TimeTrackLogic.Logic is
    /// dereferenced directly, so a loaded session is required; this overload passes the id as text,
    /// the next one as a Guid.
    /// </summary>
    protected void ConfigureButtonVisibility(ASPxButton button, string requiredOid)
    {
        button.Visible = TimeTrackLogic.Logic.FunctionExists(requiredOid);
    }

    protected void ConfigureButtonVisibility(ASPxButton button, Guid requiredOid)
    {
        button.Visible = TimeTrackLogic.Logic.FunctionExists(requiredOid);
    }

    /// <summary>
    /// Exports a DataTable to a timestamped file under ExcelPath and, if the file was written,
    /// opens it in a new browser window through a startup script. Example: nameForFile "Hours
    /// Report" with fileType "PDF" becomes Hours_Report_, then a yyyy-MM-dd_HHmmss timestamp, then
    /// .pdf. Any other fileType, such as "csv", yields .xlsx.
    /// </summary>
    public void DownloadFile(string nameForFile, DataTable export, string fileType)
    {
        // Spaces become underscores, which keeps the file name free of spaces when it is appended
        // to ExcelUrl.
        nameForFile = nameForFile.Replace(" ", "_");

        // Only "pdf", in any casing, selects the PDF generator.
        string extension = fileType.Equals("pdf", StringComparison.OrdinalIgnoreCase) ? "pdf" : "xlsx";
        string filePath = Path.Combine(TimeTrackLogic.ExcelPath, $"{nameForFile}_{DateTime.Now:yyyy-MM-dd_HHmmss}.{extension}");
        AppLog.Log.Debug($"FileName: {filePath}");

        if (extension == "xlsx")
            ExcelExportHelper.GenerateExcelFile(TimeTrackLogic.Logic, filePath, export);
        else if (extension == "pdf")
            PdfExportHelper.GeneratePdfFile(TimeTrackLogic.Logic, filePath, export);
        else
            return;

        // The window opens only when the generator actually left a file. ExcelUrl is concatenated
        // with the bare file name, so it must end with its own separator.
        if (File.Exists(filePath))
        {
            string fileUrl = TimeTrackLogic.ExcelUrl + Path.GetFileName(filePath);
            // The key OpenWindow is shared with the other download helpers. ASP.NET registers a
            // given type and key once per response, so only the first such script in a request
            // opens a window.
            ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + fileUrl + "','_blank');", true);
        }
    }

    /// <summary>
    /// The two wrappers fix fileType, so callers choose the format by method name.
    /// </summary>
    public void DownloadExcelFile(string nameForFile, DataTable export)
    {
        DownloadFile(nameForFile, export, "xlsx");
    }

    public void DownloadPdfFile(string nameForFile, DataTable export)
    {
        DownloadFile(nameForFile, export, "pdf");
    }

    /// <summary>
    /// Same naming and opening rules as the DataTable version, for a list of objects.
    /// columnHeaders, when given, goes to the Excel generator, and the window opens only if a file
    /// exists at the computed path.
    /// </summary>
    public void DownloadFile<T>(string nameForFile, List<T> export, string fileType, Dictionary<string, string> columnHeaders = null)
    {
        nameForFile = nameForFile.Replace(" ", "_");

        string extension = fileType.Equals("pdf", StringComparison.OrdinalIgnoreCase) ? "pdf" : "xlsx";
        string filePath = Path.Combine(TimeTrackLogic.ExcelPath, $"{nameForFile}_{DateTime.Now:yyyy-MM-dd_HHmmss}.{extension}");
        AppLog.Log.Debug($"FileName: {filePath}");

        if (extension == "xlsx")
            ExcelExportHelper.GenerateExcelFile<T>(TimeTrackLogic.Logic, filePath, export, columnHeaders);
        else if (extension != "pdf")
            return;

        if (File.Exists(filePath))
        {
            string fileUrl = TimeTrackLogic.ExcelUrl + Path.GetFileName(filePath);
            ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + fileUrl + "','_blank');", true);
        }
    }

    public void DownloadExcelFile<T>(string nameForFile, List<T> export, Dictionary<string, string> columnHeaders = null)
    {
        DownloadFile(nameForFile, export, "xlsx", columnHeaders);
    }

    /// <summary>
    /// Returns the DataItem of each selected node that is a TreeDto, optionally keeping only one
    /// child type. Nodes without a TreeDto item are dropped rather than causing an error, and the
    /// default All keeps every TreeDto.
    /// </summary>
    public List<TreeDto> GetSelectedItems(ASPxTreeList treeList,
        TreeChildType type = TreeChildType.All)
    {
        return treeList.GetSelectedNodes()
            .Select(node => node.DataItem as TreeDto)
            .Where(dto => dto != null && (type == TreeChildType.All || dto.Type == type))
            .ToList();
    }

    /// <summary>
    /// Reloads the employee and/or department lists visible to the current user, plus the full
    /// employee and department tables, then rebuilds both department trees from Logic. The trees
    /// are rebuilt on every call, even with both flags false, and only after the lists, so they
    /// reflect whatever was refreshed. User, Role and Employee on EmployeeDetails must be set.
    /// </summary>
    public void RefreshEmployeesDepartmentsData(bool loadEmployees = true, bool loadDepartments = true)
    {
        if (loadEmployees)
        {
            // The user-scoped list is filtered by user id, admin flag, the role's data-only flag
            // and the user's own employee id. AuxiliarTables gets every employee ordered by
            // Number.
            TimeTrackLogic.Logic.EmployeeDetails.EmployeeList =
                TimeTrackLogic.Logic.UserService.GetEmployeeListDtoByUser(
                    TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers,
                    TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin,
                    TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool,
                    TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees);
            TimeTrackLogic.Logic.AuxiliarTables.Employees = TimeTrackLogic.Logic.CrudService
                .GetAll<EmployeeDto>(CrudOrderBy.Ascending("Number"))
                .ToList();
            // Photo URLs are reloaded only together with the employees.
            TimeTrackLogic.LoadPhotosUrls();
        }

        if (loadDepartments)
        {
            TimeTrackLogic.Logic.EmployeeDetails.DepartmentList =
                TimeTrackLogic.Logic.UserService.GetDepartmentListDtoByUser(
                    TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers,
                    TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin);
            TimeTrackLogic.Logic.AuxiliarTables.Departments = TimeTrackLogic.Logic.CrudService
                .GetAll<DepartmentDto>(CrudOrderBy.Ascending("Name"))
                .ToList();
        }

        (TimeTrackLogic.Logic.EmployeeDetails.TreeDepartmentsList,
            TimeTrackLogic.Logic.EmployeeDetails.TreeDepartmentsEmployeesList)
            = TreeBuilder.GetDepartmentsEmployeesTree(TimeTrackLogic.Logic);
    }

    /// <summary>
    /// Same pattern for cost centers. When loadCostCenters is set, it refreshes the user-scoped
    /// list and the full table ordered by Name, then always rebuilds the cost-center and task
    /// trees.
    /// </summary>
    public void RefreshCostCenterTasksData(bool loadTasks, bool loadCostCenters)
    {
        if (loadCostCenters)
        {
            TimeTrackLogic.Logic.EmployeeDetails.CostCenterList =
                TimeTrackLogic.Logic.UserService.GetCostCenterListDtoByUser(
                    TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers,
                    TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin);
            TimeTrackLogic.Logic.AuxiliarTables.CostCenters = TimeTrackLogic.Logic.CrudService
                .GetAll<CostCenterDto>(CrudOrderBy.Ascending("Name"))
                .ToList();
        }

        (TimeTrackLogic.Logic.EmployeeDetails.TreeCostCenterList,
                TimeTrackLogic.Logic.EmployeeDetails.TreeCostCenterTasksList) =
            TreeBuilder.GetCostCenterTask(TimeTrackLogic.Logic);
    }

    /// <summary>
    /// Gives the session a fresh working folder: TempPath plus an 8-character random name, created
    /// if needed and stored in tempPath. Each call replaces the stored path; the earlier folder is
    /// not removed here.
    /// </summary>
    public void UpdateTempPath()
    {
        tempPath = Path.Combine(TimeTrackLogic.TempPath, StringHelper.RandomString(8));
        FileHelper.EnsureDirectoryExists(tempPath);
    }

    /// <summary>
    /// When GridDataTable is null, the ?. yields null and the comparison is false, so the grid is
    /// left untouched, just as for an empty table.
    /// </summary>
    public void BindGridDataTable(ASPxGridView grid)
    {
        if (TimeTrackLogic.GridDataTable?.Rows.Count > 0)
        {
            grid.DataSource = TimeTrackLogic.GridDataTable;
            grid.DataBind();
        }
    }

    /// <summary>
    /// Static so it can run without a page instance; it works off HttpContext.Current and does
    /// nothing outside a request. It redirects to the forms-authentication login URL with the
    /// current path as ReturnUrl, unless the request is already for the login page, which would
    /// otherwise redirect to itself.
    /// </summary>
    public static void RedirectToLoginN()
    {
        try
        {
            var ctx = HttpContext.Current;
            if (ctx == null) return;

            // PathAndQuery keeps the query string, so it travels inside ReturnUrl.
            string returnUrl = ctx.Request.Url.PathAndQuery;
            string loginUrl = FormsAuthentication.LoginUrl;

            // Case-insensitive prefix test against the configured login URL.
            if (!returnUrl.StartsWith(loginUrl, StringComparison.OrdinalIgnoreCase))
            {
                // ReturnUrl is URL-encoded, so its own query string does not merge with the login
                // URL's: for example, /Employees.aspx?id=5 becomes %2fEmployees.aspx%3fid%3d5.
                // brand=access is added for the access brand, and ResolveBrand on the login
                // request reads it back as an explicit brand.
                string redirectUrl = loginUrl + "?ReturnUrl=" + HttpUtility.UrlEncode(returnUrl);
                if (IsAccessBrand())
                    redirectUrl += "&brand=access";
                // Redirect with false does not end the response by throwing. CompleteRequest then
                // skips the rest of the pipeline, but the caller's code after this method returns
                // still runs.
                ctx.Response.Redirect(redirectUrl, false);
            }
            else
            {
                return;
            }

            ctx.ApplicationInstance.CompleteRequest();
        }
        catch (ThreadAbortException)
        {
        }
        catch (ApplicationException)
        {
        }
        catch (Exception ex)
        {
            // Every other exception is logged and swallowed, so this method does not throw to its
            // callers.
            AppLog.Log.Error("", ex);
        }
    }

    /// <summary>
    /// Only pages whose master page is Site get breadcrumbs; other masters, or none, are ignored.
    /// </summary>
    protected void UpdateBreadcrumbText(string textParent = "", string textChild = "")
    {
        if (Master is Site masterPage)
        {
            masterPage.BreadcrumbParent = textParent;
            masterPage.BreadcrumbChild = textChild;
        }
    }

    /// <summary>
    /// Writes Session directly rather than through SetSessionValue, so it needs a session. The
    /// empty default clears the child item.
    /// </summary>
    public void SetActiveMenuItems(string parentMenuItemId, string childMenuItemId = "")
    {
        Session["ActiveParentMenuItemId"] = parentMenuItemId;
        Session["ActiveChildMenuItemId"] = childMenuItemId;
    }

    /// <summary>
    /// Shows a SweetAlert2 toast at the top-end position by registering a startup script. type
    /// picks the icon by full or one-letter name in any casing, defaulting to info. Without a
    /// location the toast stays 50 seconds; with one it closes after 2 seconds and the
    /// then-callback navigates there. Example: type "W" with a home URL shows a warning, then
    /// redirects.
    /// </summary>
    public void ShowAlertBox(string message, string type = "", string location = "")
    {
        var icon = type.ToLower() switch
        {
            "error" or "e" => "error",
            "warning" or "w" => "warning",
            "success" or "s" => "success",
            _ => "info" // default to info
        };

        // Both values are milliseconds for the toast timer.
        var timer = string.IsNullOrEmpty(location) ? 50000 : 2000;

        // The message sits inside a single-quoted JavaScript string, and single quotes are
        // backslash-escaped, so a message like It's done keeps its apostrophe.
        var script = $@"
        Swal.fire({{
          toast: true,
          position: 'top-end',
          showConfirmButton: false,
          showCloseButton: true,
          timer: {timer},
          timerProgressBar: true,
          icon: '{icon}',
          title: '{message.Replace("'", "\\'")}'
        }}).then((result) => {{
          {(string.IsNullOrEmpty(location) ? "" : $"window.location = '{location}';")}
        }});";

        // Fixed key SweetAlertToast: a second toast in the same response is not registered, so
        // only the first one shows.
        ScriptManager.RegisterStartupScript(this, GetType(), "SweetAlertToast", script, true);
    }

    /// <summary>
    /// SweetAlert2 modal (centro do ecrã, botão OK, sem timer).
    /// </summary>
    /// <param name="type">Mesmos valores que <see cref="ShowAlertBox"/>: error, warning, success, info.</param>
    public void ShowAlertModal(string modalTitle, string message, string type)
    {
        var icon = type.ToLower() switch
        {
            "error" or "e" => "error",
            "warning" or "w" => "warning",
            "success" or "s" => "success",
            _ => "info"
        };

        // The message is HTML-encoded first, then line breaks of any style become <br />, so
        // characters like < show as text while lines still break. For example, "a\r\nb<c" becomes
        // "a<br />b&lt;c"; null is treated as empty.
        string htmlBody = HttpUtility.HtmlEncode(message ?? string.Empty)
            .Replace("\r\n", "\n")
            .Replace("\r", "\n");
        htmlBody = htmlBody.Replace("\n", "<br />");
        string html =
            "<div style=\"text-align:left;max-height:65vh;overflow-y:auto;font-size:0.92em;line-height:1.35\">" +
            htmlBody + "</div>";

        // Keys match the option names Swal.fire takes, and the dictionary is serialized into one
        // JSON object.
        var options = new Dictionary<string, object>
        {
            { "toast", false },
            { "position", "center" },
            { "icon", icon },
            { "title", modalTitle ?? string.Empty },
            { "html", html },
            { "width", "36em" },
            { "showConfirmButton", true },
            { "confirmButtonText", "OK" },
            { "allowOutsideClick", true }
        };

        var serializer = new JavaScriptSerializer();
        string jsonObj = serializer.Serialize(options);
        // A fresh GUID key per call lets several modals register in one response, unlike the fixed
        // toast key.
        string scriptKey = "SweetAlertModal_" + Guid.NewGuid().ToString("N");
        // The JSON text is emitted as a quoted JavaScript string literal and parsed in the
        // browser, so quotes in the title or message stay inside the string.
        string script = "Swal.fire(JSON.parse(" + HttpUtility.JavaScriptStringEncode(jsonObj, true) + "));";

        ScriptManager.RegisterStartupScript(this, GetType(), scriptKey, script, true);
    }

    /// <summary>
    /// Applies the same language-to-culture mapping as OnLoad, and can be called after
    /// languageSession has changed. Unlike OnLoad there is no try/catch, so an exception reaches
    /// the caller.
    /// </summary>
    public void SetLanguage()
    {
        if (languageSession == null || languageSession.EndsWith("PT") || languageSession.ToLower().Contains("pt-pt"))
            SetCurrentCulture("pt-PT");
        else if (languageSession.EndsWith("EN") || languageSession.ToLower().Contains("en-en") || languageSession.ToLower().Contains("en-gb"))
            SetCurrentCulture("en-GB");
        else if (languageSession.EndsWith("FR") || languageSession.ToLower().Contains("fr-fr"))
            SetCurrentCulture("fr-FR");
        else if (languageSession.EndsWith("ES") || languageSession.ToLower().Contains("es-es"))
            SetCurrentCulture("es-ES");
        else
            SetCurrentCulture("pt-PT");
    }

    private void SetCurrentCulture(string culture = "pt-PT")
    {
        Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo(culture);
        Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(culture);
    }

    /// <summary>
    /// Marks each listed field whose new value is null or whitespace-only text as an error on its
    /// grid column, and collects a localized message naming the column caption. Non-string values
    /// such as 0 or false count as present. Each field name must resolve to a column through
    /// grid.Columns, since that column is both the error key and the caption source.
    /// </summary>
    public static void ValidateRequiredFields(ASPxGridView grid, ASPxDataValidationEventArgs e,
        IEnumerable<string> fieldNames, string requiredMessage = "Campo obrigatório")
    {
        var errorMessages = new StringBuilder();

        foreach (var fieldName in fieldNames)
        {
            // NewValues holds the edited row's values; a field missing from it reads null and is
            // reported as empty.
            var value = e.NewValues[fieldName];
            if (value == null || (value is string s && string.IsNullOrWhiteSpace(s)))
            {
                e.Errors[grid.Columns[fieldName]] = requiredMessage;
                // Each message comes from Resx.The0FieldIsRequired formatted with the caption;
                // messages are appended one after another with no separator added here.
                errorMessages.AppendFormat(Resx.The0FieldIsRequired, grid.Columns[fieldName].Caption);
            }
        }

        // Errors.Count also includes errors added before this call, so RowError is set whenever
        // the row has any error, to the text collected here.
        if (e.Errors.Count > 0)
        {
            e.RowError = errorMessages.ToString();
        }
    }

    /// <summary>Marca implícita Access (subdomínio / host com "access").</summary>
    protected static bool IsAccessBrand()
    {
        // With no HTTP context, ResolveBrand receives null, every test inside it fails, and the
        // result is false.
        return string.Equals(ResolveBrand(HttpContext.Current?.Request), "access", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Chooses between the access and time brands in a fixed order: the forced dashboard path, then
    /// an explicit brand query value, then the host name, then time. The host test matches "access"
    /// anywhere in the name, not only as a subdomain. Example: ?brand=ACCESS gives access;
    /// ?brand=xyz gives time even on a host containing access, because the explicit value wins; no
    /// parameter on such a host gives access.
    /// </summary>
    private static string ResolveBrand(HttpRequest req)
    {
        try
        {
            if (IsForcedAccessRequest(req))
                return "access";

            // Explicit param wins (primary mechanism for same-domain dual-brand deployment)
            var brand = req?.QueryString["brand"];
            if (!string.IsNullOrEmpty(brand))
                return brand.Equals("access", StringComparison.OrdinalIgnoreCase) ? "access" : "time";

            // Implicit: access subdomain
            if ((req?.Url?.Host ?? string.Empty).IndexOf("access", StringComparison.OrdinalIgnoreCase) >= 0)
                return "access";
        }
        catch
        {
            // Fora de pedido HTTP completo (ex.: bootstrap) — ignorar.
        }

        // Default when nothing matched or reading the request threw.
        return "time";
    }

    /// <summary>
    /// True only for a path ending in /Common/DashboardAccess.aspx. Backslashes become slashes
    /// before the case-insensitive suffix test, and any failure reading the URL gives false.
    /// </summary>
    private static bool IsForcedAccessRequest(HttpRequest req)
    {
        try
        {
            string path = req?.Url?.AbsolutePath ?? string.Empty;
            if (string.IsNullOrEmpty(path))
                return false;

            path = path.Replace('\\', '/');

            if (path.EndsWith("/Common/DashboardAccess.aspx", StringComparison.OrdinalIgnoreCase))
                return true;
        }
        catch
        {
            // Ignore and keep default branding resolution.
        }

        return false;
    }


    #region TimeTrackLogic

    /// <summary>
    /// Builds the user's TimeTrack for this application path and assembly version, optionally
    /// refreshes the on-premise licence, then applies the cloud or on-premise checks. Only when all
    /// of them pass does it store the TimeTrack in the session and derive languageSession. Each
    /// failure shows a toast and returns false, leaving any earlier TimeTrackLogic in the session
    /// unchanged.
    /// </summary>
    public bool LoadTimeTrack(bool checkLicence, string clientId = "")
    {
        AppLog.Log.Debug("initialize APP");
        // Physical application root, used both to build TimeTrack and to locate the licence files.
        var appPath = Server.MapPath("~");
        // The running assembly's version is passed here and is also what the AppVersion record is
        // compared against further down.
        var timeTrackLogic = new TimeTrack(appPath,
            Assembly.GetExecutingAssembly().GetName().Version.ToString(),
            clientId, true);
        // A null Logic means no database is configured: the user gets an error toast and a
        // non-ending redirect to FormDatabase.aspx, and the false return tells the caller to stop.
        if (timeTrackLogic.Logic == null)
        {
            ShowAlertBox("Base de dados não configurada!", "error");
            Page.Response.Redirect("FormDatabase.aspx", false);
            return false;
        }

        if (checkLicence)
        {
            try
            {
                // A trailing backslash lets file names be appended directly, as in appPath +
                // "lastUpdate.txt".
                if (!appPath.EndsWith(@"\"))
                {
                    appPath += @"\";
                }

                // Only on-premise installs refresh the licence here; cloud installs get their
                // permissions further down.
                if (!timeTrackLogic.UseCloud)
                {
                    var needInternetUpdate = true;

                    // lastUpdate.txt holds the time of the last refresh. A missing or unparseable
                    // file, a date other than today, or Licence.NeedToRegister forces a refresh.
                    // After a stamped refresh, later loads on the same calendar day skip it unless
                    // registration is needed.
                    if (File.Exists(appPath + "lastUpdate.txt") &&
                        DateTime.TryParse(File.ReadAllText(appPath + "lastUpdate.txt"), out var dt1))
                    {
                        if (dt1.Date == DateTime.Now.Date)
                        {
                            needInternetUpdate = false;
                        }
                    }

                    if (needInternetUpdate || Licence.NeedToRegister())
                    {
                        timeTrackLogic.fLicence.UpdateLicence(appPath + @"bin\");
                        // The stamp is written only when the licence file exists after
                        // UpdateLicence, so a refresh that produced no file is tried again on the
                        // next load.
                        if (File.Exists(appPath + @"bin\timetrack.license"))
                        {
                            File.WriteAllText(appPath + "lastUpdate.txt", DateTimeHelper.DateTimeNowToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Licence refresh errors are logged and loading continues with the remaining
                // steps.
                AppLog.Log.Error("", ex);
            }
        }

        // The brand is resolved from the current request before permissions are read, because the
        // cloud checks compare it against the licensed modules.
        timeTrackLogic.AccessBrand = IsAccessBrand();

        // Local licence permissions for the Portal are set first; a cloud client with an id
        // overwrites them below.
        timeTrackLogic.Logic.Parameters.TimeTrackPermitions = timeTrackLogic.fLicence.GetLicenceInfo("Portal");

        // A client id that yields no connection string means the cloud account was not found.
        if (!string.IsNullOrEmpty(clientId) && string.IsNullOrWhiteSpace(timeTrackLogic.Logic.ConnectionString))
        {
            AppLog.Log.Debug("Cloud client not found: " + clientId);
            ShowAlertBox("Não foi encontrada a conta com o nome " + clientId + "!", "Warning");
            return false;
        }

        if (timeTrackLogic.UseCloud)
        {
            if (!string.IsNullOrEmpty(clientId))
            {
                timeTrackLogic.Logic.Parameters.TimeTrackPermitions =
                    timeTrackLogic.fLicence.GetLicenceInfoCloud(clientId, timeTrackLogic.Logic, "Portal");

                // Only dates are compared, so the account still passes on its expiry day and is
                // rejected from the next day on.
                if (timeTrackLogic.fLicence.UpdateExpiringDate.Date < DateTime.Now.Date)
                {
                    AppLog.Log.Debug("Cloud client date expired: " + clientId);
                    ShowAlertBox("A utilização desta conta expirou!", "Warning");
                    return false;
                }

                // The access brand needs the AccessCloud module and the time brand needs
                // TimeCloud; which one is checked depends on the AccessBrand resolved above.
                if (timeTrackLogic.AccessBrand && !timeTrackLogic.fLicence.AccessCloud)
                {
                    AppLog.Log.Debug("Access brand without access control module: " + clientId);
                    ShowAlertBox("Não tem permissão para utilizar a versão access da Cloud!", "Warning");
                    return false;
                }

                if (!timeTrackLogic.AccessBrand && !timeTrackLogic.fLicence.TimeCloud)
                {
                    AppLog.Log.Debug("Cloud client, does not have permission to open time: " + clientId);
                    ShowAlertBox("Não tem permissão para utilizar a versão time da Cloud!", "Warning");
                    return false;
                }

                // Parameters load only after the cloud checks pass; a cloud install with an empty
                // client id reaches the end without this call.
                timeTrackLogic.LoadParameters(false);
            }
        }
        else
        {
            // On-premise: parameters are loaded first, then the version record is kept in step
            // through CrudService.
            timeTrackLogic.LoadParameters(false);

            // One AppVersion record per machine, keyed by hardware ID. When missing it is created
            // with app Portal, the running version and the local IP; otherwise its version is
            // updated whenever it differs from the running assembly.
            var appVersionDto = timeTrackLogic.Logic.CrudService.Get<AppVersionDto>(Licence.GetHardwareID());
            if (appVersionDto == null)
            {
                appVersionDto = new AppVersionDto
                {
                    App = "Portal",
                    Version = Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                    HardwareID = Licence.GetHardwareID(),
                    Ip = NetworkHelper.LocalIPAddress(),
                    Port = 0
                };
                timeTrackLogic.Logic.CrudService.Add(appVersionDto);
            }
            else if (appVersionDto.Version != Assembly.GetExecutingAssembly().GetName().Version.ToString())
            {
                appVersionDto.Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                timeTrackLogic.Logic.CrudService.Update(appVersionDto);
            }
        }

        timeTrackLogic.EnsureClientDirectories();

        // Published to the session only here, after every check has passed.
        TimeTrackLogic = timeTrackLogic;
        // The language parameter (its default value when null) is turned into a language string,
        // and full culture names are shortened: pt-PT to PT, en-GB to EN, fr-FR to FR. Other
        // values, including es-ES, are kept as returned; OnLoad still recognizes es-ES through its
        // contains test.
        languageSession = timeTrackLogic.Logic.Parameters.GetStringLanguage(
            (timeTrackLogic?.Logic?.Parameters?.Language).GetValueOrDefault());
        if (languageSession != null)
        {
            switch (languageSession)
            {
                case "pt-PT": languageSession = "PT"; break;
                case "en-GB": languageSession = "EN"; break;
                case "fr-FR": languageSession = "FR"; break;
            }
        }

        return true;
    }

    /// <summary>
    /// Replaces the list box selection with the values in a comma- or semicolon-separated string,
    /// and returns the texts of the selected items joined by "; ". Tokens are trimmed of spaces and
    /// quotes and compared case-insensitively with each item's value as text; items not listed are
    /// deselected. Example: "'A', b;;C" gives {A, b, C}, so items valued a, B and D end up
    /// selected, selected and not selected.
    /// </summary>
    public string SetValuesToDevExpressListBox(ASPxListBox listBox, string valuesSelected)
    {
        if (listBox == null) return string.Empty;

        // Create a HashSet for fast lookup (case-insensitive)
        var selected = new HashSet<string>(
            (valuesSelected ?? string.Empty)
            .Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(x => x.Trim().Trim('\"', '\''))
            .Where(x => x.Length > 0)
            .Distinct(StringComparer.OrdinalIgnoreCase),
            StringComparer.OrdinalIgnoreCase
        );

        var selectedTexts = new System.Collections.Generic.List<string>();

        foreach (ListEditItem item in listBox.Items)
        {
            // A null item value compares as an empty string, which never matches because empty
            // tokens were dropped when the set was built. The returned text follows item order,
            // not input order.
            var itemValue = item.Value?.ToString() ?? string.Empty;
            var isSelected = selected.Contains(itemValue);
            item.Selected = isSelected;
            if (isSelected)
            {
                selectedTexts.Add(item.Text);
            }
        }

        return string.Join("; ", selectedTexts);
    }

    /// <summary>
    /// Finds the list box inside the drop-down by ID. When it is missing, the helper gets null,
    /// returns an empty string and the drop-down text is cleared; a control of another type makes
    /// the cast throw.
    /// </summary>
    public void SetValuesToDevExpressListBox(ASPxDropDownEdit dropDownEdit, string listBoxName,
        string valuesSelected)
    {
        var lb = (ASPxListBox)dropDownEdit.FindControl(listBoxName);
        var text = SetValuesToDevExpressListBox(lb, valuesSelected);
        dropDownEdit.Text = text;
    }

    /// <summary>
    /// Selected values of a list box found by ID inside the drop-down, joined by the delimiter; a
    /// missing list box gives an empty string.
    /// </summary>
    public static string GetDropDownSelectedValues(ASPxDropDownEdit dropDownEdit, string listBoxName,
        string delimiter = ";")
    {
        var listBox = (ASPxListBox)dropDownEdit.FindControl(listBoxName);
        return GetListBoxSelectedValues(listBox, delimiter);
    }

    /// <summary>
    /// Typed form: each selected value goes through ConvertValue, and a missing list box gives an
    /// empty list.
    /// </summary>
    public static List<T> GetDropDownSelectedValues<T>(ASPxDropDownEdit dropDownEdit, string listBoxName)
    {
        var listBox = (ASPxListBox)dropDownEdit.FindControl(listBoxName);
        return GetListBoxSelectedValues<T>(listBox);
    }

    /// <summary>
    /// Null selected values become empty strings, so a null between two values still yields
    /// adjacent delimiters, as in "a;;b".
    /// </summary>
    public static string GetListBoxSelectedValues(ASPxListBox listBox, string delimiter = ";")
    {
        if (listBox == null)
            return string.Empty;

        var selectedValues = listBox.SelectedValues
            .Cast<object>()
            .Select(x => x?.ToString() ?? string.Empty)
            .ToList();

        return string.Join(delimiter, selectedValues);
    }

    /// <summary>
    /// A value that fails to convert throws, so one bad value fails the whole call rather than
    /// being skipped.
    /// </summary>
    public static List<T> GetListBoxSelectedValues<T>(ASPxListBox listBox)
    {
        if (listBox == null)
            return new List<T>();

        var values = listBox.SelectedValues.Cast<object>();
        var result = new List<T>();

        foreach (var value in values)
        {
            result.Add(ConvertValue<T>(value));
        }

        return result;
    }

    /// <summary>
    /// Converts a list-box value to T by parsing its text with invariant culture. string, Guid,
    /// enums (case-insensitive name or number), DateTime, bool, int, long, decimal, double and
    /// float have explicit branches; other types go to Convert.ChangeType. Null gives default(T).
    /// Example: "3.5" as double parses to 3.5 whatever the page culture, where pt-PT parsing would
    /// expect a comma.
    /// </summary>
    private static T ConvertValue<T>(object value)
    {
        if (value == null)
            return default;

        var targetType = typeof(T);

        if (targetType == typeof(string))
            return (T)(object)value.ToString();

        var strValue = value.ToString();

        if (targetType == typeof(Guid))
            return (T)(object)Guid.Parse(strValue);

        if (targetType.IsEnum)
            return (T)Enum.Parse(targetType, strValue, true);

        if (targetType == typeof(DateTime))
            return (T)(object)DateTime.Parse(strValue, CultureInfo.InvariantCulture);

        // bool.Parse accepts only true or false in any casing; "1" or "0" throw FormatException.
        if (targetType == typeof(bool))
            return (T)(object)bool.Parse(strValue);

        if (targetType == typeof(int))
            return (T)(object)int.Parse(strValue, CultureInfo.InvariantCulture);

        if (targetType == typeof(long))
            return (T)(object)long.Parse(strValue, CultureInfo.InvariantCulture);

        if (targetType == typeof(decimal))
            return (T)(object)decimal.Parse(strValue, CultureInfo.InvariantCulture);

        if (targetType == typeof(double))
            return (T)(object)double.Parse(strValue, CultureInfo.InvariantCulture);

        if (targetType == typeof(float))
            return (T)(object)float.Parse(strValue, CultureInfo.InvariantCulture);

        // default conversion
        return (T)Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Rebuilds the drop-down text from the texts of the currently selected items, joined by "; "
    /// in item order; without the list box the text is cleared.
    /// </summary>
    public static void SyncDropDownTextFromListBox(ASPxDropDownEdit dropDownEdit, string listBoxName)
    {
        var listBox = (ASPxListBox)dropDownEdit.FindControl(listBoxName);
        if (listBox == null)
        {
            dropDownEdit.Text = string.Empty;
            return;
        }

        var items = listBox.Items
            .Cast<ListEditItem>()
            .Where(x => x.Selected)
            .Select(x => x.Text);

        dropDownEdit.Text = string.Join("; ", items);
    }

    /// <summary>
    /// Writes the justification files of one absence to the downloads folder and opens them: a
    /// single file opens directly, several are zipped first. A command argument that is not a GUID,
    /// or an absence without justifications, does nothing. Any exception is logged through
    /// LogExceptions with this method's name and not rethrown.
    /// </summary>
    public void DownloadAbsences(string CommandArgumentValue)
    {
        try
        {
            if (Guid.TryParse(CommandArgumentValue, out Guid idAbsences))
            {
                // Matching on the idAbsences column returns every justification attached to that
                // absence.
                var listResults = CrudService.GetByColumn<AbsencesJustificationDto>(idAbsences, "idAbsences").ToList();
                if (listResults != null && listResults.Count > 0)
                {
                    if (listResults.Count == 1)
                    {
                        AbsencesJustificationDto absencesJustificationDto = listResults.FirstOrDefault();

                        // Path.GetFileName keeps only the last part of the stored name, so a name
                        // carrying directory parts still lands in the absence's own folder under
                        // DownloadsPath.
                        string filePath = Path.Combine(TimeTrackLogic.DownloadsPath, idAbsences.ToString(),
                            Path.GetFileName(absencesJustificationDto.JustificationName));
                        FileHelper.EnsureDirectoryExists(filePath);

                        // FileMode.Create overwrites an earlier copy of the same file.
                        FileStream d_file = new FileStream(filePath, FileMode.Create);
                        d_file.Write(absencesJustificationDto.JustificationBytes, 0,
                            absencesJustificationDto.JustificationBytes.Length);
                        d_file.Close();

                        var fileInfo = new FileInfo(filePath);
                        if (fileInfo.Exists)
                        {
                            // The URL mirrors the folder layout, DownloadsUrl + absence id + "/" +
                            // file name, and is encoded for the JavaScript string.
                            string fileUrl = TimeTrackLogic.DownloadsUrl + idAbsences.ToString() + "/" + fileInfo.Name;
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow",
                                $"window.open('{HttpUtility.JavaScriptStringEncode(fileUrl)}','_blank');", true);
                        }
                    }
                    else
                    {
                        // Each file is written into the absence folder under its bare file name.
                        // Two justifications with the same name end up as one file, and files left
                        // in that folder by earlier downloads of this absence are included in the
                        // zip too.
                        string folderPath = Path.Combine(TimeTrackLogic.DownloadsPath, idAbsences.ToString());
                        FileHelper.EnsureDirectoryExists(folderPath);

                        foreach (var absenceJustification in listResults)
                        {
                            File.WriteAllBytes(Path.Combine(folderPath, Path.GetFileName(absenceJustification.JustificationName)),
                                absenceJustification.JustificationBytes);
                        }

                        // The zip sits beside the folder as <id>.zip. An existing one is deleted
                        // first because ZipFile.CreateFromDirectory throws when the destination
                        // file exists.
                        string zipPath = Path.Combine(TimeTrackLogic.DownloadsPath, idAbsences.ToString() + ".zip");
                        if (File.Exists(zipPath))
                            File.Delete(zipPath);
                        ZipFile.CreateFromDirectory(folderPath, zipPath);

                        string zipUrl = TimeTrackLogic.DownloadsUrl + idAbsences.ToString() + ".zip";
                        // Uses its own script key OpenZip, so it does not collide with the
                        // OpenWindow key the single-file branch uses.
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenZip",
                            $"window.open('{zipUrl}', '_blank');", true);
                    }
                }
            }
        }
        catch (Exception exception)
        {
            TimeTrackLogic.Logic.LogExceptions("", exception, MethodBase.GetCurrentMethod()?.Name);
        }
    }

    public void DownloadAbsenceJustification(AbsencesJustificationDto absencesJustificationDto)
    {
        try
        {
            string filePath = Path.Combine(TimeTrackLogic.DownloadsPath, absencesJustificationDto.IdAbsences.ToString(),
                Path.GetFileName(absencesJustificationDto.JustificationName));
            FileHelper.EnsureDirectoryExists(filePath);

            FileStream d_file = new FileStream(filePath, FileMode.Create);
            d_file.Write(absencesJustificationDto.JustificationBytes, 0,
                absencesJustificationDto.JustificationBytes.Length);
            d_file.Close();

            var fileInfo = new FileInfo(filePath);
            if (fileInfo.Exists)
            {
                string fileUrl = TimeTrackLogic.DownloadsUrl + absencesJustificationDto.IdAbsences.ToString() +
                                 "/" + fileInfo.Name;
                ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow",
                    $"window.open('{HttpUtility.JavaScriptStringEncode(fileUrl)}','_blank');", true);
            }
        }
        catch (Exception exception)
        {
            TimeTrackLogic.Logic.LogExceptions("", exception, MethodBase.GetCurrentMethod().Name);
        }
    }


    /// <summary>
    /// Merges employee display info into the given items from the user's EmployeeList.
    /// EmployeeDetails is dereferenced without a null check, so a loaded session is required.
    /// </summary>
    public void MergeEmployee<T>(List<T> listToMerge) where T : IHasEmployeeDisplayInfo
    {
        EmployeeInfoMerger.MergeEmployeeDisplayInfo(listToMerge, EmployeeDetails.EmployeeList);
    }

    #endregion

    #endregion
}
