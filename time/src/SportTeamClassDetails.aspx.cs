/*
 * Edits one team class: its name, code and active flag, plus a multi-select list of enabled sport
 * classes for each weekday. On the first request the page checks access and fills all seven lists.
 * When the query string carries an id, it also loads the record and marks the stored selections.
 * Saving writes the record, then turns the seven selections into day rows, where row i holds the
 * i-th selected class of each day. It then reconciles those rows with the stored ones by position,
 * deleting, updating and adding as needed. The presence of the query-string id decides add or edit
 * mode in both Page_Load and ButtonSave_Click.
 */
#region usings

using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.infrastructure.notifications;
using track.resources.Resources.Localization;

#endregion

public partial class SportTeamClassDetails : BasePageExtended
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Access requires the sport module licence flag to be true; a missing logic object or
        // licence gives null, which the == true comparison turns into false, and the rest of the
        // load is skipped.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionsPortalAccessSportTeamClass, TimeTrackLogic?.fLicence?.ModuleSport == true))
        {
            return;
        }

        loadLanguageResources();

        // Loading runs only on the first GET; postbacks and callbacks skip it, because
        // LoadInitialData clears the list boxes and would wipe the user's selections before
        // ButtonSave_Click reads them.
        if (!IsCallback && !IsPostBack)
        {
            // Only a missing id means a new record; any present value, even an empty one, means
            // edit mode.
            var addMode = Request.QueryString["id"] == null;

            AddViewPageAudit("TeamClasses", "");

            // The lists must be filled before BindDetails, because it selects existing items by
            // value and would find nothing in an empty list.
            LoadInitialData();

            if (!addMode)
            {
                // An id that is not a Guid shows a warning pointing to the list page instead of
                // loading anything.
                if (Guid.TryParse(Request.QueryString["id"], out Guid Id))
                {
                    var SportTeamClassDetailsDto = TimeTrackLogic.Logic.CrudService
                        .Get<SportTeamClassDto>(Id);

                    if (SportTeamClassDetailsDto == null)
                    {
                        ShowAlertBox(Resx.ClassTeam + " " + Resx.NotFoundF, "Warning", "SportTeamClassList.aspx");
                        return;
                    }
                    BindDetails(SportTeamClassDetailsDto);
                }
                else
                {
                    ShowAlertBox(Resx.TheIdIsNotValid, "Warning", "SportTeamClassList.aspx");
                }
            }
        }
    }

    /// <summary>
    /// Fetches the enabled sport classes once, sorted by name, and binds that same list to every
    /// weekday's list box, each found by its listBox&lt;Day&gt; id inside its drop-down.
    /// </summary>
    private void LoadInitialData()
    {
        var classes = CrudService.GetAll<SportClassDto>()
            .Where(x => x.Enable)
            .OrderBy(x => x.Name)
            .ToList();

        LoadListBox((ASPxListBox)ASPxDropDownEditMonday.FindControl("listBoxMonday"), classes);
        LoadListBox((ASPxListBox)ASPxDropDownEditTuesday.FindControl("listBoxTuesday"), classes);
        LoadListBox((ASPxListBox)ASPxDropDownEditWednesday.FindControl("listBoxWednesday"), classes);
        LoadListBox((ASPxListBox)ASPxDropDownEditThursday.FindControl("listBoxThursday"), classes);
        LoadListBox((ASPxListBox)ASPxDropDownEditFriday.FindControl("listBoxFriday"), classes);
        LoadListBox((ASPxListBox)ASPxDropDownEditSaturday.FindControl("listBoxSaturday"), classes);
        LoadListBox((ASPxListBox)ASPxDropDownEditSunday.FindControl("listBoxSunday"), classes);
    }

    private void LoadListBox(ASPxListBox listBox, List<SportClassDto> classes)
    {
        // Clearing first leaves the box holding only the given classes.
        listBox.Items.Clear();
        listBox.DataSource = classes;
        listBox.DataBind();
    }

    /// <summary>
    /// Runs on every request, so the labels stay localized after postbacks too.
    /// </summary>
    private void loadLanguageResources()
    {
        PageHeaderLabel.Text = Resx.TeamClasses;
        UpdateBreadcrumbText(Resx.Sport, PageHeaderLabel.Text);
        SetActiveMenuItems("ParentSport", "SportTeamClassList");
        ButtonBack.Text = Resx.Back;
        ButtonSave.Text = Resx.Save;
        ASPxLabelName.Text = Resx.Name;
        ASPxLabelMonday.Text = Resx.Monday;
        ASPxLabelTuesday.Text = Resx.Tuesday;
        ASPxLabelWednesday.Text = Resx.Wednesday;
        ASPxLabelThursday.Text = Resx.Thursday;
        ASPxLabelFriday.Text = Resx.Friday;
        ASPxLabelSaturday.Text = Resx.Saturday;
        ASPxLabelSunday.Text = Resx.Sunday;
        ASPxCheckBoxActive.Text = Resx.ActiveM;
    }

    private void BindDetails(SportTeamClassDto SportTeamClassDetailsDto)
    {
        ASPxTextBoxName.Text = SportTeamClassDetailsDto.Name;
        ASPxTextBoxCode.Text = SportTeamClassDetailsDto.Code;
        ASPxCheckBoxActive.Checked = SportTeamClassDetailsDto.Enable;

        var sportTeamClassSportClasses = TimeTrackLogic.Logic.CrudService
            .GetByColumn<SportTeamClassSportClassDto>(SportTeamClassDetailsDto.IdSportTeamClasses, "idSportTeamClasses")
            .ToList();

        // The key does double duty: it builds the list box id and picks which day field of each
        // stored row to read.
        Dictionary<string, ASPxDropDownEdit> dropDownMap = new Dictionary<string, ASPxDropDownEdit>
        {
            { "Sunday", ASPxDropDownEditSunday },
            { "Monday", ASPxDropDownEditMonday },
            { "Tuesday", ASPxDropDownEditTuesday },
            { "Wednesday", ASPxDropDownEditWednesday },
            { "Thursday", ASPxDropDownEditThursday },
            { "Friday", ASPxDropDownEditFriday },
            { "Saturday", ASPxDropDownEditSaturday }
        };

        foreach (var kvp in dropDownMap)
        {
            ASPxListBox listBox = (ASPxListBox)kvp.Value.FindControl("listBox" + kvp.Key);
            // A day whose list box cannot be found is skipped instead of throwing.
            if (listBox == null) continue;

            // Clearing first makes the box reflect only the stored rows.
            listBox.UnselectAll();

            // Each stored row carries at most one class per day, so a day with three selected
            // classes is spread over three rows.
            foreach (var item in sportTeamClassSportClasses)
            {
                Guid? id = null;
                switch (kvp.Key)
                {
                    case "Sunday": id = item.Sun; break;
                    case "Monday": id = item.Mon; break;
                    case "Tuesday": id = item.Tue; break;
                    case "Wednesday": id = item.Wed; break;
                    case "Thursday": id = item.Thu; break;
                    case "Friday": id = item.Fri; break;
                    case "Saturday": id = item.Sat; break;
                }

                if (id != null)
                {
                    // A stored id with no matching item, such as a class that is not enabled and
                    // so was not loaded, is simply left unselected.
                    var listItem = listBox.Items.FindByValue(id);
                    if (listItem != null) listItem.Selected = true;
                }
            }
        }
    }

    protected void ButtonSave_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(ASPxTextBoxName.Text))
        {
            ShowAlertBox(Resx.TheNameIsNotFilled, "Warning", "");
            return;
        }

        // Mode is derived from the query string in the same way as in Page_Load.
        var addMode = Request.QueryString["id"] == null;

        // In edit mode the id goes through Guid.Parse, which throws FormatException for a value
        // that is not a Guid.
        var IdSportTeamClasses = addMode ? Guid.Empty : Guid.Parse(Request.QueryString["id"]);

        var SportTeamClassDetailsDto = addMode ? new SportTeamClassDto() : TimeTrackLogic.Logic.CrudService
                                .Get<SportTeamClassDto>(IdSportTeamClasses);

        SportTeamClassDetailsDto.Name = ASPxTextBoxName.Text;
        SportTeamClassDetailsDto.Code = ASPxTextBoxCode.Text;
        SportTeamClassDetailsDto.Enable = ASPxCheckBoxActive.Checked;


        bool Saved;

        if (addMode)
        {
            Saved = TimeTrackLogic.Logic.CrudService.Add(SportTeamClassDetailsDto);
        }
        else
        {
            Saved = TimeTrackLogic.Logic.CrudService.Update(SportTeamClassDetailsDto);
        }

        // Day rows are touched only after the team class itself was saved; if that save reports
        // failure, an error is shown and no rows change.
        if (Saved)
        {
            // Stored rows are sorted by creation time, with a missing time treated as earliest,
            // then by row id, so the positional comparison below sees them in a stable order.
            var listOldBd = addMode
                ? new List<SportTeamClassSportClassDto>()
                : TimeTrackLogic.Logic.CrudService
                    .GetByColumn<SportTeamClassSportClassDto>(SportTeamClassDetailsDto.IdSportTeamClasses, "idSportTeamClasses")
                    .OrderBy(x => x.CreatedAt ?? DateTime.MinValue)
                    .ThenBy(x => x.IdSportTeamClassesSportClasses)
                    .ToList();

            // Row i of the rebuilt list holds the i-th selected class of each day.
            var listRevit = BuildSportTeamClassList(SportTeamClassDetailsDto.IdSportTeamClasses).ToList();

            var toUpdate = new List<SportTeamClassSportClassDto>();
            var toAdd = new List<SportTeamClassSportClassDto>();
            var toRemove = new List<Guid>();

            // Rows are matched by position. With 3 stored rows and 2 rebuilt rows, min is 2: rows
            // 0 and 1 are compared and updated if any day differs, and stored row 2 is deleted.
            // With 2 stored rows and 4 rebuilt rows, rows 2 and 3 are added.
            int min = Math.Min(listOldBd.Count, listRevit.Count);

            // Atualiza/atualizar que existem somente
            for (int i = 0; i < min; i++)
            {
                // Only rows whose day values differ are written; the update keeps the stored row
                // id and takes all seven day values from the rebuilt row, so days the rebuilt row
                // leaves unset become unset.
                if (!LineEquals(listOldBd[i], listRevit[i]))
                {
                    var updatedLine = new SportTeamClassSportClassDto
                    {
                        IdSportTeamClassesSportClasses = listOldBd[i].IdSportTeamClassesSportClasses,
                        IdSportTeamClasses = SportTeamClassDetailsDto.IdSportTeamClasses,
                        Sun = listRevit[i].Sun,
                        Mon = listRevit[i].Mon,
                        Tue = listRevit[i].Tue,
                        Wed = listRevit[i].Wed,
                        Thu = listRevit[i].Thu,
                        Fri = listRevit[i].Fri,
                        Sat = listRevit[i].Sat,
                        UpdatedAt = DateTime.Now
                    };
                    toUpdate.Add(updatedLine);
                }
            }

            // Remove excedente do BD
            if (listOldBd.Count > listRevit.Count)
            {
                for (int i = listRevit.Count; i < listOldBd.Count; i++)
                {
                    toRemove.Add(listOldBd[i].IdSportTeamClassesSportClasses);
                }
            }

            // Adiciona os que estão na nova lista além do BD
            if (listRevit.Count > listOldBd.Count)
            {
                for (int i = listOldBd.Count; i < listRevit.Count; i++)
                {
                    // Added rows reuse the rebuilt objects and get the team class id and a
                    // creation time, which places them after older rows in the sort used on the
                    // next save.
                    var newLine = listRevit[i];
                    newLine.IdSportTeamClasses = SportTeamClassDetailsDto.IdSportTeamClasses;
                    newLine.CreatedAt = DateTime.Now;
                    toAdd.Add(newLine);
                }
            }

            // Aplica as alterações no BD
            foreach (var id in toRemove)
            {
                // Changes are applied in a fixed order: deletes, then updates, then adds, each as
                // its own CrudService call.
                TimeTrackLogic.Logic.CrudService.Delete<SportTeamClassSportClassDto>(id);
            }

            foreach (var item in toUpdate)
            {
                TimeTrackLogic.Logic.CrudService.Update(item);
            }

            foreach (var item in toAdd)
            {
                TimeTrackLogic.Logic.CrudService.Add(item);
            }

            if (addMode)
            {
                ShowAlertBox(Resx.SuccessfullyAdded, "Success", "SportTeamClassList.aspx");
            }
            else
            {
                ShowAlertBox(Resx.UpdateSuccessfullyM, "Success", "SportTeamClassList.aspx");
            }

        }
        else
        {
            if (addMode)
            {
                ShowAlertBox(Resx.ErrorAddingData, "Error", "");
            }
            else
            {
                ShowAlertBox(Resx.ErrorUpdatingData, "Error", "");
            }
        }

        // Compares only the seven day values, so row ids and timestamps never trigger an update;
        // object.Equals treats two nulls as equal.
        bool LineEquals(SportTeamClassSportClassDto dbLine, SportTeamClassSportClassDto revitLine)
        {
            return
                Equals(dbLine.Sun, revitLine.Sun) &&
                Equals(dbLine.Mon, revitLine.Mon) &&
                Equals(dbLine.Tue, revitLine.Tue) &&
                Equals(dbLine.Wed, revitLine.Wed) &&
                Equals(dbLine.Thu, revitLine.Thu) &&
                Equals(dbLine.Fri, revitLine.Fri) &&
                Equals(dbLine.Sat, revitLine.Sat);
        }
    }

    /// <summary>
    /// Reads each day's selected values in list order and uses the longest day as the row count.
    /// For example, Monday A, B, C and Tuesday D give three rows: Monday A with Tuesday D, then
    /// Monday B alone, then Monday C alone. With no selections at all it returns an empty list, so
    /// saving deletes every stored row.
    /// </summary>
    private List<SportTeamClassSportClassDto> BuildSportTeamClassList(Guid IdSportTeamClasses)
    {
        Dictionary<string, ASPxDropDownEdit> dropDownMap = new Dictionary<string, ASPxDropDownEdit>
        {
            { "Sunday", ASPxDropDownEditSunday },
            { "Monday", ASPxDropDownEditMonday },
            { "Tuesday", ASPxDropDownEditTuesday },
            { "Wednesday", ASPxDropDownEditWednesday },
            { "Thursday", ASPxDropDownEditThursday },
            { "Friday", ASPxDropDownEditFriday },
            { "Saturday", ASPxDropDownEditSaturday }
        };

        // Every day starts with an empty list, so the index checks below still work for a day
        // whose list box is missing.
        Dictionary<string, List<Guid>> selectedByDay = new Dictionary<string, List<Guid>>
        {
            { "Sunday", new List<Guid>() },
            { "Monday", new List<Guid>() },
            { "Tuesday", new List<Guid>() },
            { "Wednesday", new List<Guid>() },
            { "Thursday", new List<Guid>() },
            { "Friday", new List<Guid>() },
            { "Saturday", new List<Guid>() }
        };

        int maxItems = 0;

        foreach (var kvp in dropDownMap)
        {
            ASPxListBox listBox = (ASPxListBox)kvp.Value.FindControl("listBox" + kvp.Key);
            if (listBox != null)
            {
                // The string form of each selected value must be a Guid, or Guid.Parse throws
                // FormatException.
                var selectedIds = listBox.SelectedValues
                    .Cast<object>()
                    .Select(x => Guid.Parse(x.ToString()))
                    .ToList();

                selectedByDay[kvp.Key] = selectedIds;

                if (selectedIds.Count > maxItems)
                    maxItems = selectedIds.Count;
            }
        }

        var result = new List<SportTeamClassSportClassDto>();

        for (int i = 0; i < maxItems; i++)
        {
            var item = new SportTeamClassSportClassDto
            {
                IdSportTeamClasses = IdSportTeamClasses
            };


            // Propriedades para cada dia; a linha é sempre criada
            if (i < selectedByDay["Sunday"].Count) item.Sun = selectedByDay["Sunday"][i];
            if (i < selectedByDay["Monday"].Count) item.Mon = selectedByDay["Monday"][i];
            if (i < selectedByDay["Tuesday"].Count) item.Tue = selectedByDay["Tuesday"][i];
            if (i < selectedByDay["Wednesday"].Count) item.Wed = selectedByDay["Wednesday"][i];
            if (i < selectedByDay["Thursday"].Count) item.Thu = selectedByDay["Thursday"][i];
            if (i < selectedByDay["Friday"].Count) item.Fri = selectedByDay["Friday"][i];
            if (i < selectedByDay["Saturday"].Count) item.Sat = selectedByDay["Saturday"][i];

            result.Add(item);
        }

        return result;
    }


    /// <summary>
    /// Leaves without saving anything.
    /// </summary>
    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        this.Page.Response.Redirect("SportTeamClassList.aspx");
    }
}
