/*
 * Edit form for a single sport class, used both to create and to update; the mode depends only on
 * whether the "id" query parameter is present. On the first request it fills the weekday list box
 * and the access-zone combo box, then, when an id is given, loads the record and copies its fields
 * into the controls, or shows a warning that redirects to the class list if the id does not parse
 * or the record is missing. Save checks the name and zone, copies the controls into a new or
 * freshly loaded DTO, calls Add or Update, and redirects to the list only on success. Labels and
 * menu state are set on every request.
 */
using DevExpress.Web;
using System;
using System.Linq;
using System.Web.UI;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace time.track_portal
{
    public class SportClassDetails : BasePageExtended
    {
        protected UpdatePanel UpdatePanel1;
        protected ASPxImage PageHeaderImage;
        protected ASPxLabel PageHeaderLabel;
        protected ASPxButton ButtonBack;
        protected ASPxButton ButtonSave;
        protected ASPxLabel ASPxLabelName;
        protected ASPxTextBox ASPxTextBoxName;
        protected ASPxLabel ASPxLabelCode;
        protected ASPxTextBox ASPxTextBoxCode;
        protected ASPxLabel ASPxLabelDescription;
        protected ASPxTextBox ASPxTextBoxDescription;
        protected ASPxCheckBox ASPxCheckBoxActive;
        protected ASPxLabel ASPxLabelStart;
        protected ASPxTimeEdit ASPxTimeEditStart;
        protected ASPxLabel ASPxLabelStop;
        protected ASPxTimeEdit ASPxTimeEditStop;
        protected ASPxLabel ASPxLabelMaxClients;
        protected ASPxSpinEdit ASPxSpinEditMaxClients;
        protected ASPxLabel ASPxLabelDaysToRepeat;
        protected ASPxDropDownEdit ASPxDropDownEdit1;
        protected ASPxLabel ASPxLabelEmployee;
        protected SelectionTree SelectionTree;
        protected ASPxLabel ASPxLabelAccessZones;
        protected ASPxComboBox ASPxComboBoxAccessZones;

        #region init
        protected void Page_Load(object sender, EventArgs e)
        {
            Guid? IdFunction = AppIdentifiers.idFunctionsPortalAccessSportClass;
            // Besides the function permission, the sport licence module must be on; a missing
            // TimeTrackLogic or licence counts as not licensed.
            if (!ValidateUserAccess(IdFunction, TimeTrackLogic?.fLicence?.ModuleSport == true))
                return;

            loadLanguageResources();

            if ((!IsCallback) && (!IsPostBack))
            {
                // Only an absent parameter means create mode; an empty or malformed id takes the
                // edit path and fails the Guid parse below.
                bool bNew = (Request.QueryString["id"] == null);

                AddViewPageAudit("Classes");

                // The choice lists are filled before BindDetails, so the saved days and zone are
                // set on controls that already hold their items.
                LoadInitialData();

                if (bNew == false)
                {
                    Guid myGuid;
                    if (Guid.TryParse(Request.QueryString["id"], out myGuid))
                    {
                        var SportClassDetailsDto = TimeTrackLogic.Logic.CrudService.Get<SportClassDto>(myGuid);
                        if (SportClassDetailsDto == null)
                        {
                            // The alert carries the list page as its target, and the method
                            // returns so no fields are bound.
                            ShowAlertBox(Resx.Class + " " + Resx.NotFoundF, "Warning", "SportClassList.aspx");
                            return;
                        }
                        BindDetails(SportClassDetailsDto);
                    }
                    else ShowAlertBox(Resx.TheIdIsNotValid, "Warning", "SportClassList.aspx");
                }
            }
        }
        private void LoadInitialData()
        {
            // The list box sits inside the drop-down's template, so it is found by id; if it is
            // not found, the weekday items are not loaded.
            var listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
            if (listBox != null)
            {
                listBox.Items.Clear();
                listBox.DataSource = WeekDayDto.GetData();
                listBox.DataBind();

            }

            // Only enabled zones are offered, sorted by name; a class whose saved zone has since
            // been disabled will not find that zone among the items.
            this.ASPxComboBoxAccessZones.DataSource = this.CrudService.GetAll<AccessZoneDto>().Where(x => x.Enable).OrderBy(x => x.Name).ToList();
            this.ASPxComboBoxAccessZones.DataBind();
        }
        private void loadLanguageResources()
        {
            PageHeaderLabel.Text = Resx.Classes;
            UpdateBreadcrumbText(Resx.Sport, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentSport", "SportClassList");

            ButtonBack.Text = Resx.Back;
            ButtonSave.Text = Resx.Save;

            ASPxLabelName.Text = Resx.Name;
            ASPxCheckBoxActive.Text = Resx.ActiveM;
        }
        private void BindDetails(SportClassDto SportClassDetailsDto)
        {
            this.ASPxTextBoxName.Text = SportClassDetailsDto.Name;
            this.ASPxTextBoxCode.Text = SportClassDetailsDto.Code;
            this.ASPxTextBoxDescription.Text = SportClassDetailsDto.Description;
            this.ASPxTimeEditStart.DateTime = SportClassDetailsDto.Start;
            this.ASPxTimeEditStop.DateTime = SportClassDetailsDto.Stop;
            this.ASPxCheckBoxActive.Checked = SportClassDetailsDto.Enable;
            this.ASPxSpinEditMaxClients.Value = SportClassDetailsDto.MaxUsers;
            // DaysWeek holds the same text that ButtonSave builds by joining the selected days
            // with ';'.
            this.SetValuesToDevExpressListBox(ASPxDropDownEdit1, "listBox", SportClassDetailsDto.DaysWeek);

            // The employee node is focused only when the class has one; otherwise the tree keeps
            // its own focus.
            if (SportClassDetailsDto.IdEmployees.HasValue)
            {
                this.SelectionTree.SetFocusedNode(SportClassDetailsDto.IdEmployees.Value);
            }
            this.ASPxComboBoxAccessZones.Value = SportClassDetailsDto.IdAccessZones;
        }
        #endregion

        #region ASPXEvents

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // IsNullOrEmpty lets a name made only of spaces through.
            if (string.IsNullOrEmpty(this.ASPxTextBoxName.Text))
            {
                ShowAlertBox(Resx.TheNameIsNotFilled, "Warning");
                return;
            }

            // The zone is checked through SelectedItem, so a class cannot be saved without one.
            if(this.ASPxComboBoxAccessZones.SelectedItem == null)
            {
                ShowAlertBox(Resx.SelectZone, "Warning");
                return;
            }

            // The mode is read again from the query string on each postback rather than kept from
            // the first request.
            bool bNew = Request.QueryString["id"] == null;

            Guid ClassesItemsGuid = bNew ? Guid.Empty : Guid.Parse(Request.QueryString["id"]);

            // In edit mode the record is reloaded from the store, so fields this form does not
            // show keep their stored values when Update runs.
            var SportClassDetailsDto = bNew ? new SportClassDto() : (TimeTrackLogic.Logic.CrudService.Get<SportClassDto>(ClassesItemsGuid));

            SportClassDetailsDto.Name = this.ASPxTextBoxName.Text;
            SportClassDetailsDto.Code = this.ASPxTextBoxCode.Text;
            SportClassDetailsDto.Description = this.ASPxTextBoxDescription.Text;
            SportClassDetailsDto.Enable = this.ASPxCheckBoxActive.Checked;
            SportClassDetailsDto.Start = this.ASPxTimeEditStart.DateTime;
            SportClassDetailsDto.Stop = this.ASPxTimeEditStop.DateTime;
            // An empty or unconvertible spin value is passed with 0 as the fallback.
            SportClassDetailsDto.MaxUsers = Conversions.GetInt(this.ASPxSpinEditMaxClients.Value, 0);
            SportClassDetailsDto.IdAccessZones = Conversions.GetGuid(this.ASPxComboBoxAccessZones.Value);

            // The selected weekdays are joined with ';', the form BindDetails reads back.
            SportClassDetailsDto.DaysWeek = GetDropDownSelectedValues(ASPxDropDownEdit1, "listBox", ";");

            // IdEmployees is set only when a tree node is focused; otherwise an existing class
            // keeps its stored employee and a new one keeps the DTO default.
            var focusedNode = this.SelectionTree.GetFocusedNode();
            if (focusedNode != null)
            {
                SportClassDetailsDto.IdEmployees = focusedNode.Id;
            }

            bool retSuccess;
            if (bNew)
            {
                retSuccess = TimeTrackLogic.Logic.CrudService.Add(SportClassDetailsDto); ;
            }
            else
            {
                retSuccess = TimeTrackLogic.Logic.CrudService.Update(SportClassDetailsDto);
            }

            // Success alerts redirect to the list; error alerts carry no target, so the user stays
            // on the form with the entered values.
            if (retSuccess)
            {
                if (bNew)
                    ShowAlertBox(Resx.SuccessfullyAdded, "Success", "SportClassList.aspx");
                else
                    ShowAlertBox(Resx.UpdateSuccessfullyM, "Success", "SportClassList.aspx");
            }
            else
            {
                if (bNew)
                    ShowAlertBox(Resx.ErrorAddingData, "Error");
                else
                    ShowAlertBox(Resx.ErrorUpdatingData, "Error");
            }
        }

        protected void ButtonBack_Click(object sender, EventArgs e)
        {
            // Leaves without saving; unsaved changes are dropped.
            this.Page.Response.Redirect("SportClassList.aspx");
        }
        #endregion

    }
}
