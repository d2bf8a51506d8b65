/*
 * Runs database jobs against a live SQL Server, each test on a database with a fresh name so that
 * no test shares state. CreateLogic builds Logic, which creates or migrates the database and then
 * loads parameters. Most tests then act through CrudService, QueryCustom or the older table
 * classes on the same connection string and read the result back with raw SQL. TableRow is the
 * one-column shape those queries map into, which is why several of them alias their column AS
 * name.
 */
using System;
using System.Data;
using System.Linq;
using Data;
using track.composition;
using track.domain;
using track.domain.Entities;
using track.infrastructure.migration;
using Xunit;

namespace Data.Tests
{
    /// <summary>
    /// The database jobs on the SQL Server stand-in that .ci/run starts (127.0.0.1, port
    /// SQLSERVER_PORT or 1433), each test on a new database of its own, with the scripts of
    /// DataLayer\Database beside the test assembly as beside each program.
    /// </summary>
    public class DatabaseTests
    {
        internal static string NewConnectionString()
        {
            // The port comes from the SQLSERVER_PORT environment variable, or is 1433 when the
            // variable is unset.
            string port = Environment.GetEnvironmentVariable("SQLSERVER_PORT") ?? "1433";
            // The N format writes the Guid as 32 hex digits with no dashes, so each call names a
            // new database with a plain identifier.
            return $"Server=127.0.0.1,{port};Database=datatests{Guid.NewGuid():N};User Id=sa;Password=x";
        }

        /// <summary>Logic as the service and the portal create it: checking the database, then loading the parameters.</summary>
        internal static Logic CreateLogic(string connectionString)
        {
            // BaseDirectory is where the database scripts are looked up, and
            // MigrationRunner.Version is the version a new or existing database is brought to.
            var logic = new Logic("", "", connectionString, false, AppDomain.CurrentDomain.BaseDirectory, "pt-PT", MigrationRunner.Version, true);
            // Parameters are read from the database, so this call must come after the constructor
            // has created or migrated it.
            logic.LoadParameters("", false);
            return logic;
        }

        [Fact]
        public void Logic_creates_a_missing_database_stamped_with_the_current_version_and_its_first_run_admin()
        {
            string connectionString = NewConnectionString();
            var auxTables = new AuxTables(connectionString);
            // The database is absent before Logic is built, so the assertions that follow show
            // that the constructor created it.
            Assert.False(auxTables.CheckDatabaseExists());

            var logic = CreateLogic(connectionString);

            Assert.Null(logic.MigrationError);
            Assert.True(auxTables.CheckDatabaseExists());
            Assert.Equal(MigrationRunner.Version, auxTables.GetDatabaseVersion());
            // The first-run user found by these credentials carries the fixed user id and admin
            // role id from AppIdentifiers.
            var admin = logic.UserService.GetByCredentials("admin", "admin");
            Assert.Equal(AppIdentifiers.idUsers, admin.IdUsers);
            Assert.Equal(AppIdentifiers.idRolesAdmin, logic.UserService.GetRoleByUserDto(admin.IdUsers).IdRoles);
        }

        [Fact]
        public void CheckDatabaseVersion_leaves_a_database_of_the_current_version_as_it_is()
        {
            string connectionString = NewConnectionString();
            var logic = CreateLogic(connectionString);
            // A table the scripts create, gone: only update.sql would bring it back.
            logic.ExecuteCustom("DROP TABLE [Tag]");

            // A separate DataLayer runs the version check. The database is already at the current
            // version, so no script runs and the dropped table stays missing.
            new DataLayer.DataLayer("", "", connectionString, false, "").CheckDatabaseVersion(AppDomain.CurrentDomain.BaseDirectory, "PT", MigrationRunner.Version);

            Assert.Equal(MigrationRunner.Version, new AuxTables(connectionString).GetDatabaseVersion());
            Assert.Equal(0, logic.QueryCustom<TableRow>("SELECT name FROM sys.tables WHERE name = 'Tag'").Count());
            // Creation leaves two users, and the unchanged count shows the check neither added nor
            // removed rows.
            Assert.Equal(2, logic.CrudService.Count<UserDto>());
        }

        [Fact]
        public void An_older_database_is_brought_to_the_current_version_by_update_sql()
        {
            string connectionString = NewConnectionString();
            var logic = CreateLogic(connectionString);
            logic.ExecuteCustom("DROP TABLE [Tag]");
            // The SMS gateway's message id, in the type the older scripts gave it.
            logic.ExecuteCustom("ALTER TABLE [ManualSMS] DROP COLUMN [id]");
            // Re-adding id as uniqueidentifier gives the column its older type, so the later
            // insert of 7 only succeeds once update.sql has changed it.
            logic.ExecuteCustom("ALTER TABLE [ManualSMS] ADD [id] uniqueidentifier");
            // Marking the stored version as older than the current one makes the runner apply
            // update.sql.
            logic.ExecuteCustom("UPDATE DBVersion SET version = '0.9.0' WHERE app = 'time'");

            Assert.True(new MigrationRunner(connectionString, "PT").Execute());

            Assert.Equal(MigrationRunner.Version, new AuxTables(connectionString).GetDatabaseVersion());
            Assert.Equal(1, logic.QueryCustom<TableRow>("SELECT name FROM sys.tables WHERE name = 'Tag'").Count());
            // ExecuteCustom returns the affected row count, so 1 means the integer id was
            // accepted.
            Assert.Equal(1, logic.ExecuteCustom("INSERT INTO ManualSMS (idManualSMS, id) VALUES (NEWID(), 7)"));
            Assert.Equal(2, logic.CrudService.Count<UserDto>());
        }

        [Fact]
        public void CrudService_adds_reads_updates_and_soft_deletes_an_employee()
        {
            var logic = CreateLogic(NewConnectionString());
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Number = 7, Name = "Ana Silva", Enable = true, CreatedAt = DateTime.Now };

            Assert.True(logic.CrudService.Add(employee));
            var read = logic.CrudService.Get<EmployeeDto>(employee.IdEmployees);
            Assert.Equal("Ana Silva", read.Name);
            Assert.Equal(7, read.Number);
            Assert.True(read.Enable);

            read.Name = "Ana Sousa";
            Assert.True(logic.CrudService.Update(read));
            Assert.Equal("Ana Sousa", logic.CrudService.Get<EmployeeDto>(employee.IdEmployees).Name);

            // The delete is soft: Get returns null afterwards, yet the raw query still finds the
            // row with DeletedAt set and the updated name kept.
            Assert.True(logic.CrudService.Delete<EmployeeDto>(employee.IdEmployees));
            Assert.Null(logic.CrudService.Get<EmployeeDto>(employee.IdEmployees));
            var row = logic.QueryCustom<EmployeeDto>("SELECT * FROM Employees WHERE idEmployees = @Id", new { Id = employee.IdEmployees }).Single();
            Assert.NotNull(row.DeletedAt);
            Assert.Equal("Ana Sousa", row.Name);
        }

        [Fact]
        public void The_signed_in_employees_superiors_are_loaded_by_their_lower_case_column()
        {
            var logic = CreateLogic(NewConnectionString());
            // Loading details for the first-run user sets EmployeeDetails.Employee, whose id the
            // superior record links to.
            logic.LoadEmployeeDetails("Service", null, AppIdentifiers.idUsers);
            Guid superior = Guid.NewGuid();
            Assert.True(logic.CrudService.Add(new EmployeeSuperiorDto { IdEmployees = logic.EmployeeDetails.Employee.IdEmployees, IdEmployeesSuperior = superior, Level = 1 }));

            // LoadDetails rereads the superior list, so the record added above is seen only after
            // this call.
            logic.LoadDetails();

            Assert.Equal(superior, logic.EmployeeDetails.EmployeeSuperiorList.Single().IdEmployeesSuperior);
        }

        [Fact]
        public void A_canteen_plate_whose_name_has_an_apostrophe_is_found_by_that_name()
        {
            string connectionString = NewConnectionString();
            CreateLogic(connectionString);
            var auxTables = new AuxTables(connectionString);
            // A non-negative return means success. The apostrophe in the name has to survive both
            // the insert and the search by name.
            Assert.True(auxTables.AddCanteenPlates(AppIdentifiers.idCanteenPlatesType.ToString(), "Arroz d'Ana") >= 0);

            var plates = auxTables.GetCanteenPlatesByName("Arroz d'Ana");

            Assert.Equal(1, plates.Rows.Count);
            Assert.Equal("Arroz d'Ana", plates.Rows[0]["name"]);
        }

        [Fact]
        public void A_new_task_whose_name_has_an_apostrophe_is_stored_with_that_name()
        {
            string connectionString = NewConnectionString();
            var logic = CreateLogic(connectionString);

            // With "-1" as the first argument the call creates a task, and the string it returns
            // is the new id, parsed back to look up the row.
            string id = new TaskManagement(connectionString).newOrUpdateTaskManagement("-1", "101", "Obra d'Ana", AppIdentifiers.idTaskManagementProfileTask.ToString(), 1, "101", "", "",
                Guid.Empty.ToString(), 0, 0, 0, 0, AppIdentifiers.idCostCenter.ToString(), "Obra", "Casa d'Ana", DateTime.Now.Date, "", "", null, "", "");

            Assert.Equal("Obra d'Ana", logic.QueryCustom<TableRow>("SELECT name FROM TaskManagement WHERE idTaskManagement = @Id", new { Id = Guid.Parse(id) }).Single().Name);
        }

        [Fact]
        public void A_holiday_the_portal_adds_is_audited_after_the_service_added_one()
        {
            var logic = CreateLogic(NewConnectionString());
            logic.LoadEmployeeDetails("Service", null, AppIdentifiers.idUsers);
            Assert.True(logic.CrudService.Add(new HolidayDto { Name = "Carnaval", Day = 4, Month = 3, Year = 2025 }));
            logic.LoadEmployeeDetails("Portal", null, AppIdentifiers.idUsers);
            Assert.True(logic.CrudService.Add(new HolidayDto { Name = "Santo Antonio", Day = 13, Month = 6, Year = 2025 }));

            // The app name passed to LoadEmployeeDetails is what AuditLog records, and the holiday
            // added as Service leaves no audit row, so only Portal is expected.
            Assert.Equal(new[] { "Portal" }, logic.QueryCustom<TableRow>("SELECT app AS name FROM AuditLog WHERE tableName = 'Holidays'").Select(r => r.Name));
        }

        [Fact]
        public void An_expense_type_whose_name_has_a_dollar_sign_is_queued_for_the_cloud_with_that_name()
        {
            var logic = CreateLogic(NewConnectionString());
            // With SendToCloud on, the write is queued as SQL in SyncToServer, stored in Base64,
            // which the test decodes.
            logic.GenericRepository.SendToCloud = true;

            Assert.True(logic.CrudService.Add(new ExpenseTypeDto { Name = "Almoco ate 12$00" }));

            string queued = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(logic.QueryCustom<TableRow>("SELECT query AS name FROM SyncToServer").Single().Name));
            // The dollar sign must reach the queued SQL unchanged inside the quoted literal.
            Assert.Contains("'Almoco ate 12$00'", queued);
        }

        [Fact]
        public void Changing_one_of_an_employees_work_functions_keeps_the_others()
        {
            string connectionString = NewConnectionString();
            CreateLogic(connectionString);
            var workFunctions = new WorkFunctions(connectionString);
            foreach (string name in new[] { "Driver", "Welder", "Painter" })
                Assert.Equal(0, workFunctions.AddWorkFunctions(name, ""));
            var ids = workFunctions.GetAllWorkFunctions().Rows.Cast<DataRow>().ToDictionary(r => (string)r["name"], r => r["idWorkFunctions"].ToString());
            string employee = Guid.NewGuid().ToString();
            workFunctions.AddEmpWorkFunctions(employee, ids["Driver"]);
            workFunctions.AddEmpWorkFunctions(employee, ids["Welder"]);

            // The arguments are the new function, the employee and the function it replaces:
            // Welder becomes Painter while Driver stays.
            workFunctions.UpdateEmpWorkFunctions(ids["Painter"], employee, ids["Welder"]);

            // Both sides are sorted, so the order the functions come back in does not affect the
            // check.
            Assert.Equal(new[] { ids["Driver"], ids["Painter"] }.OrderBy(x => x), workFunctions.GetEmployeeWorkFunctions(employee).OrderBy(x => x));
        }

        [Fact]
        public void The_characterized_extra_hours_of_a_day_put_two_records_of_one_type_together_in_its_column()
        {
            var logic = CreateLogic(NewConnectionString());
            Guid employee = Guid.NewGuid();
            var day = new DateTime(2024, 3, 4);
            // Raw SQL inserts make the two extra-hour records the only ones under test, and the
            // WorkResume row marks the day's extra hours as approved.
            logic.GenericRepository.ExecuteCustom("INSERT INTO Employees (idEmployees, number, name, enable, createdAt) VALUES (@Id, 5, 'Ana Silva', 1, @Now)", new { Id = employee, Now = DateTime.Now });
            logic.GenericRepository.ExecuteCustom("INSERT INTO WorkResume (idWorkResume, idEmployee, date, ExtraHoursAproved) VALUES (NEWID(), @Employee, @Day, 1)", new { Employee = employee, Day = day });
            // The day's default extra hours in two records, as the calendar-day classification writes a shift past midnight.
            foreach (var hours in new[] { 1.5m, 0.5m })
                logic.GenericRepository.ExecuteCustom(@"INSERT INTO ExtraHours (idExtraHours, idEmployees, idTypeExtraHours, date, dateOfProccess, Quantity, EffectiveQuantity)
                    VALUES (NEWID(), @Employee, @Type, @Day, @Day, @Hours, @Hours)", new { Employee = employee, Type = AppIdentifiers.idTypeExtraHoursDefault, Day = day, Hours = hours });
            logic.LoadParameters("", false);

            var row = track.application.Reporting.PortalReportsQueries.ConsultCharacterizedExtraHours(logic, new[] { employee }, day, day, false).GridRows.Single();

            // The records of 1.5 and 0.5 of the default type add up to 2 in Type1 and in the
            // total. The report returns text, so the values are parsed with the invariant culture.
            Assert.Equal(2m, decimal.Parse(row.Type1, System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal(2m, decimal.Parse(row.TotalExtraHours, System.Globalization.CultureInfo.InvariantCulture));
        }

        [Fact]
        public void A_row_whose_number_column_holds_text_is_not_mapped_to_an_employee_with_its_number_missing()
        {
            var table = new DataTable();
            table.Columns.Add("name");
            table.Columns.Add("number");
            table.Rows.Add("Ana Silva", "abc");

            // The number column holds "abc", and both the row mapper and the table mapper must
            // throw rather than return an employee without a number.
            Assert.ThrowsAny<Exception>(() => track.infrastructure.data.Helpers.DataRowMapper.MapDataRowToObject<EmployeeDto>(table.Rows[0]));
            Assert.ThrowsAny<Exception>(() => track.infrastructure.data.Helpers.DataRowMapper.MapDataTableToList<EmployeeDto>(table));
        }

        /// <summary>
        /// The target of raw queries that return a single column aliased as name.
        /// </summary>
        private class TableRow
        {
            public string Name { get; set; }
        }
    }
}
