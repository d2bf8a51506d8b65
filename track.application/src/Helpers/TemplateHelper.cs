/*
 * Fills placeholder names in an alert template by passing the text through
 * AlertTemplateBodyConverter.Replace once per placeholder, each call taking the previous result.
 * Employee values come from the first row of the employee table when it has rows, and otherwise
 * from the optional name parameters. Visitor values come from the visitor row, with email and
 * phone numbers run through CryptorEngine.Decrypt, or are blanked when there is no row. Next come
 * the date parts, a movement label chosen from the movement type id, and the other arguments, with
 * the link built from the portal URL and path.
 */
using System;
using System.Data;
using track.domain;

namespace track.application.Helpers;
public static class TemplateHelper
{
    /// <summary>
    /// Both branches of the employee step replace the same placeholder names, and so do both
    /// branches of the visitor step, so each of those names gets a value whichever source is used.
    /// </summary>
    public static string ReplaceStringTemplates(DataTable? employeeTable, string? template, DateTime occurrenceDate, string movimentFailure, string alertLimit, string hoursTotal, string daysTotal, String documentType, DataRow? visitorRow, String approvedDeleted, String urlPath, String deviceName, String? listOfDates, String timetrackPortalURL,
        string lateTotalTime = "", string absencesVacationsMovements = "",
        string companyEmail = "", string department = "", string number = "",
        string personalMobilePhone = "", string name = "", string personalHousePhone = "",string reasonName="")
    {
        if (string.IsNullOrEmpty(template))
        {
            // A null template returns an empty string and an empty one is returned as is, before
            // any replacement.
            return template ?? string.Empty;
        }

        if (employeeTable != null && employeeTable.Rows.Count > 0)
        {
            // Only row 0 is read. The table must have companyEmail, department, number,
            // personalMobilePhone, name and personalHousePhone columns, because DataRow's string
            // indexer throws for an unknown column.
            template = AlertTemplateBodyConverter.Replace(template, "employeeEmail", employeeTable.Rows[0]["companyEmail"].ToString());
            template = AlertTemplateBodyConverter.Replace(template, "employeeDepartment", employeeTable.Rows[0]["department"].ToString());
            template = AlertTemplateBodyConverter.Replace(template, "employeeNumber", employeeTable.Rows[0]["number"].ToString());
            // employeeFunction is blanked in both branches, and no argument feeds it.
            template = AlertTemplateBodyConverter.Replace(template, "employeeFunction", "");
            template = AlertTemplateBodyConverter.Replace(template, "employeeCellphone", employeeTable.Rows[0]["personalMobilePhone"].ToString());
            template = AlertTemplateBodyConverter.Replace(template, "employeeName", employeeTable.Rows[0]["name"].ToString());
            template = AlertTemplateBodyConverter.Replace(template, "employeePhone", employeeTable.Rows[0]["personalHousePhone"].ToString());
        }
        else
        {
            template = AlertTemplateBodyConverter.Replace(template, "employeeEmail", companyEmail);
            template = AlertTemplateBodyConverter.Replace(template, "employeeDepartment", department);
            template = AlertTemplateBodyConverter.Replace(template, "employeeNumber", number);
            template = AlertTemplateBodyConverter.Replace(template, "employeeFunction", "");
            template = AlertTemplateBodyConverter.Replace(template, "employeeCellphone", personalMobilePhone);
            template = AlertTemplateBodyConverter.Replace(template, "employeeName", name);
            template = AlertTemplateBodyConverter.Replace(template, "employeePhone", personalHousePhone);
        }

        if (visitorRow != null && visitorRow.ItemArray.Length > 0)
        {
            // number and name are used as stored, while email, phone and cellphone go through
            // CryptorEngine.Decrypt first. visitorCard is blank in both branches.
            template = AlertTemplateBodyConverter.Replace(template, "visitorNumber", visitorRow["number"].ToString());
            template = AlertTemplateBodyConverter.Replace(template, "visitorName", visitorRow["name"].ToString());
            // decripto
            template = AlertTemplateBodyConverter.Replace(template, "visitorEmail", track.domain.Helpers.CryptorEngine.Decrypt(visitorRow["email"].ToString()));
            template = AlertTemplateBodyConverter.Replace(template, "visitorPhone", track.domain.Helpers.CryptorEngine.Decrypt(visitorRow["phone"].ToString()));
            template = AlertTemplateBodyConverter.Replace(template, "visitorCellphone", track.domain.Helpers.CryptorEngine.Decrypt(visitorRow["cellphone"].ToString()));
            template = AlertTemplateBodyConverter.Replace(template, "visitorCard", "");
        }
        else
        {
            template = AlertTemplateBodyConverter.Replace(template, "visitorNumber", "");
            template = AlertTemplateBodyConverter.Replace(template, "visitorName", "");
            template = AlertTemplateBodyConverter.Replace(template, "visitorEmail", "");
            template = AlertTemplateBodyConverter.Replace(template, "visitorPhone", "");
            template = AlertTemplateBodyConverter.Replace(template, "visitorCellphone", "");
            template = AlertTemplateBodyConverter.Replace(template, "visitorCard", "");
        }
        template = AlertTemplateBodyConverter.Replace(template, "documentType", documentType);
        // The test is against the empty string only. A non-empty list, or null, is used for
        // occurrenceDate, and only "" falls back to the occurrence date as yyyy-MM-dd.
        if (listOfDates != "")
            template = AlertTemplateBodyConverter.Replace(template, "occurrenceDate", listOfDates);
        else
            template = AlertTemplateBodyConverter.Replace(template, "occurrenceDate", occurrenceDate.ToString("yyyy-MM-dd"));

        // Month, year and hour always come from occurrenceDate, even when a list of dates was used
        // above.
        String occurrenceMonth = Helpers.BusinessCalendarHelper.GetMonthText(occurrenceDate.Month);
        template = AlertTemplateBodyConverter.Replace(template, "occurrenceMonth", occurrenceMonth);
        template = AlertTemplateBodyConverter.Replace(template, "occurrenceYear", occurrenceDate.Year.ToString());
        // "HH" gives a 24-hour clock. ":" in a custom format is the current culture's time
        // separator, because no culture is passed.
        template = AlertTemplateBodyConverter.Replace(template, "occurrenceHour", occurrenceDate.ToString("HH:mm"));

        var movement = "";

        // movimentFailure is matched against the string form of each movement type identifier, so
        // the caller must pass that same text. Any other value, including "", leaves the label
        // empty.
        if (movimentFailure == AppIdentifiers.idMovimentsTypeEntryWork.ToString())
            movement = "P10 (Entrada de trabalho)";
        else if (movimentFailure == AppIdentifiers.idMovimentsTypeExitForBreak.ToString())
            movement = "P15 (Saída para pausa)";
        else if (movimentFailure == AppIdentifiers.idMovimentsTypeEntryAfterBreak.ToString())
            movement = "P20 (Entrada de pausa)";
        else if (movimentFailure == AppIdentifiers.idMovimentsTypeExitWork.ToString())
            movement = "P25 (Saída de trabalho)";

        template = AlertTemplateBodyConverter.Replace(template, "movimentFailure", movement);

        template = AlertTemplateBodyConverter.Replace(template, "alertLimit", alertLimit);
        template = AlertTemplateBodyConverter.Replace(template, "hoursTotal", hoursTotal);
        template = AlertTemplateBodyConverter.Replace(template, "daysTotal", daysTotal);
        template = AlertTemplateBodyConverter.Replace(template, "approvedDeleted", approvedDeleted);
        // The portal URL and path are joined with nothing between them, so any needed slash must
        // already be in one of the two.
        template = AlertTemplateBodyConverter.Replace(template, "url", string.Format("{0}{1}", timetrackPortalURL, urlPath));

        template = AlertTemplateBodyConverter.Replace(template, "deviceName", deviceName);
        template = AlertTemplateBodyConverter.Replace(template, "lateTotalTime", lateTotalTime);
        template = AlertTemplateBodyConverter.Replace(template, "absencesVacationsMovements", absencesVacationsMovements);
        template = AlertTemplateBodyConverter.Replace(template, "reasonName", reasonName);

        
        return template;
    }

}
