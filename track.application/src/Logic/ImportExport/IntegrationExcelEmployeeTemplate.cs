/*
 * Defines the header layouts of two employee import templates and turns each into an .xlsx
 * workbook through IntegrationExcelTemplateExporter. Both layouts begin with the same shared
 * columns from AddSharedEmployeeColumns. The integration template then appends vacation and
 * AD-login columns, while the TOConline template stops there. The tables carry no rows, so each
 * workbook holds only a header row, and most header texts come from the localized Resx strings.
 */
using System.Data;
using track.resources.Resources.Localization;

namespace track.application.Logic.ImportExport;

/// <summary>
/// Column layouts for employee integration templates.
/// </summary>
public static class IntegrationExcelEmployeeTemplate
{
    /// <summary>
    /// This is the shared layout plus three extra columns at the end.
    /// </summary>
    public static byte[] BuildIntegrationExcelTemplateBytes() =>
        IntegrationExcelTemplateExporter.ToExcelBytes(CreateIntegrationExcelColumns());

    /// <summary>
    /// This is the shared layout only.
    /// </summary>
    public static byte[] BuildTOConlineTemplateBytes() =>
        IntegrationExcelTemplateExporter.ToExcelBytes(CreateTOConlineColumns());

    private static DataTable CreateIntegrationExcelColumns()
    {
        DataTable export = new DataTable();
        AddSharedEmployeeColumns(export);
        // These columns are added after the shared ones, so they follow the ExitDate column in the
        // sheet.
        export.Columns.Add("Dias de férias", typeof(double));
        export.Columns.Add("Férias do ano anterior", typeof(double));
        export.Columns.Add("LoginAD", typeof(string));
        return export;
    }

    private static DataTable CreateTOConlineColumns()
    {
        DataTable export = new DataTable();
        AddSharedEmployeeColumns(export);
        return export;
    }

    /// <summary>
    /// The order of the Add calls is the order of the headers in the sheet. DataTable column names
    /// must be unique, so two Resx strings with the same text would make Add throw.
    /// </summary>
    private static void AddSharedEmployeeColumns(DataTable export)
    {
        export.Columns.Add(Resx.Number, typeof(int));
        export.Columns.Add(Resx.Name, typeof(string));
        // Birth and admission dates are typed DateTime, while the later date-like columns, such as
        // ExpirationDate, are plain strings.
        export.Columns.Add(Resx.DateBirth, typeof(DateTime));
        export.Columns.Add(Resx.AdmissionDate, typeof(DateTime));
        export.Columns.Add(Resx.Gender, typeof(int));
        export.Columns.Add(Resx.MaritalStatus, typeof(int));
        export.Columns.Add(Resx.Department, typeof(string));
        export.Columns.Add(Resx.IdentityCard, typeof(string));
        export.Columns.Add(Resx.ExpirationDate, typeof(string));
        export.Columns.Add(Resx.FiscalNumber, typeof(string));
        export.Columns.Add(Resx.SocialSecurity, typeof(string));
        export.Columns.Add(Resx.Passport, typeof(string));
        export.Columns.Add(Resx.ErpCode, typeof(string));
        export.Columns.Add(Resx.NIB, typeof(string));
        export.Columns.Add(Resx.Address, typeof(string));
        export.Columns.Add(Resx.PostalCode, typeof(string));
        export.Columns.Add(Resx.City, typeof(string));
        export.Columns.Add(Resx.Nationality, typeof(string));
        export.Columns.Add(Resx.Phone, typeof(string));
        export.Columns.Add(Resx.MobilePhone, typeof(string));
        export.Columns.Add(Resx.Email, typeof(string));
        export.Columns.Add(Resx.CompanyPhone, typeof(string));
        export.Columns.Add(Resx.CompanyMobilePhone, typeof(string));
        export.Columns.Add(Resx.CompanyEmail, typeof(string));
        export.Columns.Add(Resx.Enable, typeof(int));
        export.Columns.Add(Resx.DeviceName, typeof(string));
        export.Columns.Add(Resx.DatePublicServiceEntry, typeof(string));
        export.Columns.Add(Resx.ProfessionalSituation, typeof(string));
        export.Columns.Add(Resx.NumberProfessionalSituation, typeof(string));
        export.Columns.Add(Resx.Card, typeof(string));
        export.Columns.Add(Resx.CityOfWork, typeof(string));
        // These three headers are fixed literals and do not change with the localized resources.
        export.Columns.Add("QRCode", typeof(string));
        export.Columns.Add("Login", typeof(string));
        export.Columns.Add("Password", typeof(string));
        export.Columns.Add(Resx.CompanyName, typeof(string));
        export.Columns.Add(Resx.TypeOfInsurance, typeof(string));
        export.Columns.Add(Resx.InsuranceCompany, typeof(string));
        export.Columns.Add(Resx.PolicyNo, typeof(string));
        export.Columns.Add(Resx.InsuranceStartDate, typeof(string));
        export.Columns.Add(Resx.InsuranceEndDate, typeof(string));
        // These are fixed Portuguese headers for the fitness record and its two dates, kept as
        // text like the other late date columns.
        export.Columns.Add("Ficha/Exame de aptidão", typeof(string));
        export.Columns.Add("Data da realização Ficha/Exame de aptidão", typeof(string));
        export.Columns.Add("Data de validade Ficha/Exame de aptidão", typeof(string));
        export.Columns.Add(Resx.ExitDate, typeof(string));
    }
}
