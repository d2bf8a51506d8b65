/*
 * Sets up the page's dashboard designer on every request. After the access check it picks a
 * per-client folder for dashboard XML files, seeds a newly created folder with copies of the
 * generic templates, and hands that folder to the control as its dashboard storage. It then
 * registers a fixed set of SQL data sources in an in-memory storage given to the control; each one
 * refers to the connection name "timeConnectionString", and all but the last select every column
 * of one table. CustomConnectionStringsProvider turns that single name into SQL Server connection
 * parameters parsed from the application's connection string.
 */
using DevExpress.DashboardCommon;
using DevExpress.DashboardWeb;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Web;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;

public partial class DashboardBI : BasePageExtended
{
    /// <summary>
    /// Access is checked first; when it fails the method returns before ConfigureDashboard, so the
    /// control gets no storage or data sources for that request.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess())
            return;

        // Breadcrumb and menu state are set only on the first GET, while ConfigureDashboard below
        // runs on every request, callbacks and postbacks included.
        if (!IsCallback && !IsPostBack)
        {
            loadLanguageResources();
        }

        ConfigureDashboard();
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText("Dashboard avançado", "");
        SetActiveMenuItems("DashboardBI", "DashboardBI");
    }


    /// <summary>
    /// Copies each .xml file in the shared GenericTemplates folder into the given folder,
    /// overwriting files of the same name; subfolders and other extensions are not copied.
    /// </summary>
    private void CopyGenericTemplatesToClientFolder(string clientTemplatePath)
    {
        foreach (var genericTemplatePath in Directory.GetFiles(Server.MapPath($"~/DashboardBI/GenericTemplates/"), "*.xml"))
        {
            var destinationTemplatePath = Path.Combine(clientTemplatePath, Path.GetFileName(genericTemplatePath));
            File.Copy(genericTemplatePath, destinationTemplatePath, true);
        }
    }


    /// <summary>
    /// Builds the whole dashboard setup in code each time: storage folder, control settings,
    /// connection provider and data sources, in that order.
    /// </summary>
    private void ConfigureDashboard()
    {
        string clientTemplatePath;
        // A null or empty ClientId maps to the ClientTemplates root itself; otherwise each id gets
        // its own subfolder, e.g. ClientId "42" gives ~/DashboardBI/ClientTemplates/42/.
        if (String.IsNullOrEmpty(TimeTrackLogic.Logic.ClientId))
        {
            clientTemplatePath = Server.MapPath($"~/DashboardBI/ClientTemplates/");
        }
        else
        {
            clientTemplatePath = Server.MapPath($"~/DashboardBI/ClientTemplates/{TimeTrackLogic.Logic.ClientId}/");
        }

        // Seeding happens only when the folder does not exist yet, so an existing folder, even an
        // empty one, never receives templates from here, and edits already saved in it are never
        // overwritten by this copy.
        if (!Directory.Exists(clientTemplatePath))
        {
            Directory.CreateDirectory(clientTemplatePath);
            CopyGenericTemplatesToClientFolder(clientTemplatePath);
        }

        // Dashboards opened and saved in the designer are read from and written to this folder.
        var dashboardFileStorage = new DashboardFileStorage(clientTemplatePath);
        this.ASPxDashboard1.SetDashboardStorage(dashboardFileStorage);

        // Custom SQL is enabled in the designer while execution of custom SQL is turned off; the
        // control opens in designer mode.
        this.ASPxDashboard1.AllowExecutingCustomSql = false;
        this.ASPxDashboard1.EnableCustomSql = true;
        this.ASPxDashboard1.WorkingMode = WorkingMode.Designer;


        // The provider lists the connections offered by the wizard and resolves the name used by
        // every data source registered below.
        this.ASPxDashboard1.SetConnectionStringsProvider(new CustomConnectionStringsProvider(TimeTrackLogic.Logic.ConnectionString));

        // Each data source is serialized to XML and registered under its own key, such as
        // "sqlDashboardMovements".
        var dataSourceStorage = new DataSourceInMemoryStorage();

        var sqlDS = new DashboardSqlDataSource("Movimentos", "timeConnectionString");

        // Selects every column of DashboardMovements, newest Date first; the query takes the same
        // name as its data source.
        var query = SelectQueryFluentBuilder
             .AddTable("DashboardMovements")
             .SelectAllColumnsFromTable()
             .SortBy("Date", System.ComponentModel.ListSortDirection.Descending)
             .Build("Movimentos");

        sqlDS.Queries.Add(query);
        dataSourceStorage.RegisterDataSource("sqlDashboardMovements", sqlDS.SaveToXml());

        // The remaining sources follow the same pattern with no sort order: a display name, one
        // table, all columns.
        var zonesMovementsDS = new DashboardSqlDataSource("Zona dos movimentos", "timeConnectionString");

        var queryZoneMovements = SelectQueryFluentBuilder
            .AddTable("DashboardZoneMovements")
            .SelectAllColumnsFromTable()
            .Build("Zona dos movimentos");

        zonesMovementsDS.Queries.Add(queryZoneMovements);
        dataSourceStorage.RegisterDataSource("sqlDashboardZoneMovements", zonesMovementsDS.SaveToXml());

        var statisticsDS = new DashboardSqlDataSource("Estatísticas", "timeConnectionString");

        var queryStatistics = SelectQueryFluentBuilder
            .AddTable("DashboardStatistics")
            .SelectAllColumnsFromTable()
            .Build("Estatísticas");

        statisticsDS.Queries.Add(queryStatistics);
        dataSourceStorage.RegisterDataSource("sqlDashboardStatistics", statisticsDS.SaveToXml());

        var warningsDS = new DashboardSqlDataSource("Avisos", "timeConnectionString");

        var queryWarnings = SelectQueryFluentBuilder
            .AddTable("DashboardWarnings")
            .SelectAllColumnsFromTable()
            .Build("Avisos");

        warningsDS.Queries.Add(queryWarnings);
        dataSourceStorage.RegisterDataSource("sqlDashboardWarnings", warningsDS.SaveToXml());

        var communications = new DashboardSqlDataSource("Comunicações", "timeConnectionString");

        var queryCommunications = SelectQueryFluentBuilder
            .AddTable("DashboardCommunications")
            .SelectAllColumnsFromTable()
            .Build("Comunicações");

        communications.Queries.Add(queryCommunications);
        dataSourceStorage.RegisterDataSource("sqlDashboardCommunications", communications.SaveToXml());

        var devices = new DashboardSqlDataSource("Terminais", "timeConnectionString");

        var queryDevices = SelectQueryFluentBuilder
            .AddTable("Devices")
            .SelectAllColumnsFromTable()
            .Build("Terminais");

        devices.Queries.Add(queryDevices);
        dataSourceStorage.RegisterDataSource("sqlDashboardDevices", devices.SaveToXml());

        var occupationDevice = new DashboardSqlDataSource("Ocupação Terminais", "timeConnectionString");

        var queryOccupationDevice = SelectQueryFluentBuilder
            .AddTable("DashboardOccupationDevice")
            .SelectAllColumnsFromTable()
            .Build("Ocupação Terminais");

        occupationDevice.Queries.Add(queryOccupationDevice);
        dataSourceStorage.RegisterDataSource("sqlDashboardOccupationDevice", occupationDevice.SaveToXml());

        var occupationZone = new DashboardSqlDataSource("Ocupação Zonas", "timeConnectionString");

        var queryOccupationZone = SelectQueryFluentBuilder
            .AddTable("DashboardOccupationZone")
            .SelectAllColumnsFromTable()
            .Build("Ocupação Zonas");

        occupationZone.Queries.Add(queryOccupationZone);
        dataSourceStorage.RegisterDataSource("sqlDashboardOccupationZone", occupationZone.SaveToXml());

        // This source gets no query and carries only the connection name.
        var sqlDataSource = new DashboardSqlDataSource("Base de dados", "timeConnectionString");
        dataSourceStorage.RegisterDataSource("sqlDataSource", sqlDataSource.SaveToXml());

        this.ASPxDashboard1.SetDataSourceStorage(dataSourceStorage);
    }
}

/// <summary>
/// Offers exactly one connection, "timeConnectionString", backed by the connection string passed to
/// the constructor.
/// </summary>
public class CustomConnectionStringsProvider : IDataSourceWizardConnectionStringsProvider
{
    private readonly string _connectionString;

    public CustomConnectionStringsProvider(string connectionString)
    {
        _connectionString = connectionString;
    }

    /// <summary>
    /// Maps the connection name to the label shown to the user; the key must match the name checked
    /// in GetDataConnectionParameters and the one given to every data source.
    /// </summary>
    public Dictionary<string, string> GetConnectionDescriptions()
    {

        return new Dictionary<string, string> { { "timeConnectionString", "Ligação base de dados" } };
    }

    /// <summary>
    /// Parses the stored string on each call and passes on only its server, database, user id and
    /// password with SQL Server authentication, so no other keyword in the string is carried over.
    /// </summary>
    public DataConnectionParametersBase GetDataConnectionParameters(string name)
    {
        if (name == "timeConnectionString")
        {
            var connectionStringBuilder = new SqlConnectionStringBuilder(_connectionString);

            return new DevExpress.DataAccess.ConnectionParameters.MsSqlConnectionParameters(
                connectionStringBuilder.DataSource,
                connectionStringBuilder.InitialCatalog,
                connectionStringBuilder.UserID,
                connectionStringBuilder.Password,
                DevExpress.DataAccess.ConnectionParameters.MsSqlAuthorizationType.SqlServer);
        }

        // Any name other than "timeConnectionString" ends here with an exception.
        throw new Exception("Connection string não encontrada.");
    }
}
