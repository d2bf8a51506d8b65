using System;
using System.Data;
using System.Globalization;
using System.Linq;
using track.application.Interfaces;
using track.domain;
using track.domain.Entities;

namespace track.application.Logic.ImportExport
{
    /// <summary>
    /// Importação TOConline (funcionários): lê o primeiro separador do livro Excel e cria/actualiza <see cref="EmployeeDto"/> com o número interno (coluna A).
    /// Coluna A <b>Number</b> e B <b>Name</b> obrigatórias; a partir da coluna C <b>SocialSecurity</b>, D <b>FiscalNumber</b>, E <b>JoinDate</b>, I <b>DateBirth</b>, J <b>IdentityTicket</b>, Q <b>Address</b>, R <b>PostalCode</b>, S <b>City</b> (nome exacto da cidade na BD ou Guid), U <b>PersonalEmail</b>, V <b>PersonalHousePhone</b>, W <b>PersonalMobilePhone</b>, AI <b>IdDepartment</b>.
    /// </summary>
    public static class IntegrationTOConlinePortalImport
    {
        /// <summary>Lê a primeira folha do workbook.</summary>
        public static DataTable LoadPreview(string fullPath)
        {
            return IntegrationExcelDataTableLoader.LoadFirstWorksheet(fullPath);
        }

        /// <summary>Ficheiro modelo para preencher no cliente.</summary>
        public static byte[] BuildEmployeeImportTemplateBytes()
        {
            return IntegrationExcelEmployeeTemplate.BuildTOConlineTemplateBytes();
        }

        /// <param name="addNewEmployees">Se falso, ignora números que ainda não existem na base.</param>
        /// <param name="updateExistingEmployees">Se falso, não altera funcionários já existentes com o mesmo número (apenas novos, se o outro toggle estiver activo).</param>
        public static int CommitMinimal(ILogicContext logic, DataTable table, bool addNewEmployees, bool updateExistingEmployees)
        {
            // A null or empty table imports nothing and returns 0 without touching the database.
            if (table == null || table.Rows.Count == 0)
                return 0;

            int count = 0;
            // A first row is treated as a header only when column A is not an integer and contains
            // "umber", so a sheet without headers starts at row 0.
            int start = IsHeaderRow(table.Rows[0]) ? 1 : 0;
            for (int i = start; i < table.Rows.Count; i++)
            {
                DataRow dr = table.Rows[i];
                // Rows whose column A is not an invariant-culture integer are skipped silently and
                // are not counted.
                if (!int.TryParse(GetCell(dr, 0), NumberStyles.Integer, CultureInfo.InvariantCulture, out int number))
                    continue;

                string name = GetCell(dr, 1);
                if (string.IsNullOrWhiteSpace(name))
                    continue;

                // Only records that are not soft-deleted count as existing, so a number held only
                // by a deleted employee gets a new employee.
                EmployeeDto existing = logic.CrudService.GetByColumn<EmployeeDto>(number, "Number")
                    .FirstOrDefault(e => e.DeletedAt == null);
                if (existing != null)
                {
                    // With updates off, existing employees are skipped and not counted, even when
                    // adding is on.
                    if (!updateExistingEmployees)
                        continue;

                    existing.Name = name;
                    ApplyOptionalColumns(logic, existing, dr, creatingNewEmployee: false);
                    // Local time is used for UpdatedAt, matching the other DateTime.Now values set
                    // on creation.
                    existing.UpdatedAt = DateTime.Now;
                    logic.CrudService.Update(existing);
                }
                else
                {
                    if (!addNewEmployees)
                        continue;

                    EmployeeDto emp = CreateMinimalEmployee(logic, number, name, dr);
                    logic.CrudService.Add(emp);
                    // The vacation summary for the current year is only recalculated for new
                    // employees; updates to JoinDate or other fields on existing rows do not
                    // trigger it.
                    logic.Core.CalcVacationsResume(emp.IdEmployees.ToString(), DateTime.Now.Year);
                }

                // The count covers rows that were added or updated, not the rows that were read.
                count++;
            }

            return count;
        }

        private static bool IsHeaderRow(DataRow row)
        {
            string c0 = GetCell(row, 0);
            if (int.TryParse(c0, NumberStyles.Integer, CultureInfo.InvariantCulture, out _))
                return false;
            // The second test is already covered by the first; a substring match also accepts
            // headers such as "Employee number".
            return c0.IndexOf("umber", StringComparison.OrdinalIgnoreCase) >= 0
                || string.Equals(c0, "Number", StringComparison.OrdinalIgnoreCase);
        }

        private static EmployeeDto CreateMinimalEmployee(ILogicContext logic, int number, string name, DataRow dr)
        {
            // The device name takes the first 10 characters of the name, for example "Maria
            // Fernanda" becomes "Maria Fern".
            string device = name.Length > 10 ? name.Substring(0, 10) : name;
            var employee = new EmployeeDto
            {
                Number = number,
                Name = name,
                Enable = true,
                DeviceName = device,
                DateBirthDecrypt = DateTime.Now.AddYears(-1),
                JoinDateDecrypt = DateTime.Now,
                IdDepartment = logic.EmployeeDetails.Department.IdDepartment,
                City = AppIdentifiers.idCity,
                Nationality = AppIdentifiers.idNationality,
                ExitDateDecrypt = new DateTime(2100, 12, 31)
            };

            // Optional columns are applied after the defaults, so a value in the sheet overrides
            // the placeholder birth date, join date, city and department.
            ApplyOptionalColumns(logic, employee, dr, creatingNewEmployee: true);
            return employee;
        }

        /// <summary>
        /// <b>Colunas lidas (0-based):</b>
        /// C SocialSecurity, D FiscalNumber, E JoinDate, I DateBirth, J IdentityTicket,
        /// Q Address, R PostalCode, S City, U PersonalEmail, V PersonalHousePhone, W PersonalMobilePhone, AI IdDepartment.
        /// <para>S City: Guid da cidade, ou o nome exacto como na tabela de cidades.</para>
        /// <para>Valores vazios em C, D, J, S e AI mantêm o valor anterior.</para>
        /// </summary>
        private static void ApplyOptionalColumns(ILogicContext logic, EmployeeDto employee, DataRow dr, bool creatingNewEmployee)
        {
            // Each column is guarded by the column count, so short sheets with only A and B still
            // import, and every optional field keeps its current value.
            if (dr.Table.Columns.Count > 2)
            {
                string v2 = GetCell(dr, 2);
                if (!string.IsNullOrWhiteSpace(v2))
                    employee.SocialSecurityDecrypt = v2;
            }

            if (dr.Table.Columns.Count > 3)
            {
                string v3 = GetCell(dr, 3);
                if (!string.IsNullOrWhiteSpace(v3))
                    employee.FiscalNumberDecrypt = v3;
            }

            // Join and birth dates are parsed with the current culture, so the same text can read
            // as a different day on servers with other regional settings; text that cannot be
            // parsed keeps the previous value.
            if (dr.Table.Columns.Count > 4 && DateTime.TryParse(GetCell(dr, 4), CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime joinDate))
                employee.JoinDateDecrypt = joinDate;

            if (dr.Table.Columns.Count > 8 && DateTime.TryParse(GetCell(dr, 8), CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime dateBirth))
                employee.DateBirthDecrypt = dateBirth;

            if (dr.Table.Columns.Count > 9)
            {
                string v9 = GetCell(dr, 9);
                if (!string.IsNullOrWhiteSpace(v9))
                    employee.IdentityTicketDecrypt = v9;
            }

            // Unlike C, D, J, S and AI, the address, postal code, email and phones are overwritten
            // even when the cell is empty, which clears existing data on update.
            if (dr.Table.Columns.Count > 16)
                employee.AddressDecrypt = GetCell(dr, 16);

            if (dr.Table.Columns.Count > 17)
                employee.PostalCodeDecrypt = GetCell(dr, 17);

            if (dr.Table.Columns.Count > 18)
            {
                string v18 = GetCell(dr, 18);
                if (!string.IsNullOrWhiteSpace(v18))
                {
                    if (Guid.TryParse(v18, out Guid cityId))
                    {
                        employee.City = cityId;
                    }
                    else
                    {
                        // The name lookup takes the first match; an unknown city name leaves the
                        // current city unchanged and raises no error.
                        Guid? cityResolved = logic.CrudService.GetByColumn<CityDto>(v18.Trim(), nameof(CityDto.Name))
                            .FirstOrDefault()?.IdCity;
                        if (cityResolved.HasValue && cityResolved.Value != Guid.Empty)
                            employee.City = cityResolved.Value;
                    }
                }
            }

            if (dr.Table.Columns.Count > 20)
                employee.PersonalEmailDecrypt = GetCell(dr, 20);

            if (dr.Table.Columns.Count > 21)
                employee.PersonalHousePhoneDecrypt = GetCell(dr, 21);

            if (dr.Table.Columns.Count > 22)
                employee.PersonalMobilePhoneDecrypt = GetCell(dr, 22);

            // Fewer than 35 columns means column AI is absent, so the department keeps its default
            // or current value.
            if (dr.Table.Columns.Count <= 34)
                return;

            string deptCol = GetCell(dr, 34);
            if (string.IsNullOrWhiteSpace(deptCol))
                return;

            // AI: department Guid or exact name (same comparison as City in column S).
            if (Guid.TryParse(deptCol, out Guid deptFromColumn))
            {
                // A department Guid is used as given, without checking that it exists.
                employee.IdDepartment = deptFromColumn;
                return;
            }

            DepartmentDto match = logic.CrudService.GetByColumn<DepartmentDto>(deptCol.Trim(), nameof(DepartmentDto.Name))
                .FirstOrDefault();
            if (match != null)
                employee.IdDepartment = match.IdDepartment;
        }

        private static string GetCell(DataRow row, int index)
        {
            // An index past the last column returns empty, which lets callers read columns the
            // sheet does not have.
            if (row.Table.Columns.Count <= index)
                return string.Empty;
            object o = row[index];
            if (o == null || o == DBNull.Value)
                return string.Empty;
            return o.ToString()?.Trim() ?? string.Empty;
        }
    }
}
