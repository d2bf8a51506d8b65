/*
 * Handles the grid and button events on the employee details page that maintain the employee's
 * training records, RFID cards, vehicle plates, AI planning parameters and AI allowed schedules,
 * plus photo upload and QR code generation. Each grid handler writes the change through
 * Logic.CrudService, mirrors it in the matching list on EmployeeAggregate, cancels the grid's
 * built-in operation and rebinds through the matching Bind method. EmployeeAggregate is therefore
 * the state every handler reads and writes. The validating handlers run before insert and update
 * and fill e.Errors and e.RowError. The photo upload saves a scaled JPEG and records its URL in
 * the sessionPhoto fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.export.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using DevExpress.Data;
using track.application.Dtos.Aggregates;
using Resources = track.resources.Resources;

public partial class EmployeeDetails : BasePageExtended
{
    #region Training

    protected void ASPxButtonDeleteTraining_Click(object sender, EventArgs e)
    {
        try
        {
            // GetSelectedFieldValues yields one IdTraining value per selected row; with nothing
            // selected the list is empty and the user is only warned.
            List<object> selectedFieldValues = ASPxGridViewTraining.GetSelectedFieldValues("IdTraining");

            if (selectedFieldValues.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouHaveToChooseALineToDelete);
                return;
            }

            // Turns false when any CrudService.Delete reports failure, which suppresses the
            // success alert; the failed row stays in TrainingList, so the rebound grid still shows
            // it.
            var allDeleted = true;

            foreach (var item in selectedFieldValues)
            {
                // Keys arrive as objects and are converted through their string form; a malformed
                // value throws and is caught below.
                Guid idToDelete = Guid.Parse(item.ToString());

                // Only rows present in the cached list are deleted; a selected key with no match
                // is skipped without touching allDeleted.
                TrainingDto item2 = EmployeeAggregate.TrainingList.FirstOrDefault(x => x.IdTraining == idToDelete);
                if (item2 != null)
                {
                    if (Logic.CrudService.Delete<TrainingDto>(idToDelete))
                        EmployeeAggregate.TrainingList.Remove(item2);
                    else
                        allDeleted = false;
                }
            }

            if (allDeleted)
                ShowAlertBox(string.Format(Resources.Localization.Resx.DeletedSuccessfullyPersonalized, Resources.Localization.Resx.CityOfWork), "Success");
            // Rebinding runs even after a partial failure, so the grid matches TrainingList.
            BindTraining();
        }
        catch (Exception ex)
        {
            // Exceptions are only logged: the user sees no alert and the grid is not rebound.
            AppLog.Log.Error("Error delete Training! ", ex);
        }
    }

    #endregion

    #region UploadControl

    protected void UploadControl_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
    {
        // The string returned by SavePostedFile becomes the callback data sent back to the client:
        // the new photo URL, or empty when the file was invalid.
        e.CallbackData = SavePostedFile(e.UploadedFile);
    }

    protected string SavePostedFile(DevExpress.Web.UploadedFile uploadedFile)
    {
        // An invalid upload yields an empty callback string and leaves the photo fields unchanged.
        if (!uploadedFile.IsValid)
            return string.Empty;

        string filePrefix = "emp";
        // Path.GetFileName drops any directory part of the client-supplied name. Example: employee
        // Number 42 uploading "me.png" gives "emp42.me.png".
        string fileSuffix = EmployeeAggregate.Employee.Number + "." + Path.GetFileName(uploadedFile.FileName);
        string fileName = filePrefix + fileSuffix;
        // The same employee and file name map to the same path, so a re-upload overwrites the
        // earlier picture.
        string fileFinalPath = Path.Combine(TimeTrackLogic.PicturesPath, fileName);

        bool imageMaximumSize;
        // The upload stream is decoded into a Bitmap and passed through ImageHelper.ScaleImage. A
        // stream that is not an image makes Image.FromStream throw, and nothing in this method
        // catches it.
        Bitmap bitmap = ImageHelper.ScaleImage(new Bitmap(System.Drawing.Image.FromStream(uploadedFile.FileContent)), out imageMaximumSize);

        // The file is always encoded as JPEG whatever its extension, so "emp42.me.png" holds JPEG
        // data.
        bitmap.Save(fileFinalPath, ImageFormat.Jpeg);


        //force browser to get updated image instead of showing cached one when originally image is overwritten
        Guid newGuid = Guid.NewGuid();
        // A 16-byte GUID encodes to 24 Base64 characters ending in "==", so after the removals
        // below the token is at most 22 characters.
        string Base64String = Convert.ToBase64String(newGuid.ToByteArray());
        Base64String = Base64String.Replace("=", "");
        // A "+" would be read as a space in a query string, so it is stripped along with the
        // padding.
        Base64String = Base64String.Replace("+", "");

        // The URL is PicturesUrl plus the file name plus "?r=" and the token; the query part
        // changes on every upload while the file name stays the same.
        sessionPhotoPath = TimeTrackLogic.PicturesUrl + fileName + "?r=" + Base64String;
        sessionPhotoFileName = fileName;
        // Marks the photo as changed and keeps the scaled bitmap in photo for later use on the
        // page.
        sessionPhotoChanged = true;

        photo = bitmap;
        // The image control points at the same URL, so it shows the new picture on this round
        // trip.
        ASPxImagePhoto.ImageUrl = sessionPhotoPath;

        return sessionPhotoPath;
    }
    #endregion

    #region RfidCards

    protected void ASPxGridViewRfidCard_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        var rfidCard = new RfidCardDto();
        // RowValidating rejects a null Number, so ToString here assumes it is present; the
        // optional text fields fall back to empty strings rather than null.
        rfidCard.Number = e.NewValues["Number"].ToString();
        rfidCard.Active = Convert.ToBoolean(e.NewValues["Active"]);
        rfidCard.CustomID = Conversions.GetInt(e.NewValues["CustomID"], 0);
        // The device type comes from AppIdentifiers, not from the form.
        rfidCard.IdDevicesType = track.domain.AppIdentifiers.idDevicesType;
        rfidCard.OriginalNumber = e.NewValues["OriginalNumber"] == null ? string.Empty : e.NewValues["OriginalNumber"].ToString();
        rfidCard.Balance = e.NewValues["Balance"] == null ? string.Empty : e.NewValues["Balance"].ToString();
        rfidCard.NumberIntegration = e.NewValues["NumberIntegration"] == null ? string.Empty : e.NewValues["NumberIntegration"].ToString();


        // The link row and the cached list are only touched when the card itself was saved; the
        // link uses the IdRfidCards the card holds once Add returns.
        if (Logic.CrudService.Add<RfidCardDto>(rfidCard))
        {
            EmployeeRfidCardDto empCard = new EmployeeRfidCardDto();
            empCard.IdRfidCards = rfidCard.IdRfidCards;
            empCard.IdEmployees = EmployeeAggregate.Employee.IdEmployees;
            Logic.CrudService.Add<EmployeeRfidCardDto>(empCard);

            EmployeeAggregate.RfidCardList.Add(rfidCard);
        }

        // Cancelling stops the grid from running its own insert, since the data was written above;
        // CancelEdit closes the edit form and BindRfidCard refreshes the grid from RfidCardList.
        e.Cancel = true;
        ASPxGridViewRfidCards.CancelEdit();
        BindRfidCard();
    }
    protected void ASPxGridViewRfidCard_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // The grid key is cast directly, so the IdRfidCards key value must be a Guid.
        Guid id = (Guid)e.Keys["IdRfidCards"];

        RfidCardDto item = EmployeeAggregate.RfidCardList.FirstOrDefault(x => x.IdRfidCards == id);
        if (item != null)
        {
            // Removes the card first, then every EmployeeRfidCardDto whose idRfidCards column
            // equals the card id; the list entry is removed without checking either result.
            Logic.CrudService.Delete<RfidCardDto>(id);
            Logic.CrudService.DeleteByColumn<EmployeeRfidCardDto>(id, "idRfidCards");

            EmployeeAggregate.RfidCardList.Remove(item);


        }

        e.Cancel = true;
        BindRfidCard();
    }
    protected void ASPxGridViewRfidCard_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdRfidCards"];
        RfidCardDto item = EmployeeAggregate.RfidCardList.FirstOrDefault(x => x.IdRfidCards == id);
        if (item != null)
        {
            // Edits the cached DTO in place, so RfidCardList reflects the change along with the
            // Update call; empty optional fields become empty strings.
            item.Number = e.NewValues["Number"].ToString();
            item.Active = Convert.ToBoolean(e.NewValues["Active"]);
            item.CustomID = Conversions.GetInt(e.NewValues["CustomID"], 0);
            item.IdDevicesType = track.domain.AppIdentifiers.idDevicesType;
            item.OriginalNumber = e.NewValues["OriginalNumber"] == null ? string.Empty : e.NewValues["OriginalNumber"].ToString();
            item.Balance = e.NewValues["Balance"] == null ? string.Empty : e.NewValues["Balance"].ToString();
            item.NumberIntegration = e.NewValues["NumberIntegration"] == null ? string.Empty : e.NewValues["NumberIntegration"].ToString();

            Logic.CrudService.Update<RfidCardDto>(item);
        }

        e.Cancel = true;
        ASPxGridViewRfidCards.CancelEdit();
        BindRfidCard();
    }
    protected void ASPxGridViewRfidCard_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // Number and Active are both required; each missing one adds a cell error and appends a
        // sentence to the row error, so two missing fields give two sentences.
        if (e.NewValues["Number"] == null)
        {
            e.Errors[ASPxGridViewRfidCards.Columns["Number"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewRfidCards.Columns["Number"].Caption + "' é obrigatório. ";
        }
        if (e.NewValues["Active"] == null)
        {
            e.Errors[ASPxGridViewRfidCards.Columns["Active"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewRfidCards.Columns["Active"].Caption + "' é obrigatório. ";
        }

        if (e.NewValues["Number"] != null)
        {
            // IsNewRowEditing tells insert from update, which decides whether the employee's own
            // link counts as a duplicate.
            bool insert = ((ASPxGridView)sender).IsNewRowEditing;
            string newCardNumber = e.NewValues["Number"].ToString();

            var exists = Logic.BiometricRepository.GetEmployeeRfidCardDtoByCard(newCardNumber);
            if (exists != null && exists.Count > 0)
            {
                // The first link that triggers an error ends validation. Example: on insert, a
                // card already linked to this employee fails with the already-associated message,
                // while on update it passes; a link to any other employee fails in both cases. On
                // insert, if this employee's link comes first in the list, its message is the one
                // shown.
                foreach (EmployeeRfidCardDto cardExists in exists)
                {
                    if (cardExists.IdEmployees != EmployeeAggregate.Employee.IdEmployees)
                    {
                        e.Errors[ASPxGridViewRfidCards.Columns["Number"]] = "O cartão já se encontra associado a outro funcionário!";
                        e.RowError += "O cartão já se encontra associado a outro funcionário!";
                        return;
                    }
                    else if (insert)
                    {
                        e.Errors[ASPxGridViewRfidCards.Columns["Number"]] = "O cartão já se encontra associado!";
                        e.RowError += "O cartão já se encontra associado!";
                        return;
                    }
                }
            }
        }
    }
    protected void ASPxGridViewRfidCard_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
    {
        // New cards start active.
        e.NewValues["Active"] = true;
    }

    protected void ASPxButtonDeleteRfidCard_Click(object sender, EventArgs e)
    {
        try
        {
            List<object> selectedFieldValues = ASPxGridViewRfidCards.GetSelectedFieldValues("IdRfidCards");

            if (selectedFieldValues.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouHaveToChooseALineToDelete);
                return;
            }
            foreach (var item in selectedFieldValues)
            {
                Guid idToDelete = Guid.Parse(item.ToString());

                RfidCardDto item2 = EmployeeAggregate.RfidCardList.FirstOrDefault(x => x.IdRfidCards == idToDelete);
                if (item2 != null)
                {
                    // Same two-step removal as in RowDeleting: the card, then its employee links
                    // by idRfidCards.
                    Logic.CrudService.Delete<RfidCardDto>(idToDelete);
                    Logic.CrudService.DeleteByColumn<EmployeeRfidCardDto>(idToDelete, "idRfidCards");
                    EmployeeAggregate.RfidCardList.Remove(item2);
                }
            }

            // No per-item result is tracked here, so the success alert is shown once the loop
            // finishes.
            ShowAlertBox(string.Format(Resources.Localization.Resx.DeletedSuccessfullyPersonalized, Resources.Localization.Resx.CityOfWork), "Success");
            BindRfidCard();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete RfidCard! ", ex);
        }
    }

    protected void ASPxButtonGenerateQrCode_Click(object sender, EventArgs e)
    {
        // Fills the QR code text box with a random nine-digit number drawn from the cryptographic
        // generator.
        using (RandomNumberGenerator random = RandomNumberGenerator.Create())
        {
            byte[] bytes = new byte[4];
            random.GetBytes(bytes);
            uint value = BitConverter.ToUInt32(bytes, 0);
            // value % 899999999 lies between 0 and 899999998, so the result runs from 100000000 to
            // 999999998 and always has nine digits. Example: a value of 5 gives 100000005.
            ASPxTextBoxQrCode.Text = (100000000 + value % 899999999).ToString();
        }
    }

    protected void ASPxGridViewPlate_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        var plate = new PlateDto();
        plate.IdEmployees = EmployeeAggregate.IdEmployees;
        plate.Plate = e.NewValues["Plate"].ToString();

        // The plate joins PlateList only when CrudService.Add reports success.
        if (Logic.CrudService.Add<PlateDto>(plate))
            EmployeeAggregate.PlateList.Add(plate);

        e.Cancel = true;
        ASPxGridViewPlate.CancelEdit();
        BindPlate();
    }

    protected void ASPxGridViewPlate_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdPlates"];

        PlateDto item = EmployeeAggregate.PlateList.FirstOrDefault(x => x.IdPlates == id);
        if (item != null)
        {
            // Removal from PlateList depends on the delete succeeding, so a failed delete keeps
            // the row visible after BindPlate.
            if (Logic.CrudService.Delete<PlateDto>(id))
                EmployeeAggregate.PlateList.Remove(item);
        }

        e.Cancel = true;
        BindPlate();
    }
    protected void ASPxGridViewPlate_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdPlates"];
        PlateDto item = EmployeeAggregate.PlateList.FirstOrDefault(x => x.IdPlates == id);
        if (item != null)
        {
            // RowValidating rejects a null Plate, so ToString here assumes a value.
            item.Plate = e.NewValues["Plate"].ToString();

            Logic.CrudService.Update<PlateDto>(item);
        }

        e.Cancel = true;
        ASPxGridViewPlate.CancelEdit();
        BindPlate();
    }
    protected void ASPxGridViewPlate_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        if (e.NewValues["Plate"] == null)
        {
            e.Errors[ASPxGridViewPlate.Columns["Plate"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewPlate.Columns["Plate"].Caption + "' é obrigatório. ";
        }
    }



    protected void ASPxButtonDeletePlates_Click(object sender, EventArgs e)
    {
        try
        {
            List<object> selectedFieldValues = ASPxGridViewPlate.GetSelectedFieldValues("IdPlates");

            if (selectedFieldValues.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouHaveToChooseALineToDelete);
                return;
            }
            // False on any failed delete, which hides the success alert while the failed plate
            // stays in PlateList.
            var allDeleted = true;

            foreach (var item in selectedFieldValues)
            {
                Guid idToDelete = Guid.Parse(item.ToString());
                PlateDto item2 = EmployeeAggregate.PlateList.FirstOrDefault(x => x.IdPlates == idToDelete);
                if (item2 != null)
                {
                    if (Logic.CrudService.Delete<PlateDto>(idToDelete))
                        EmployeeAggregate.PlateList.Remove(item2);
                    else
                        allDeleted = false;
                }
            }

            if (allDeleted)
                ShowAlertBox(string.Format(Resources.Localization.Resx.DeletedSuccessfullyPersonalized, Resources.Localization.Resx.Plate), "Success");
            BindPlate();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete Plate! ", ex);
        }
    }
    #endregion

    #region AI plan

    /// <summary>
    /// Finds the ASPxListBoxAllowedDays control inside the AllowedDaysString column's edit template
    /// for the row being edited. Returns null when that column is not a data column or the template
    /// has no such control, and the insert and update handlers pass that null straight to
    /// GetListBoxSelectedValues.
    /// </summary>
    private ASPxListBox GetAiEmployeeParameterListBox(ASPxGridView grid)
    {
        var column = grid.Columns["AllowedDaysString"] as GridViewDataColumn;
        if (column == null)
            return null;

        var listBox = grid.FindEditRowCellTemplateControl(column, "ASPxListBoxAllowedDays") as ASPxListBox;
        if (listBox == null)
            return null;

        return listBox;
    }

    protected void ASPxGridViewAiEmployeeParameter_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        var ai = new AiEmployeeParameterDto();
        ai.IdEmployee = EmployeeAggregate.Employee.IdEmployees;
        // AllowedDays is read from the template list box rather than from e.NewValues, because the
        // days are edited through that control.
        ai.AllowedDays = GetListBoxSelectedValues(GetAiEmployeeParameterListBox((ASPxGridView)sender));
        // The StartDate cast needs a value, and RowValidating passes StartDate and EndDate to
        // ValidateRequiredFields; EndDate goes through a nullable cast.
        ai.StartDate = (DateTime)e.NewValues["StartDate"];
        ai.EndDate = (DateTime?)e.NewValues["EndDate"];
        ai.MinConsecutiveWorkDays = Conversions.GetInt(e.NewValues["MinConsecutiveWorkDays"], 0);
        ai.MaxConsecutiveWorkDays = Conversions.GetInt(e.NewValues["MaxConsecutiveWorkDays"], 0);
        ai.MaxConsecutiveOffDays = Conversions.GetInt(e.NewValues["MaxConsecutiveOffDays"], 0);

        Logic.CrudService.Add<AiEmployeeParameterDto>(ai);
        EmployeeAggregate.AiEmployeeParameterList.Add(ai);

        // Same cancel, close and rebind sequence as the other grids, since the row was already
        // written and cached above.
        e.Cancel = true;
        ASPxGridViewAiEmployeeParameter.CancelEdit();
        BindAiEmployeeParameter();
    }

    protected void ASPxGridViewAiEmployeeParameter_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        Guid id = (Guid)e.Keys["Id"];

        AiEmployeeParameterDto item = EmployeeAggregate.AiEmployeeParameterList.FirstOrDefault(x => x.Id == id);
        if (item != null)
        {
            if (Logic.CrudService.Delete<AiEmployeeParameterDto>(id))
                EmployeeAggregate.AiEmployeeParameterList.Remove(item);
        }

        e.Cancel = true;
        BindAiEmployeeParameter();
    }

    protected void ASPxGridViewAiEmployeeParameter_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["Id"];
        AiEmployeeParameterDto item = EmployeeAggregate.AiEmployeeParameterList.FirstOrDefault(x => x.Id == id);
        if (item != null)
        {
            // The list box is looked up again from the sender grid, so the update reads the days
            // from the edit form being submitted.
            item.AllowedDays = GetListBoxSelectedValues(GetAiEmployeeParameterListBox((ASPxGridView)sender));
            item.StartDate = (DateTime)e.NewValues["StartDate"];
            item.EndDate = (DateTime?)e.NewValues["EndDate"];
            item.MinConsecutiveWorkDays = Conversions.GetInt(e.NewValues["MinConsecutiveWorkDays"], 0);
            item.MaxConsecutiveWorkDays = Conversions.GetInt(e.NewValues["MaxConsecutiveWorkDays"], 0);
            item.MaxConsecutiveOffDays = Conversions.GetInt(e.NewValues["MaxConsecutiveOffDays"], 0);

            Logic.CrudService.Update<AiEmployeeParameterDto>(item);
        }

        e.Cancel = true;
        ASPxGridViewAiEmployeeParameter.CancelEdit();
        BindAiEmployeeParameter();
    }

    protected void ASPxGridViewAiEmployeeParameter_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        ValidateRequiredFields((ASPxGridView)sender, e, new[] { "StartDate", "EndDate" });
    }

    protected void ASPxGridViewAiEmployeeParameter_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
    {
        // Defaults: today with no time part, a far-future end date, no allowed days, and
        // consecutive-day limits of 1, 5 and 2.
        e.NewValues["StartDate"] = DateTime.Now.Date;
        e.NewValues["EndDate"] = new DateTime(2100, 12, 31);
        e.NewValues["AllowedDays"] = "";
        e.NewValues["MinConsecutiveWorkDays"] = 1;
        e.NewValues["MaxConsecutiveWorkDays"] = 5;
        e.NewValues["MaxConsecutiveOffDays"] = 2;
    }

    protected void ASPxButtonDeleteAiEmployeeParameter_Click(object sender, EventArgs e)
    {
        try
        {
            List<object> selectedFieldValues = ASPxGridViewAiEmployeeParameter.GetSelectedFieldValues("Id");

            if (selectedFieldValues.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouHaveToChooseALineToDelete);
                return;
            }
            foreach (var item in selectedFieldValues)
            {
                Guid idToDelete = Guid.Parse(item.ToString());
                AiEmployeeParameterDto item2 = EmployeeAggregate.AiEmployeeParameterList.FirstOrDefault(x => x.Id == idToDelete);
                if (item2 != null)
                {
                    // Rows whose delete fails stay in AiEmployeeParameterList; this section shows
                    // no success alert, only the rebind.
                    if (Logic.CrudService.Delete<AiEmployeeParameterDto>(idToDelete))
                        EmployeeAggregate.AiEmployeeParameterList.Remove(item2);
                }
            }

            BindAiEmployeeParameter();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete AiEmployeeParameter! ", ex);
        }
    }

    /// <summary>
    /// Restores the selection of the allowed-days list box from the stored AllowedDays string when
    /// the edit form binds it.
    /// </summary>
    protected void ASPxListBoxAllowedDays_DataBound(object sender, EventArgs e)
    {
        var listBox = (ASPxListBox)sender;
        // Clearing first stops selections from an earlier bind surviving; a row without a key
        // value, or with a key not found in AiEmployeeParameterList, keeps the box empty.
        listBox.UnselectAll();

        var container = listBox.NamingContainer as GridViewEditItemTemplateContainer;
        if (container != null)
        {
            int rowIndex = container.VisibleIndex;
            var grid = container.Grid;
            // The key value is read through the grid's KeyFieldName at the container's visible
            // index.
            if (container.Grid.GetRowValues(rowIndex, grid.KeyFieldName) != null)
            {
                Guid rowKey = Guid.Parse(container.Grid.GetRowValues(rowIndex, grid.KeyFieldName).ToString());
                AiEmployeeParameterDto item = EmployeeAggregate.AiEmployeeParameterList.FirstOrDefault(x => x.Id == rowKey);
                if (item != null)
                {
                    string value = item.AllowedDays ?? string.Empty;
                    // Each digit from 1 to 8 found anywhere in the string selects the item at
                    // index digit minus one. Example: "135" selects items 0, 2 and 4. The list box
                    // must hold at least as many items as the highest digit present, or the
                    // indexer throws.
                    if (value.Contains("1"))
                        listBox.Items[0].Selected = true;
                    if (value.Contains("2"))
                        listBox.Items[1].Selected = true;
                    if (value.Contains("3"))
                        listBox.Items[2].Selected = true;
                    if (value.Contains("4"))
                        listBox.Items[3].Selected = true;
                    if (value.Contains("5"))
                        listBox.Items[4].Selected = true;
                    if (value.Contains("6"))
                        listBox.Items[5].Selected = true;
                    if (value.Contains("7"))
                        listBox.Items[6].Selected = true;
                    if (value.Contains("8"))
                        listBox.Items[7].Selected = true;
                }
            }
        }
    }
    #endregion

    #region AI Employee Allowed Schedule

    /// <summary>
    /// When the row is flagged as base schedule, clears that flag on the employee's other allowed
    /// schedules, in storage through Logic.Core.ClearOtherEmployeeBaseSchedulesExcept and in the
    /// cached list, so no other cached row for the employee stays marked.
    /// </summary>
    private void ApplyAiAllowedScheduleBaseFlag(Guid idEmployee, AiEmployeeAllowedScheduleDto row)
    {
        // Unflagged rows leave the other schedules untouched.
        if (!row.IsBaseSchedule)
            return;

        Logic.Core.ClearOtherEmployeeBaseSchedulesExcept(idEmployee, row.Id);
        // With no cached list, only storage is cleared.
        if (EmployeeAggregate.AiEmployeeAllowedScheduleList != null)
        {
            foreach (var x in EmployeeAggregate.AiEmployeeAllowedScheduleList
                .Where(x => x.IdEmployee == idEmployee && x.Id != row.Id))
                x.IsBaseSchedule = false;
        }
    }

    protected void ASPxGridViewAiEmployeeAllowedSchedule_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        var row = new AiEmployeeAllowedScheduleDto();
        row.IdEmployee = EmployeeAggregate.Employee.IdEmployees;
        row.IdSchedule = (Guid)e.NewValues["IdSchedule"];
        row.StartDate = (DateTime)e.NewValues["StartDate"];
        row.EndDate = (DateTime?)e.NewValues["EndDate"];
        // A missing checkbox value counts as false.
        row.IsBaseSchedule = e.NewValues["IsBaseSchedule"] != null && Convert.ToBoolean(e.NewValues["IsBaseSchedule"]);
        // Runs before Add and before the row enters the cached list, so the loop in
        // ApplyAiAllowedScheduleBaseFlag only changes the employee's existing rows.
        ApplyAiAllowedScheduleBaseFlag(EmployeeAggregate.Employee.IdEmployees, row);

        Logic.CrudService.Add<AiEmployeeAllowedScheduleDto>(row);
        EmployeeAggregate.AiEmployeeAllowedScheduleList.Add(row);

        // The row is already saved and cached, so the grid's own insert is cancelled, the edit
        // form closed and the grid rebound.
        e.Cancel = true;
        ASPxGridViewAiEmployeeAllowedSchedule.CancelEdit();
        BindAiEmployeeAllowedSchedule();
    }

    protected void ASPxGridViewAiEmployeeAllowedSchedule_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        Guid id = (Guid)e.Keys["Id"];

        AiEmployeeAllowedScheduleDto item = EmployeeAggregate.AiEmployeeAllowedScheduleList.FirstOrDefault(x => x.Id == id);
        if (item != null)
        {
            // The row leaves AiEmployeeAllowedScheduleList only when the delete succeeds, so a
            // failed delete stays visible after the rebind.
            if (Logic.CrudService.Delete<AiEmployeeAllowedScheduleDto>(id))
                EmployeeAggregate.AiEmployeeAllowedScheduleList.Remove(item);
        }

        e.Cancel = true;
        BindAiEmployeeAllowedSchedule();
    }
    #endregion
}
