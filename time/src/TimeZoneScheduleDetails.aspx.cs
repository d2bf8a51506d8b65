/*
 * Edits one weekly schedule (a TimeZoneDto) and its rows of per-day access schedules. On first
 * load it binds every enabled AccessScheduleDto into eight day list boxes (Monday to Sunday plus
 * Holiday). When an id is given, it then ticks the schedules that the stored rows use for each
 * day. Saving writes the name and active flag first, then turns the current selections into rows
 * with BuildTimeZoneScheduleList and reconciles them with the stored rows by position, deleting,
 * updating and inserting as needed. The option query value picks the permission, licence module,
 * breadcrumb and menu for the visitors, sport or access control area.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.domain;
using track.domain.Entities;
using Resources = track.resources.Resources.Localization.Resx;

public partial class TimeZoneScheduleDetails : BasePageExtended
{
    /// <summary>
    /// Area selector from the query string: "1" is visitors, "2" is sport, and anything else, or no
    /// value, is access control. It is set in Page_Load before loadLanguageResources reads it.
    /// </summary>
    private string option;

    protected void Page_Load(object sender, EventArgs e)
    {
        option = Request.QueryString["option"] != null ? Request.QueryString["option"].ToString() : "0";
        Guid? idFunction = option == "1" ? AppIdentifiers.idFunctionsPortalAccessVisitorsWeeklySchedule : option == "2" ? AppIdentifiers.idFunctionsPortalAccessSportWeekSchedule : AppIdentifiers.idFunctionsPortalAccessAccessControlWeeklySchedule;
        // Options 1 and 2 also require the matching licence module, while the access control area
        // only checks the function permission.
        bool isModuleActive = option == "1" ? TimeTrackLogic?.fLicence?.ModuleVisitors == true : option == "2" ? TimeTrackLogic?.fLicence?.ModuleSport == true : true;
        if (!ValidateUserAccess(idFunction, isModuleActive))
            return;

        loadLanguageResources();
        // Lists and values are bound only on the first GET, so a postback does not overwrite the
        // user's selections with stored values before ButtonSave_Click reads them.
        if (!IsCallback && !IsPostBack)
        {
            // No id means a new schedule. An id that is not a Guid, or a Guid with no stored
            // record, shows a warning that leads back to the list.
            bool isNew = Request.QueryString["id"] == null;

            AddViewPageAudit("WeeklySchedule", "");
            // Must run before BindDetails, which selects items by value and can only find items
            // already bound into the list boxes.
            LoadInitialData();
            if (!isNew)
            {
                Guid id;
                if (Guid.TryParse(Request.QueryString["id"], out id))
                {
                    var scheduleTimeZoneDetails = TimeTrackLogic.Logic.CrudService.Get<TimeZoneDto>(id);
                    if (scheduleTimeZoneDetails == null)
                    {
                        ShowAlertBox(Resources.Schedule + " " + Resources.NotFoundM, "Warning", "TimeZoneScheduleList.aspx");
                        return;
                    }

                    BindDetails(scheduleTimeZoneDetails);
                    return;
                }

                ShowAlertBox(Resources.TheIdIsNotValid, "Warning", "TimeZoneScheduleList.aspx");
                return;
            }
        }
    }

    private void LoadInitialData()
    {
        // Only enabled access schedules, sorted by name, are offered, and the same list feeds all
        // eight day boxes. A stored row that points at a disabled schedule therefore finds no item
        // and stays unselected in BindDetails.
        List<AccessScheduleDto> schedules = CrudService.GetAll<AccessScheduleDto>().Where(x => x.Enable == true).OrderBy(x => x.Name).ToList();
        LoadListBox((ASPxListBox)ASPxDropDownEditMonday.FindControl("listBoxMonday"), schedules);
        LoadListBox((ASPxListBox)ASPxDropDownEditTuesday.FindControl("listBoxTuesday"), schedules);
        LoadListBox((ASPxListBox)ASPxDropDownEditWednesday.FindControl("listBoxWednesday"), schedules);
        LoadListBox((ASPxListBox)ASPxDropDownEditThursday.FindControl("listBoxThursday"), schedules);
        LoadListBox((ASPxListBox)ASPxDropDownEditFriday.FindControl("listBoxFriday"), schedules);
        LoadListBox((ASPxListBox)ASPxDropDownEditSaturday.FindControl("listBoxSaturday"), schedules);
        LoadListBox((ASPxListBox)ASPxDropDownEditSunday.FindControl("listBoxSunday"), schedules);
        LoadListBox((ASPxListBox)ASPxDropDownEditHoliday.FindControl("listBoxHoliday"), schedules);
    }

    private void LoadListBox(ASPxListBox listBox, List<AccessScheduleDto> schedules)
    {
        // Existing items are cleared before binding, so repeated loads do not add duplicate
        // entries.
        listBox.Items.Clear();
        listBox.DataSource = schedules;
        listBox.DataBind();
    }

    /// <summary>
    /// Runs on every request, including postbacks, so the localized texts, breadcrumb and active
    /// menu item are always set for the chosen option.
    /// </summary>
    private void loadLanguageResources()
    {
        PageHeaderLabel.Text = Resources.WeeklySchedule;

        if (option == "1")
        {
            UpdateBreadcrumbText(Resources.Visitors, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentVisitors", "VisitorsWeeklySchedule");
        }
        else if (option == "2")
        {
            UpdateBreadcrumbText(Resources.Sport, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentSport", "SportWeeklySchedule");
        }
        else
        {
            UpdateBreadcrumbText(Resources.AccessManagement, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentAccessControl", "WeeklySchedule");
        }

        ButtonBack.Text = Resources.Back;
        ButtonSave.Text = Resources.Save;
        ASPxLabelName.Text = Resources.Name;
        ASPxLabelMonday.Text = Resources.Monday;
        ASPxLabelTuesday.Text = Resources.Tuesday;
        ASPxLabelWednesday.Text = Resources.Wednesday;
        ASPxLabelThursday.Text = Resources.Thursday;
        ASPxLabelFriday.Text = Resources.Friday;
        ASPxLabelSaturday.Text = Resources.Saturday;
        ASPxLabelSunday.Text = Resources.Sunday;
        ASPxLabelHoliday.Text = Resources.Holiday;
        ASPxCheckBoxActive.Text = Resources.ActiveM;
    }

    /// <summary>
    /// Shows a stored weekly schedule by setting the name and active flag, then, for each day,
    /// selecting every access schedule found in that day's column of any stored row. Only the set
    /// of schedules per day reaches the UI, not the row layout. For example, rows (Mon=A) and
    /// (Mon=B, Tue=C) select A and B for Monday and C for Tuesday.
    /// </summary>
    private void BindDetails(TimeZoneDto TimeZoneScheduleDetailsDto)
    {
        ASPxTextBoxName.Text = TimeZoneScheduleDetailsDto.Name;
        ASPxCheckBoxActive.Checked = TimeZoneScheduleDetailsDto.Active;

        List<TimeZoneScheduleDto> scheduleDetails = TimeTrackLogic.Logic.CrudService.GetByColumn<TimeZoneScheduleDto>(TimeZoneScheduleDetailsDto.IdTimeZones, "idTimeZones").ToList();
        Dictionary<string, ASPxDropDownEdit> dropDowns = new Dictionary<string, ASPxDropDownEdit>
        {
            { "Sunday", ASPxDropDownEditSunday },
            { "Monday", ASPxDropDownEditMonday },
            { "Tuesday", ASPxDropDownEditTuesday },
            { "Wednesday", ASPxDropDownEditWednesday },
            { "Thursday", ASPxDropDownEditThursday },
            { "Friday", ASPxDropDownEditFriday },
            { "Saturday", ASPxDropDownEditSaturday },
            { "Holiday", ASPxDropDownEditHoliday }
        };

        foreach (var drop in dropDowns)
        {
            // The list box sits inside the drop-down and is found by "listBox" plus the day key,
            // so these keys must match the control ids. A box that is not found is skipped.
            ASPxListBox listBox = (ASPxListBox)drop.Value.FindControl("listBox" + drop.Key);
            if (listBox != null)
            {
                // Clears any earlier selection so that only the stored schedules end up ticked.
                listBox.UnselectAll();

                foreach (var detail in scheduleDetails)
                {
                    Guid? accessScheduleId = null;

                    // Map each day to the respective field in the database
                    switch (drop.Key)
                    {
                        case "Sunday":
                            accessScheduleId = detail.Sun;
                            break;
                        case "Monday":
                            accessScheduleId = detail.Mon;
                            break;
                        case "Tuesday":
                            accessScheduleId = detail.Tue;
                            break;
                        case "Wednesday":
                            accessScheduleId = detail.Wed;
                            break;
                        case "Thursday":
                            accessScheduleId = detail.Thu;
                            break;
                        case "Friday":
                            accessScheduleId = detail.Fri;
                            break;
                        case "Saturday":
                            accessScheduleId = detail.Sat;
                            break;
                        case "Holiday":
                            accessScheduleId = detail.Hol;
                            break;
                    }

                    // Empty day cells (null) are skipped, and an id that is not among the bound
                    // items is ignored.
                    if (accessScheduleId.HasValue)
                    {
                        // Try to find the item in the listBox by its value
                        ListEditItem item = listBox.Items.FindByValue(accessScheduleId);
                        if (item != null)
                        {
                            item.Selected = true;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Saves in two phases: first the TimeZoneDto itself, then, only if that succeeds, its schedule
    /// rows. An empty name stops the save before anything is written.
    /// </summary>
    protected void ButtonSave_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(ASPxTextBoxName.Text))
        {
            ShowAlertBox(Resources.TheNameIsNotFilled, "Warning");
            return;
        }

        // Edit mode depends only on whether the id query value is present. This is the same id
        // that Page_Load validated on first load.
        bool isAdd = Request.QueryString["id"] == null;
        Guid id = isAdd ? Guid.Empty : Guid.Parse(Request.QueryString["id"]);

        // In edit mode the stored record is reloaded, so only the name and active flag change on
        // it.
        var timeZone = isAdd ? new TimeZoneDto() : TimeTrackLogic.Logic.CrudService.Get<TimeZoneDto>(id);
        timeZone.Name = ASPxTextBoxName.Text;
        timeZone.Active = ASPxCheckBoxActive.Checked;
        bool result;
        if (isAdd) result = TimeTrackLogic.Logic.CrudService.Add(timeZone);
        else result = TimeTrackLogic.Logic.CrudService.Update(timeZone);

        if (result)
        {
            // Rows built from the current list box selections, tagged with the time zone's id.
            var currentList = BuildTimeZoneScheduleList(timeZone.IdTimeZones);

            // Stored rows are sorted by creation time (missing times first), then by id. This
            // gives a stable order, so the same positions pair up with the rebuilt rows on each
            // save.
            var oldList = (isAdd
                ? new List<TimeZoneScheduleDto>()
                : TimeTrackLogic.Logic.CrudService.GetByColumn<TimeZoneScheduleDto>(timeZone.IdTimeZones, "idTimeZones").ToList())
                .OrderBy(x => x.CreatedAt ?? DateTime.MinValue)
                .ThenBy(x => x.IdTimeZonesSchedules)
                .ToList();

            // Rows are matched by index, not by content. For example, 3 stored and 2 rebuilt rows
            // compare indexes 0 and 1, update those that differ, and delete the third. With 2
            // stored and 4 rebuilt rows, the first 2 are compared and the last 2 are inserted.
            int minCount = Math.Min(oldList.Count, currentList.Count);
            var toUpdate = new List<TimeZoneScheduleDto>();
            var toInsert = new List<TimeZoneScheduleDto>();
            var toDelete = new List<Guid>();

            // Compare lines
            for (int i = 0; i < minCount; i++)
            {
                if (!LineEquals(oldList[i], currentList[i]))
                {
                    // The update keeps the stored row's id and replaces all eight day values, so a
                    // day emptied in the UI becomes null in that row.
                    var item = new TimeZoneScheduleDto
                    {
                        IdTimeZonesSchedules = oldList[i].IdTimeZonesSchedules,
                        IdTimeZones = timeZone.IdTimeZones,
                        Sun = currentList[i].Sun,
                        Mon = currentList[i].Mon,
                        Tue = currentList[i].Tue,
                        Wed = currentList[i].Wed,
                        Thu = currentList[i].Thu,
                        Fri = currentList[i].Fri,
                        Sat = currentList[i].Sat,
                        Hol = currentList[i].Hol,
                        UpdatedAt = DateTime.Now
                    };
                    toUpdate.Add(item);
                }
            }

            // If there are more current items than old ones, insert the rest
            if (currentList.Count > oldList.Count)
            {
                for (int i = oldList.Count; i < currentList.Count; i++)
                {
                    // Inserted rows are the rebuilt objects themselves, stamped here with the time
                    // zone id and the creation time.
                    var item = currentList[i];
                    item.IdTimeZones = timeZone.IdTimeZones;
                    item.CreatedAt = DateTime.Now;
                    toInsert.Add(item);
                }
            }
            else if (oldList.Count > currentList.Count) // If there are more old items than new ones, check the rest to delete
            {
                for (int i = currentList.Count; i < oldList.Count; i++)
                {
                    toDelete.Add(oldList[i].IdTimeZonesSchedules);
                }
            }

            // Execute deletions
            foreach (var deleteId in toDelete)
            {
                // Deletions run before updates and inserts. At most one of the delete and insert
                // lists is non-empty, because they come from the two exclusive branches above.
                TimeTrackLogic.Logic.CrudService.Delete<TimeZoneScheduleDto>(deleteId);
            }

            // Execute updates
            foreach (var item in toUpdate)
            {
                TimeTrackLogic.Logic.CrudService.Update<TimeZoneScheduleDto>(item);
            }

            // Execute inserts
            foreach (var item in toInsert)
            {
                TimeTrackLogic.Logic.CrudService.Add<TimeZoneScheduleDto>(item);
            }

            // Both success alerts lead back to the list page.
            if (isAdd)
            {
                ShowAlertBox(Resources.SuccessfullyAdded, "Success", "TimeZoneScheduleList.aspx");
            }
            else
            {
                ShowAlertBox(Resources.UpdateSuccessfullyM, "Success", "TimeZoneScheduleList.aspx");
            }

            // Compares only the eight day values and ignores ids and timestamps, so a row whose
            // days are unchanged causes no write.
            bool LineEquals(TimeZoneScheduleDto left, TimeZoneScheduleDto right)
            {
                return left.Sun == right.Sun &&
                       left.Mon == right.Mon &&
                       left.Tue == right.Tue &&
                       left.Wed == right.Wed &&
                       left.Thu == right.Thu &&
                       left.Fri == right.Fri &&
                       left.Sat == right.Sat &&
                       left.Hol == right.Hol;
            }
        }
        else
        {
            // When the time zone itself fails to save, no schedule rows are touched.
            if (isAdd)
            {
                ShowAlertBox(Resources.ErrorAddingData, "Error");
            }
            else
            {
                ShowAlertBox(Resources.ErrorUpdatingData, "Error");
            }
        }
    }

    /// <summary>
    /// Transposes the per-day selections into rows: row i holds the i-th selected schedule of each
    /// day, and a day with fewer selections stays null from there on. For example, Monday A, B and
    /// Tuesday C give maxLines 2, producing row 0 (Mon=A, Tue=C) and row 1 (Mon=B). With nothing
    /// selected the list is empty, so saving an existing schedule deletes all its stored rows.
    /// </summary>
    private List<TimeZoneScheduleDto> BuildTimeZoneScheduleList(Guid idTimeZones)
    {
        // Dictionary to map the drop-down menus to their corresponding days
        Dictionary<string, ASPxDropDownEdit> dropDowns = new Dictionary<string, ASPxDropDownEdit>
        {
            { "Sunday", ASPxDropDownEditSunday },
            { "Monday", ASPxDropDownEditMonday },
            { "Tuesday", ASPxDropDownEditTuesday },
            { "Wednesday", ASPxDropDownEditWednesday },
            { "Thursday", ASPxDropDownEditThursday },
            { "Friday", ASPxDropDownEditFriday },
            { "Saturday", ASPxDropDownEditSaturday },
            { "Holiday", ASPxDropDownEditHoliday }
        };

        // Dictionary to store the selected items for each day
        Dictionary<string, List<Guid>> daySelections = new Dictionary<string, List<Guid>>
        {
            { "Sunday", new List<Guid>() },
            { "Monday", new List<Guid>() },
            { "Tuesday", new List<Guid>() },
            { "Wednesday", new List<Guid>() },
            { "Thursday", new List<Guid>() },
            { "Friday", new List<Guid>() },
            { "Saturday", new List<Guid>() },
            { "Holiday", new List<Guid>() }
        };

        int maxLines = 0;

        // Iterate through each drop-down to get the selected items
        foreach (var drop in dropDowns)
        {
            ASPxListBox listBox = (ASPxListBox)drop.Value.FindControl("listBox" + drop.Key);
            if (listBox != null)
            {
                // Selected values are parsed as Guids in the order SelectedValues returns them,
                // and that order decides which row each one lands in.
                List<Guid> selectedItems = listBox.SelectedValues.Cast<object>().Select(x => Guid.Parse(x.ToString())).ToList();
                daySelections[drop.Key] = selectedItems;

                // Find the maximum number of selected items among the days
                if (selectedItems.Count > maxLines)
                {
                    maxLines = selectedItems.Count;
                }
            }
        }

        // Create the list of TimeZoneScheduleDto to insert into the database
        List<TimeZoneScheduleDto> timeZoneScheduleList = new List<TimeZoneScheduleDto>();

        // Use the maxLines to create corresponding lines
        for (int i = 0; i < maxLines; i++)
        {
            var tzSchedule = new TimeZoneScheduleDto
            {
                IdTimeZones = idTimeZones,
            };

            // Assign the items to the respective days, ensuring that if there is no item, it remains null
            if (i < daySelections["Sunday"].Count)
                tzSchedule.Sun = daySelections["Sunday"][i];
            if (i < daySelections["Monday"].Count)
                tzSchedule.Mon = daySelections["Monday"][i];
            if (i < daySelections["Tuesday"].Count)
                tzSchedule.Tue = daySelections["Tuesday"][i];
            if (i < daySelections["Wednesday"].Count)
                tzSchedule.Wed = daySelections["Wednesday"][i];
            if (i < daySelections["Thursday"].Count)
                tzSchedule.Thu = daySelections["Thursday"][i];
            if (i < daySelections["Friday"].Count)
                tzSchedule.Fri = daySelections["Friday"][i];
            if (i < daySelections["Saturday"].Count)
                tzSchedule.Sat = daySelections["Saturday"][i];
            if (i < daySelections["Holiday"].Count)
                tzSchedule.Hol = daySelections["Holiday"][i];

            timeZoneScheduleList.Add(tzSchedule);
        }

        return timeZoneScheduleList;
    }

    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        // Returns to the list without saving.
        Page.Response.Redirect("TimeZoneScheduleList.aspx");
    }
}
