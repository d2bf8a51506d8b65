<%@ Page Language="C#" Inherits="BasePageExtended" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">
    // Test helper, dropped into the tests' copy of the web root only (never in 009, the host or web.config):
    // adds an active export model to an active export model group (created if none has the name), with its
    // fields from the field catalog (catalog rows added where the key is new), as the dynamic exports read them.
    // Nothing in the portal edits export models; DynamicExport and DashboardImportExportDynamic only read them.
    // GET ?group=Payroll[&category=Payroll]&type=movements&format=txt&pattern=pay_{yyyy}.txt&fields=employee_number,date -> the model's id.
    void Page_Load(object sender, EventArgs e)
    {
        if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
        {
            Response.StatusCode = 403;
            Response.Write("not signed in");
            return;
        }
        var logic = TimeTrackLogic.Logic;
        var name = Request.QueryString["group"];
        var group = logic.CrudService.GetByFilter<track.domain.Entities.ExportModelGroupDto>(track.application.Models.CrudFilter.Equal("Name", name)).FirstOrDefault();
        if (group == null)
        {
            group = new track.domain.Entities.ExportModelGroupDto { Id = Guid.NewGuid(), Name = name, IsActive = true, Category = Request.QueryString["category"] ?? "", Description = "" };
            logic.CrudService.Add(group);
        }
        var model = new track.domain.Entities.ExportModelDto
        {
            Id = Guid.NewGuid(), IdExportModelGroup = group.Id, EntityType = Request.QueryString["type"], OutputFormat = Request.QueryString["format"],
            FileNamePattern = Request.QueryString["pattern"], IsActive = true
        };
        logic.CrudService.Add(model);
        using (var connection = new System.Data.SqlClient.SqlConnection(logic.ConnectionString))
        {
            connection.Open();
            Run(connection, "UPDATE ExportModel SET createdAt = GETDATE() WHERE id = @model", model.Id, null, 0);
            var order = 0;
            foreach (var key in Request.QueryString["fields"].Split(','))
                Run(connection, @"DECLARE @catalog uniqueidentifier = (SELECT TOP 1 id FROM ExportFieldCatalog WHERE fieldKey = @key AND deletedAt IS NULL);
                    IF @catalog IS NULL BEGIN SET @catalog = NEWID(); INSERT INTO ExportFieldCatalog (id, fieldKey, entityType, dataType) VALUES (@catalog, @key, '', 'string'); END
                    INSERT INTO ExportModelField (idExportModel, idExportFieldCatalog, fieldOrder, isActive) VALUES (@model, @catalog, @order, 1);", model.Id, key, ++order);
        }
        Response.ContentType = "text/plain";
        Response.Write(model.Id.ToString());
    }

    static void Run(System.Data.SqlClient.SqlConnection connection, string sql, Guid model, string key, int order)
    {
        using (var command = new System.Data.SqlClient.SqlCommand(sql, connection))
        {
            command.Parameters.AddWithValue("@model", model);
            command.Parameters.AddWithValue("@key", (object)key ?? DBNull.Value);
            command.Parameters.AddWithValue("@order", order);
            command.ExecuteNonQuery();
        }
    }
</script>
