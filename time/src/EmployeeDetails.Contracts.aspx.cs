/*
 * Lets a user maintain an employee's contracts, work cities, superiors and yearly vacation
 * summaries, each shown in its own grid on the employee details page. Every handler works on the
 * lists held in EmployeeAggregate: it writes the change through CrudService, mirrors it in the
 * matching in-memory list, cancels the grid's own data operation and rebinds that grid. Validating
 * handlers fill e.Errors and a Portuguese row message before the grid raises the matching
 * inserting or updating event. Delete buttons loop over the selected rows and remove each one from
 * storage and from the list.
 */
using ClosedXML.Excel;
using DevExpress.Web;
using DevExpress.Web.Data;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using ExcelDataReader;
using time.track.framework;
using track.application.Dtos.Aggregates;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.Web.Hosting;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Xml.Linq;
using System.Web.UI.WebControls;
using track.application.Services;

public partial class EmployeeDetails : BasePageExtended
{
    /// <summary>
    /// Changes the matching contract in EmployeeAggregate.EmployeeContractList in place and saves
    /// it, so the list and the stored row stay the same. If no contract has the key, nothing is
    /// saved, but the edit form is still closed and the grid reloaded.
    /// </summary>
    protected void ASPxGridViewContract_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        Guid idEmployeeContract = (Guid)e.Keys["IdEmployeeContract"];

        // buscar o contrato na lista
        var contract = EmployeeAggregate.EmployeeContractList.FirstOrDefault(x => x.IdEmployeeContract == idEmployeeContract);

        if (contract != null)
        {
            contract.IdContract = (Guid)e.NewValues["IdContract"];
            contract.StartDate = (DateTime)e.NewValues["StartDate"];
            // EndDate is cleared first and set again only when the user gave a value. Emptying the
            // field therefore removes a stored end date instead of keeping the old one.
            contract.EndDate = null;
            if (e.NewValues["EndDate"] != null)
            {
                contract.EndDate = (DateTime?)e.NewValues["EndDate"];
            }
            contract.UpdatedAt = DateTime.Now;
            CrudService.Update(contract);
        }
        // The row has already been saved by hand. Cancelling stops the grid from passing the
        // change to its own data source, and CancelEdit closes the edit form.
        e.Cancel = true;
        ASPxGridViewContract.CancelEdit();
        // The grid is rebound from the updated in-memory list, not reloaded from storage.
        BindContracts();
    }

    protected void ASPxButtonDeleteContract_Click(object sender, EventArgs e)
    {
        try
        {
            // Returns the key values of every selected row. With nothing selected the user gets a
            // warning and nothing changes.
            var values = ASPxGridViewContract.GetSelectedFieldValues("idEmployeeContract");

            if (values.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            // Each key is parsed as a Guid and deleted from storage and from the list. Keys with
            // no entry in the list are skipped. If anything throws partway through, rows deleted
            // before it stay deleted.
            foreach (var value in values)
            {
                //obter Guid a deletar
                Guid idToDelete = Guid.Parse(value.ToString());

                // buscar o objeto na lista
                EmployeeContractDto contractToDelete = EmployeeAggregate.EmployeeContractList.FirstOrDefault(x => x.IdEmployeeContract == idToDelete);
                if (contractToDelete != null)
                {
                    // remover da bd
                    CrudService.Delete<EmployeeContractDto>(idToDelete);
                    // remover da lista
                    EmployeeAggregate.EmployeeContractList.Remove(contractToDelete);
                }
            }
            // Only reached when the whole loop finished without an exception, so a failure logs
            // the error and shows no success message.
            ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.Contract), "Success");
            BindContracts();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete contract! ", ex);
        }
    }

    /// <summary>
    /// Runs before the row is saved. It marks each bad cell in e.Errors and builds one text for the
    /// whole row. A Guid.Empty contract id counts as missing, so an unselected combo box value is
    /// rejected.
    /// </summary>
    protected void ASPxGridViewContract_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        var rowError = string.Empty;

        //Verificar se os obrigatorios estao preenchidos
        if (e.NewValues["IdContract"] == null
            || Guid.Empty.Equals(e.NewValues["IdContract"])
            )
        {
            e.Errors[ASPxGridViewContract.Columns["IdContract"]] = "Campo obrigatório";
            rowError += "O campo '" + ASPxGridViewContract.Columns["IdContract"].Caption + "' é obrigatório. ";
        }

        if (e.NewValues["StartDate"] == null)
        {
            e.Errors[ASPxGridViewContract.Columns["StartDate"]] = "Campo obrigatório";
            rowError += "O campo '" + ASPxGridViewContract.Columns["StartDate"].Caption + "' é obrigatório. ";
        }

        // Validar se a StartDate é maior do que a EndDate
        if ((e.NewValues["StartDate"] != null) && (e.NewValues["EndDate"] != null) && ((DateTime)e.NewValues["StartDate"] > (DateTime)e.NewValues["EndDate"]))
        {
            // The end-before-start message is set on the StartDate cell. It can't overwrite the
            // required-field message, because this check only runs when StartDate is present.
            e.Errors[ASPxGridViewContract.Columns["StartDate"]] = "Data de fim não pode ser menor que a data de inicio";
            rowError += "Data de fim não pode ser menor que a data de inicio. ";
        }

        // RowError is set only when at least one cell failed, so a valid row gets no row-level
        // message.
        if (e.Errors.Count > 0) e.RowError = rowError;
    }

    /// <summary>
    /// EmployeeWorkCity
    /// </summary>
    protected void ASPxGridViewEmployeeWorkCity_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        // Unlike a contract, EndDate is cast without a null check. The matching RowValidating
        // handler rejects rows without an end date before this runs. The new row is saved and then
        // added to EmployeeWorkCityList, so the list stays in step with storage.
        EmployeeWorkCityDto employeeWorkCity = new EmployeeWorkCityDto()
        {
            IdEmployees = EmployeeAggregate.Employee.IdEmployees,
            IdCity = (Guid)e.NewValues["IdCity"],
            StartDate = (DateTime)e.NewValues["StartDate"],
            EndDate = (DateTime)e.NewValues["EndDate"],

        };
        CrudService.Add(employeeWorkCity);
        EmployeeAggregate.EmployeeWorkCityList.Add(employeeWorkCity);
        e.Cancel = true;
        ASPxGridViewEmployeeWorkCity.CancelEdit();
        BindEmployeeWorkCity();
    }

    /// <summary>
    /// Deletes from storage and from the list only when the key is found in EmployeeWorkCityList.
    /// Cancelling keeps the grid from deleting through its own data source.
    /// </summary>
    protected void ASPxGridViewEmployeeWorkCity_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        //obter Guid a deletar
        Guid idToDelete = (Guid)e.Keys["Id"];

        // buscar o objeto na lista
        EmployeeWorkCityDto toDelete = EmployeeAggregate.EmployeeWorkCityList.FirstOrDefault(x => x.Id == idToDelete);

        if (toDelete != null)
        {
            // remover da bd
            CrudService.Delete<EmployeeWorkCityDto>(idToDelete);
            // remover da lista
            EmployeeAggregate.EmployeeWorkCityList.Remove(toDelete);
        }
        e.Cancel = true;
        BindEmployeeWorkCity();
    }

    /// <summary>
    /// Overwrites city and both dates on the listed object and stamps UpdatedAt before saving. An
    /// unknown key saves nothing but still closes the form.
    /// </summary>
    protected void ASPxGridViewEmployeeWorkCity_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        // obter id do objeto a editar
        Guid idToEdit = (Guid)e.Keys["Id"];

        // buscar o objeto na lista
        EmployeeWorkCityDto toEdit = EmployeeAggregate.EmployeeWorkCityList.FirstOrDefault(x => x.Id == idToEdit);

        if (toEdit != null)
        {
            toEdit.IdCity = (Guid)e.NewValues["IdCity"];
            toEdit.StartDate = (DateTime)e.NewValues["StartDate"];
            toEdit.EndDate = (DateTime)e.NewValues["EndDate"];
            toEdit.UpdatedAt = DateTime.Now;
            CrudService.Update(toEdit);
        }
        e.Cancel = true;
        ASPxGridViewEmployeeWorkCity.CancelEdit();
        BindEmployeeWorkCity();
    }

    /// <summary>
    /// Same rules as for contracts, except that EndDate is also required for a work city.
    /// </summary>
    protected void ASPxGridViewEmployeeWorkCity_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        var rowError = string.Empty;

        //Verificar se os obrigatorios estao preenchidos
        if (e.NewValues["IdCity"] == null
            || Guid.Empty.Equals(e.NewValues["IdCity"])
            )
        {
            e.Errors[ASPxGridViewEmployeeWorkCity.Columns["IdCity"]] = "Campo obrigatório";
            rowError += "O campo '" + ASPxGridViewEmployeeWorkCity.Columns["IdCity"].Caption + "' é obrigatório. ";
        }

        if (e.NewValues["StartDate"] == null)
        {
            e.Errors[ASPxGridViewEmployeeWorkCity.Columns["StartDate"]] = "Campo obrigatório";
            rowError += "O campo '" + ASPxGridViewEmployeeWorkCity.Columns["StartDate"].Caption + "' é obrigatório. ";
        }

        if (e.NewValues["EndDate"] == null)
        {
            e.Errors[ASPxGridViewEmployeeWorkCity.Columns["EndDate"]] = "Campo obrigatório";
            rowError += "O campo '" + ASPxGridViewEmployeeWorkCity.Columns["EndDate"].Caption + "' é obrigatório. ";
        }

        // Validar se a StartDate é maior do que a EndDate
        if ((e.NewValues["StartDate"] != null) && (e.NewValues["EndDate"] != null) && ((DateTime)e.NewValues["StartDate"] > (DateTime)e.NewValues["EndDate"]))
        {
            e.Errors[ASPxGridViewEmployeeWorkCity.Columns["StartDate"]] = "Data de fim não pode ser menor que a data de inicio";
            rowError += "Data de fim não pode ser menor que a data de inicio. ";
        }

        if (e.Errors.Count > 0) e.RowError = rowError;
    }

    protected void ASPxButtonDeleteEmployeeWorkCity_Click(object sender, EventArgs e)
    {
        try
        {
            // Reads the "id" field of the selected rows. Each one goes through the same lookup,
            // storage delete and list removal as the row delete above.
            var values = ASPxGridViewEmployeeWorkCity.GetSelectedFieldValues("id");

            if (values.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            foreach (var value in values)
            {
                //obter Guid a deletar
                Guid idToDelete = Guid.Parse(value.ToString());

                // buscar o objeto na lista
                EmployeeWorkCityDto toDelete = EmployeeAggregate.EmployeeWorkCityList.FirstOrDefault(x => x.Id == idToDelete);
                if (toDelete != null)
                {
                    // remover da bd
                    CrudService.Delete<EmployeeWorkCityDto>(idToDelete);
                    // remover da lista
                    EmployeeAggregate.EmployeeWorkCityList.Remove(toDelete);
                }
            }
            BindEmployeeWorkCity();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete EmployeeWorkCity! ", ex);
        }
    }

    /// <summary>
    /// Reads the selected approval types from the list box in the TypeOfLevelString column's edit
    /// template. An empty string comes back when the column or the list box can't be found, and
    /// validation treats that the same as nothing being selected.
    /// </summary>
    string GetTypeOfLevel(object sender)
    {
        ASPxGridView grid = (ASPxGridView)sender;
        GridViewDataColumn colSTATUS = grid.Columns["TypeOfLevelString"] as GridViewDataColumn;
        if (colSTATUS == null)
            return string.Empty;

        ASPxListBox lb = grid.FindEditRowCellTemplateControl(colSTATUS, "ASPxListBoxTypeOfLevel") as ASPxListBox;
        if (lb == null)
            return string.Empty;

        // Selected values are joined with commas. For example, picking the items with values 0 and
        // 2 gives "0,2". ASPxListBoxTypeOfLevel_DataBound reads this string back when the row is
        // edited again.
        List<string> selectedValues = lb.SelectedValues.Cast<string>().ToList();
        return string.Join(",", selectedValues);
    }

    protected void ASPxGridViewEmployeeSuperior_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        // TypeOfLevel comes from the edit template's list box, not from e.NewValues, because that
        // column is edited through a template control.
        EmployeeSuperiorDto employeeSuperior = new EmployeeSuperiorDto()
        {
            IdEmployees = EmployeeAggregate.Employee.IdEmployees,
            IdEmployeesSuperior = (Guid)e.NewValues["IdEmployeesSuperior"],
            Level = (int)e.NewValues["Level"],
            TypeOfLevel = GetTypeOfLevel(sender),
        };

        CrudService.Add(employeeSuperior);
        EmployeeAggregate.EmployeeSuperiorList.Add(employeeSuperior);
        e.Cancel = true;
        ASPxGridViewEmployeeSuperior.CancelEdit();
        BindEmployeeSuperior();
    }

    protected void ASPxGridViewEmployeeSuperior_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        //obter Guid a deletar
        Guid idToDelete = (Guid)e.Keys["IdEmployeeSuperior"];

        // buscar o objeto na lista
        EmployeeSuperiorDto toDelete = EmployeeAggregate.EmployeeSuperiorList.FirstOrDefault(x => x.IdEmployeeSuperior == idToDelete);

        if (toDelete != null)
        {
            // remover da bd
            CrudService.Delete<EmployeeSuperiorDto>(idToDelete);
            // remover da lista
            EmployeeAggregate.EmployeeSuperiorList.Remove(toDelete);
        }
        e.Cancel = true;
        BindEmployeeSuperior();
    }

    /// <summary>
    /// Replaces the superior, level and approval types on the listed entry and saves it. Unlike the
    /// other updates, no UpdatedAt is set here.
    /// </summary>
    protected void ASPxGridViewEmployeeSuperior_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        // obter id do objeto a editar
        Guid idToEdit = (Guid)e.Keys["IdEmployeeSuperior"];

        // buscar o objeto na lista
        EmployeeSuperiorDto toEdit = EmployeeAggregate.EmployeeSuperiorList.FirstOrDefault(x => x.IdEmployeeSuperior == idToEdit);

        if (toEdit != null)
        {
            toEdit.IdEmployeesSuperior = (Guid)e.NewValues["IdEmployeesSuperior"];
            toEdit.Level = (int)e.NewValues["Level"];
            toEdit.TypeOfLevel = GetTypeOfLevel(sender);

            CrudService.Update(toEdit);
        }
        e.Cancel = true;
        ASPxGridViewEmployeeSuperior.CancelEdit();
        BindEmployeeSuperior();
    }

    /// <summary>
    /// Adds its messages directly to e.RowError, so several failures end up in one text. At least
    /// one approval type, a superior and a level are all required.
    /// </summary>
    protected void ASPxGridViewEmployeeSuperior_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        if (string.IsNullOrEmpty(GetTypeOfLevel(sender)))
        {
            e.Errors[ASPxGridViewEmployeeSuperior.Columns["TypeOfLevelString"]] = "É necessário escolher pelo menos um tipo de aprovação.";
            e.RowError += "É necessário escolher pelo menos um tipo de aprovação. ";
        }

        if (e.NewValues["IdEmployeesSuperior"] == null
            )
        {
            e.Errors[ASPxGridViewEmployeeSuperior.Columns["IdEmployeesSuperior"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewEmployeeSuperior.Columns["IdEmployeesSuperior"].Caption + "' é obrigatório. ";
        }

        if (e.NewValues["Level"] == null
            )
        {
            e.Errors[ASPxGridViewEmployeeSuperior.Columns["Level"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewEmployeeSuperior.Columns["Level"].Caption + "' é obrigatório. ";
        }
    }

    /// <summary>
    /// Same selection loop as the other delete buttons, keyed by IdEmployeeSuperior.
    /// </summary>
    protected void ASPxButtonDeleteEmployeeSuperior_Click(object sender, EventArgs e)
    {
        try
        {
            var values = ASPxGridViewEmployeeSuperior.GetSelectedFieldValues("IdEmployeeSuperior");

            if (values.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            foreach (var value in values)
            {
                //obter Guid a deletar
                Guid idToDelete = Guid.Parse(value.ToString());

                // buscar o objeto na lista
                EmployeeSuperiorDto toDelete = EmployeeAggregate.EmployeeSuperiorList.FirstOrDefault(x => x.IdEmployeeSuperior == idToDelete);
                if (toDelete != null)
                {
                    // remover da bd
                    CrudService.Delete<EmployeeSuperiorDto>(idToDelete);
                    // remover da lista
                    EmployeeAggregate.EmployeeSuperiorList.Remove(toDelete);
                }
            }
            BindEmployeeSuperior();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete EmployeeSuperior! ", ex);
        }
    }

    /// <summary>
    /// Restores the saved approval types into the list box when a superior row opens for editing.
    /// </summary>
    protected void ASPxListBoxTypeOfLevel_DataBound(object sender, EventArgs e)
    {
        var lb = (ASPxListBox)sender;
        // Clears any selection first, so the list box starts blank before the stored values are
        // applied.
        lb.UnselectAll();

        GridViewEditItemTemplateContainer container = lb.NamingContainer as GridViewEditItemTemplateContainer;
        if (container != null)
        {
            var rowIndex = container.VisibleIndex;
            var row = container.Grid;
            // Looks up the edited row's key. When the key comes back null, or no superior in the
            // list matches it, all items stay unselected.
            if (container.Grid.GetRowValues(rowIndex, row.KeyFieldName) != null)
            {

                //Guid
                Guid rowKey = Guid.Parse(container.Grid.GetRowValues(rowIndex, row.KeyFieldName).ToString());

                // buscar o objeto na lista
                EmployeeSuperiorDto employeeSuperior = EmployeeAggregate.EmployeeSuperiorList.FirstOrDefault(x => x.IdEmployeeSuperior == rowKey);

                if (employeeSuperior != null)
                {
                    // Each digit found in the stored string selects the list item at the same
                    // position. For example, "1,3" selects items 1 and 3. Items are indexed by
                    // position, so the list box needs at least four items in this order.
                    if (employeeSuperior.TypeOfLevel.Contains("0"))
                        lb.Items[0].Selected = true;
                    if (employeeSuperior.TypeOfLevel.Contains("1"))
                        lb.Items[1].Selected = true;
                    if (employeeSuperior.TypeOfLevel.Contains("2"))
                        lb.Items[2].Selected = true;
                    if (employeeSuperior.TypeOfLevel.Contains("3"))
                        lb.Items[3].Selected = true;
                }
            }
        }
    }

    /// <summary>
    /// New superior rows start at level 1.
    /// </summary>
    protected void ASPxGridViewEmployeeSuperior_InitNewRow(object sender, ASPxDataInitNewRowEventArgs e)
    {
        // Por defeito, o nível a 1
        e.NewValues["Level"] = 1;
    }

    protected void ASPxGridViewVacationResume_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        // Vacation rows entered here are always flagged ManualyClassified. Empty Code or Notes
        // become empty strings instead of null.
        VacationResumeDto vacationResume = new VacationResumeDto()
        {
            IdEmployee = this.EmployeeAggregate.Employee.IdEmployees,
            Code = e.NewValues["Code"] == null ? string.Empty : (string)e.NewValues["Code"],
            Year = (int)e.NewValues["Year"],
            ManualyClassified = true,
            Notes = e.NewValues["Notes"] == null ? string.Empty : (string)e.NewValues["Notes"],
            Older = (float)e.NewValues["Older"],
            Total = (float)e.NewValues["Total"],
            Used = (float)e.NewValues["Used"],
            OlderApproved = (bool)e.NewValues["OlderApproved"],
        };

        CrudService.Add(vacationResume);
        EmployeeAggregate.VacationResumeList.Add(vacationResume);

        e.Cancel = true;
        ASPxGridViewVacationResume.CancelEdit();
        BindVacationResume();
    }

    protected void ASPxGridViewVacationResume_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        Guid idToDelete = (Guid)e.Keys["IdVacationsResume"];
        // Unlike the other grids, the entry is removed from VacationResumeList only when
        // CrudService.Delete reports success. A failed delete therefore leaves the row visible
        // after the rebind.
        VacationResumeDto? toDelete = EmployeeAggregate.VacationResumeList.FirstOrDefault(x => x.IdVacationsResume == idToDelete);
        if (toDelete != null)
        {
            if (CrudService.Delete<VacationResumeDto>(idToDelete))
                EmployeeAggregate.VacationResumeList.Remove(toDelete);
        }

        e.Cancel = true;
        BindVacationResume();
    }

    /// <summary>
    /// Rewrites every field, including the employee id and the ManualyClassified flag, so an edited
    /// row is always marked manual as well.
    /// </summary>
    protected void ASPxGridViewVacationResume_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        // obter id do objeto a editar
        Guid idToEdit = (Guid)e.Keys["IdVacationsResume"];

        // buscar o objeto na lista
        VacationResumeDto? toEdit = EmployeeAggregate.VacationResumeList.FirstOrDefault(x => x.IdVacationsResume == idToEdit);
        if (toEdit != null)
        {
            toEdit.IdEmployee = EmployeeAggregate.Employee.IdEmployees;
            toEdit.Code = e.NewValues["Code"] == null ? string.Empty : (string)e.NewValues["Code"];
            toEdit.Year = (int)e.NewValues["Year"];
            toEdit.ManualyClassified = true;
            toEdit.Notes = e.NewValues["Notes"] == null ? string.Empty : (string)e.NewValues["Notes"];
            toEdit.Older = (float)e.NewValues["Older"];
            toEdit.Total = (float)e.NewValues["Total"];
            toEdit.Used = (float)e.NewValues["Used"];
            toEdit.OlderApproved = (bool)e.NewValues["OlderApproved"];
            CrudService.Update(toEdit);
        }

        e.Cancel = true;
        ASPxGridViewVacationResume.CancelEdit();
        BindVacationResume();
    }

    /// <summary>
    /// Checks Year, Total, Older and Used. Each one must be present, and Year must be unique among
    /// this employee's vacation rows.
    /// </summary>
    protected void ASPxGridViewVacationResume_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        if (e.NewValues["Year"] == null)
        {
            e.Errors[ASPxGridViewVacationResume.Columns["Year"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewVacationResume.Columns["Year"].Caption + "' é obrigatório. ";
        }
        else
        {
            var newYear = (int)e.NewValues["Year"];
            // A new row arrives without keys, while an edited row carries its own key. This tells
            // the two cases apart.
            var isEditing = e.Keys.Count > 0;

            // When editing, the row's own entry is excluded, so keeping the same year doesn't
            // clash with itself. For example, a new row for 2023 is rejected if any listed row
            // already has 2023.
            var hasMatch = EmployeeAggregate.VacationResumeList.FirstOrDefault(x => x.Year == newYear && (!isEditing || x.IdVacationsResume != (Guid)e.Keys[0])) != null;
            if (hasMatch)
            {
                e.Errors[ASPxGridViewVacationResume.Columns["Year"]] = "O ano escolhido já se encontra adicionado";
                e.RowError += "O ano escolhido já se encontra adicionado. ";
            }
        }

        // Days must be whole or half days. For 22.5, doubling gives 45, which equals its floor, so
        // it passes. For 22.3, doubling gives 44.6 against a floor of 44, so it fails. If the text
        // doesn't parse as a decimal, no half-day error is added.
        if (e.NewValues["Total"] == null)
        {
            e.Errors[ASPxGridViewVacationResume.Columns["Total"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewVacationResume.Columns["Total"].Caption + "' é obrigatório. ";
        }
        else if (decimal.TryParse(e.NewValues["Total"].ToString(), out decimal total) && (total * 2) != Math.Floor(total * 2))
        {
            e.Errors[ASPxGridViewVacationResume.Columns["Total"]] = "Valor inválido. Só são permitidos valores múltiplos de 0,5.";
            e.RowError += "Valor inválido em " + ASPxGridViewVacationResume.Columns["Total"].Caption + ". ";
        }

        // Same half-day rule applied to the older-days value.
        if (e.NewValues["Older"] == null)
        {
            e.Errors[ASPxGridViewVacationResume.Columns["Older"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewVacationResume.Columns["Older"].Caption + "' é obrigatório. ";
        }
        else if (decimal.TryParse(e.NewValues["Older"].ToString(), out decimal older) && (older * 2) != Math.Floor(older * 2))
        {
            e.Errors[ASPxGridViewVacationResume.Columns["Older"]] = "Valor inválido. Só são permitidos valores múltiplos de 0,5.";
            e.RowError += "Valor inválido em " + ASPxGridViewVacationResume.Columns["Older"].Caption + ". ";
        }

        // Same half-day rule applied to the used-days value.
        if (e.NewValues["Used"] == null)
        {
            e.Errors[ASPxGridViewVacationResume.Columns["Used"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewVacationResume.Columns["Used"].Caption + "' é obrigatório. ";
        }
        else if (decimal.TryParse(e.NewValues["Used"].ToString(), out decimal used) && (used * 2) != Math.Floor(used * 2))
        {
            e.Errors[ASPxGridViewVacationResume.Columns["Used"]] = "Valor inválido. Só são permitidos valores múltiplos de 0,5.";
            e.RowError += "Valor inválido em " + ASPxGridViewVacationResume.Columns["Used"].Caption + ". ";
        }
    }

    /// <summary>
    /// New vacation rows default to the current year, the configured number of vacation days, and
    /// zero older and used days.
    /// </summary>
    protected void ASPxGridViewVacationResume_InitNewRow(object sender, ASPxDataInitNewRowEventArgs e)
    {
        e.NewValues["Year"] = DateTime.Now.Year;
        e.NewValues["Total"] = ParametersDto.VacationsDays;
        e.NewValues["Older"] = 0;
        e.NewValues["Used"] = 0;
        // Older days start as approved only when the parameters say approval of older vacations
        // isn't required.
        e.NewValues["OlderApproved"] = !TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalOlderVacationsRequired;
    }
}
