/*
 * Builds a year-long vacation calendar for one employee on a DevExpress grid and saves the days
 * marked on it back as vacation records. Each month's day states travel as a comma-separated
 * string of one-character codes held in twelve hidden text boxes. LoadGrid seeds these strings
 * from the calendar and holidays. LoadVacations and LoadAbsenses then overlay stored vacations and
 * absences, and LoadVacAndAbsToGrid turns the strings into cell text, which
 * ASPxGridViewScalesEdit_HtmlDataCellPrepared colours and strips of its marker tokens.
 * ASPxButtonSave_Click reads the same strings back, writes or refuses each marked day, deletes the
 * year's vacations returned by an update-time query, and sends alerts; fields such as idEmpVacSel,
 * dtMes and the conflict, approver and absence dictionaries carry state between these steps.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Net.Mime;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using DevExpress.XtraPrinting.Localization;
using track.application.Dtos;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.application.Logic;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.export.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using Image = System.Web.UI.WebControls.Image;
using track.application.Dtos.Aggregates;

public partial class WorkFlow_Vacations : BasePageExtended
{
    /// <summary>
    /// Default captions in Portuguese. loadLanguageResources replaces all eight from Resx on every
    /// request, so these literals only remain when that method throws before it reaches them.
    /// </summary>
    protected string vacationsolicitation = "Férias Solicitadas";
    protected string vacationsolicitationhalf = "1/2 Férias Solicitadas";
    protected string vacationaprove = "Férias Aprovadas";
    protected string vacationaprovehalf = "1/2 Férias Aprovadas";
    protected string vacationalreadyaprove = "Férias em aprovação";
    protected string vacationalreadyaprovehalf = "1/2 Férias em aprovação";
    protected string Hollidays = "Feriado";
    protected string weekend = "Fim de Semana";

    protected List<ASPxButton> buttons = new List<ASPxButton>();
    protected ASPxButton button1;
    protected ASPxButton button2;
    protected ASPxButton button3;
    protected ASPxButton button4;
    protected string[] btnNumber;

    /// <summary>
    /// Passed unchanged as the third argument of the setBKColorByName onclick handler that
    /// ASPxGridViewScalesEdit_HtmlDataCellPrepared attaches to every grid cell.
    /// </summary>
    protected int accao;

    /// <summary>
    ///     controlo UpdatePanel1.
    /// </summary>
    /// <remarks>
    ///     Campo gerado automaticamente.
    ///     Para modificar, mova a declaraçăo do campo do ficheiro do modelo para o ficheiro code-behind.
    /// </remarks>
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    /// <summary>
    /// PageHeaderImage control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxImage PageHeaderImage;

    /// <summary>
    /// PageHeaderLabel control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;

    /// <summary>
    /// ButtonBack control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxButton ButtonBack;

    /// <summary>
    /// ButtonSave control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxButton ButtonSave;

    /// <summary>
    /// ASPxButtonConsult control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxButton ASPxButtonConsult;

    /// <summary>
    /// ASPxLabel19 control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxLabel ASPxLabel19;

    /// <summary>
    /// SelectionTree control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::SelectionTree SelectionTree;

    /// <summary>
    /// ASPxLabelYear control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxLabel ASPxLabelYear;

    /// <summary>
    /// ASPxComboBoxYear control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxYear;

    /// <summary>
    /// ASPxCheckBoxShowPopups control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxShowPopups;

    /// <summary>
    /// ASPxLabel23 control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxLabel ASPxLabel23;

    /// <summary>
    /// ASPxComboBoxJustAbs control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxJustAbs;

    /// <summary>
    /// ASPxButtonMarkVacations control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxButton ASPxButtonMarkVacations;

    /// <summary>
    /// ASPxButtonMarkHalfVacations control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxButton ASPxButtonMarkHalfVacations;

    /// <summary>
    /// ASPxButtonUnMarkVacations control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxButton ASPxButtonUnMarkVacations;

    /// <summary>
    /// ASPxButtonApproveVacations control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxButton ASPxButtonApproveVacations;

    /// <summary>
    /// ASPxGridViewScalesEdit control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxGridView ASPxGridViewScalesEdit;

    /// <summary>
    /// divFM2 control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divFM2;

    /// <summary>
    /// divFM2Text control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divFM2Text;

    /// <summary>
    /// divFA2 control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divFA2;

    /// <summary>
    /// divFA2Text control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divFA2Text;

    /// <summary>
    /// divFP2 control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divFP2;

    /// <summary>
    /// divFP2Text control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divFP2Text;

    /// <summary>
    /// divHolidays control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divHolidays;

    /// <summary>
    /// divWeekends control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divWeekends;

    #region Controls
    /// <summary>
    /// ASPxTextBoxAbsenceAsVacations control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxAbsenceAsVacations;

    /// <summary>
    /// ASPxLabelTotalHave control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxLabel ASPxLabelTotalHave;

    /// <summary>
    /// ASPxLabelTotalVacations control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxLabel ASPxLabelTotalVacations;

    /// <summary>
    /// ASPxLabelDaysOnWhat control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxLabel ASPxLabelDaysOnWhat;

    /// <summary>
    /// ASPxLabelOlder control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxLabel ASPxLabelOlder;

    /// <summary>
    /// ASPxLabelAreFromYearBefore control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxLabel ASPxLabelAreFromYearBefore;

    /// <summary>
    /// ASPxLabelTotalVacationsMarked control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxLabel ASPxLabelTotalVacationsMarked;

    /// <summary>
    /// ASPxLabelVacationsMarked control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxLabel ASPxLabelVacationsMarked;

    /// <summary>
    /// ASPxLabelTotalVacationsApproved control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxLabel ASPxLabelTotalVacationsApproved;

    /// <summary>
    /// ASPxLabelVacationsApproved control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxLabel ASPxLabelVacationsApproved;

    /// <summary>
    /// ASPxLabelBalance control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxLabel ASPxLabelBalance;

    /// <summary>
    /// ASPxLabelVacationsAvailable control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxLabel ASPxLabelVacationsAvailable;

    /// <summary>
    /// ASPxLabelDescriptionAvailable control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxLabel ASPxLabelDescriptionAvailable;

    /// <summary>
    /// ASPxLabelVacationOnAccountOfTheFollowingYear control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxLabel ASPxLabelVacationOnAccountOfTheFollowingYear;

    /// <summary>
    /// ASPxLabelNumberDaysNextYear control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxLabel ASPxLabelNumberDaysNextYear;

    /// <summary>
    /// ASPxLabelAbsencesDueToVacationsOfYear control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxLabel ASPxLabelAbsencesDueToVacationsOfYear;

    /// <summary>
    /// ASPxLabelNumberAbsences control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxLabel ASPxLabelNumberAbsences;

    /// <summary>
    /// ASPxLabelVacationOnAccountOfTheYearBefore control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxLabel ASPxLabelVacationOnAccountOfTheYearBefore;

    /// <summary>
    /// ASPxLabelNumberDaysYearBefore control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxLabel ASPxLabelNumberDaysYearBefore;

    /// <summary>
    /// ASPxLabel9 control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxLabel ASPxLabel9;

    /// <summary>
    /// ASPxLabel22 control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxLabel ASPxLabel22;

    /// <summary>
    /// ASPxLabel10 control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxLabel ASPxLabel10;

    /// <summary>
    /// ASPxLabel21 control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxLabel ASPxLabel21;

    /// <summary>
    /// ASPxLabel3 control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxLabel ASPxLabel3;

    /// <summary>
    /// ASPxMemoNotes control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxMemo ASPxMemoNotes;

    /// <summary>
    /// ImageButtonXLS control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::System.Web.UI.WebControls.ImageButton ImageButtonXLS;

    /// <summary>
    /// ImageButton1 control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::System.Web.UI.WebControls.ImageButton ImageButton1;

    /// <summary>
    /// ASPxGridViewExporter1 control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxGridViewExporter ASPxGridViewExporter1;

    /// <summary>
    /// ASPxTextBoxWeekendBackColor control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxWeekendBackColor;

    /// <summary>
    /// ASPxTextBoxWeekendTextColor control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxWeekendTextColor;

    /// <summary>
    /// ASPxTextBoxHolidayBackColor control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxHolidayBackColor;

    /// <summary>
    /// ASPxTextBoxHolidayTextColor control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxHolidayTextColor;

    /// <summary>
    /// ASPxTextBoxNivel control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxNivel;

    /// <summary>
    /// ASPxTextBoxM13 control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxM13;

    /// <summary>
    /// ASPxTextBoxM14 control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxM14;

    /// <summary>
    /// ASPxTextBoxApproved control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxApproved;

    /// <summary>
    /// ASPxTextBoxMonth1Vacations control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxMonth1Vacations;

    /// <summary>
    /// ASPxTextBoxMonth2Vacations control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxMonth2Vacations;

    /// <summary>
    /// ASPxTextBoxMonth3Vacations control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxMonth3Vacations;

    /// <summary>
    /// ASPxTextBoxMonth4Vacations control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxMonth4Vacations;

    /// <summary>
    /// ASPxTextBoxMonth5Vacations control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxMonth5Vacations;

    /// <summary>
    /// ASPxTextBoxMonth6Vacations control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxMonth6Vacations;

    /// <summary>
    /// ASPxTextBoxMonth7Vacations control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxMonth7Vacations;

    /// <summary>
    /// ASPxTextBoxMonth8Vacations control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxMonth8Vacations;

    /// <summary>
    /// ASPxTextBoxMonth9Vacations control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxMonth9Vacations;

    /// <summary>
    /// ASPxTextBoxMonth10Vacations control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxMonth10Vacations;

    /// <summary>
    /// ASPxTextBoxMonth11Vacations control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxMonth11Vacations;

    /// <summary>
    /// ASPxTextBoxMonth12Vacations control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxMonth12Vacations;

    /// <summary>
    /// ASPxTextBoxMonth1CanInteract control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxMonth1CanInteract;

    /// <summary>
    /// ASPxTextBoxMonth2CanInteract control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxMonth2CanInteract;

    /// <summary>
    /// ASPxTextBoxMonth3CanInteract control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxMonth3CanInteract;

    /// <summary>
    /// ASPxTextBoxMonth4CanInteract control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxMonth4CanInteract;

    /// <summary>
    /// ASPxTextBoxMonth5CanInteract control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxMonth5CanInteract;

    /// <summary>
    /// ASPxTextBoxMonth6CanInteract control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxMonth6CanInteract;

    /// <summary>
    /// ASPxTextBoxMonth7CanInteract control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxMonth7CanInteract;

    /// <summary>
    /// ASPxTextBoxMonth8CanInteract control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxMonth8CanInteract;

    /// <summary>
    /// ASPxTextBoxMonth9CanInteract control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxMonth9CanInteract;

    /// <summary>
    /// ASPxTextBoxMonth10CanInteract control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxMonth10CanInteract;

    /// <summary>
    /// ASPxTextBoxMonth11CanInteract control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxMonth11CanInteract;

    /// <summary>
    /// ASPxTextBoxMonth12CanInteract control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxMonth12CanInteract;

    /// <summary>
    /// ASPxTextBoxDontAllowCancelApprovedVacations control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxDontAllowCancelApprovedVacations;
    #endregion

    /// <summary>
    /// ASPxComboBoxAction control.
    /// </summary>
    /// <remarks>
    /// Campo gerado automaticamente.
    /// Para modificar, mova a declaraçăo do campo do ficheiro do designer para o ficheiro code-behind.
    /// </remarks>
    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxAction;

    /// <summary>
    /// Backed by the session rather than a page field, so it survives postbacks. It is emptied on
    /// first load and set by Consult or by a matching query string. ASPxButtonSave_Click refuses to
    /// save unless it is non-empty and equal to the employee being saved, which ties each save to
    /// the calendar that was actually loaded.
    /// </summary>
    public string IdEmployeesFromConsult
    {
        get { return GetSessionValue<string>("IdEmployeesFromConsult"); }
            set { SetSessionValue("IdEmployeesFromConsult", value); }
    }

    /// <summary>
    /// On first load it resets state, prepares the controls and picks the employee from the query
    /// string, the current user or a value idEmpVacSel already holds. On postbacks and callbacks it
    /// only rebinds the cached month table.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    { 
        // Stops before any control is touched when ValidateUserAccess fails.
        if (!ValidateUserAccess()) return;

        // Runs on every request, not only the first, because a new page object is created per
        // request and the caption fields above start again from their literals each time.
        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            // Emptied first, so a save cannot reuse an employee consulted on an earlier visit to
            // the page.
            IdEmployeesFromConsult = String.Empty;
            AddViewPageAudit("VacationsPerEmployee", "");
            // Fresh dictionaries, so the lookups in the grid events do not meet null before
            // LoadVacations and LoadAbsenses fill them.
            conflictList = new Dictionary<string, string>();
            dicNameApprovals = new Dictionary<string, string>();
            absencesList = new Dictionary<string, DataRow>();
            // Users with the OnlyIsDataBool role flag only ever see themselves. Their own id is
            // chosen before LoadInitialData, which loads their grid straight away.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool) idEmpVacSel = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString();
            LoadInitialData();
            try
            {
                // Deep-link path: the alerts built in ASPxButtonSave_Click point back here with
                // idEmployee and year. It is only honoured for users without the OnlyIsDataBool
                // flag.
                if (!TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool && Request.QueryString["idEmployee"] != null && Request.QueryString["year"] != null)
                {
                    // The current year is passed to Conversions.GetInt as its fallback value.
                    ASPxComboBoxYear.Value = Conversions.GetInt(Request.QueryString["year"], DateTime.Now.Year);
                    // The id is only accepted if it appears in EmployeeList. Any other id leaves
                    // the page with no employee selected and no grid loaded.
                    EmployeeAggregateDto employee = TimeTrackLogic.Logic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees.ToString() == Request.QueryString["idEmployee"].ToString());
                    if (employee != null)
                    {
                        idEmpVacSel = Request.QueryString["idEmployee"].ToString();
                        IdEmployeesFromConsult = idEmpVacSel;
                        SelectionTree.SetFocusedNode(employee.IdEmployees, employee.Name);
                        LoadGridData();
                    }
                }
                else if (idEmpVacSel != null && idEmpVacSel != "0")
                {
                    EmployeeAggregateDto employee = TimeTrackLogic.Logic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees.ToString() == idEmpVacSel);
                    if (employee != null)
                    {
                        IdEmployeesFromConsult = idEmpVacSel;
                        SelectionTree.SetFocusedNode(employee.IdEmployees, employee.Name);
                        ASPxComboBoxYear.Value = yearVacSel;
                        LoadGridData();
                    }
                }
                else if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    idEmpVacSel = Request.QueryString["idEmployee"].ToString();
                    IdEmployeesFromConsult = idEmpVacSel;
                }
            }
            catch
            {
            }
        }
        // The grid is rebound from dtMes on every postback or callback while dtMes holds a table,
        // so the grid keeps its rows across round trips without reloading vacations.
        if (IsPostBack || IsCallback)
        {
            if (dtMes != null)
            {
                ASPxGridViewScalesEdit.DataSource = dtMes;
                ASPxGridViewScalesEdit.DataBind();
            }
        }
    }

    /// <summary>
    /// Fills every caption and the eight status-name fields from Resx. Any exception is logged and
    /// not rethrown, and the captions after the failing line keep their markup or literal values.
    /// </summary>
    private void loadLanguageResources()
    {
        try
        {
            UpdateBreadcrumbText(Resx.AbsencesVacations, Resx.Vacations);
            SetActiveMenuItems("ParentAbsencesVacations", "Vacations");
            PageHeaderLabel.Text = Resx.Vacations;
            ASPxLabel19.Text = Resx.Employee + ":";
            ASPxLabel23.Text = Resx.Justification + ":";
            ASPxLabelYear.Text = Resx.Year + ":";
            ASPxLabelTotalHave.Text = Resx.InTotalThereIs + " ";
            ASPxLabelDaysOnWhat.Text = " " + Resx.DaysWhere + " ";
            ASPxLabelAreFromYearBefore.Text = " " + Resx.AreFromPreviousYear;
            ASPxLabelVacationsMarked.Text = " " + Resx.VacationsMarked;
            ASPxLabelVacationsApproved.Text = " " + Resx.ApprovedVacation;
            ASPxLabelBalance.Text = Resx.Balance + "= ";
            ASPxLabelDescriptionAvailable.Text = " " + Resx.TotalApprovedVacationsAbsencesDueToCurrentYear;

            ASPxLabel9.Text = Resx.VacationsMarked;
            ASPxLabel10.Text = Resx.ApprovedVacation;
            ButtonSave.Text = Resx.Save;
            ButtonBack.Text = Resx.Back;
            ImageButton1.AlternateText = Resx.ExportPdf;
            ConfigureGridResources(ASPxGridViewScalesEdit);
            vacationsolicitation = Resx.VacationsMarked;
            vacationsolicitationhalf = "1/2 " + Resx.VacationsMarked;
            vacationaprove = Resx.ApprovedVacation;
            vacationaprovehalf = Resx.VacationAproveHalfDay;
            vacationalreadyaprove = Resx.VacationsInApproval;
            vacationalreadyaprovehalf = "1/2 " + Resx.VacationsInApproval;
            Hollidays = Resx.Holiday;
            weekend = Resx.Weekend;
            ASPxLabel3.Text = Resx.Notes;

            ASPxButtonMarkVacations.Text = Resx.MarkHolidays;
            ASPxButtonMarkHalfVacations.Text = Resx.MarkHalfDayHolidays;
            ASPxButtonUnMarkVacations.Text = Resx.Deselect;
            ASPxButtonApproveVacations.Text = Resx.ApproveVacation;
            ASPxLabelAbsencesDueToVacationsOfYear.Text = Resx.AbsencesDueToVacationsOfYear + "= ";
            ASPxLabelVacationOnAccountOfTheFollowingYear.Text = Resx.VacationOnAccountOfTheFollowingYear + "= ";

        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error load resources on vacations", ex);
        }
        
    }

    /// <summary>
    ///     LoadInicialData.
    /// </summary>
    private void LoadInitialData()
    {
        // Sets up the legend colours, the year list and the action combo from parameters and
        // permissions. A failure is logged and leaves the page partly initialised rather than
        // stopping the load.
        try
        {
            ASPxCheckBoxShowPopups.Checked = TimeTrackLogic.Logic.Parameters.ParametersDto.DefaultShowPopupsVacations;
            // The += appends each parameter colour, converted by ImageHelper.HexConverter, to
            // whatever text the markup gave these hidden boxes. The holiday and weekend legend
            // divs then take their backgrounds from the resulting text.
            ASPxTextBoxWeekendBackColor.Text += ImageHelper.HexConverter(ColorTranslator.FromHtml(TimeTrackLogic.Logic.Parameters.ParametersDto.WeekendsBackColor));
            ASPxTextBoxWeekendTextColor.Text += ImageHelper.HexConverter(ColorTranslator.FromHtml(TimeTrackLogic.Logic.Parameters.ParametersDto.WeekendsTextColor));
            ASPxTextBoxHolidayBackColor.Text += ImageHelper.HexConverter(ColorTranslator.FromHtml(TimeTrackLogic.Logic.Parameters.ParametersDto.HolidaysBackColor));
            ASPxTextBoxHolidayTextColor.Text += ImageHelper.HexConverter(ColorTranslator.FromHtml(TimeTrackLogic.Logic.Parameters.ParametersDto.HolidaysTextColor));
            divHolidays.Style.Add("background-color", ASPxTextBoxHolidayBackColor.Text);
            divWeekends.Style.Add("background-color", ASPxTextBoxWeekendBackColor.Text);
            // Offers the years 2010 to 2050 and preselects the current year.
            ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
            ASPxComboBoxYear.DataBind();
            ASPxComboBoxYear.Value = DateTime.Now.Year;
            // LoadJustsAbs only selects the first justification item.
            LoadJustsAbs();
            // Every action button and half-day legend starts hidden and is shown again below per
            // permission, so the visible buttons always match the items in the action combo.
            ASPxButtonMarkVacations.Visible = false;
            ASPxButtonMarkHalfVacations.Visible = false;
            ASPxButtonUnMarkVacations.Visible = false;
            ASPxButtonApproveVacations.Visible = false;
            divFM2.Visible = false;
            divFM2Text.Visible = false;
            divFA2.Visible = false;
            divFA2Text.Visible = false;
            divFP2.Visible = false;
            divFP2Text.Visible = false;
            // Item values mirror the buttons: 3 goes with MarkHolidays, 9 with
            // MarkHalfDayHolidays, 1 with Deselect and 2 with ApproveVacation. OnlyIsDataBool
            // users also need AutomaticApproval on their user to be offered the approve action.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                ASPxComboBoxAction.Items.Clear();
                if (TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalVacationsCreate))
                {
                    ASPxComboBoxAction.Items.Add(Resx.MarkHolidays, 3);
                    ASPxButtonMarkVacations.Visible = true;
                    // Half-day marking also reveals the three pairs of half-day legend divs (FM2,
                    // FA2, FP2).
                    if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalHalfDayVacations)
                    {
                        ASPxComboBoxAction.Items.Add(Resx.MarkHalfDayHolidays, 9);
                        ASPxButtonMarkHalfVacations.Visible = true;
                        divFM2.Visible = true;
                        divFM2Text.Visible = true;
                        divFA2.Visible = true;
                        divFA2Text.Visible = true;
                        divFP2.Visible = true;
                        divFP2Text.Visible = true;
                    }
                }
                // Unmarking needs both the delete function and the PortalUnmarkVacations
                // parameter.
                if (TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalVacationsDelete) &&
                    TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUnmarkVacations)
                {
                    ASPxComboBoxAction.Items.Add(Resx.Deselect, 1);
                    ASPxButtonUnMarkVacations.Visible = true;
                }
                if (TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalApproveVacations) &&
                    TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval)
                {
                    ASPxComboBoxAction.Items.Add(Resx.ApproveVacation, 2);
                    ASPxButtonApproveVacations.Visible = true;
                }
                // No action is preselected.
                ASPxComboBoxAction.SelectedIndex = -1;
            }
            else
            {
                // For users without the OnlyIsDataBool flag, approve is offered whenever the
                // function exists, regardless of AutomaticApproval. LoadGrid narrows this again
                // for users without automatic approval once an employee is loaded.
                ASPxComboBoxAction.Items.Clear();
                if (TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalVacationsCreate))
                {
                    ASPxComboBoxAction.Items.Add(Resx.MarkHolidays, 3);
                    ASPxButtonMarkVacations.Visible = true;
                    if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalHalfDayVacations)
                    {
                        ASPxComboBoxAction.Items.Add(Resx.MarkHalfDayHolidays, 9);
                        ASPxButtonMarkHalfVacations.Visible = true;
                        divFM2.Visible = true;
                        divFM2Text.Visible = true;
                        divFA2.Visible = true;
                        divFA2Text.Visible = true;
                        divFP2.Visible = true;
                        divFP2Text.Visible = true;
                    }
                }
                if (TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalVacationsDelete) &&
                    TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUnmarkVacations)
                {
                    ASPxComboBoxAction.Items.Add(Resx.Deselect, 1);
                    ASPxButtonUnMarkVacations.Visible = true;
                }
                if (TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalApproveVacations))
                {
                    ASPxComboBoxAction.Items.Add(Resx.ApproveVacation, 2);
                    ASPxButtonApproveVacations.Visible = true;
                }
                ASPxComboBoxAction.SelectedIndex = -1;
            }

            // OnlyIsDataBool users cannot choose an employee, so the tree drop-down and its label
            // are hidden. Their own calendar, picked in Page_Load, is loaded at once.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.DdNodes.Visible = false;
                ASPxLabel19.Visible = false;
                SelectionTree.DdNodes.Visible = false;
                LoadGridData();
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error load initial data on vacations! ", ex);
        }
    }
    
    private void LoadJustsAbs()
    {
        ASPxComboBoxJustAbs.SelectedIndex = 0;
    }

    /// <summary>
    /// Converts the twelve month status strings into the grid table: one row per month, holding the
    /// month name followed by one text per day. A day's text is the localized weekday plus a suffix
    /// chosen from its status code. Marker tokens ' #C&lt;key&gt;#', ' ?N&lt;key&gt;?' and '
    /// !Z&lt;key&gt;!' are appended when conflictList, dicNameApprovals or absencesList hold an
    /// entry for that yyyy-MM-dd key. ASPxGridViewScalesEdit_HtmlDataCellPrepared later reads and
    /// removes these tokens.
    /// </summary>
    private void LoadVacAndAbsToGrid() 
    {
        // Must run after LoadGrid, LoadVacations and LoadAbsenses have written their codes into
        // these text boxes, and after LoadVacations has filled the conflict and approver
        // dictionaries.
        List<string> list = new List<string> { ASPxTextBoxMonth1Vacations.Text.ToString(), ASPxTextBoxMonth2Vacations.Text.ToString(), ASPxTextBoxMonth3Vacations.Text.ToString(), ASPxTextBoxMonth4Vacations.Text.ToString(), ASPxTextBoxMonth5Vacations.Text.ToString(), ASPxTextBoxMonth6Vacations.Text.ToString(), ASPxTextBoxMonth7Vacations.Text.ToString(), ASPxTextBoxMonth8Vacations.Text.ToString(), ASPxTextBoxMonth9Vacations.Text.ToString(), ASPxTextBoxMonth10Vacations.Text.ToString(), ASPxTextBoxMonth11Vacations.Text.ToString(), ASPxTextBoxMonth12Vacations.Text.ToString()};
        DataTable table = new DataTable();
        // The column names name and day1 to day31 are read again by ImageButtonXLS_Click, which
        // copies dtMes column by column.
        table.Columns.Add("name", typeof(string));
        table.Columns.Add("day1", typeof(string));
        table.Columns.Add("day2", typeof(string));
        table.Columns.Add("day3", typeof(string));
        table.Columns.Add("day4", typeof(string));
        table.Columns.Add("day5", typeof(string));
        table.Columns.Add("day6", typeof(string));
        table.Columns.Add("day7", typeof(string));
        table.Columns.Add("day8", typeof(string));
        table.Columns.Add("day9", typeof(string));
        table.Columns.Add("day10", typeof(string));
        table.Columns.Add("day11", typeof(string));
        table.Columns.Add("day12", typeof(string));
        table.Columns.Add("day13", typeof(string));
        table.Columns.Add("day14", typeof(string));
        table.Columns.Add("day15", typeof(string));
        table.Columns.Add("day16", typeof(string));
        table.Columns.Add("day17", typeof(string));
        table.Columns.Add("day18", typeof(string));
        table.Columns.Add("day19", typeof(string));
        table.Columns.Add("day20", typeof(string));
        table.Columns.Add("day21", typeof(string));
        table.Columns.Add("day22", typeof(string));
        table.Columns.Add("day23", typeof(string));
        table.Columns.Add("day24", typeof(string));
        table.Columns.Add("day25", typeof(string));
        table.Columns.Add("day26", typeof(string));
        table.Columns.Add("day27", typeof(string));
        table.Columns.Add("day28", typeof(string));
        table.Columns.Add("day29", typeof(string));
        table.Columns.Add("day30", typeof(string));
        table.Columns.Add("day31", typeof(string));
        DateTime nh;
        List<string> nListname = new List<string>();
        // Dates are built with yearVacSel, which LoadGridData sets just before, not with the combo
        // value directly.
        for (int i = 0; i < list.Count; i++)
        {
            nh = new DateTime(yearVacSel, i + 1, 1);
            nListname.Add(ObtemMes(nh.Month));
            int count = DateTime.DaysInMonth(nh.Year, nh.Month);
            // Each day takes two characters, a one-character code and a comma, so the code for day
            // k+1 sits at index 2k. For example, in "1,4,2," day 3 reads index 4, which is '2'.
            int j = 0;
            for (int k = 0; k < count; k++)
            {
                char status = list[i][j];
                j += 2;
                DateTime nD = new DateTime(yearVacSel, i + 1, k + 1);
                // Keys use the same yyyy-MM-dd form with which LoadVacations and PaintAbsenses
                // fill the dictionaries.
                String conflict = "";
                
                if (conflictList.ContainsKey(nD.ToString("yyyy-MM-dd")))
                {
                    conflict =" #C" + nD.ToString("yyyy-MM-dd") + "#";
                }
                String nameApprovals = "";
                if (dicNameApprovals.ContainsKey(nD.ToString("yyyy-MM-dd")))
                {
                    nameApprovals = " ?N" + nD.ToString("yyyy-MM-dd") + "?";
                }
                String absence = "";
                if (absencesList.ContainsKey(nD.ToString("yyyy-MM-dd")))
                {
                    absence = " !Z" + nD.ToString("yyyy-MM-dd") + "!";
                }
                // The codes ':' to '@', and any code not listed below, add no entry for the day.
                switch (status)
                {
                    case ':':
                        break;
                    case ';':
                        break;
                    case '<':
                        break;
                    case '=':
                        break;
                    case '>':
                        break;
                    case '?':
                        break;
                    case '@':
                        break;
                    // '1' is the plain working-day code written by LoadGrid, shown as the bare
                    // weekday.
                    case '1':
                        nListname.Add(ObtemDiaSemana(nD.DayOfWeek + "") + conflict + nameApprovals + absence);
                        break;
                    // '2' is written by PaintVacations for an approved full day on a scheduled
                    // day.
                    case '2':
                        nListname.Add(ObtemDiaSemana(nD.DayOfWeek + "") + " FA" + conflict + nameApprovals + absence);
                        break;
                    // '3' is a full day that is neither approved nor flagged by the approval-level
                    // pass in LoadVacations.
                    case '3':
                        nListname.Add(ObtemDiaSemana(nD.DayOfWeek + "") + " FM" + conflict + nameApprovals + absence);
                        break;
                    // '4' is what LoadGrid writes for Saturdays and Sundays, so those show the
                    // bare weekday. On any other weekday the code gets the ' F' suffix that
                    // holidays use.
                    case '4':
                        if (!nD.DayOfWeek.ToString().Equals("Saturday") && !nD.DayOfWeek.ToString().Equals("Sunday"))
                        {
                            nListname.Add(ObtemDiaSemana(nD.DayOfWeek + "") + " F" + conflict + nameApprovals + absence);
                        }
                        else
                        {
                            nListname.Add(ObtemDiaSemana(nD.DayOfWeek + "") + conflict + nameApprovals + absence);
                        }
                        break;
                    case '5':
                        // The ' J ' suffix keeps a trailing space before any marker token;
                        // HtmlDataCellPrepared detects it with IndexOf(" J").
                        nListname.Add(ObtemDiaSemana(nD.DayOfWeek + "") + " J " + conflict + nameApprovals + absence);
                        break;
                    case '6':
                        nListname.Add(ObtemDiaSemana(nD.DayOfWeek + "") + " I" + conflict + nameApprovals + absence);
                        break;
                    case '7':
                        nListname.Add(ObtemDiaSemana(nD.DayOfWeek + "") + " FO" + conflict + nameApprovals + absence);
                        break;
                    // '8' is LoadGrid's holiday code.
                    case '8':
                        nListname.Add(ObtemDiaSemana(nD.DayOfWeek + "") + " F" + conflict + nameApprovals + absence);
                        break;
                    // '9' and 'A' are the pending and approved half days written by
                    // PaintVacations.
                    case '9':
                        nListname.Add(ObtemDiaSemana(nD.DayOfWeek + "") + " FM2" + conflict + nameApprovals + absence);
                        break;
                    case 'A':
                        nListname.Add(ObtemDiaSemana(nD.DayOfWeek + "") + " FA2" + conflict + nameApprovals + absence);
                        break;
                    // 'B' and 'C' are full and half days flagged alreadyApproved in LoadVacations,
                    // and 'D' and 'E' are those flagged alreadyApprovedByLower.
                    // HtmlDataCellPrepared shows the FPA forms as FP, each in its own shade.
                    case 'B':
                        nListname.Add(ObtemDiaSemana(nD.DayOfWeek + "") + " FP" + conflict + nameApprovals + absence);
                        break;
                    case 'C':
                        nListname.Add(ObtemDiaSemana(nD.DayOfWeek + "") + " FP2" + conflict + nameApprovals + absence);
                        break;
                    case 'D':
                        nListname.Add(ObtemDiaSemana(nD.DayOfWeek + "") + " FPA" + conflict + nameApprovals + absence);
                        break;
                    case 'E':
                        nListname.Add(ObtemDiaSemana(nD.DayOfWeek + "") + " FPA2" + conflict + nameApprovals + absence);
                        break;
                    case 'F':
                        nListname.Add(ObtemDiaSemana(nD.DayOfWeek + "") + " FO" + conflict + nameApprovals + absence);
                        break;
                    case 'W':
                        nListname.Add(ObtemDiaSemana(nD.DayOfWeek + "") + " DS" + conflict + nameApprovals + absence);
                        break;
                    // 'Z' comes from PaintAbsenses. The ' ZZ' placeholder is replaced with the
                    // absence code or abbreviation when the cell is rendered.
                    case 'Z':
                        nListname.Add(ObtemDiaSemana(nD.DayOfWeek + "") + " ZZ" + conflict + nameApprovals + absence);
                        break;
                }
            }
            // Rows.Add accepts fewer values than there are columns, and the remaining day columns
            // stay empty, e.g. day29 to day31 in a 28-day February.
            table.Rows.Add(nListname.ToArray());
            nListname.Clear();
        }
        // Cached in dtMes, so Page_Load can rebind it on postbacks and the Excel export can read
        // it.
        dtMes = table;
        ASPxGridViewScalesEdit.DataSource = table;
        ASPxGridViewScalesEdit.DataBind();
    }

    /// <summary>
    /// Reloads the absences to show on the calendar for the combo year and overlays each one onto
    /// the status strings. absencesList is rebuilt from scratch, so keys from a previous employee
    /// or year do not colour cells.
    /// </summary>
    private void LoadAbsenses()
    {
        absencesList = new Dictionary<string, DataRow>();
        int year = Conversions.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);
        dtAbsencesVacations = TimeTrackLogic.DbMethods.GetEmployeeAbsencesShowInVacations(idEmpVacSel, year, -1);
        for(int i = 0; i < dtAbsencesVacations.Rows.Count;i++) 
        {
            // Dates are round-tripped through ToString and Convert.ToDateTime, both using the
            // current culture.
            DateTime nInit = Convert.ToDateTime(dtAbsencesVacations.Rows[i]["startDate"].ToString());
            DateTime nEnd = Convert.ToDateTime(dtAbsencesVacations.Rows[i]["endDate"].ToString());
            PaintAbsenses(nInit, nEnd, dtAbsencesVacations.Rows[i]);
        }
    }

    /// <summary>
    /// Writes 'Z' into the status string for the day of init unless that day already carries a
    /// vacation code (2, 3, 9 or A to E), so vacations painted earlier by LoadVacations win over
    /// absences. The first row stored for a date in absencesList is kept; later rows for the same
    /// date still set 'Z' but do not replace the row used for colours and code.
    /// </summary>
    private void PaintAbsenses(DateTime init, DateTime end, DataRow dr) 
    {
        List<string> list = new List<string> { ASPxTextBoxMonth1Vacations.Text.ToString(), ASPxTextBoxMonth2Vacations.Text.ToString(), ASPxTextBoxMonth3Vacations.Text.ToString(), ASPxTextBoxMonth4Vacations.Text.ToString(), ASPxTextBoxMonth5Vacations.Text.ToString(), ASPxTextBoxMonth6Vacations.Text.ToString(), ASPxTextBoxMonth7Vacations.Text.ToString(), ASPxTextBoxMonth8Vacations.Text.ToString(), ASPxTextBoxMonth9Vacations.Text.ToString(), ASPxTextBoxMonth10Vacations.Text.ToString(), ASPxTextBoxMonth11Vacations.Text.ToString(), ASPxTextBoxMonth12Vacations.Text.ToString() };
        int day = init.Day;
        int month = init.Month;
        // Splitting "1,4,4," gives four items, the last one empty. The rebuild loop below drops
        // empty items and re-adds each comma, producing "1,4,4," again with only the changed day
        // different.
        String[] status = list[month - 1].Split(',');
        if (status[day - 1] !="2" && status[day - 1] != "3" && status[day - 1] != "9" & status[day - 1] != "A" & status[day - 1] != "B" & status[day - 1] != "C" & status[day - 1] != "D" & status[day - 1] != "E")
        {
            status[day - 1] = "Z";
            if (!absencesList.ContainsKey(init.ToString("yyyy-MM-dd")))
            {
                absencesList.Add(init.ToString("yyyy-MM-dd"), dr);
            }
            String newStr = "";
            for (int j = 0; j < status.Length; j++) 
            {
                if (status[j] != "") newStr += status[j] + ",";
            }
            list[month - 1] = newStr;
        }

        // All twelve boxes are rewritten even though only one month can change, because the list
        // was read from all twelve.
        ASPxTextBoxMonth1Vacations.Text = list[0];
        ASPxTextBoxMonth2Vacations.Text = list[1];
        ASPxTextBoxMonth3Vacations.Text = list[2];
        ASPxTextBoxMonth4Vacations.Text = list[3];
        ASPxTextBoxMonth5Vacations.Text = list[4];
        ASPxTextBoxMonth6Vacations.Text = list[5];
        ASPxTextBoxMonth7Vacations.Text = list[6];
        ASPxTextBoxMonth8Vacations.Text = list[7];
        ASPxTextBoxMonth9Vacations.Text = list[8];
        ASPxTextBoxMonth10Vacations.Text = list[9];
        ASPxTextBoxMonth11Vacations.Text = list[10];
        ASPxTextBoxMonth12Vacations.Text = list[11];
    }

    private void LoadVacations()
    {
        // Fills the summary labels and paints stored vacations for idEmpVacSel and the combo year.
        // The steps run in this order: reset the labels, find the department for conflict checks,
        // read the resume totals, flag rows approved at the current user's level when approval by
        // levels applies, paint each vacation day once while collecting conflicts and approver
        // names, and finally count the absences that discount vacations.
        conflictList = new Dictionary<string, string>();
        dicNameApprovals = new Dictionary<string, string>();
        object ctr = ASPxComboBoxYear.Value;
        int year = Conversions.GetInt(ctr, DateTime.Now.Year);
        // Labels are reset first, so the early return when no resume exists shows zeros rather
        // than figures from a previous employee or year.
        ASPxLabelTotalVacations.Text = "0";
        ASPxLabelOlder.Text = "0";
        ASPxLabelTotalVacationsMarked.Text = "0";
        ASPxLabelTotalVacationsApproved.Text = "0";
        ASPxLabelVacationsAvailable.Text = "0";
        ASPxLabelNumberDaysNextYear.Text = "0";
        ASPxLabelNumberDaysYearBefore.Text = "0";
        ASPxLabelNumberAbsences.Text = "0";
        ASPxTextBoxM14.Text = "0";
        DataTable vacations = TimeTrackLogic.DbMethods.GetEmployeeAllVacationsYear(idEmpVacSel, year);
        // The department id falls back in this order: the first vacation row, then the employee's
        // department in EmployeeList, then AppIdentifiers.idDepartment.
        Guid guidDepartment = AppIdentifiers.idDepartment;
        String idDepartment = guidDepartment.ToString();
        if (vacations != null && vacations.Rows.Count > 0)
        {
            idDepartment = vacations.Rows[0]["idDepartment"].ToString();
        }
        else
        {
            var employee = TimeTrackLogic.Logic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees.ToString() == idEmpVacSel);
            if (employee != null)
            {
                guidDepartment = employee.Department.IdDepartment;
                idDepartment = guidDepartment.ToString();
            }
        }
        // The same table is read by ASPxButtonSave_Click to count colleagues per day against
        // LimitDepartmentVacations.
        dtDepartmentVacations = TimeTrackLogic.DbMethods.GetAllVacationsYearByDepartment(year, idDepartment);
        DataTable dtDepartmentVacationsClone = null;
        // Conflict markers are only computed for users without the OnlyIsDataBool flag, and only
        // when both the employee and the department have vacations that year. Otherwise the clone
        // stays null and no ' #C' tokens appear.
        if (vacations != null && vacations.Rows.Count > 0 && dtDepartmentVacations != null && dtDepartmentVacations.Rows.Count > 0 && TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool == false)
        {
            dtDepartmentVacationsClone = dtDepartmentVacations.Copy();
        }
        // Core.CalcVacationsResume supplies the entitlement. When it returns null, the labels keep
        // their zeros and nothing is painted, leaving the grid with LoadGrid's calendar codes.
        VacationResumeDto vacResume = Core.CalcVacationsResume(Guid.Parse(idEmpVacSel), year);
        if (vacResume == null)
        {
            return;
        }

        double total = vacResume.Total;
        double older = vacResume.Older;
        // Days carried over from the previous year count only when OlderApproved is true. With
        // total 22, older 3 and used 10, approval gives a total of 25 and 15 available; without
        // approval it gives 22 and 12.
        if (vacResume.OlderApproved != true)
        {
            older = 0;
        }

        double finalTotal = total + older;

        ASPxLabelTotalVacations.Text = (finalTotal).ToString();
        ASPxLabelOlder.Text = older.ToString();
        var used = vacResume.Used;
        ASPxLabelVacationsAvailable.Text = (finalTotal - used).ToString();
        ASPxMemoNotes.Text = vacResume.Notes;
        // The three helper columns are added when the query did not return them, so the painting
        // loop can read them on every row. Their defaults (false, false, empty) leave a row
        // painted by its approved column alone.
        if (!vacations.Columns.Contains("alreadyApproved"))
        {
            DataColumn newColumn = new DataColumn("alreadyApproved", typeof(System.Boolean)) { DefaultValue = false };
            vacations.Columns.Add(newColumn);
        }
        if (!vacations.Columns.Contains("alreadyApprovedByLower"))
        {
            DataColumn newColumn = new DataColumn("alreadyApprovedByLower", typeof(System.Boolean)) { DefaultValue = false };
            vacations.Columns.Add(newColumn);
        }
        if (!vacations.Columns.Contains("nameApprovals"))
        {
            DataColumn newColumn = new DataColumn("nameApprovals", typeof(System.String)) { DefaultValue = "" };
            vacations.Columns.Add(newColumn);
        }
        if (vacations != null && vacations.Rows.Count > 0)
        {
            try
            {
                // The level pass runs only when ApprovalByLevels and ApprovalByLevelsVacations are
                // both set and the user lacks the OnlyIsDataBool flag. It looks only at rows whose
                // approved column is 'False'.
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevels && TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevelsVacations && !TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    DataRow[] vcCorr = vacations.Select("approved = 'False' ");
                    if (vcCorr != null && vcCorr.Length > 0)
                    {
                        // The current user's descendants, each with a level, are fetched once and
                        // reused for every pending row.
                        DataTable dDescendant = TimeTrackLogic.DbMethods.GetEmployeeDescendants(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
                        foreach (DataRow row in vcCorr)
                        {
                            bool isApproved = true;
                            // From the vacation's approval records, the first row gives the level
                            // reached so far and the creation time used for escalation. auxDate
                            // stays at the vacation start when there are no approval records.
                            DataTable dtConfigs = TimeTrackLogic.DbMethods.GetApprovalsById(row["idVacations"].ToString());
                            DateTime auxDate = Convert.ToDateTime(row["startDate"]);
                            int approvedLevel = 0;

                            if (dtConfigs != null && dtConfigs.Rows.Count > 0)
                            {
                                approvedLevel = Convert.ToInt32(dtConfigs.Rows[0]["levelOfApproval"]);
                                auxDate = Convert.ToDateTime(dtConfigs.Rows[0]["createdAt"]);
                                // Any approver id in the first row flags the vacation as approved
                                // by a lower level, and display names are then collected from
                                // every approval row.
                                if (dtConfigs.Rows[0]["idEmployeesWhoApproved"].ToString() != "")
                                {
                                    row["alreadyApprovedByLower"] = true;
                                    foreach (DataRow dr in dtConfigs.Rows)
                                    {
                                        // Approver ids are ';'-separated. Empty pieces, such as
                                        // the one after a trailing ';', are skipped.
                                        string[] ids = dr["idEmployeesWhoApproved"].ToString().Split(';');
                                        for (int idx = 0; idx < ids.Length; idx++)
                                        {
                                            string id = ids[idx];
                                            if (string.IsNullOrEmpty(id))
                                                continue;
                                            // Guid.Parse throws on a malformed id. The surrounding
                                            // catch then logs it and ends the level pass for all
                                            // remaining rows.
                                            EmployeeDto emp = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == Guid.Parse(id));
                                            if (emp != null)
                                            {
                                                string name = emp.Name;
                                                // Names are shortened to their first and last words,
                                                // so a three-word name "A B C" becomes "A C".
                                                // Single-word names are kept whole, and entries are
                                                // joined with "; ".
                                                string[] array = name.Split(' ');
                                                if (array.Length > 1)
                                                {
                                                    row["nameApprovals"] = row["nameApprovals"] + (row["nameApprovals"].ToString() == "" ? array[0] + " " + array[array.Length - 1] : "; " + array[0] + " " + array[array.Length - 1]);
                                                }
                                                else
                                                {
                                                    row["nameApprovals"] = row["nameApprovals"] + (row["nameApprovals"].ToString() == "" ? name : "; " + name);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // userLevel is the depth of the vacation's owner below the current
                            // user. It stays 0 when the owner is not a descendant, and with
                            // approvedLevel at least 0 the row then counts as approved here,
                            // unless the admin rule below applies.
                            int userLevel = 0;
                            if (dDescendant != null)
                            {
                                foreach (DataRow row1 in dDescendant.Rows)
                                {
                                    if (row1["idEmployees"].ToString() == row["idEmployees"].ToString())
                                    {
                                        userLevel = Convert.ToInt32(row1["level"]);
                                        break;
                                    }
                                }
                            }
                            // A row stays pending for the current user when userLevel equals
                            // approvedLevel + 1. With ApprovalLevelUp, every
                            // NumberDaysRaiseApprovalLevel days since auxDate raise approvedLevel
                            // by one. Example: with a step of 5, 12 days elapsed, approvedLevel 0
                            // and userLevel 3, the loop runs for idx 12 and 7 and raises
                            // approvedLevel to 2; since 3 equals 2 + 1, the row is marked pending.
                            if (userLevel > approvedLevel)
                            {
                                if (userLevel == approvedLevel + 1) isApproved = false;
                                else if (TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalLevelUp)
                                {
                                    for (int idx = (int)(DateTime.Now - auxDate).TotalDays; idx > TimeTrackLogic.Logic.Parameters.ParametersDto.NumberDaysRaiseApprovalLevel; idx = idx - TimeTrackLogic.Logic.Parameters.ParametersDto.NumberDaysRaiseApprovalLevel)
                                    {
                                        approvedLevel++;
                                        if (userLevel == approvedLevel + 1)
                                        {
                                            isApproved = false;
                                            break;
                                        }
                                    }

                                }
                            }
                            // An admin viewing a non-descendant row with no recorded approvers
                            // does not get that row flagged as already approved.
                            if (TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin && isApproved && userLevel == 0 && row["nameApprovals"].ToString() == "") isApproved = false;
                            if (isApproved == true)
                            {
                                row["alreadyApproved"] = true;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The error is logged with an empty message. Rows handled before the failure keep
                // their flags, and painting continues below.
                AppLog.Log.Error("", e);
            }
            double totalVacationsApproved = 0;
            double ncountApproved = 0;

            // Only the first row for each start date is painted and counted, which also stops
            // dicNameApprovals.Add from meeting a duplicate key.
            HashSet<DateTime> seenVacations = new HashSet<DateTime>();
            for (int i = 0; i < vacations.Rows.Count; i++)
            {
                // Rows whose start falls outside the combo year are ignored.
                if (Convert.ToDateTime(vacations.Rows[i]["startDate"].ToString()) >= new DateTime(year, 1, 1) && Convert.ToDateTime(vacations.Rows[i]["startDate"].ToString()) < new DateTime(year + 1, 1, 1))
                {
                    DateTime startDate = Convert.ToDateTime(vacations.Rows[i]["startDate"].ToString());
                    if (seenVacations.Add(startDate.Date))
                    {
                        bool appr = Convert.ToBoolean(vacations.Rows[i]["approved"].ToString());
                        double nDays = Conversions.GetDouble(vacations.Rows[i]["numberDays"].ToString(), 0);
                        bool apprAlready = Convert.ToBoolean(vacations.Rows[i]["alreadyApproved"].ToString());
                        bool apprAlreadyBy = Convert.ToBoolean(vacations.Rows[i]["alreadyApprovedByLower"].ToString());
                        string nameApprovals = vacations.Rows[i]["nameApprovals"].ToString();
                        if (dtDepartmentVacationsClone != null && dtDepartmentVacationsClone.Rows.Count > 0)
                        {
                            // Finds colleagues (idEmployees differs from the selected employee)
                            // whose vacation lies within this start day, from its start to
                            // GetEndDay of it. The hover text is the date followed by one
                            // HTML-encoded name per line.
                            DataRow[] dt = dtDepartmentVacationsClone.Select(String.Format("startDate >= '{0}' AND endDate <= '{1}' AND idEmployees <> '{2}' ", DateTimeHelper.DateTimeToString(startDate), DateTimeHelper.DateTimeToString(AppConstants.GetEndDay(startDate)), idEmpVacSel));
                            if (dt.Length > 0)
                            {
                                String v = startDate.ToString("yyyy-MM-dd");
                                foreach (var r in dt)
                                {
                                    // v always holds the date at this point, so every name is
                                    // preceded by a line break.
                                    if (v != "")
                                    {
                                        v += "</br>";
                                    }
                                    v += " - " + HttpUtility.HtmlEncode(r["name"]?.ToString());
                                }
                                // The ContainsKey guard keeps one conflict entry per date.
                                if (!conflictList.ContainsKey(startDate.ToString("yyyy-MM-dd")))
                                {
                                    conflictList.Add(startDate.ToString("yyyy-MM-dd"), "<div>" + v + "</div>");
                                }
                            }
                        }
                        // Approver names are only kept for rows that are still unapproved but
                        // carry at least one lower-level approval.
                        if (appr == false && apprAlreadyBy && nameApprovals != "")
                        {
                            String v = startDate.ToString("yyyy-MM-dd");
                            foreach (string name in nameApprovals.Split(';'))
                            {
                                if (name.Trim() != "")
                                {
                                    if (v != "")
                                    {
                                        v += "</br>";
                                    }
                                    v += " - " + HttpUtility.HtmlEncode(name.Trim());
                                }
                            }
                            dicNameApprovals.Add(startDate.ToString("yyyy-MM-dd"), "<div>" + v + "</div>");
                        }
                        // PaintVacations returns this row's share of the marked total, and adds
                        // the row's approved days to ncountApproved through the ref argument.
                        totalVacationsApproved = totalVacationsApproved + PaintVacations(idEmpVacSel, startDate, appr, nDays, apprAlready, apprAlreadyBy, ref ncountApproved);
                    }
                }
            }
            ASPxLabelTotalVacationsMarked.Text = (totalVacationsApproved).ToString();
            ASPxTextBoxM14.Text = (totalVacationsApproved).ToString();
            ASPxLabelTotalVacationsApproved.Text = (ncountApproved).ToString();
        }
        
        // Absences that discount vacations are counted month by month. One lasting more than 300
        // minutes counts as a whole day, otherwise as half a day: 5h30 (330 minutes) adds 1, while
        // exactly 5h00 (300 minutes) adds 0.5.
        double discAbsences = 0;
        double next = 0;
        double before = 0;
        // Three lookups are made per month: the discount query for the combo year, the next-year
        // query for the combo year, and the next-year query for the previous year. They feed the
        // number-of-absences, next-year and year-before figures respectively.
        for (int i = 1; i < 13; i++)
        {
            DataTable absence = TimeTrackLogic.DbMethods.GetEmployeeAbsencesDiscountVacations(idEmpVacSel, year, i);
            if (absence != null)
            {
                foreach (DataRow row in absence.Rows)
                {
                    TimeSpan t = new TimeSpan(Convert.ToInt32(row["hours"]), Convert.ToInt32(row["minutes"]), 0);
                    if (t.TotalMinutes > 300)
                    {
                        discAbsences++;
                    }
                    else
                    {
                        discAbsences = discAbsences + 0.5;
                    }
                }
            }
            DataTable absenceNext = TimeTrackLogic.DbMethods.GetEmployeeAbsencesDiscountVacationsNextYear(idEmpVacSel, year, i);
            if (absenceNext != null)
            {
                foreach (DataRow row in absenceNext.Rows)
                {
                    TimeSpan t = new TimeSpan(Convert.ToInt32(row["hours"]), Convert.ToInt32(row["minutes"]), 0);
                    if (t.TotalMinutes > 300)
                    {
                        next++;
                    }
                    else
                    {
                        next = next + 0.5;
                    }
                }
            }
            DataTable absenceBefore = TimeTrackLogic.DbMethods.GetEmployeeAbsencesDiscountVacationsNextYear(idEmpVacSel, year - 1, i);
            if (absenceBefore != null)
            {
                foreach (DataRow row in absenceBefore.Rows)
                {
                    TimeSpan t = new TimeSpan(Convert.ToInt32(row["hours"]), Convert.ToInt32(row["minutes"]), 0);
                    if (t.TotalMinutes > 300)
                    {
                        before++;
                    }
                    else
                    {
                        before = before + 0.5;
                    }
                }
            }
        }
        // The discount count is written both to the hidden ASPxTextBoxAbsenceAsVacations and to
        // its visible label.
        ASPxTextBoxAbsenceAsVacations.Text = (discAbsences).ToString();
        ASPxLabelNumberAbsences.Text = (discAbsences).ToString();
        ASPxLabelNumberDaysNextYear.Text = (next).ToString();
        ASPxLabelNumberDaysYearBefore.Text = (before).ToString();
    }

    /// <summary>
    /// Writes the status code of one vacation day into its month string and returns how much the
    /// day adds to the marked total, adding approved days to nDaysApp. Precedence is approved
    /// first, then alreadyApproved, then alreadyApprovedByLower, then pending. A half day is
    /// recognised only by numberDays == 0.5; every other value is treated as a full day.
    /// </summary>
    private double PaintVacations(string idEmployee, DateTime dateVacations, bool approved, double numberDays, bool alreadyApproved, bool alreadyApprovedByLower, ref double nDaysApp)
    {
        List<string> list = new List<string>();

        double totalS = 0;
        list.Add(ASPxTextBoxMonth1Vacations.Text.ToString());
        list.Add(ASPxTextBoxMonth2Vacations.Text.ToString());
        list.Add(ASPxTextBoxMonth3Vacations.Text.ToString());
        list.Add(ASPxTextBoxMonth4Vacations.Text.ToString());
        list.Add(ASPxTextBoxMonth5Vacations.Text.ToString());
        list.Add(ASPxTextBoxMonth6Vacations.Text.ToString());
        list.Add(ASPxTextBoxMonth7Vacations.Text.ToString());
        list.Add(ASPxTextBoxMonth8Vacations.Text.ToString());
        list.Add(ASPxTextBoxMonth9Vacations.Text.ToString());
        list.Add(ASPxTextBoxMonth10Vacations.Text.ToString());
        list.Add(ASPxTextBoxMonth11Vacations.Text.ToString());
        list.Add(ASPxTextBoxMonth12Vacations.Text.ToString());
        // totalS starts at 1 and is then reduced: by 0.5 for any half day, and to 0 for an
        // approved full day on a day without a schedule. In that last case the day's code is also
        // left unchanged.
        totalS++;
        int day = dateVacations.Day;
        int month = dateVacations.Month;
        String[] status = list[month - 1].Split(',');

        // With VacationsWithoutSchedule set, every day counts as scheduled. Otherwise the schedule
        // is resolved for this single day with no preloaded dictionary. Only the approved full-day
        // branch reads the result.
        bool dayHasSchedule;
        if (TimeTrackLogic.Logic.Parameters.ParametersDto.VacationsWithoutSchedule)
        {
            dayHasSchedule = true;
        }
        else
        {
            ScheduleDto dayScheduleForLeave = Core.ResolveScheduleForLeaveMarking(Guid.Parse(idEmployee), dateVacations, null);
            dayHasSchedule = dayScheduleForLeave != null && dayScheduleForLeave.EmployeeHasSchedule;
        }

        // Example with three rows: an approved full scheduled day returns 1 and adds 1 approved; a
        // pending half day returns 0.5 and adds nothing; an approved full unscheduled day returns
        // 0 and adds nothing. The labels then show 1.5 marked and 1 approved.
        if (approved)
        {
            if (numberDays == 0.5)
            {
                status[day - 1] = "A";
                totalS -= 0.5;
                nDaysApp = nDaysApp + 0.5;
            }
            else if (dayHasSchedule)
            {
                status[day - 1] = "2";
                nDaysApp = nDaysApp + 1;
            }
            else totalS--;
        }
        else if (alreadyApproved)
        {
            if (numberDays == 0.5)
            {
                status[day - 1] = "C";
                totalS -= 0.5;
            }
            else
            {
                status[day - 1] = "B";
            }
        }
        else if (alreadyApprovedByLower)
        {
            if (numberDays == 0.5)
            {
                status[day - 1] = "E";
                totalS -= 0.5;
            }
            else
            {
                status[day - 1] = "D";
            }
        }
        else if (numberDays == 0.5)
        {
            status[day - 1] = "9";
            totalS -= 0.5;
        }
        else status[day - 1] = "3";
        // Uses the same rebuild as PaintAbsenses: empty items from the trailing comma are dropped
        // and every kept code gets its comma back.
        String newStr = "";
        for (int j = 0; j < status.Length; j++)
        {
            if (status[j] != "") newStr += status[j] + ",";
        }
        list[month - 1] = newStr;
        ASPxTextBoxMonth1Vacations.Text = list[0];
        ASPxTextBoxMonth2Vacations.Text = list[1];
        ASPxTextBoxMonth3Vacations.Text = list[2];
        ASPxTextBoxMonth4Vacations.Text = list[3];
        ASPxTextBoxMonth5Vacations.Text = list[4];
        ASPxTextBoxMonth6Vacations.Text = list[5];
        ASPxTextBoxMonth7Vacations.Text = list[6];
        ASPxTextBoxMonth8Vacations.Text = list[7];
        ASPxTextBoxMonth9Vacations.Text = list[8];
        ASPxTextBoxMonth10Vacations.Text = list[9];
        ASPxTextBoxMonth11Vacations.Text = list[10];
        ASPxTextBoxMonth12Vacations.Text = list[11];
        return totalS;
    }
    
    /// <summary>
    /// Re-saves, unchanged, every vacation of the selected employee on this day; the update itself
    /// is its only change. ASPxButtonSave_Click ends by deleting the year's vacations returned by
    /// GetEmployeeAllVacationsYearByUpdatedAt for the timestamp it took before its loop, and it
    /// routes the days it refuses through here rather than simply skipping them.
    /// </summary>
    private void KeepExistingVacations(DateTime day)
    {
        var existingList = TimeTrackLogic.Logic.VacationRepository.GetVacationListDto(new List<Guid>() { Guid.Parse(idEmpVacSel) }, day.Date, AppConstants.GetEndDay(day), 0);
        if (existingList == null) return;
        foreach (VacationDto existing in existingList)
        {
            TimeTrackLogic.Logic.CrudService.Update<VacationDto>(existing);
        }
    }

    /// <summary>
    /// Maps the English DayOfWeek enum name to the three-letter Resx abbreviation. Callers pass
    /// nD.DayOfWeek + "", which yields the enum name in every culture. Input that matches no name
    /// is returned unchanged.
    /// </summary>
    private String ObtemDiaSemana(String p)
    {
        if (p.Equals("Monday"))
            return Resx.Monday3;
        if (p.Equals("Tuesday"))
            return Resx.Tuesday3;
        if (p.Equals("Wednesday"))
            return Resx.Wednesday3;
        if (p.Equals("Thursday"))
            return Resx.Thursday3;
        if (p.Equals("Friday"))
            return Resx.Friday3;
        if (p.Equals("Saturday"))
            return Resx.Saturday3;
        if (p.Equals("Sunday"))
            return Resx.Sunday3;
        return p;
    }

    /// <summary>
    /// Returns the localized month name for 1 to 12, and an empty string for anything else.
    /// </summary>
    private String ObtemMes(int p)
    {
        switch (p)
        {
            case 1:
                return Resx.January;
            case 2:
                return Resx.February;
            case 3:
                return Resx.March;
            case 4:
                return Resx.April;
            case 5:
                return Resx.May;
            case 6:
                return Resx.June;
            case 7:
                return Resx.July;
            case 8:
                return Resx.August;
            case 9:
                return Resx.September;
            case 10:
                return Resx.October;
            case 11:
                return Resx.November;
            case 12:
                return Resx.December;
            default:
                return "";
        }
    }

    /// <summary>
    /// Persists the calendar. It first validates the year and the employee and optionally enforces
    /// a minimum run of consecutive vacation days. It then walks every day code: vacation codes
    /// create or update a record unless the day is locked, blocked for the employee, over the
    /// department limit, unscheduled or a holiday, and refused days are re-saved unchanged.
    /// Afterwards the year's vacations returned by the update-time query are deleted, the resume is
    /// refreshed, alerts are sent and the grid is reloaded.
    /// </summary>
    protected void ASPxButtonSave_Click(object sender, EventArgs e)
    {
        int year = 0;
        int year2 = 0;
        try
        {

            // Nothing can be saved until Consult, or a deep link, has recorded which employee's
            // strings are on the page.
            if (string.IsNullOrEmpty(IdEmployeesFromConsult))
            {
                ShowAlertBox("Deverá clicar em consultar primeiro!", "Warning");
                return;
            }
            // dTarget is fixed here, before any record is written, and is only used by the
            // deletion query at the end.
            var dTarget = DateTime.Now.AddSeconds(-1);
            year = Conversions.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);
            // Validate year range
            if (year < 1 || year > 9999)
            {
                ShowAlertBox("Ano inválido. O ano deve estar entre 1 e 9999.", "Error");
                AppLog.Log.Error($"Invalid year value: {year}");
                return;
            }
            // OnlyIsDataBool users always save their own calendar; all other users save the
            // employee focused in the tree.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                idEmpVacSel = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString();
            }
            else
            {
                TreeDto node = SelectionTree.GetFocusedNode();

                if (node == null)
                {
                    ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
                    return;
                }
                idEmpVacSel = node.Id.ToString();
            }
            if (String.IsNullOrEmpty(idEmpVacSel) || idEmpVacSel == "0")
            {
                ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
                return;
            }

            // A tree node can be a department. Its id is matched against the department list and,
            // if found, the grid and tree text are cleared and nothing is saved.
            if (TimeTrackLogic.Logic.AuxiliarTables.Departments.Any(x => x.IdDepartment == Guid.Parse(idEmpVacSel)))
            {
                idEmpVacSel = "";
                ASPxGridViewScalesEdit.DataSource = new DataTable();
                ASPxGridViewScalesEdit.DataBind();
                SelectionTree.DdNodes.Text = "";
                ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
            }
            else
            {
                // Prevents the strings loaded for one employee from being saved onto another
                // employee chosen in the tree after Consult.
                if (IdEmployeesFromConsult != idEmpVacSel)
                {
                    ShowAlertBox("O funcionário selecionado não é o mesmo que está a consultar!", "Warning");
                    return;
                }

                // The resume row is created on demand by CalcVacationsResume and then read again.
                // ds.Rows[0] is read below, so if the second read is still empty it throws, and
                // the general catch reports the error.
                DataTable ds = TimeTrackLogic.DbMethods.GetEmployeeVacationsResumeYear(idEmpVacSel, year);
                if (ds.Rows.Count <= 0)
                {
                    TimeTrackLogic.Logic.Core.CalcVacationsResume(idEmpVacSel, year);
                    ds = TimeTrackLogic.DbMethods.GetEmployeeVacationsResumeYear(idEmpVacSel, year);
                }

                double yearTotal = Conversions.GetDouble(ds.Rows[0]["total"], 0);
                List<string> list = new List<string> { ASPxTextBoxMonth1Vacations.Text.ToString(), ASPxTextBoxMonth2Vacations.Text.ToString(), ASPxTextBoxMonth3Vacations.Text.ToString(), ASPxTextBoxMonth4Vacations.Text.ToString(), ASPxTextBoxMonth5Vacations.Text.ToString(), ASPxTextBoxMonth6Vacations.Text.ToString(), ASPxTextBoxMonth7Vacations.Text.ToString(), ASPxTextBoxMonth8Vacations.Text.ToString(), ASPxTextBoxMonth9Vacations.Text.ToString(), ASPxTextBoxMonth10Vacations.Text.ToString(), ASPxTextBoxMonth11Vacations.Text.ToString(), ASPxTextBoxMonth12Vacations.Text.ToString() };
                int yearaux = 0;
                int aux = 0;
                for (int j = 0; j < list.Count; j++)
                {
                    for (int i = 0; i < Convert.ToInt32(list[j].Length); i++, i++)
                    {
                        String selectedType = list[j][i].ToString();
                        if (selectedType == "2" || selectedType == "3" || selectedType == "7" || selectedType == "9" || selectedType == "A")
                        {
                            yearaux++;
                        }
                        else
                        {
                            if (selectedType == "4" || selectedType == "8")
                            {
                                if (yearaux > 0)
                                {
                                    yearaux++;
                                }
                            }
                            else
                            {
                                if (aux < yearaux)
                                {
                                    aux = yearaux;
                                    yearaux = 0;
                                }
                            }
                        }
                    }
                }
                bool changed = false;
                // year2 comes from the resume row and is used for the dates of the days saved
                // below. year drives the schedule range, the consecutive check, the deletion query
                // and the alert links.
                String dsId = ds.Rows[0]["idVacationsResume"].ToString();
                year2 = Convert.ToInt32(ds.Rows[0]["year"]);
                // Validate year2 range
                if (year2 < 1 || year2 > 9999)
                {
                    ShowAlertBox("Ano inválido na base de dados. O ano deve estar entre 1 e 9999.", "Error");
                    AppLog.Log.Error($"Invalid year2 value from database: {year2}");
                    return;
                }
                double dsTotal = Conversions.GetDouble(ds.Rows[0]["total"], 0);
                double dsOlder = Conversions.GetDouble(ds.Rows[0]["older"], 0);
                bool dsOlderApproved = Convert.ToBoolean(ds.Rows[0]["olderApproved"]);
                String idAbsences = "";
                String idAbsencesApproved = "";
                // Periods in which this employee may not take vacations. Any marked day inside one
                // of them is refused and re-saved unchanged.
                DataTable dtNotAllow = TimeTrackLogic.DbMethods.GetEmployeesNotAllowVacations(idEmpVacSel);
                String changedDays = "";
                bool approvedVacations = false;
                bool approvedVacationAportion = false;
                bool notCreatedForBeforeToday = false;
                bool notCreateForNotScheduleDay = false;
                bool notCreateForDepartmentLimit = false;
                // The schedule dictionary spans one extra day on each side: for year Y it runs
                // from 31 December of Y-1 to the end of 1 January of Y+1. The MinValue and
                // MaxValue checks keep that extra day from overflowing at the ends of the DateTime
                // range.
                DateTime vacStart = new DateTime(year, 1, 1);
                DateTime vacEnd = new DateTime(year, 12, 31);
                DateTime vacStartSafe = vacStart;
                DateTime vacEndSafe = vacEnd;
                try
                {
                    if (vacStart > DateTime.MinValue.AddDays(1))
                        vacStartSafe = vacStart.AddDays(-1);
                    if (vacEnd < DateTime.MaxValue.AddDays(-1))
                        vacEndSafe = AppConstants.GetEndDay(vacEnd.AddDays(1));
                    else
                        vacEndSafe = AppConstants.GetEndDay(vacEnd);
                }
                catch (ArgumentOutOfRangeException ex)
                {
                    AppLog.Log.Error($"DateTime overflow when calculating schedule dates. Year: {year}, StartDate: {vacStart}, EndDate: {vacEnd}", ex);
                    ShowAlertBox("Erro ao calcular as datas. Verifique se o ano está correto.", "Error");
                    return;
                }
                // Loaded once here and passed to ResolveScheduleForLeaveMarking for every day
                // below, both in the consecutive check and in the main pass.
                Dictionary<DateTime, ScheduleDto> schedulesDictionaryVacations = Core.GetSchedulesDictionary(Guid.Parse(idEmpVacSel), vacStartSafe, vacEndSafe, false);

                // When VacationsMinConsecutiveDays is positive, a save that contains any vacation
                // code must include at least one run of that many marked, scheduled days. A save
                // with no vacation codes passes this check.
                int maxConsecutiveVacations = TimeTrackLogic.Logic.Parameters.ParametersDto.VacationsMinConsecutiveDays;
                if (maxConsecutiveVacations > 0)
                {
                    HashSet<DateTime> markedVacations = new HashSet<DateTime>();
                    for (int cMonth = 0; cMonth < list.Count; cMonth++)
                    {
                        int calM = cMonth + 1;
                        int dim = DateTime.DaysInMonth(year, calM);
                        string[] statuses = list[cMonth].Split(',');
                        for (int d = 0; d < statuses.Length && d < dim; d++)
                        {
                            string status = (statuses[d] ?? "").Trim();
                            // Here codes are read by splitting on commas and trimming, unlike the
                            // index-based main pass below. Items past the month's length are
                            // ignored.
                            if (status == "2" || status == "3" || status == "7" || status == "9" || status == "A" || status == "B" || status == "C" || status == "D" || status == "E")
                            {
                                try
                                {
                                    markedVacations.Add(new DateTime(year, calM, d + 1));
                                }
                                catch (ArgumentOutOfRangeException) { }
                            }
                        }
                    }

                    if (markedVacations.Count > 0)
                    {
                        int consecutiveCount = 0;
                        bool hasConsecutive = false;
                        Guid empGuidCons = Guid.Parse(idEmpVacSel);
                        // Holidays are skipped without breaking a run. Days that have no schedule
                        // neither count nor reset the run, whether or not they are marked; only a
                        // scheduled, unmarked day resets it. With a minimum of 3, marking Friday,
                        // Monday and Tuesday around an unscheduled weekend reaches 3 on Tuesday.
                        for (DateTime d = new DateTime(year, 1, 1); d.Year == year; d = d.AddDays(1))
                        {
                            var validCons = Core.ResolveScheduleForLeaveMarking(empGuidCons, d, schedulesDictionaryVacations);
                            bool hasSchedule = validCons.EmployeeHasSchedule;
                            bool isMarked = markedVacations.Contains(d);
                            bool isHoliday = Core.VerifyHolidays(d, empGuidCons);

                            if (isHoliday)
                                continue;

                            if (isMarked && hasSchedule)
                            {
                                consecutiveCount++;
                                if (consecutiveCount >= maxConsecutiveVacations)
                                {
                                    hasConsecutive = true;
                                    break;
                                }
                            }
                            else if (hasSchedule)
                            {
                                consecutiveCount = 0;
                            }
                        }

                        // The message receives the required count. Nothing has been written yet,
                        // so returning here leaves the stored vacations untouched.
                        if (!hasConsecutive)
                        {
                            ShowAlertBox(string.Format(Resx.VacationsMinConsecutiveDaysValidationMessage,
                                maxConsecutiveVacations), "Error");
                            return;
                        }
                    }
                }

                // Main pass: i is the month, k the character index and j the day number. k steps
                // by two per day, through the loop's own k++ plus the k++ at the end of the body
                // or in each skip branch.
                for (int i = 0; i < list.Count; i++)
                {
                    int j = 1;
                    for (int k = 0; k < Convert.ToInt32(list[i].Length); k++)
                    {
                        DateTime data1;
                        bool approved = false;
                        Guid idVacations = AppIdentifiers.idVacationsDay;
                        String vacationType = idVacations.ToString();
                        double numberDays = 1;
                        String selectedType = list[i][k].ToString();
                        if (selectedType == "3" || selectedType == "9") approved = false;
                        // Codes 'A' and '9' are half days and are saved with the
                        // idVacationsMorning type and 0.5 days. Every other saved code becomes a
                        // full day of type idVacationsDay.
                        if (selectedType == "A" || selectedType == "9")
                        {
                            idVacations = AppIdentifiers.idVacationsMorning;
                            vacationType = idVacations.ToString();
                            numberDays = 0.5;
                        }
                        // Only these nine codes are saved. Plain, weekend, holiday and absence
                        // codes fall through to the step at the end of the loop body.
                        if (selectedType == "2" || selectedType == "3" || selectedType == "7" || selectedType == "9" || selectedType == "A" || selectedType == "B" || selectedType == "C" || selectedType == "D" || selectedType == "E")
                        {
                            int monthAdd = i + 1;
                            int daysMonth = DateTime.DaysInMonth(year2, monthAdd);
                            // The guard is computed for year2's month length, so days beyond it
                            // are stepped over without being saved.
                            if (j > daysMonth)
                            {
                                k++;
                                j++;
                                continue;
                            }
                            try
                            {
                                data1 = new DateTime(year2, monthAdd, j);
                            }
                            catch (ArgumentOutOfRangeException ex)
                            {
                                AppLog.Log.Error($"DateTime overflow when creating data1. Year: {year2}, Month: {monthAdd}, Day: {j}", ex);
                                k++;
                                j++;
                                continue;
                            }
                            // Locked days are neither written nor re-saved. The deletion pass also
                            // skips locked days, so their records are left as they are.
                            if (Core.CheckIfDayIsLocked(null, Guid.Parse(idEmpVacSel), data1))
                            {
                                k++;
                                j++;
                                continue;
                            }
                            bool hasScheduleToSelectedDay;
                            bool isHoliday;
                            // VacationsWithoutSchedule turns off both the schedule test and the
                            // holiday test.
                            if (TimeTrackLogic.Logic.Parameters.ParametersDto.VacationsWithoutSchedule)
                            {
                                hasScheduleToSelectedDay = true;
                                isHoliday = false;
                            }
                            else
                            {
                                hasScheduleToSelectedDay = Core.ResolveScheduleForLeaveMarking(Guid.Parse(idEmpVacSel), data1.Date, schedulesDictionaryVacations).EmployeeHasSchedule;
                                isHoliday = TimeTrackLogic.Logic.Core.VerifyHolidays(data1, idEmpVacSel);
                            }
                            // DateTimeHelper.DateTimeToString formats the day for
                            // DataTable.Select. A blocked period, or a colleague's vacation,
                            // matches when its range contains the start of the day.
                            DataRow[] dtApprovedVacations = dtNotAllow.Select(String.Format("startDate <= '{0}' AND endDate >= '{0}' ", DateTimeHelper.DateTimeToString(data1)));
                            DataRow[] dtDepartmentVacationsByDay = dtDepartmentVacations.Select(String.Format("startDate <= '{0}' AND endDate >= '{0}' AND idEmployees <> '{1}' ", DateTimeHelper.DateTimeToString(data1), idEmpVacSel));
                            if (dtApprovedVacations.Length > 0)
                            {
                                notCreatedForBeforeToday = true;
                                KeepExistingVacations(data1);
                            }
                            else if (TimeTrackLogic.Logic.Parameters.ParametersDto.LimitDepartmentVacations > 0 && dtDepartmentVacationsByDay.Length >= TimeTrackLogic.Logic.Parameters.ParametersDto.LimitDepartmentVacations)
                            {
                                notCreateForDepartmentLimit = true;
                                KeepExistingVacations(data1);
                            }
                            else if (hasScheduleToSelectedDay & !isHoliday)
                            {
                                bool alreadyApprovedVacations = false;
                                String id = "-1";
                                // Looks for a record on this day that
                                // VacationHelper.ConflictsWithExistingVacationOnSameDay matches
                                // against the type and length being saved. If one is found it is
                                // updated; otherwise a new record is added in the else branch.
                                VacationDto vacation = TimeTrackLogic.Logic.VacationRepository.GetVacationListDto(new List<Guid>() { Guid.Parse(idEmpVacSel) }, data1.Date, AppConstants.GetEndDay(data1), 0).FirstOrDefault(existing => VacationHelper.ConflictsWithExistingVacationOnSameDay(existing, data1, Guid.Parse(vacationType), (float)numberDays));
                                if (vacation != null)
                                {
                                    id = vacation.IdVacations.ToString();
                                    // Rows with codes 'B' to 'E' are in a level-approval state and
                                    // are only re-saved, with their data kept.
                                    if (selectedType == "B" || selectedType == "C" || selectedType == "D" || selectedType == "E")
                                    {
                                        VacationDto old = TimeTrackLogic.Logic.CrudService.Get<VacationDto>(Guid.Parse(id));
                                        if (old != null)
                                        {
                                            TimeTrackLogic.Logic.CrudService.Update<VacationDto>(old);
                                        }
                                    }
                                    else
                                    {
                                        // A record that is already approved stays approved,
                                        // whatever code the grid shows for it.
                                        alreadyApprovedVacations = vacation.Approved;
                                        if (alreadyApprovedVacations)
                                        {
                                            approved = true;
                                        }
                                        else if (selectedType == "2" || selectedType == "A")
                                        {
                                            changedDays = changedDays + data1.ToString("yyyy-MM-dd") + ";";
                                            approved = TimeTrackLogic.Logic.Core.CheckApprovedOrNot("vacations", id, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), idEmpVacSel, TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval, false, true);
                                            approvedVacations = approved;
                                            if (TimeTrackLogic.Logic.Core.AddOrUpdateApprovals("vacations", id, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), idEmpVacSel, approved, true) == -2)
                                            {
                                                ShowAlertBox(Resx.YouHaveAlreadyApprovedThisRegistryThisIsStillPendingBecauseItNeedsOtherApprovals, "Warning");
                                                return;
                                            }
                                        }
                                        bool pendingOtherApprovals = false;
                                        // When approval was given but is not yet final, the record
                                        // is only re-saved and the user is told that further
                                        // approvals are needed.
                                        if (!approved)
                                        {
                                            if (selectedType == "2" || selectedType == "A")
                                            {
                                                ShowAlertBox(Resx.RegistrationHasBeenApprovedSuccessfullyHoweverItStillNeedsOtherApprovalsToStayDefinitive, "Info");
                                                VacationDto oldV = TimeTrackLogic.Logic.CrudService.Get<VacationDto>(Guid.Parse(id));
                                                if (oldV != null)
                                                {
                                                    TimeTrackLogic.Logic.CrudService.Update<VacationDto>(oldV);
                                                }
                                                approvedVacationAportion = true;
                                                pendingOtherApprovals = true;
                                            }
                                        }
                                        // On the final path, or for codes that do not request
                                        // approval, the change is audited in four languages and
                                        // the record's dates, length, type and approval are
                                        // rewritten.
                                        if (!pendingOtherApprovals)
                                        {
                                            string message = String.Format(track.application.Logic.Shared.Rm_GetString("VacationForTheOfficial0WithDate1", "PT"), SelectionTree.DdNodes.Text, data1.ToString("yyyy-MM-dd HH:mm:ss"));
                                            string messageEnglish = String.Format(track.application.Logic.Shared.Rm_GetString("VacationForTheOfficial0WithDate1", "EN"), SelectionTree.DdNodes.Text, data1.ToString("yyyy-MM-dd HH:mm:ss"));
                                            string messageFrench = String.Format(track.application.Logic.Shared.Rm_GetString("VacationForTheOfficial0WithDate1", "FR"), SelectionTree.DdNodes.Text, data1.ToString("yyyy-MM-dd HH:mm:ss"));
                                            string messageSpanish = String.Format(track.application.Logic.Shared.Rm_GetString("VacationForTheOfficial0WithDate1", "ES"), SelectionTree.DdNodes.Text, data1.ToString("yyyy-MM-dd HH:mm:ss"));
                                            TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeUpdate, message, messageEnglish, messageFrench, messageSpanish, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                                            DateTime dataEnd;
                                            // The end is the day's start plus one day minus one
                                            // minute, i.e. 23:59 of the same day. Near
                                            // DateTime.MaxValue, or if that arithmetic throws, it
                                            // falls back to 23:59:59.
                                            try
                                            {
                                                if (data1 < DateTime.MaxValue.AddDays(-1))
                                                {
                                                    dataEnd = data1.AddDays(1).AddMinutes(-1);
                                                }
                                                else
                                                {
                                                    dataEnd = data1.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
                                                }
                                            }
                                            catch (ArgumentOutOfRangeException ex)
                                            {
                                                AppLog.Log.Error($"DateTime overflow when calculating endDateVacation. data1: {data1}", ex);
                                                dataEnd = data1.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
                                            }
                                            // The record is read again by id rather than reusing
                                            // the item from the lookup list.
                                            VacationDto oldVacation = TimeTrackLogic.Logic.CrudService.Get<VacationDto>(Guid.Parse(id));
                                            if (oldVacation != null)
                                            {
                                                oldVacation.StartDate = data1;
                                                oldVacation.EndDate = dataEnd;
                                                oldVacation.NumberDays = (float)numberDays;
                                                oldVacation.Observations = " ";
                                                oldVacation.Approved = approved;
                                                oldVacation.IdVacationsType = Guid.Parse(vacationType);
                                                // When NeedApprovedBySuperior is set, an approval by
                                                // a user with AdminApprovalBool also sets
                                                // ApprovedBySuperior and clears the placeholder
                                                // observation.
                                                if (TimeTrackLogic.Logic.Parameters.ParametersDto.NeedApprovedBySuperior && approved && TimeTrackLogic.Logic.EmployeeDetails.User.AdminApprovalBool)
                                                {
                                                    oldVacation.Approved = true;
                                                    oldVacation.ApprovedBySuperior = true;
                                                    oldVacation.Observations = "";
                                                }
                                                TimeTrackLogic.Logic.CrudService.Update<VacationDto>(oldVacation);
                                                // An approved day already in the past triggers a
                                                // recalculation for that day when
                                                // AutomaticRecalcData is on.
                                                if (approved && data1 < DateTime.Now)
                                                {
                                                    if (ParametersDto.AutomaticRecalcData) Core.RecalcData(Guid.Parse(idEmpVacSel), data1);
                                                }
                                            }
                                        }
                                    }
                                    // idAbsences collects, ';'-separated, the id of every record
                                    // updated or added, for the approval alerts.
                                    if (idAbsences != "")
                                    {
                                        idAbsences += ";";
                                    }
                                    idAbsences += id;
                                }
                                else
                                {
                                    // Path for a new record. createdByAdmin is true unless
                                    // NeedApprovedBySuperior is set, in which case it follows the
                                    // user's AdminApprovalBool.
                                    bool createdByAdmin = true;
                                    if (TimeTrackLogic.Logic.Parameters.ParametersDto.NeedApprovedBySuperior)
                                    {
                                        createdByAdmin = TimeTrackLogic.Logic.EmployeeDetails.User.AdminApprovalBool;
                                    }
                                    bool existsApprovals = false;
                                    // Only '2' and 'A' ask for approval. Other codes are added
                                    // unapproved, and their approvals entry is written with
                                    // existsApprovals set to false.
                                    if (selectedType == "2" || selectedType == "A")
                                    {
                                        approved = TimeTrackLogic.Logic.Core.CheckApprovedOrNot("vacations", "-1", TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), idEmpVacSel, TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval, false, true);
                                        approvedVacations = approved;
                                        existsApprovals = true;
                                    }
                                    changedDays = changedDays + data1.ToString("yyyy-MM-dd") + ";";
                                    string message = String.Format(track.application.Logic.Shared.Rm_GetString("VacationForTheOfficial0WithDate1", "PT"), SelectionTree.DdNodes.Text, data1.ToString("yyyy-MM-dd"));
                                    string messageEnglish = String.Format(track.application.Logic.Shared.Rm_GetString("VacationForTheOfficial0WithDate1", "EN"), SelectionTree.DdNodes.Text, data1.ToString("yyyy-MM-dd"));
                                    string messageFrench = String.Format(track.application.Logic.Shared.Rm_GetString("VacationForTheOfficial0WithDate1", "FR"), SelectionTree.DdNodes.Text, data1.ToString("yyyy-MM-dd"));
                                    string messageSpanish = String.Format(track.application.Logic.Shared.Rm_GetString("VacationForTheOfficial0WithDate1", "ES"), SelectionTree.DdNodes.Text, data1.ToString("yyyy-MM-dd"));
                                    TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeCreate, message, messageEnglish, messageFrench, messageSpanish, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                                    DateTime endDateVacation;
                                    try
                                    {
                                        if (data1 < DateTime.MaxValue.AddDays(-1))
                                        {
                                            endDateVacation = data1.AddDays(1).AddMinutes(-1);
                                        }
                                        else
                                        {
                                            endDateVacation = data1.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
                                        }
                                    }
                                    catch (ArgumentOutOfRangeException ex)
                                    {
                                        AppLog.Log.Error($"DateTime overflow when calculating endDateVacation. data1: {data1}", ex);
                                        endDateVacation = data1.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
                                    }
                                    // AddVacation returns the new id, which is then used for the
                                    // approvals, the tracking check and the alert id lists.
                                    id = TimeTrackLogic.Logic.VacationRepository.AddVacation(Guid.Parse(idEmpVacSel), data1, endDateVacation, numberDays, " ", approved, Guid.Parse(vacationType), createdByAdmin);
                                    if (approved && data1 < DateTime.Now)
                                    {
                                        if (ParametersDto.AutomaticRecalcData) Core.RecalcData(Guid.Parse(idEmpVacSel), data1);
                                    }
                                    TimeTrackLogic.Logic.Core.AddOrUpdateApprovals("vacations", id, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), idEmpVacSel, approved, existsApprovals);
                                    // changed is only set for new records, so updates alone never
                                    // send mark alerts.
                                    changed = true;
                                    if (idAbsences != "")
                                    {
                                        idAbsences += ";";
                                    }
                                    idAbsences += id;
                                    if (idAbsencesApproved != "")
                                    {
                                        idAbsencesApproved += ";";
                                    }
                                    idAbsencesApproved += id;
                                }
                                // Tracking requests are checked for every saved day whose existing
                                // record was not already approved.
                                if (!alreadyApprovedVacations)
                                {
                                    TimeTrackLogic.Logic.Core.CheckTrackingRequests(id, "vacations", idEmpVacSel, approved, false, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
                                }
                            }
                            else
                            {
                                // A day that is unscheduled or a holiday is refused and re-saved
                                // unchanged; the warning is shown after the reload.
                                notCreateForNotScheduleDay = true;
                                KeepExistingVacations(data1);
                            }
                        }
                        // Moves past the comma; the loop's k++ then lands on the next day's code.
                        k++;
                        j++;
                    }
                }
                bool vacationDeleted = false;
                String idAbsencesDelete = "";
                String cxDtTX = "";
                // Deletion pass: each vacation of the year returned for dTarget is removed, with
                // an audit entry and a tracking check, and its id and date are collected for the
                // unmark alerts.
                DataTable dtDelete = TimeTrackLogic.DbMethods.GetEmployeeAllVacationsYearByUpdatedAt(idEmpVacSel, year, dTarget);
                for (int i = 0; i < dtDelete.Rows.Count; i++)
                {
                    DateTime nDD = Convert.ToDateTime(dtDelete.Rows[i]["startDate"]);
                    // Skip if the day is locked
                    if (Core.CheckIfDayIsLocked(null, Guid.Parse(idEmpVacSel), nDD))
                    {
                        continue;
                    }
                    bool apr = Convert.ToBoolean(dtDelete.Rows[i]["approved"]);
                    bool apr2 = Convert.ToBoolean(dtDelete.Rows[i]["approvedBySuperior"]);
                    bool add = true;
                    // OnlyIsDataBool users cannot delete past days that are both approved and
                    // approved by a superior. Each such row shows the warning again and is kept.
                    if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool && nDD < DateTime.Now && apr && apr2)
                    {
                        add = false;
                        ShowAlertBox(Resx.YouCanNotDeleteVacationsBeforeTodayThatHaveAlreadyBeenApproved, "Warning");
                    }
                    if (add)
                    {
                        vacationDeleted = true;
                        String message = String.Format(track.application.Logic.Shared.Rm_GetString("EliminatedHolidaysForTheOfficial0WithDate1", "PT"), SelectionTree.DdNodes.Text, nDD.ToString("yyyy-MM-dd HH:mm:ss"));
                        String messageEnglish = String.Format(track.application.Logic.Shared.Rm_GetString("EliminatedHolidaysForTheOfficial0WithDate1", "EN"), SelectionTree.DdNodes.Text, nDD.ToString("yyyy-MM-dd HH:mm:ss"));
                        String messageFrench = String.Format(track.application.Logic.Shared.Rm_GetString("EliminatedHolidaysForTheOfficial0WithDate1", "FR"), SelectionTree.DdNodes.Text, nDD.ToString("yyyy-MM-dd HH:mm:ss"));
                        String messageSpanish = String.Format(track.application.Logic.Shared.Rm_GetString("EliminatedHolidaysForTheOfficial0WithDate1", "ES"), SelectionTree.DdNodes.Text, nDD.ToString("yyyy-MM-dd HH:mm:ss"));
                        TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeDelete, message, messageEnglish, messageFrench, messageSpanish, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                        String idV = dtDelete.Rows[i]["idVacations"].ToString();
                        cxDtTX += Convert.ToDateTime(dtDelete.Rows[i]["startDate"]).ToString("yyyy-MM-dd") + ";";
                        if (idAbsencesDelete != "")
                        {
                            idAbsencesDelete += ";";
                        }
                        idAbsencesDelete += idV;

                        TimeTrackLogic.Logic.VacationRepository.DeleteVacation(Guid.Parse(idEmpVacSel), Guid.Parse(idV));
                        TimeTrackLogic.Logic.Core.CheckTrackingRequests(idV, "vacations", idEmpVacSel, false, true, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
                    }
                }
                // Refreshes the resume for year2 and stores the notes typed in ASPxMemoNotes.
                TimeTrackLogic.Logic.Core.RefreshVacationsResume(idEmpVacSel, year2, ASPxMemoNotes.Text);
                // Choice of alerts: OnlyIsDataBool users, and users without automatic approval
                // saving their own calendar, send mark alerts only when a record was added.
                // Otherwise any approval sends approved alerts, and failing that, added records
                // send mark alerts. Deletions always send unmark alerts with their own id and date
                // lists.
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool || (!TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval && TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString() == idEmpVacSel))
                {
                    if (changed)
                    {
                        TimeTrackLogic.Logic.Core.needToSendAlert(idEmpVacSel, AppIdentifiers.idAlertsTypeEmployeesVacationsFaults.ToString(), DateTime.Now, "", "", "", "", "", idAbsencesApproved, "", "AbsencesVacations/Vacations.aspx?idEmployee=" + idEmpVacSel + "&year=" + year.ToString(), changedDays, TimeTrackLogic.PortalUrl, Resx.Vacations);
                        TimeTrackLogic.Logic.Core.needToSendAlert(idEmpVacSel, AppIdentifiers.idAlertsTypeMarkVacations.ToString(), DateTime.Now, "", "", "", "", "", idAbsencesApproved, "", "AbsencesVacations/Vacations.aspx?idEmployee=" + idEmpVacSel + "&year=" + year.ToString(), changedDays, TimeTrackLogic.PortalUrl, Resx.Vacations);
                    }
                }
                else if (approvedVacations || approvedVacationAportion)
                {
                    TimeTrackLogic.Logic.Core.needToSendAlert(idEmpVacSel, AppIdentifiers.idAlertsTypeApprovedRejectedInfo.ToString(), DateTime.Now, "", "", "", "", "", idAbsences, Resx.Approved, "AbsencesVacations/Vacations.aspx?idEmployee=" + idEmpVacSel + "&year=" + year.ToString(), changedDays, TimeTrackLogic.PortalUrl, Resx.Vacations);
                    TimeTrackLogic.Logic.Core.needToSendAlert(idEmpVacSel, AppIdentifiers.idAlertsTypeApproveVacations.ToString(), DateTime.Now, "", "", "", "", "", idAbsences, Resx.Approved, "AbsencesVacations/Vacations.aspx?idEmployee=" + idEmpVacSel + "&year=" + year.ToString(), changedDays, TimeTrackLogic.PortalUrl, Resx.Vacations);
                }
                else if (changed)
                {
                    TimeTrackLogic.Logic.Core.needToSendAlert(idEmpVacSel, AppIdentifiers.idAlertsTypeEmployeesVacationsFaults.ToString(), DateTime.Now, "", "", "", "", "", idAbsencesApproved, "", "AbsencesVacations/Vacations.aspx?idEmployee=" + idEmpVacSel + "&year=" + year.ToString(), changedDays, TimeTrackLogic.PortalUrl, Resx.Vacations);
                    TimeTrackLogic.Logic.Core.needToSendAlert(idEmpVacSel, AppIdentifiers.idAlertsTypeMarkVacations.ToString(), DateTime.Now, "", "", "", "", "", idAbsencesApproved, "", "AbsencesVacations/Vacations.aspx?idEmployee=" + idEmpVacSel + "&year=" + year.ToString(), changedDays, TimeTrackLogic.PortalUrl, Resx.Vacations);
                }
                if (vacationDeleted)
                {
                    TimeTrackLogic.Logic.Core.needToSendAlert(idEmpVacSel, AppIdentifiers.idAlertsTypeUnmarkVacations.ToString(), DateTime.Now, "", "", "", "", "", idAbsencesDelete, Resx.Disapproved, "AbsencesVacations/Vacations.aspx?idEmployee=" + idEmpVacSel + "&year=" + year.ToString(), cxDtTX, TimeTrackLogic.PortalUrl, Resx.Vacations);
                    TimeTrackLogic.Logic.Core.needToSendAlert(idEmpVacSel, AppIdentifiers.idAlertsTypeApproveVacations.ToString(), DateTime.Now, "", "", "", "", "", idAbsencesDelete, Resx.Disapproved, "AbsencesVacations/Vacations.aspx?idEmployee=" + idEmpVacSel + "&year=" + year.ToString(), cxDtTX, TimeTrackLogic.PortalUrl, Resx.Vacations);
                }

                // The grid is reloaded before the warnings, and the success box follows them in
                // every case that reaches this point.
                LoadGridData();
                if (notCreatedForBeforeToday)
                {
                    ShowAlertBox(Resx.VactionsDaysNotAllowed, "Warning");
                }
                if (notCreateForNotScheduleDay)
                {
                    ShowAlertBox(Resx.ThereAreVacationDaysThatWereNotSavedBecauseTheyHaveNotAssociatedSchedule, "Warning");
                }
                if (notCreateForDepartmentLimit)
                {
                    ShowAlertBox(Resx.VacationsMarkLimitDepartmentVacations, "Warning");
                }
                ShowAlertBox(Resx.SuccessfullySavedVacations, "Success");
            }
        }
        catch (ArgumentOutOfRangeException ex)
        {
            // DateTime range errors anywhere above get a specific message; every other exception
            // is logged with both years and the employee id and shown with its text.
            AppLog.Log.Error($"DateTime overflow error saving vacations. Year: {year}, Year2: {year2}, IdEmployee: {idEmpVacSel}. Error: {ex.Message}", ex);
            ShowAlertBox("Erro ao guardar férias: Data inválida. Verifique se o ano e as datas estão corretos.", "Error");
        }
        catch (Exception ex)
        {
            AppLog.Log.Error($"Error save vactions: {ex.Message}. Year: {year}, Year2: {year2}, IdEmployee: {idEmpVacSel}", ex);
            ShowAlertBox("Erro ao guardar férias: " + ex.Message, "Error");
        }
    }
    
    /// <summary>
    /// Exports the grid as PDF only when it has rows. The exporter's page header and footer are set
    /// before WritePdfToResponse writes the file named GridExport.
    /// </summary>
    protected void ImageButtonPDF_Click(object sender, ImageClickEventArgs e)
    {
        if (ASPxGridViewScalesEdit.VisibleRowCount != 0)
        {
            using (var stream = new MemoryStream())
            {
                ASPxGridViewExporter1.PageFooter.Center = PreviewLocalizer.GetString(PreviewStringId.PageFooter_PageInfo);
                ASPxGridViewExporter1.PageFooter.Right = PreviewLocalizer.GetString(PreviewStringId.PageFooter_RunTime);
                ASPxGridViewExporter1.PageFooter.Font.Name = "Arial";
                ASPxGridViewExporter1.PageHeader.Center = PageHeaderLabel.Text;
                ASPxGridViewExporter1.PageHeader.Font.Size = 14;
                ASPxGridViewExporter1.PageHeader.Font.Bold = true;
                ASPxGridViewExporter1.PageHeader.Font.Name = "Arial";
            }
            ASPxGridViewExporter1.WritePdfToResponse("GridExport");
        }
        else
        {
            ShowAlertBox(Resx.TheTableHasNoData, "Info");
        }
    }

    /// <summary>
    /// Sends a byte array as a PDF named after Resx.Vacations, with the disposition type supplied
    /// by the caller. CompleteRequest is called before Response.End, and the ThreadAbortException
    /// that End raises is caught so it does not reach the caller.
    /// </summary>
    public void WriteResponse(HttpResponse response, Byte[] filearray, string type)
    {
        response.ClearContent();
        response.Buffer = true;
        response.Cache.SetCacheability(HttpCacheability.Private);
        response.ContentType = "application/pdf";
        var contentDisposition = new ContentDisposition
        {
            FileName = Resx.Vacations + ".pdf",
            DispositionType = type
        };
        response.AddHeader("Content-Disposition", contentDisposition.ToString());

        response.BinaryWrite(filearray);
        HttpContext.Current.ApplicationInstance.CompleteRequest();
        try
        {
            response.End();
        }
        catch (ThreadAbortException)
        {
        }
    }
    
    /// <summary>
    /// Re-labels the cached month table for Excel: the first column takes the localized Month
    /// header, and the day columns become 1 to 31. Nothing is exported while dtMes is null or
    /// empty, and errors are only logged.
    /// </summary>
    protected void ImageButtonXLS_Click(object sender, ImageClickEventArgs e)
    {
        try
        {
            if (dtMes != null && dtMes.Rows.Count > 0)
            {
                DataTable dataTable = new DataTable();
                dataTable.Columns.Add(Resx.Month, typeof(String));
                dataTable.Columns.Add("1", typeof(String));
                dataTable.Columns.Add("2", typeof(String));
                dataTable.Columns.Add("3", typeof(String));
                dataTable.Columns.Add("4", typeof(String));
                dataTable.Columns.Add("5", typeof(String));
                dataTable.Columns.Add("6", typeof(String));
                dataTable.Columns.Add("7", typeof(String));
                dataTable.Columns.Add("8", typeof(String));
                dataTable.Columns.Add("9", typeof(String));
                dataTable.Columns.Add("10", typeof(String));
                dataTable.Columns.Add("11", typeof(String));
                dataTable.Columns.Add("12", typeof(String));
                dataTable.Columns.Add("13", typeof(String));
                dataTable.Columns.Add("14", typeof(String));
                dataTable.Columns.Add("15", typeof(String));
                dataTable.Columns.Add("16", typeof(String));
                dataTable.Columns.Add("17", typeof(String));
                dataTable.Columns.Add("18", typeof(String));
                dataTable.Columns.Add("19", typeof(String));
                dataTable.Columns.Add("20", typeof(String));
                dataTable.Columns.Add("21", typeof(String));
                dataTable.Columns.Add("22", typeof(String));
                dataTable.Columns.Add("23", typeof(String));
                dataTable.Columns.Add("24", typeof(String));
                dataTable.Columns.Add("25", typeof(String));
                dataTable.Columns.Add("26", typeof(String));
                dataTable.Columns.Add("27", typeof(String));
                dataTable.Columns.Add("28", typeof(String));
                dataTable.Columns.Add("29", typeof(String));
                dataTable.Columns.Add("30", typeof(String));
                dataTable.Columns.Add("31", typeof(String));
                for (int i = 0; i < dtMes.Rows.Count; i++)
                {
                    dataTable.Rows.Add(new Object[] { dtMes.Rows[i]["name"].ToString(), dtMes.Rows[i]["day1"].ToString(), dtMes.Rows[i]["day2"].ToString(), dtMes.Rows[i]["day3"].ToString(), dtMes.Rows[i]["day4"].ToString(), dtMes.Rows[i]["day5"].ToString(), dtMes.Rows[i]["day6"].ToString(), dtMes.Rows[i]["day7"].ToString(), dtMes.Rows[i]["day8"].ToString(), dtMes.Rows[i]["day9"].ToString(), dtMes.Rows[i]["day10"].ToString(), dtMes.Rows[i]["day11"].ToString(), dtMes.Rows[i]["day12"].ToString(), dtMes.Rows[i]["day13"].ToString(), dtMes.Rows[i]["day14"].ToString(), dtMes.Rows[i]["day15"].ToString(), dtMes.Rows[i]["day16"].ToString(), dtMes.Rows[i]["day17"].ToString(), dtMes.Rows[i]["day18"].ToString(), dtMes.Rows[i]["day19"].ToString(), dtMes.Rows[i]["day20"].ToString(), dtMes.Rows[i]["day21"].ToString(), dtMes.Rows[i]["day22"].ToString(), dtMes.Rows[i]["day23"].ToString(), dtMes.Rows[i]["day24"].ToString(), dtMes.Rows[i]["day25"].ToString(), dtMes.Rows[i]["day26"].ToString(), dtMes.Rows[i]["day27"].ToString(), dtMes.Rows[i]["day28"].ToString(), dtMes.Rows[i]["day29"].ToString(), dtMes.Rows[i]["day30"].ToString(), dtMes.Rows[i]["day31"].ToString() });
                }
                DownloadExcelFile(Resx.Vacations, dataTable);
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("", ex);
        }
    }
    
    protected void ASPxComboBoxDep_SelectedIndexChanged(object sender, EventArgs e)
    {
    }
    
    /// <summary>
    /// Rebuilds the blank calendar for the combo year. It produces one grid row per month with
    /// weekday names, and for each month a status string ('8' holiday, '4' weekend, '1' otherwise)
    /// and a can-interact string. Later steps of LoadGridData overlay vacations and absences on
    /// these status strings.
    /// </summary>
    private void LoadGrid()
    {
        // For users without the OnlyIsDataBool flag and without automatic approval, the actions
        // are recomputed. On their own calendar (ASPxTextBoxNivel "0") no approve action is
        // offered; on someone else's ("1") approve is offered when the function exists.
        if (!TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool && !TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval)
        {
            ASPxButtonMarkVacations.Visible = false;
            ASPxButtonMarkHalfVacations.Visible = false;
            ASPxButtonUnMarkVacations.Visible = false;
            ASPxButtonApproveVacations.Visible = false;
            divFM2.Visible = false;
            divFM2Text.Visible = false;
            divFA2.Visible = false;
            divFA2Text.Visible = false;
            divFP2.Visible = false;
            divFP2Text.Visible = false;
            if (idEmpVacSel == TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString())
            {
                ASPxTextBoxNivel.Text = "0";
                ASPxComboBoxAction.Items.Clear();
                if (TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalVacationsCreate))
                {
                    ASPxComboBoxAction.Items.Add(Resx.MarkHolidays, 3);
                    ASPxButtonMarkVacations.Visible = true;
                    if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalHalfDayVacations)
                    {
                        ASPxComboBoxAction.Items.Add(Resx.MarkHalfDayHolidays, 9);
                        ASPxButtonMarkHalfVacations.Visible = true;
                        divFM2.Visible = true;
                        divFM2Text.Visible = true;
                        divFA2.Visible = true;
                        divFA2Text.Visible = true;
                        divFP2.Visible = true;
                        divFP2Text.Visible = true;
                    }
                }
                if (TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalVacationsDelete) &&
                    TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUnmarkVacations)
                {
                    ASPxComboBoxAction.Items.Add(Resx.Deselect, 1);
                    ASPxButtonUnMarkVacations.Visible = true;
                }
                ASPxComboBoxAction.SelectedIndex = -1;
            }
            else
            {
                ASPxTextBoxNivel.Text = "1";
                ASPxComboBoxAction.Items.Clear();
                if (TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalVacationsCreate))
                {
                    ASPxComboBoxAction.Items.Add(Resx.MarkHolidays, 3);
                    ASPxButtonMarkVacations.Visible = true;
                    if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalHalfDayVacations)
                    {
                        ASPxComboBoxAction.Items.Add(Resx.MarkHalfDayHolidays, 9);
                        ASPxButtonMarkHalfVacations.Visible = true;
                        divFM2.Visible = true;
                        divFM2Text.Visible = true;
                        divFA2.Visible = true;
                        divFA2Text.Visible = true;
                        divFP2.Visible = true;
                        divFP2Text.Visible = true;
                    }
                }
                if (TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalVacationsDelete) &&
                    TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUnmarkVacations)
                {
                    ASPxComboBoxAction.Items.Add(Resx.Deselect, 1);
                    ASPxButtonUnMarkVacations.Visible = true;
                }
                if (TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalApproveVacations))
                {
                    ASPxComboBoxAction.Items.Add(Resx.ApproveVacation, 2);
                    ASPxButtonApproveVacations.Visible = true;
                }
                ASPxComboBoxAction.SelectedIndex = -1;
            }
        }

        DataTable table = new DataTable();
        table.Columns.Add("name", typeof(string));
        table.Columns.Add("day1", typeof(string));
        table.Columns.Add("day2", typeof(string));
        table.Columns.Add("day3", typeof(string));
        table.Columns.Add("day4", typeof(string));
        table.Columns.Add("day5", typeof(string));
        table.Columns.Add("day6", typeof(string));
        table.Columns.Add("day7", typeof(string));
        table.Columns.Add("day8", typeof(string));
        table.Columns.Add("day9", typeof(string));
        table.Columns.Add("day10", typeof(string));
        table.Columns.Add("day11", typeof(string));
        table.Columns.Add("day12", typeof(string));
        table.Columns.Add("day13", typeof(string));
        table.Columns.Add("day14", typeof(string));
        table.Columns.Add("day15", typeof(string));
        table.Columns.Add("day16", typeof(string));
        table.Columns.Add("day17", typeof(string));
        table.Columns.Add("day18", typeof(string));
        table.Columns.Add("day19", typeof(string));
        table.Columns.Add("day20", typeof(string));
        table.Columns.Add("day21", typeof(string));
        table.Columns.Add("day22", typeof(string));
        table.Columns.Add("day23", typeof(string));
        table.Columns.Add("day24", typeof(string));
        table.Columns.Add("day25", typeof(string));
        table.Columns.Add("day26", typeof(string));
        table.Columns.Add("day27", typeof(string));
        table.Columns.Add("day28", typeof(string));
        table.Columns.Add("day29", typeof(string));
        table.Columns.Add("day30", typeof(string));
        table.Columns.Add("day31", typeof(string));
        List<string> list = new List<string>();
        List<string> list2 = new List<string>();
        List<string> list3 = new List<string>();

        // With no selected year, the method stops after the buttons are set, leaving the month
        // strings and the grid as they were.
        if (ASPxComboBoxYear.SelectedItem == null) return;

        DateTime nD;
        int month;
        int year = Conversions.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);
        String canInteract = "0";
        for (int i = 0; i < 12; i++)
        {
            String canInt = "";
            String canInt2 = "";
            nD = new DateTime(year, i + 1, 1);
            month = DateTime.DaysInMonth(nD.Year, nD.Month);
            list.Add(ObtemMes(nD.Month));
            for (int j = 0; j < month; j++)
            {
                nD = new DateTime(year, i + 1, j + 1);
                list.Add(ObtemDiaSemana(nD.DayOfWeek + ""));
                // Holidays are looked up per employee and per day, giving 365 or 366 calls per
                // load.
                bool feriado = TimeTrackLogic.Logic.Core.VerifyHolidays(nD, idEmpVacSel);
                // For OnlyIsDataBool users, past days get '0' in the can-interact string when
                // AllowEmployeesChangeBackVacations is false; all other users get '1' for every
                // day. The DontAllowCancelApprovedVacations flag is copied as "1" or "0" for
                // OnlyIsDataBool users only.
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    canInteract = TimeTrackLogic.Logic.Parameters.ParametersDto.DontAllowCancelApprovedVacations ? "1" : "0";
                    if (TimeTrackLogic.Logic.Parameters.ParametersDto.AllowEmployeesChangeBackVacations == false && nD < DateTime.Now) canInt2 += "0,";
                    else canInt2 += "1,";
                }
                else canInt2 += "1,";
                // A holiday wins over a weekend, so a holiday falling on a Sunday gets '8'.
                if (feriado)
                {
                    canInt += "8,";
                }
                else
                {
                    // The weekend test compares localized names, so it depends on ObtemDiaSemana
                    // returning exactly Resx.Saturday3 and Resx.Sunday3.
                    if (ObtemDiaSemana(nD.DayOfWeek + "").Equals(Resx.Saturday3) || ObtemDiaSemana(nD.DayOfWeek + "").Equals(Resx.Sunday3))
                        canInt += "4,";
                    else canInt += "1,";
                }

            }
            // Each month row holds the month name followed by that month's weekday names; the
            // codes go to the hidden boxes instead.
            table.Rows.Add(list.ToArray());
            list.Clear();
            list2.Add(canInt);
            list3.Add(canInt2);
        }
        ASPxTextBoxMonth1Vacations.Text = list2[0];
        ASPxTextBoxMonth2Vacations.Text = list2[1];
        ASPxTextBoxMonth3Vacations.Text = list2[2];
        ASPxTextBoxMonth4Vacations.Text = list2[3];
        ASPxTextBoxMonth5Vacations.Text = list2[4];
        ASPxTextBoxMonth6Vacations.Text = list2[5];
        ASPxTextBoxMonth7Vacations.Text = list2[6];
        ASPxTextBoxMonth8Vacations.Text = list2[7];
        ASPxTextBoxMonth9Vacations.Text = list2[8];
        ASPxTextBoxMonth10Vacations.Text = list2[9];
        ASPxTextBoxMonth11Vacations.Text = list2[10];
        ASPxTextBoxMonth12Vacations.Text = list2[11];
        ASPxTextBoxMonth1CanInteract.Text = list3[0];
        ASPxTextBoxMonth2CanInteract.Text = list3[1];
        ASPxTextBoxMonth3CanInteract.Text = list3[2];
        ASPxTextBoxMonth4CanInteract.Text = list3[3];
        ASPxTextBoxMonth5CanInteract.Text = list3[4];
        ASPxTextBoxMonth6CanInteract.Text = list3[5];
        ASPxTextBoxMonth7CanInteract.Text = list3[6];
        ASPxTextBoxMonth8CanInteract.Text = list3[7];
        ASPxTextBoxMonth9CanInteract.Text = list3[8];
        ASPxTextBoxMonth10CanInteract.Text = list3[9];
        ASPxTextBoxMonth11CanInteract.Text = list3[10];
        ASPxTextBoxMonth12CanInteract.Text = list3[11];
        ASPxTextBoxDontAllowCancelApprovedVacations.Text = canInteract;
        dtMes = table;
        ASPxGridViewScalesEdit.DataSource = table;
        ASPxGridViewScalesEdit.DataBind();
    }

    /// <summary>
    /// Returns true when val parses as a double under NumberStyle in the current culture; the
    /// parsed value is discarded.
    /// </summary>
    public bool isNumeric(string val, NumberStyles NumberStyle)
    {
        Double result;
        return Double.TryParse(val, NumberStyle, CultureInfo.CurrentCulture, out result);
    }
    
    /// <summary>
    /// Turns a cell text from LoadVacAndAbsToGrid into its displayed form. It sets colours from the
    /// suffix, attaches hover popups for approver names and conflicts, strips the ?N, #C and !Z
    /// tokens, replaces the ZZ placeholder with the absence code, and adds the onclick handler.
    /// Later checks overwrite earlier background colours, so the last matching rule decides.
    /// </summary>
    protected void ASPxGridViewScalesEdit_HtmlDataCellPrepared(object sender, ASPxGridViewTableDataCellEventArgs e)
    {
        String cellValue = "" + e.CellValue;

        // VisibleIndex 0 is the first row (January), so the width is set on that row's cells only.
        if (e.VisibleIndex == 0)
        {
            e.Cell.Width = 50;
        }
        // Weekend names get the weekend colours from parameters; the suffix rules below may still
        // override the background.
        if (cellValue.Equals(Resx.Saturday3) || cellValue.Equals(Resx.Sunday3))
        {
            e.Cell.BackColor = ColorTranslator.FromHtml(TimeTrackLogic.Logic.Parameters.ParametersDto.WeekendsBackColor);
            e.Cell.ForeColor = ColorTranslator.FromHtml(TimeTrackLogic.Logic.Parameters.ParametersDto.WeekendsTextColor);
        }
        // ' F' also matches ' FA', ' FM', ' FP' and ' FO', so every such cell first gets the
        // holiday text colour, which no later rule resets.
        if (cellValue.Contains(" F"))
        {
            e.Cell.BackColor = ColorTranslator.FromHtml(TimeTrackLogic.Logic.Parameters.ParametersDto.HolidaysBackColor);
            e.Cell.ForeColor = ColorTranslator.FromHtml(TimeTrackLogic.Logic.Parameters.ParametersDto.HolidaysTextColor);
        }

        // Checked from longest to shortest, so ' FPA2' is not taken for ' FPA'. The FPA forms are
        // displayed as FP, with shade 16 or 15 instead of 14 or 13.
        if (cellValue.Contains(" FPA2"))
        {
            e.Cell.BackColor = GetColorFromIndex(16);
            cellValue = cellValue.Replace("FPA", "FP");
        }
        else if (cellValue.Contains(" FPA"))
        {
            e.Cell.BackColor = GetColorFromIndex(15);
            cellValue = cellValue.Replace("FPA", "FP");
        }
        else if (cellValue.Contains(" FP2"))
        {
            e.Cell.BackColor = GetColorFromIndex(14);
        }
        else if (cellValue.Contains(" FP"))
        {
            e.Cell.BackColor = GetColorFromIndex(13);
        }

        if (cellValue.Contains(" FA") || cellValue.Contains(" FA2"))
        {
            e.Cell.BackColor = GetColorFromIndex(2);
        }
        // ' FM' also matches ' FM2', which the next check then recolours.
        if (cellValue.Contains(" FM"))
        {
            e.Cell.BackColor = GetColorFromIndex(5);
        }
        if (cellValue.Contains(" FM2"))
        {
            e.Cell.BackColor = GetColorFromIndex(11);
        }
        if (cellValue.IndexOf(" J") > -1)
        {
            e.Cell.BackColor = GetColorFromIndex(1);
        }
        if (cellValue.Contains(" FO"))
        {
            e.Cell.BackColor = GetColorFromIndex(10);
        }
        if (cellValue.Contains(" I"))
        {
            e.Cell.BackColor = GetColorFromIndex(7);
        }
        if (cellValue.Contains(" DS"))
        {
            e.Cell.BackColor = GetColorFromIndex(1);
        }
        // For the token ' ?N<key>?', splitting on '?' puts 'N<key>' at index 1, and removing 'N'
        // leaves the yyyy-MM-dd key. The popup is only attached when the show-popups box is
        // checked. The token is then cut from the first "?N" to the next '?'.
        if (cellValue.Contains(" ?N"))
        {
            String name = cellValue.Split(new char[] { '?', '?' })[1];
            name = name.Replace("N", "");
            if (dicNameApprovals.ContainsKey(name) && ASPxCheckBoxShowPopups.Checked)
            {
                e.Cell.Attributes.Add("onmouseover", "ShowAlertBox(\"" + HttpUtility.JavaScriptStringEncode(dicNameApprovals[name]) + "\", \"info\"); ");
            }
            int start = cellValue.IndexOf("?N");
            if (start > 0)
            {
                int end = cellValue.IndexOf("?", start + 1);

                cellValue = cellValue.Remove(start, end - start + 1).Trim();
            }
        }
        // The conflict token ' #C<key>#' is handled the same way. A known conflict also gets a red
        // 2-pixel border, even when popups are off.
        if (cellValue.Contains(" #C"))
        {
            String conflict = cellValue.Split(new char[] { '#', '#' })[1];
            conflict = conflict.Replace("C", "");
            if (conflictList.ContainsKey(conflict))
            {
                if (ASPxCheckBoxShowPopups.Checked)
                {
                    e.Cell.Attributes.Add("onmouseover", "ShowAlertBox(\"" + HttpUtility.JavaScriptStringEncode(conflictList[conflict]) + "\", \"info\"); ");
                }
                e.Cell.BorderColor = Color.Red;
                e.Cell.BorderWidth = 2;
            }
            int start = cellValue.IndexOf("#C");
            if (start > 0)
            {
                int end = cellValue.IndexOf("#", start + 1);
                cellValue = cellValue.Remove(start, end - start + 1).Trim();
            }
        }
        // For the absence token, the stored DataRow supplies the colours and a code: the
        // abbreviation when present, otherwise the code, HTML-encoded. A date not held in
        // absencesList leaves code empty, so the ' ZZ' placeholder becomes just its space.
        if (cellValue.Contains(" !Z"))
        {
            String absence = cellValue.Split(new char[] { '!', '!' })[1];
            absence = absence.Replace("Z", "");
            String code = "";
            if (absencesList.ContainsKey(absence))
            {
                DataRow dr = absencesList[absence];
                if (dr != null)
                {
                    if (String.IsNullOrEmpty(dr["abbreviation"].ToString()))
                    {
                        code = HttpUtility.HtmlEncode(dr["code"].ToString());
                    } else
                    {
                        code = HttpUtility.HtmlEncode(dr["abbreviation"].ToString());
                    }
                    e.Cell.BackColor = ColorTranslator.FromHtml(dr["backColor"].ToString());
                    e.Cell.ForeColor = ColorTranslator.FromHtml(dr["textColor"].ToString());
                }
            }
            int start = cellValue.IndexOf("!Z");
            if (start > 0)
            {
                int end = cellValue.IndexOf("!", start + 1);
                cellValue = cellValue.Remove(start, end - start + 1).Trim();
            }
            cellValue = cellValue.Replace("ZZ", code);
        }
        // The cell text is set from the processed string, so none of the marker tokens reach the
        // page.
        e.Cell.Text = cellValue;
        int nAcc = accao;
        // Every cell, including the month-name column, calls setBKColorByName(row, column, accao)
        // on click.
        e.Cell.Attributes.Add("onclick", "setBKColorByName(" + e.VisibleIndex.ToString() + "," + e.DataColumn.Index.ToString() + "," + nAcc.ToString() + ");");
    }

    /// <summary>
    /// Fixed palette for indexes 0 to 16; any other index yields DarkCyan. Entries 13 to 16 differ
    /// only by one step in the blue channel, and entries 5 and 11 differ the same way.
    /// </summary>
    public static Color GetColorFromIndex(int pIndex)
    {
        Color ColorCell = Color.FromKnownColor(KnownColor.DarkCyan);

        switch (pIndex)
        {
            case 0:
                {
                    ColorCell = Color.FromArgb(229, 119, 151);
                    break;
                }
            case 1:
                {
                    ColorCell = Color.FromArgb(124, 146, 202);
                    break;
                }
            case 2:
                {
                    ColorCell = Color.FromArgb(147, 201, 73);
                    break;
                }
            case 3:
                {
                    ColorCell = Color.FromArgb(234, 132, 62);
                    break;
                }
            case 4:
                {
                    ColorCell = Color.FromArgb(86, 103, 150);
                    break;
                }
            case 5:
                {
                    ColorCell = Color.FromArgb(239, 225, 95);
                    break;
                }
            case 6:
                {
                    ColorCell = Color.FromArgb(176, 99, 168);
                    break;
                }
            case 7:
                {
                    ColorCell = Color.FromArgb(231, 78, 52);
                    break;
                }
            case 8:
                {
                    ColorCell = Color.FromArgb(247, 171, 190);
                    break;
                }
            case 9:
                {
                    ColorCell = Color.FromArgb(216, 161, 79);
                    break;
                }
            case 10:
                {
                    ColorCell = Color.FromArgb(255, 128, 0);
                    break;
                }
            case 11:
                {
                    ColorCell = Color.FromArgb(239, 225, 94);
                    break;
                }
            case 12:
                {
                    ColorCell = Color.FromArgb(160, 160, 160);
                    break;
                }
            case 13:
                {
                    ColorCell = Color.FromArgb(208, 119, 60);
                    break;
                }
            case 14:
                {
                    ColorCell = Color.FromArgb(208, 119, 61);
                    break;
                }
            case 15:
                {
                    ColorCell = Color.FromArgb(208, 119, 62);
                    break;
                }
            case 16:
                {
                    ColorCell = Color.FromArgb(208, 119, 63);
                    break;
                }
        }

        return ColorCell;
    }
    
    protected void ASPxButtonCancel_Click(object sender, EventArgs e)
    {
        // Both return buttons go to AprovVac.aspx, one through an app-root path and the other
        // relative to this page's folder.
        Page.Response.Redirect("~/AbsencesVacations/AprovVac.aspx");
    }
    
    protected void ASPxComboBoxYear_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Choosing a new year reloads the whole calendar for the current idEmpVacSel.
        LoadGridData();
    }
    
    protected void ASPxButtonBack_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("../AbsencesVacations/AprovVac.aspx");
    }
    
    /// <summary>
    /// Styles exported cells: white background, Arial 7 and black text, with a grey header and
    /// month column. Other cells are classified by the second space-separated word of their text,
    /// and bare weekend names get the weekend colours. Unlike the on-screen grid, all FP forms
    /// share colour index 13 here.
    /// </summary>
    protected void ASPxGridViewExporter1_RenderBrick(object sender, ASPxGridViewExportRenderingEventArgs e)
    {
        e.BrickStyle.BackColor = Color.White;
        e.BrickStyle.Font = new Font("Arial", 7);
        e.BrickStyle.ForeColor = Color.Black;
        if (e.RowType == GridViewRowType.Header)
        {
            e.BrickStyle.BackColor = Color.WhiteSmoke;
        }
        else if (e.Column.Index == 0)
        {
            e.BrickStyle.BackColor = Color.WhiteSmoke;
        }
        else if (e.Text.Contains(" "))
        {
            // For a text like "<day> FA", the split gives the weekday at index 0 and "FA" at index
            // 1, which picks colour index 2.
            String[] cellValue = e.Text.Split(' ');
            if (cellValue[1] == "F")
            {
                e.BrickStyle.BackColor = ColorTranslator.FromHtml(TimeTrackLogic.Logic.Parameters.ParametersDto.HolidaysBackColor);
                e.BrickStyle.ForeColor = ColorTranslator.FromHtml(TimeTrackLogic.Logic.Parameters.ParametersDto.HolidaysTextColor);
            }
            else if (cellValue[1] == "FP" || cellValue[1] == "FP2" || cellValue[1] == "FPA" || cellValue[1] == "FPA2")
            {
                e.BrickStyle.BackColor = GetColorFromIndex(13);
            }
            else if (cellValue[1] == "FA" || cellValue[1] == "FA2")
            {
                e.BrickStyle.BackColor = GetColorFromIndex(2);
            }
            else if (cellValue[1] == "FM")
            {
                e.BrickStyle.BackColor = GetColorFromIndex(5);
            }
            else if (cellValue[1] == "FM2")
            {
                e.BrickStyle.BackColor = GetColorFromIndex(11);
            }
            else if (cellValue[1] == "J")
            {
                e.BrickStyle.BackColor = GetColorFromIndex(1);
            }
            else if (cellValue[1] == "FO")
            {
                e.BrickStyle.BackColor = GetColorFromIndex(10);
            }
            else if (cellValue[1] == "I")
            {
                e.BrickStyle.BackColor = GetColorFromIndex(7);
            }
            else if (cellValue[1] == "DS")
            {
                e.BrickStyle.BackColor = GetColorFromIndex(1);
            }
        }
        else if (e.Text == Resx.Saturday3 || e.Text == Resx.Sunday3)
        {
            e.BrickStyle.BackColor = ColorTranslator.FromHtml(TimeTrackLogic.Logic.Parameters.ParametersDto.WeekendsBackColor);
            e.BrickStyle.ForeColor = ColorTranslator.FromHtml(TimeTrackLogic.Logic.Parameters.ParametersDto.WeekendsTextColor);
        }
    }

    protected void ASPxButton1_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Single entry point for loading a calendar. It returns silently when no employee was ever
    /// chosen, warns on an empty id, and clears the page when the id belongs to a department. The
    /// four loaders must run in this order: LoadGrid writes the base codes, LoadVacations overlays
    /// vacation codes and fills the marker dictionaries, LoadAbsenses adds 'Z' where no vacation
    /// code is present, and LoadVacAndAbsToGrid renders the result.
    /// </summary>
    private void LoadGridData()
    {
        if (idEmpVacSel == null) return;
        if (idEmpVacSel == "")
        {
            ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
            return;
        }
        if (TimeTrackLogic.Logic.AuxiliarTables.Departments.Any(x => x.IdDepartment == Guid.Parse(idEmpVacSel)))
        {
            idEmpVacSel = "";
            ASPxGridViewScalesEdit.DataSource = new DataTable();
            ASPxGridViewScalesEdit.DataBind();
            SelectionTree.DdNodes.Text = "";
            ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
            return;
        }

        // yearVacSel records the year being shown. LoadVacAndAbsToGrid builds its dates with it,
        // and Page_Load restores it when reopening an employee.
        yearVacSel = Conversions.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);
        LoadGrid();
        LoadVacations();
        LoadAbsenses();
        LoadVacAndAbsToGrid();
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        TreeDto node = SelectionTree.GetFocusedNode();

        if (node == null)
        {
            ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
            return;
        }

        // Consult sets both the working id and the session id that the save guard compares, then
        // loads the calendar.
        this.idEmpVacSel = node.Id.ToString();
        IdEmployeesFromConsult = node.Id.ToString();
        LoadGridData();
    }
    
    protected void ASPxCheckBoxShowPopups_CheckedChanged(object sender, EventArgs e)
    {
        // Popups are attached while cells are rendered, so the grid is reloaded to apply the new
        // checkbox state.
        LoadGridData();
    }

    protected void ASPxGridViewScalesEdit_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == GridViewRowType.Data)
        {
            // Data rows get a fixed height of 46 pixels.
            e.Row.Height = Unit.Pixel(46);
        }
    }
}
