/*
 * Reads and writes employee data through MainObject's query helpers, passing every value as a SQL
 * parameter and returning DataTable or DataSet. EncryptedColumns links writing and reading:
 * SaveEmployee encrypts those columns before INSERT or UPDATE, and Decrypt turns them back into
 * text in place when a caller asks. Queries limited to what a user may see pass their SQL through
 * AddUserPermissions before appending ORDER BY. AddUserPermissions gets roles, departments and the
 * user's employee id from the AuxTables instance, and its null result becomes the caller's null.
 * Further regions read profiles, visitors and telework pictures.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using track.domain;
using track.domain.Helpers;

namespace Data
{
    /// <summary>
    /// Employees and what hangs off them: absences, vacations, biometrics, records, superiors,
    /// contingents and proof of life. Values travel as SQL parameters; columns the application
    /// keeps encrypted are encrypted on write and, when asked, decrypted on read.
    /// </summary>
    public partial class Employees : MainObject
    {
        /// <summary>
        /// Opened on the same connection string; it supplies the user's roles, departments and
        /// employee id and decrypts visitor rows.
        /// </summary>
        private readonly AuxTables aux;

        public Employees(string conn)
        {
            // SetConnection runs first so this object's own queries use conn. aux gets the same
            // string, so both work against one database.
            SetConnection(conn);
            aux = new AuxTables(conn);
        }

        /// <summary>
        /// Employee columns stored encrypted (CryptorEngine); dates are encrypted as
        /// "yyyy-MM-dd HH:mm:ss" text.
        /// </summary>
        private static readonly string[] EncryptedColumns =
        {
            "dateBirth", "fiscalNumber", "identityTicket", "identityTicketDate", "passportNumber", "joinDate", "address", "postalCode",
            "companyMobilePhone", "personalHousePhone", "personalMobilePhone", "personalEmail", "companyPhone", "companyEmail",
            "emergencyName1", "emergencyPhone1", "emergencyName2", "emergencyPhone2", "bloodType", "notes", "socialSecurity", "nib", "nib2", "nib3", "nib4",
            "dependenceNumber", "publicFunctionJoinDate", "professionalSituation", "numberProfessionalSituation",
            "pharmaceuticalAssociationRegistrationNumber", "pharmaceuticalAssociationProfessionalCard", "insuranceType", "insuranceCompany",
            "insurancePolicy", "insuranceStartDate", "insuranceEndDate", "companyName", "exitDate"
        };

        private static DataTable Decrypt(DataTable dt)
        {
            // A null table passes through as null, so GetTable results can be handed straight in.
            if (dt == null)
                return null;
            // Only listed columns present in this table are touched, so a narrow query decrypts
            // only the columns it selected.
            foreach (string column in EncryptedColumns.Where(c => dt.Columns.Contains(c)))
            {
                // Assigning to a DataColumn marked read-only throws. The flag is cleared before
                // the values are rewritten in place.
                dt.Columns[column].ReadOnly = false;
                foreach (DataRow row in dt.Rows)
                {
                    // DBNull stays DBNull; every other value is decrypted from its string form.
                    if (row[column] != DBNull.Value)
                        row[column] = CryptorEngine.Decrypt(row[column].ToString());
                }
            }
            // The same table is returned, changed in place, so any other reference to it also sees
            // the decrypted values.
            return dt;
        }

        private static DataSet Decrypt(DataSet ds)
        {
            // Only the first table of the set is decrypted.
            if (ds != null && ds.Tables.Count > 0)
                Decrypt(ds.Tables[0]);
            return ds;
        }

        /// <summary>
        /// Inserts (a new id unless idEmployees holds one) or updates the employee with the given
        /// column values, encrypting the encrypted columns. Returns the employee id, or "-1".
        /// </summary>
        private string SaveEmployee(string idEmployees, bool insert, Dictionary<string, object> columns)
        {
            // An insert keeps the caller's id only when it parses as a GUID; anything else, null
            // included, gets a new one. An update uses idEmployees as given.
            if (insert && !Guid.TryParse(idEmployees, out _))
                idEmployees = Guid.NewGuid().ToString();

            // @idEmployees and @now serve both statements. Each column then adds one parameter
            // named after its key.
            List<SqlParameter> parameters = new List<SqlParameter> { Param("@idEmployees", idEmployees), Param("@now", DateTime.Now) };
            foreach (KeyValuePair<string, object> column in columns)
            {
                object value = column.Value;
                // Values of encrypted columns are first made text. A DateTime becomes "yyyy-MM-dd
                // HH:mm:ss"; anything else becomes its invariant-culture string, so 2.5 is "2.5"
                // under any locale.
                if (EncryptedColumns.Contains(column.Key))
                    value = CryptorEngine.Encrypt(value is DateTime date ? date.ToString("yyyy-MM-dd HH:mm:ss") : Convert.ToString(value, CultureInfo.InvariantCulture));
                parameters.Add(Param("@" + column.Key, value));
            }

            // Column names and placeholders both come from the same Keys enumeration, so they line
            // up. {number, name} gives INSERT INTO Employees (idEmployees, createdAt, deleted,
            // number, name) VALUES (@idEmployees, @now, 0, @number, @name), or UPDATE Employees
            // SET number = @number, name = @name, updatedAt = @now. Keys are written into the SQL
            // text, so they must be real column names.
            string sql = insert
                ? $"INSERT INTO Employees (idEmployees, createdAt, deleted, {string.Join(", ", columns.Keys)}) VALUES (@idEmployees, @now, 0, {string.Join(", ", columns.Keys.Select(c => "@" + c))})"
                : $"UPDATE Employees SET {string.Join(", ", columns.Keys.Select(c => c + " = @" + c))}, updatedAt = @now WHERE idEmployees = @idEmployees";

            // Only a negative count is reported as "-1". Otherwise the id comes back, including a
            // newly made one, so insert callers learn the id they did not supply.
            return ExecuteNonQuery(sql, parameters.ToArray()) < 0 ? "-1" : idEmployees;
        }

        /// <summary>
        /// Narrows an employee query (alias e) to what the user may see: everything for the admin
        /// role, else the user's departments, own record and subordinates. Null when the user's
        /// departments cannot be read.
        /// </summary>
        private string AddUserPermissions(string sql, string idUser)
        {
            // Only the first role row is compared. Its id is lower-cased before it is compared
            // with the admin role id's string form.
            DataTable roles = aux.GetUserRoles(idUser);
            if (roles != null && roles.Rows.Count > 0 && roles.Rows[0]["idRoles"].ToString().ToLower() == AppIdentifiers.idRolesAdmin.ToString())
                return sql;

            // departments null or without tables ends the method with null, which callers return
            // as their own result.
            DataSet departments = aux.getUserDepartments(idUser);
            if (departments == null || departments.Tables.Count == 0)
                return null;

            string idEmployee = aux.getIdEmployee(idUser);
            // When the user has department rows, the narrowing is left to
            // Parameters.AddUserDepartmentsPermissions on alias e, together with the user's
            // employee id.
            if (departments.Tables[0].Rows.Count > 0)
                return Parameters.AddUserDepartmentsPermissions(sql, departments.Tables[0], "e", idEmployee);

            // Without departments, the user sees their own employee row and the employees whose
            // live EmployeeSuperior row names them as superior. Single quotes in the id are
            // doubled because it is written into the SQL text. The clause starts with AND, so the
            // incoming SQL must end inside its WHERE.
            return sql + $" AND (e.idEmployees = '{idEmployee?.Replace("'", "''")}' OR e.idEmployees IN (SELECT idEmployees FROM EmployeeSuperior WHERE deletedAt IS NULL AND idEmployeesSuperior = '{idEmployee?.Replace("'", "''")}')) ";
        }

        #region Employee record

        /// <summary>
        /// On update every column below is written, so the caller must pass current values for
        /// fields it does not mean to change. Some parameters are stored under other column names:
        /// maritalStat in maritalStatus, vigNumber in vigilantNumber, iniciais in initials and
        /// idCardDueDate in a1.
        /// </summary>
        public string NewOrUpdateEmployee(int number, string name, int gender, int deficiency, DateTime dateBirth, string idDepartment, string fiscalNumber,
            string identityTicket, DateTime identityTicketDate, string identityTicketCity, string passportNumber, string passportCountry, DateTime joinDate,
            string nationality, string address, string postalCode, string companyMobilePhone, string city, string country, string personalHousePhone,
            string personalMobilePhone, string personalEmail, string companyPhone, string companyEmail, string password, string photo, string emergencyName1,
            string emergencyPhone1, string emergencyName2, string emergencyPhone2, string bloodType, bool enable, string notes, string idEmployee, bool insert,
            string idProfile, string socialSecurity, string idAcademicDegree, string workType, string deviceName, int devicePrivilege, string minWeekHours,
            string PrimaveraCode, string activeDirName, int hoursPackage, int maritalStat, string vigNumber, string nib, int typeID1, int typeID2,
            int dependenceNumber, string iniciais, int removeLunchHour, string price, int removeLunchHourWithoutMoviments, string nib2, string nib3, string nib4,
            string workCity, bool ignoreHolidays, DateTime publicFunctionJoinDate, string professionalSituation, string numberProfessionalSituation,
            bool ignoreExtraHours, bool taskManagementDifferentValue, int taskManagementIndexType, int taskManagementIndexValue, int typeOfApproval,
            bool differentPackageHoursConfigurations, bool differentParameters, string deviceNumber, bool allowAllZones, bool allowAllTasks, string companyNumber,
            string idCostCenter, string pharmaceuticalAssociationRegistrationNumber, string pharmaceuticalAssociationProfessionalCard, string insuranceType,
            string insuranceCompany, string insurancePolicy, DateTime insuranceStartDate, DateTime insuranceEndDate, DateTime exitDate, DateTime idCardDueDate,
            bool differentTypeExtraHours, bool dislocated, string measure, string measureDescription, string humanResourcesArea, string humanResourcesAreaDescription,
            string humanResourcesSubarea, string humanResourcesSubareaDescription, string employeeGroup, string employeeGroupDescription, string employeeSubgroup,
            string employeeSubgroupDescription, string processingArea, string processingAreaDescription, string position, string positionDescription,
            string profession, string professionDescription, bool isPensioner, bool isDeceased, bool needConfirmData, string syncDatabase,
            bool allowAllDocumentsType, bool fixedCostCenter, string companyName)
        {
            return SaveEmployee(idEmployee, insert, new Dictionary<string, object>
            {
                ["number"] = number, ["name"] = name, ["gender"] = gender, ["deficiency"] = deficiency, ["dateBirth"] = dateBirth, ["idDepartment"] = idDepartment,
                ["fiscalNumber"] = fiscalNumber, ["identityTicket"] = identityTicket, ["identityTicketDate"] = identityTicketDate, ["identityTicketCity"] = identityTicketCity,
                ["passportNumber"] = passportNumber, ["passportCountry"] = passportCountry, ["joinDate"] = joinDate, ["nationality"] = nationality, ["address"] = address,
                ["postalCode"] = postalCode, ["companyMobilePhone"] = companyMobilePhone, ["city"] = city, ["country"] = country, ["personalHousePhone"] = personalHousePhone,
                ["personalMobilePhone"] = personalMobilePhone, ["personalEmail"] = personalEmail, ["companyPhone"] = companyPhone, ["companyEmail"] = companyEmail,
                ["password"] = password, ["photo"] = photo, ["emergencyName1"] = emergencyName1, ["emergencyPhone1"] = emergencyPhone1, ["emergencyName2"] = emergencyName2,
                ["emergencyPhone2"] = emergencyPhone2, ["bloodType"] = bloodType, ["enable"] = enable, ["notes"] = notes, ["idProfile"] = idProfile,
                ["socialSecurity"] = socialSecurity, ["idAcademicDegree"] = idAcademicDegree, ["workType"] = workType, ["deviceName"] = deviceName,
                ["devicePrivilege"] = devicePrivilege, ["minWeekHours"] = minWeekHours, ["rhEmployeeNumber"] = PrimaveraCode, ["activeDirName"] = activeDirName,
                ["hoursPackage"] = hoursPackage, ["maritalStatus"] = maritalStat, ["vigilantNumber"] = vigNumber, ["nib"] = nib, ["typeID1"] = typeID1, ["typeID2"] = typeID2,
                ["dependenceNumber"] = dependenceNumber, ["initials"] = iniciais, ["removeLunchHour"] = removeLunchHour, ["price"] = price,
                ["removeLunchHourWithoutMoviments"] = removeLunchHourWithoutMoviments, ["nib2"] = nib2, ["nib3"] = nib3, ["nib4"] = nib4, ["workCity"] = workCity,
                ["ignoreHolidays"] = ignoreHolidays, ["publicFunctionJoinDate"] = publicFunctionJoinDate, ["professionalSituation"] = professionalSituation,
                ["numberProfessionalSituation"] = numberProfessionalSituation, ["ignoreExtraHours"] = ignoreExtraHours, ["taskManagementDifferentValue"] = taskManagementDifferentValue,
                ["taskManagementIndexType"] = taskManagementIndexType, ["taskManagementIndexValue"] = taskManagementIndexValue, ["typeOfApproval"] = typeOfApproval,
                ["differentPackageHoursConfigurations"] = differentPackageHoursConfigurations, ["differentParameters"] = differentParameters, ["deviceNumber"] = deviceNumber,
                ["allowAllZones"] = allowAllZones, ["allowAllTasks"] = allowAllTasks, ["companyNumber"] = companyNumber, ["idCostCenter"] = idCostCenter,
                ["pharmaceuticalAssociationRegistrationNumber"] = pharmaceuticalAssociationRegistrationNumber,
                ["pharmaceuticalAssociationProfessionalCard"] = pharmaceuticalAssociationProfessionalCard, ["insuranceType"] = insuranceType,
                ["insuranceCompany"] = insuranceCompany, ["insurancePolicy"] = insurancePolicy, ["insuranceStartDate"] = insuranceStartDate,
                ["insuranceEndDate"] = insuranceEndDate, ["exitDate"] = exitDate, ["a1"] = idCardDueDate, ["differentTypeExtraHours"] = differentTypeExtraHours,
                ["dislocated"] = dislocated, ["measure"] = measure, ["measureDescription"] = measureDescription, ["humanResourcesArea"] = humanResourcesArea,
                ["humanResourcesAreaDescription"] = humanResourcesAreaDescription, ["humanResourcesSubarea"] = humanResourcesSubarea,
                ["humanResourcesSubareaDescription"] = humanResourcesSubareaDescription, ["employeeGroup"] = employeeGroup, ["employeeGroupDescription"] = employeeGroupDescription,
                ["employeeSubgroup"] = employeeSubgroup, ["employeeSubgroupDescription"] = employeeSubgroupDescription, ["processingArea"] = processingArea,
                ["processingAreaDescription"] = processingAreaDescription, ["position"] = position, ["positionDescription"] = positionDescription,
                ["profession"] = profession, ["professionDescription"] = professionDescription, ["isPensioner"] = isPensioner, ["isDeceased"] = isDeceased,
                ["needConfirmData"] = needConfirmData, ["syncDatabase"] = syncDatabase, ["allowAllDocumentsType"] = allowAllDocumentsType,
                ["fixedCostCenter"] = fixedCostCenter, ["companyName"] = companyName
            });
        }

        // The UpdateEmployee overloads return 0 when saved and -1 on failure.
        public int UpdateEmployee(int number, string name, DateTime joinDate, string minWeekHours, string idEmployee)
        {
            // Only these four columns are written, and joinDate is encrypted. A "-1" from
            // SaveEmployee becomes -1.
            return SaveEmployee(idEmployee, false, new Dictionary<string, object> { ["number"] = number, ["name"] = name, ["joinDate"] = joinDate, ["minWeekHours"] = minWeekHours }) == "-1" ? -1 : 0;
        }

        /// <summary>
        /// phone, cellphone and email are stored as personalHousePhone, personalMobilePhone and
        /// personalEmail. These three, address and postalCode are encrypted on the way in.
        /// </summary>
        public int UpdateEmployee(string idEmployees, int number, string name, string address, string postalCode, string city, string phone, string cellphone, string email, bool enable)
        {
            return SaveEmployee(idEmployees, false, new Dictionary<string, object>
            {
                ["number"] = number, ["name"] = name, ["address"] = address, ["postalCode"] = postalCode, ["city"] = city,
                ["personalHousePhone"] = phone, ["personalMobilePhone"] = cellphone, ["personalEmail"] = email, ["enable"] = enable
            }) == "-1" ? -1 : 0;
        }

        /// <summary>
        /// Changes only number, name and enable; none of them is encrypted.
        /// </summary>
        public int UpdateEmployee(string idEmployees, int number, string name, bool enable)
        {
            return SaveEmployee(idEmployees, false, new Dictionary<string, object> { ["number"] = number, ["name"] = name, ["enable"] = enable }) == "-1" ? -1 : 0;
        }

        /// <summary>
        /// dateBirth is the one encrypted column here; photo and rhEmployeeNumber are written as
        /// given.
        /// </summary>
        public int UpdateEmployee(string idEmployees, int number, string name, int gender, int maritalStatus, DateTime dateBirth, bool isPensioner, bool isDeceased, string photo, string rhEmployeeNumber, string idDepartment)
        {
            return SaveEmployee(idEmployees, false, new Dictionary<string, object>
            {
                ["number"] = number, ["name"] = name, ["gender"] = gender, ["maritalStatus"] = maritalStatus, ["dateBirth"] = dateBirth, ["isPensioner"] = isPensioner,
                ["isDeceased"] = isDeceased, ["photo"] = photo, ["rhEmployeeNumber"] = rhEmployeeNumber, ["idDepartment"] = idDepartment
            }) == "-1" ? -1 : 0;
        }

        /// <summary>
        /// Updates only the group and position columns; all other employee data is untouched.
        /// </summary>
        public int UpdateEmployee(string idEmployees, string employeeGroup, string employeeGroupDescription, string position)
        {
            return SaveEmployee(idEmployees, false, new Dictionary<string, object>
            {
                ["employeeGroup"] = employeeGroup, ["employeeGroupDescription"] = employeeGroupDescription, ["position"] = position
            }) == "-1" ? -1 : 0;
        }

        /// <summary>
        /// dateBirth is encrypted; every other column is written as given.
        /// </summary>
        public int UpdateEmployee(string idEmployees, int number, string name, DateTime dateBirth, bool enable, string rhEmployeeNumber, int gender)
        {
            return SaveEmployee(idEmployees, false, new Dictionary<string, object>
            {
                ["number"] = number, ["name"] = name, ["dateBirth"] = dateBirth, ["enable"] = enable, ["rhEmployeeNumber"] = rhEmployeeNumber, ["gender"] = gender
            }) == "-1" ? -1 : 0;
        }

        /// <summary>
        /// Writes birhtDate to dateBirth; both dates are stored encrypted as "yyyy-MM-dd HH:mm:ss"
        /// text.
        /// </summary>
        public int UpdateEmployeeRensanex(int number, string name, DateTime joinDate, DateTime birhtDate, string idEmployee)
        {
            return SaveEmployee(idEmployee, false, new Dictionary<string, object> { ["number"] = number, ["name"] = name, ["joinDate"] = joinDate, ["dateBirth"] = birhtDate }) == "-1" ? -1 : 0;
        }

        /// <summary>
        /// Active, approved employees with a number, as counted against the licence's user limit.
        /// </summary>
        public int getEmployeesCount()
        {
            // Counts only live, enabled employees whose typeOfApproval is 0, 3 or 4 and whose
            // number is not 0.
            DataTable dt = GetTable("SELECT COUNT(*) FROM Employees WHERE deletedAt IS NULL AND enable = 1 AND typeOfApproval IN (0, 3, 4) AND number <> 0");
            // -1 means the count could not be read, which keeps it apart from a real count of 0.
            return dt != null && dt.Rows.Count > 0 ? Convert.ToInt32(dt.Rows[0][0]) : -1;
        }

        /// <summary>
        /// The employees the user may see, with their department name; disable also lists the
        /// disabled ones.
        /// </summary>
        public DataTable getAllEmployeesDetails(string idUser, bool disable, bool decrypt)
        {
            // The system employee AppIdentifiers.idEmployee is excluded, and without disable only
            // enabled employees remain. The LEFT JOIN keeps employees with no department, whose
            // department column is then null.
            string sql = @"SELECT e.*, d.name AS department FROM Employees e LEFT JOIN Department d ON d.idDepartment = e.idDepartment
                WHERE e.deletedAt IS NULL AND e.typeOfApproval IN (0, 3, 4) AND e.idEmployees <> @idSystemEmployee" + (disable ? "" : " AND e.enable = 1");
            // Permissions are added after the base filters and before ORDER BY so their AND
            // clauses stay in the WHERE.
            sql = AddUserPermissions(sql, idUser);
            if (sql == null)
                return null;
            DataTable dt = GetTable(sql + " ORDER BY e.number", Param("@idSystemEmployee", AppIdentifiers.idEmployee.ToString()));
            // With decrypt false, the encrypted columns come back as stored.
            return decrypt ? Decrypt(dt) : dt;
        }

        public DataTable getEmployee(string idEmployee, bool decrypt)
        {
            // Has no enable or approval filter, so a disabled employee is returned as long as it
            // is not deleted. An unknown id gives an empty table.
            DataTable dt = GetTable("SELECT e.*, d.name AS department FROM Employees e LEFT JOIN Department d ON d.idDepartment = e.idDepartment WHERE e.deletedAt IS NULL AND e.idEmployees = @id",
                Param("@id", idEmployee));
            return decrypt ? Decrypt(dt) : dt;
        }

        /// <summary>
        /// The employee with this number (City also as idCity: callers read both); all also finds disabled and not yet approved ones.
        /// </summary>
        public DataTable GetEmployeeFromNumber(int number, bool decrypt, bool all)
        {
            // City is selected a second time under the alias idCity. Without all, the employee
            // must also be enabled and have typeOfApproval 0, 3 or 4.
            DataTable dt = GetTable("SELECT e.*, e.City AS idCity FROM Employees e WHERE e.deletedAt IS NULL AND e.number = @number" + (all ? "" : " AND e.enable = 1 AND e.typeOfApproval IN (0, 3, 4)"),
                Param("@number", number));
            return decrypt ? Decrypt(dt) : dt;
        }

        public DataTable GetEmployeeFromDeviceNumber(int number, bool decrypt)
        {
            // deviceNumber is compared as text, so number 12 matches only a stored "12".
            DataTable dt = GetTable("SELECT e.* FROM Employees e WHERE e.deletedAt IS NULL AND e.enable = 1 AND e.deviceNumber = @number", Param("@number", number.ToString()));
            return decrypt ? Decrypt(dt) : dt;
        }

        public DataTable GetEmployeeFromRHNumber(string number, bool all)
        {
            // rhEmployeeNumber is not an encrypted column, so the given text is compared directly
            // and the result is not decrypted.
            return GetTable("SELECT e.* FROM Employees e WHERE e.deletedAt IS NULL AND e.rhEmployeeNumber = @number" + (all ? "" : " AND e.enable = 1"), Param("@number", number));
        }

        /// <summary>
        /// notes is stored encrypted, so the search compares the encrypted text.
        /// </summary>
        public DataTable GetEmployeeFromNotes(string notes)
        {
            return GetTable("SELECT e.* FROM Employees e WHERE e.deletedAt IS NULL AND e.notes = @notes", Param("@notes", CryptorEngine.Encrypt(notes)));
        }

        public int GetLastEmployeeNumber()
        {
            // ISNULL turns a table with no live employees into 0, and a failed read also gives 0,
            // so callers get 0 in both cases.
            DataTable dt = GetTable("SELECT ISNULL(MAX(number), 0) FROM Employees WHERE deletedAt IS NULL");
            return dt != null && dt.Rows.Count > 0 ? Convert.ToInt32(dt.Rows[0][0]) : 0;
        }

        public DataTable GetEmployeeFromCardNumber(string cardNumber)
        {
            // A card matches on its current number or its originalNumber, and the link and both
            // rows must be live.
            return GetTable(@"SELECT e.* FROM Employees e, EmployeesRfidCards er, RfidCards r
                WHERE e.deletedAt IS NULL AND er.deletedAt IS NULL AND r.deletedAt IS NULL AND er.idEmployees = e.idEmployees AND er.idRfidCards = r.idRfidCards
                AND (r.number = @card OR r.originalNumber = @card)", Param("@card", cardNumber));
        }

        /// <summary>
        /// The employee's card numbers joined with ";", or "" when there are none.
        /// </summary>
        public string getEmployeeCardNumberString(string idEmployee)
        {
            // Numbers keep GetAllEmployeeCardNumber's order by card number; two cards give
            // "number1;number2". A null table also gives "".
            DataTable dt = GetAllEmployeeCardNumber(idEmployee);
            return dt == null ? "" : string.Join(";", dt.Rows.Cast<DataRow>().Select(row => row["number"].ToString()));
        }

        public DataTable GetAllEmployeeCardNumber(string idEmployee)
        {
            // Returns the full RfidCards rows linked to the employee through live links, sorted by
            // number.
            return GetTable(@"SELECT r.* FROM EmployeesRfidCards er, RfidCards r
                WHERE er.deletedAt IS NULL AND r.deletedAt IS NULL AND er.idRfidCards = r.idRfidCards AND er.idEmployees = @id ORDER BY r.number", Param("@id", idEmployee));
        }

        public DataTable GetEmployeesToEncrypt()
        {
            // Returns every live employee row, disabled ones included, without decrypting.
            return GetTable("SELECT * FROM Employees WHERE deletedAt IS NULL");
        }

        public DataTable GetVisitorsToEncrypt()
        {
            // Returns every live visitor row, without decrypting.
            return GetTable("SELECT * FROM Visitors WHERE deletedAt IS NULL");
        }

        /// <summary>
        /// The employees the user may see with what an employee export carries: department name,
        /// first card, QR code, user name and AD user name, the latest aptitude exam and this year's vacation days.
        /// </summary>
        public DataTable GetAllEmployeesToExport(string idUser, bool decrypt)
        {
            // Each extra column is a TOP 1 subquery and is null when nothing matches. The three
            // exam columns each take the exam with the latest exameDate, and the vacation columns
            // read this year's summary. Disabled employees are not filtered out.
            string sql = @"SELECT e.*, d.name AS department,
                (SELECT TOP 1 r.number FROM EmployeesRfidCards er, RfidCards r WHERE er.deletedAt IS NULL AND r.deletedAt IS NULL AND er.idRfidCards = r.idRfidCards AND er.idEmployees = e.idEmployees) AS card,
                (SELECT TOP 1 q.imageName FROM EmployeesQRCode q WHERE q.deletedAt IS NULL AND q.idEmployees = e.idEmployees) AS qrcode,
                (SELECT TOP 1 u.username FROM Users u WHERE u.deletedAt IS NULL AND u.idEmployees = e.idEmployees) AS username,
                (SELECT TOP 1 u.usernameAD FROM Users u WHERE u.deletedAt IS NULL AND u.idEmployees = e.idEmployees) AS usernameAD,
                (SELECT TOP 1 ae.exameDate FROM AptitudeExamsEmployee ae WHERE ae.deletedAt IS NULL AND ae.idEmployee = e.idEmployees ORDER BY ae.exameDate DESC) AS exameDate,
                (SELECT TOP 1 ae.expirationDate FROM AptitudeExamsEmployee ae WHERE ae.deletedAt IS NULL AND ae.idEmployee = e.idEmployees ORDER BY ae.exameDate DESC) AS expirationDate,
                (SELECT TOP 1 a.name FROM AptitudeExamsEmployee ae, AptitudeExams a WHERE ae.deletedAt IS NULL AND a.idAptitudeExams = ae.idAptitudeExam AND ae.idEmployee = e.idEmployees ORDER BY ae.exameDate DESC) AS aptitudeExam,
                (SELECT TOP 1 v.Total FROM VacationsResume v WHERE v.deletedAt IS NULL AND v.idEmployee = e.idEmployees AND v.year = @year) AS vacationsTotal,
                (SELECT TOP 1 v.older FROM VacationsResume v WHERE v.deletedAt IS NULL AND v.idEmployee = e.idEmployees AND v.year = @year) AS vacationsOlder
                FROM Employees e LEFT JOIN Department d ON d.idDepartment = e.idDepartment
                WHERE e.deletedAt IS NULL AND e.typeOfApproval IN (0, 3, 4) AND e.idEmployees <> @idSystemEmployee";
            sql = AddUserPermissions(sql, idUser);
            if (sql == null)
                return null;
            // @year is the current year on the clock of the machine running this code, read when
            // the method runs.
            DataTable dt = GetTable(sql + " ORDER BY e.number", Param("@idSystemEmployee", AppIdentifiers.idEmployee.ToString()), Param("@year", DateTime.Now.Year));
            return decrypt ? Decrypt(dt) : dt;
        }

        /// <summary>
        /// Details, decrypted, of the employees whose ids are in the first column of the table.
        /// </summary>
        public DataSet getAllEmployeesDetailsToMobile(DataTable idEmployees)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            // The ids are read from column 0 of each row and joined with commas for InParameters,
            // so the table must not be null. Disabled employees are included.
            string ids = InParameters(string.Join(",", idEmployees.Rows.Cast<DataRow>().Select(row => row[0].ToString())), "id", parameters);
            return Decrypt(GetFromDB($@"SELECT e.*, d.name AS department FROM Employees e LEFT JOIN Department d ON d.idDepartment = e.idDepartment
                WHERE e.deletedAt IS NULL AND e.idEmployees IN ({ids}) ORDER BY e.number", parameters.ToArray()));
        }

        public DataSet GetEmployeesByDep(string idsDepartment)
        {
            // Only enabled, live employees of the listed departments come back, sorted by number
            // and not decrypted.
            List<SqlParameter> parameters = new List<SqlParameter>();
            string ids = InParameters(idsDepartment, "dep", parameters);
            return GetFromDB($"SELECT e.* FROM Employees e WHERE e.deletedAt IS NULL AND e.enable = 1 AND e.idDepartment IN ({ids}) ORDER BY e.number", parameters.ToArray());
        }

        /// <summary>
        /// Active employees the user may see for a sector: with filterEmployees, only those the
        /// sector's task movements do not have running.
        /// </summary>
        public DataTable GetAllEmployeesByUserAndSector(string idUser, string idSectors, bool filterEmployees)
        {
            string sql = @"SELECT e.idEmployees, e.number, e.name, e.idDepartment FROM Employees e
                WHERE e.deletedAt IS NULL AND e.enable = 1 AND e.typeOfApproval IN (0, 3, 4) AND e.idEmployees <> @idSystemEmployee";
            // The IS NOT NULL condition matters because NOT IN against a subquery that returns a
            // NULL matches no row at all. Without it, a single open movement with no employee
            // would hide every employee.
            if (filterEmployees)
                sql += @" AND e.idEmployees NOT IN (SELECT idEmployees FROM TaskManagementEmployeesOrMachinesMovements
                    WHERE deletedAt IS NULL AND idSectors = @idSectors AND idEmployees IS NOT NULL AND done = 0)";
            sql = AddUserPermissions(sql, idUser);
            if (sql == null)
                return null;
            // @idSectors is passed even when filterEmployees leaves it unused. The list is sorted
            // by name rather than number.
            return GetTable(sql + " ORDER BY e.name", Param("@idSystemEmployee", AppIdentifiers.idEmployee.ToString()), Param("@idSectors", idSectors));
        }

        /// <summary>
        /// Active employees the user may see whose birthday falls in the month (dateBirth is
        /// encrypted, so the month is read after decrypting).
        /// </summary>
        public DataTable GetBirthdaysOfMonth(string idUser, int month)
        {
            // Reads enabled, decrypted employees through getAllEmployeesDetails, so the same
            // permissions apply; a null from there is returned.
            DataTable dt = getAllEmployeesDetails(idUser, false, true);
            if (dt == null)
                return null;
            // The ToList copy lets rows be deleted inside the loop. Delete marks rows that came
            // from the read, and AcceptChanges then removes them.
            foreach (DataRow row in dt.Rows.Cast<DataRow>().ToList())
            {
                // A dateBirth that does not parse drops the row, and so does any other month;
                // month 2 keeps only February birthdays.
                if (!DateTime.TryParse(row["dateBirth"].ToString(), out DateTime dateBirth) || dateBirth.Month != month)
                    row.Delete();
            }
            dt.AcceptChanges();
            return dt;
        }

        /// <summary>
        /// Queues the numbers of disabled employees in EmployeesToDelete, then marks those employees
        /// deleted, without access and old.
        /// </summary>
        public int UpdateInactiveUsersInAccess()
        {
            // The INSERT runs first because the UPDATE below sets deleted = 1, after which this
            // deleted = 0 filter would no longer find those employees. NOT EXISTS skips numbers
            // already queued, so repeated calls add no duplicate numbers.
            ExecuteNonQuery(@"INSERT INTO EmployeesToDelete (idEmployeesToDelete, number) SELECT NEWID(), e.number FROM Employees e
                WHERE e.deleted = 0 AND e.enable = 0 AND NOT EXISTS (SELECT 1 FROM EmployeesToDelete etd WHERE etd.number = e.number)");
            // Only this UPDATE's count is returned; the INSERT's result is not checked.
            return ExecuteNonQuery("UPDATE Employees SET deleted = 1, hasAccess = 0, oldEmployee = 1, updatedAt = @now WHERE deleted = 0 AND enable = 0",
                Param("@now", DateTime.Now));
        }

        public DataSet getEmployeesToApprove()
        {
            // Any typeOfApproval other than 0 counts as awaiting approval here, and rows come back
            // decrypted.
            return Decrypt(GetFromDB("SELECT e.* FROM Employees e WHERE e.deletedAt IS NULL AND e.typeOfApproval <> 0 ORDER BY e.number"));
        }

        /// <summary>
        /// Employee data changes with the given approval; deleted also lists removed ones. Each
        /// row carries the employee's number, name and current personal data, which the service
        /// sends to SAP beside the changed value.
        /// </summary>
        public DataSet getEmployeesDataChanged(bool approved, bool deleted, string order)
        {
            // Only the literal DESC or ASC reaches the ORDER BY. " desc " in any case gives DESC;
            // anything else, null included, gives ASC.
            string sqlOrder = string.Equals(order?.Trim(), "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
            // With deleted true, the deletedAt condition is dropped, so removed and live changes
            // come back together. Decrypt restores the employee's encrypted columns, such as
            // address and identityTicket.
            return Decrypt(GetFromDB($@"SELECT edc.*, e.number, e.name AS employeeName, e.address, e.city, e.postalCode, e.personalHousePhone, e.personalMobilePhone,
                e.identityTicket, e.identityTicketCity, e.identityTicketDate, e.maritalStatus, e.dependenceNumber, e.vigilantNumber
                FROM EmployeesDataChanged edc INNER JOIN Employees e ON e.idEmployees = edc.idEmployees
                WHERE {(deleted ? "" : "edc.deletedAt IS NULL AND ")}edc.approved = @approved ORDER BY edc.createdAt {sqlOrder}",
                Param("@approved", approved)));
        }

        public int deleteEmployeesDataChanged(string idEmployeesDataChanged)
        {
            // Marks the row deleted instead of removing it. The deletedAt IS NULL guard makes a
            // second call on the same row update nothing.
            return ExecuteNonQuery("UPDATE EmployeesDataChanged SET deletedAt = @now WHERE deletedAt IS NULL AND idEmployeesDataChanged = @id",
                Param("@now", DateTime.Now), Param("@id", idEmployeesDataChanged));
        }

        /// <summary>
        /// Keeps one picture row per employee: updated when there is one, else inserted.
        /// </summary>
        public int savePictureToDatabase(string strFileName, byte[] picture, string idEmployee)
        {
            // One batch checks and writes. With a live picture row, its name and bytes are
            // replaced; otherwise a row with a new id is inserted.
            return ExecuteNonQuery(@"IF EXISTS (SELECT 1 FROM EmployeesPicture WHERE deletedAt IS NULL AND idEmployee = @id)
                UPDATE EmployeesPicture SET imageName = @name, imageBytes = @bytes, updatedAt = @now WHERE deletedAt IS NULL AND idEmployee = @id
                ELSE INSERT INTO EmployeesPicture (idEmployeesPicture, idEmployee, imageName, imageBytes, createdAt) VALUES (NEWID(), @id, @name, @bytes, @now)",
                Param("@id", idEmployee), Param("@name", strFileName), Param("@bytes", picture), Param("@now", DateTime.Now));
        }

        public DataTable getPictureFromDatabase(string strFileName, string idEmployee)
        {
            // Both the employee and the file name must match, so a picture saved under another
            // name is not found.
            return GetTable("SELECT imageName, imageBytes FROM EmployeesPicture WHERE deletedAt IS NULL AND idEmployee = @id AND imageName = @name",
                Param("@id", idEmployee), Param("@name", strFileName));
        }

        public int AddEmployeesQRCode(string text, byte[] picture, string idEmployee)
        {
            // Every call inserts another QR row. The text is stored as imageName, and
            // generationDate and createdAt share one timestamp.
            return ExecuteNonQuery(@"INSERT INTO EmployeesQRCode (idEmployeesQRCode, idEmployees, imageName, imageBytes, generationDate, createdAt)
                VALUES (NEWID(), @id, @text, @bytes, @now, @now)", Param("@id", idEmployee), Param("@text", text), Param("@bytes", picture), Param("@now", DateTime.Now));
        }

        /// <summary>
        /// Saves the employee's pay settings: statusPayroll tells that the employee already has a
        /// payroll row, which is then updated; otherwise one is inserted.
        /// </summary>
        public int AddOrUpdateEmployeePayroll(bool statusPayroll, string idEmployee, string dependents, string holders, string grossSalary, string valueHour,
            string foodAllowance, string syndicateRate, string manageSS, int payIRT)
        {
            // statusPayroll must be true only when a payroll row exists; an UPDATE for an employee
            // without one changes nothing.
            string sql = statusPayroll
                ? @"UPDATE RH_EmployeePayroll SET dependents = @dependents, holders = @holders, grossSalary = @grossSalary, valueHour = @valueHour,
                    rateFoodAllowance = @foodAllowance, syndicateRate = @syndicateRate, manageSS = @manageSS, payIRT = @payIRT WHERE idEmployee = @id"
                : @"INSERT INTO RH_EmployeePayroll (idEmployee, dependents, holders, grossSalary, valueHour, rateFoodAllowance, syndicateRate, manageSS, payIRT)
                    VALUES (@id, @dependents, @holders, @grossSalary, @valueHour, @foodAllowance, @syndicateRate, @manageSS, @payIRT)";
            // The amounts are passed as the strings given; only payIRT goes in as an int.
            return ExecuteNonQuery(sql, Param("@id", idEmployee), Param("@dependents", dependents), Param("@holders", holders), Param("@grossSalary", grossSalary),
                Param("@valueHour", valueHour), Param("@foodAllowance", foodAllowance), Param("@syndicateRate", syndicateRate), Param("@manageSS", manageSS), Param("@payIRT", payIRT));
        }

        public DataTable GetEmployeesParameters(string idEmployee)
        {
            return GetTable("SELECT * FROM EmployeesParameters WHERE deletedAt IS NULL AND idEmployees = @id ORDER BY name", Param("@id", idEmployee));
        }

        public DataTable getEmployeesPackageHours(string idEmployee)
        {
            return GetTable("SELECT * FROM EmployeesPackageHours WHERE deletedAt IS NULL AND idEmployees = @id ORDER BY name", Param("@id", idEmployee));
        }

        public DataTable GetEmployeesAutomaticInsOuts(string idEmployee)
        {
            return GetTable("SELECT * FROM EmployeesAutomaticInsOuts WHERE deletedAt IS NULL AND idEmployee = @id", Param("@id", idEmployee));
        }

        /// <summary>
        /// Active, approved employees with what each can use at a terminal: privilege, password,
        /// card, fingerprint, face, visible-light face, bio photo and palm.
        /// </summary>
        public DataTable GetEmployeesDetailAccess()
        {
            // Each capability is a 0/1 bit. password is 0 when stored as NULL, '' or '0'. card,
            // fingerPrint, face, faceVisibleLight, bioPhoto and hasPalm are 1 when at least one
            // live row exists in their table. The system employee and disabled or unapproved
            // employees are left out.
            return GetTable(@"SELECT e.idEmployees, e.number, e.name, e.deviceName, e.idDepartment, e.devicePrivilege AS privilege,
                CAST(CASE WHEN e.password = '0' OR e.password = '' OR e.password IS NULL THEN 0 ELSE 1 END AS bit) AS password,
                CAST(CASE WHEN EXISTS (SELECT 1 FROM EmployeesRfidCards c WHERE c.deletedAt IS NULL AND c.idEmployees = e.idEmployees) THEN 1 ELSE 0 END AS bit) AS card,
                CAST(CASE WHEN EXISTS (SELECT 1 FROM EmployeesFingerPrint f WHERE f.deletedAt IS NULL AND f.idEmployees = e.idEmployees) THEN 1 ELSE 0 END AS bit) AS fingerPrint,
                e.hasAccess,
                CAST(CASE WHEN EXISTS (SELECT 1 FROM EmployeesFace fa WHERE fa.deletedAt IS NULL AND fa.idEmployees = e.idEmployees) THEN 1 ELSE 0 END AS bit) AS face,
                CAST(CASE WHEN EXISTS (SELECT 1 FROM EmployeesFaceVisibleLight fv WHERE fv.deletedAt IS NULL AND fv.idEmployees = e.idEmployees) THEN 1 ELSE 0 END AS bit) AS faceVisibleLight,
                CAST(CASE WHEN EXISTS (SELECT 1 FROM EmployeesBioPhoto bp WHERE bp.deletedAt IS NULL AND bp.idEmployees = e.idEmployees) THEN 1 ELSE 0 END AS bit) AS bioPhoto,
                CAST(CASE WHEN EXISTS (SELECT 1 FROM Palm p WHERE p.deletedAt IS NULL AND p.idEmployees = e.idEmployees) THEN 1 ELSE 0 END AS bit) AS hasPalm
                FROM Employees e WHERE e.deletedAt IS NULL AND e.enable = 1 AND e.idEmployees <> @idSystemEmployee AND e.typeOfApproval IN (0, 3, 4) ORDER BY e.number",
                Param("@idSystemEmployee", AppIdentifiers.idEmployee.ToString()));
        }

        /// <summary>
        /// The periods in which the employee may not take vacations.
        /// </summary>
        public DataTable GetEmployeesNotAllowVacations(string idEmployees)
        {
            // Sorted by startDate, so periods come in calendar order.
            return GetTable("SELECT * FROM EmployeesNotAllowVacations WHERE deletedAt IS NULL AND idEmployees = @id ORDER BY startDate", Param("@id", idEmployees));
        }

        /// <summary>
        /// The document types assigned to the employee, as a comma-separated id list.
        /// </summary>
        public string GetListOfIdsEmployeesDocumentsType(string idEmployees)
        {
            DataTable dt = GetTable("SELECT idDocumentsType FROM EmployeesDocumentsType WHERE deletedAt IS NULL AND idEmployees = @id", Param("@id", idEmployees));
            // Ids a and b give "a,b", the comma form this class uses for id lists. A null table
            // gives "".
            return dt == null ? "" : string.Join(",", dt.Rows.Cast<DataRow>().Select(row => row["idDocumentsType"].ToString()));
        }

        public DataTable GetEmployeesCostCenter(string idEmployees)
        {
            // Latest assignment first, by date descending; assignments whose cost centre is
            // deleted are dropped.
            return GetTable(@"SELECT ec.*, c.name, c.code FROM EmployeesCostCenter ec, CostCenter c
                WHERE ec.deletedAt IS NULL AND c.deletedAt IS NULL AND ec.idCostCenter = c.idCostCenter AND ec.idEmployees = @id ORDER BY ec.date DESC", Param("@id", idEmployees));
        }

        /// <summary>
        /// Cost-centre allocations of the employees that overlap the period.
        /// </summary>
        public DataTable GetEmployeesCostCenterAllocation(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            // The period is widened to whole days: from 00:00:00 of startDate to 23:59:59 of
            // endDate. Allocations overlapping it are kept.
            List<SqlParameter> parameters = new List<SqlParameter> { Param("@start", startDate.Date), Param("@end", endDate.Date.AddDays(1).AddSeconds(-1)) };
            string ids = InParameters(listIdEmployees, "id", parameters);
            // The inner join on Department leaves out employees without a live department.
            return GetTable($@"SELECT ec.idEmployeesCostCenterAllocation AS id, e.idEmployees, e.number, e.name, c.idCostCenter, c.name AS costCenter, c.code AS costCenterCode,
                ec.startDate, ec.endDate, ec.percentage, d.name AS department, ec.manualChange, ec.approved
                FROM EmployeesCostCenterAllocation ec
                INNER JOIN CostCenter c ON ec.idCostCenter = c.idCostCenter AND c.deletedAt IS NULL
                INNER JOIN Employees e ON e.idEmployees = ec.idEmployees AND e.deletedAt IS NULL
                INNER JOIN Department d ON e.idDepartment = d.idDepartment AND d.deletedAt IS NULL
                WHERE ec.deletedAt IS NULL AND ec.idEmployees IN ({ids}) AND ec.startDate <= @end AND ec.endDate >= @start
                ORDER BY e.number, ec.startDate", parameters.ToArray());
        }

        /// <summary>
        /// The employees the given one depends on (for example the guardians of a child), with
        /// their contacts as stored (encrypted).
        /// </summary>
        public DataTable GetEmployeesDependencies(string idEmployeesChild)
        {
            // Each row is one link, with its parent joined as e, so a child with two guardians
            // gives two rows.
            return GetTable(@"SELECT ed.*, e.number, e.name, e.companyEmail, e.personalEmail, e.companyMobilePhone, e.personalMobilePhone FROM EmployeesDependencies ed, Employees e
                WHERE ed.deletedAt IS NULL AND e.deletedAt IS NULL AND ed.idEmployeesParent = e.idEmployees AND ed.idEmployeesChild = @id", Param("@id", idEmployeesChild));
        }

        #endregion

        #region Profiles

        public DataTable GetEmployeeAllProfiles(string idEmployee)
        {
            // Newest assignment first, by dataInit descending.
            return GetTable(@"SELECT ep.*, p.name, p.code FROM EmployeeProfile ep, Profile p
                WHERE ep.deletedAt IS NULL AND p.deletedAt IS NULL AND ep.idProfile = p.idProfile AND ep.idEmployee = @id ORDER BY ep.dataInit DESC", Param("@id", idEmployee));
        }

        /// <summary>
        /// Profile assignments of the employees (and, when given, of the profiles) that overlap the
        /// period.
        /// </summary>
        public DataTable GetEmployeesProfilesByDate(string listIdEmployees, string listIdProfiles, DateTime startDate, DateTime endDate)
        {
            // @start and @end are used as given. The two id lists go to InParameters with
            // different prefixes, e and p, while sharing one parameter list.
            List<SqlParameter> parameters = new List<SqlParameter> { Param("@start", startDate), Param("@end", endDate) };
            // A null dataEnd counts as open-ended, so an assignment started before the period and
            // never closed matches.
            string sql = $@"SELECT ep.*, p.name, p.code FROM EmployeeProfile ep, Profile p
                WHERE ep.deletedAt IS NULL AND p.deletedAt IS NULL AND ep.idProfile = p.idProfile AND ep.idEmployee IN ({InParameters(listIdEmployees, "e", parameters)})
                AND ep.dataInit <= @end AND (ep.dataEnd IS NULL OR ep.dataEnd >= @start)";
            // A blank profile list drops the profile filter, so every profile of the listed
            // employees is returned.
            if (!string.IsNullOrWhiteSpace(listIdProfiles))
                sql += $" AND ep.idProfile IN ({InParameters(listIdProfiles, "p", parameters)})";
            // Ordering by employee, then dataInit, gives each employee's assignments in time
            // order.
            return GetTable(sql + " ORDER BY ep.idEmployee, ep.dataInit", parameters.ToArray());
        }

        /// <summary>
        /// The employee's profile assignments with the profile code, oldest first, as the SAP
        /// exports read them.
        /// </summary>
        public DataTable GetEmployeeAllProfilesSAP(string idEmployee)
        {
            // Oldest first, with only the columns the export reads.
            return GetTable(@"SELECT ep.idEmployee, ep.idProfile, ep.dataInit, ep.dataEnd, p.code, p.name FROM EmployeeProfile ep, Profile p
                WHERE ep.deletedAt IS NULL AND p.deletedAt IS NULL AND ep.idProfile = p.idProfile AND ep.idEmployee = @id ORDER BY ep.dataInit", Param("@id", idEmployee));
        }

        /// <summary>
        /// The employees the user may see who have the profile on the date.
        /// </summary>
        public DataSet GetAllProfileEmployees(string idProfile, string idUser, DateTime data)
        {
            // An assignment matches when it contains the one date; a null dataEnd counts as still
            // running. The user's permissions apply through alias e.
            string sql = AddUserPermissions(@"SELECT e.idEmployees, e.number, e.name, ep.dataInit, ep.dataEnd FROM EmployeeProfile ep, Employees e
                WHERE ep.deletedAt IS NULL AND e.deletedAt IS NULL AND e.enable = 1 AND ep.idEmployee = e.idEmployees AND ep.idProfile = @idProfile
                AND ep.dataInit <= @date AND (ep.dataEnd IS NULL OR ep.dataEnd >= @date)", idUser);
            // A null from AddUserPermissions is returned as null.
            return sql == null ? null : GetFromDB(sql + " ORDER BY e.number", Param("@idProfile", idProfile), Param("@date", data));
        }

        #endregion

        #region Visitors and telework

        public DataSet getVisitor(string idVisitors)
        {
            // Visitor rows are decrypted by AuxTables.decryptVisitors, not by this class's
            // EncryptedColumns list.
            DataSet ds = GetFromDB("SELECT * FROM Visitors WHERE deletedAt IS NULL AND idVisitors = @id", Param("@id", idVisitors));
            if (ds != null && ds.Tables.Count > 0)
                aux.decryptVisitors(ds.Tables[0]);
            return ds;
        }

        public DataSet getVisitorMoviments(string idVisitors, DateTime startDate, DateTime stopDate)
        {
            // BETWEEN is inclusive and the dates are used as given, so a stopDate at midnight does
            // not cover that day.
            return GetFromDB("SELECT * FROM MovimentsVisitors WHERE deletedAt IS NULL AND idVisitors = @id AND date BETWEEN @start AND @end ORDER BY date",
                Param("@id", idVisitors), Param("@start", startDate), Param("@end", stopDate));
        }

        /// <summary>
        /// Visit notifications not yet sent, with the visitor's details (decrypted) and the
        /// visited employee's e-mails (as stored).
        /// </summary>
        public DataTable GetVisitorsToNotify()
        {
            // Only rows with notified = 0 come back. Once they are sent,
            // UpdateVisitorsNotification sets notified = 1, so the next call skips them.
            DataTable dt = GetTable(@"SELECT vn.idVisitorsNotification, vn.idEmployees, v.*, e.companyEmail, e.personalEmail
                FROM VisitorsNotification vn
                INNER JOIN Visitors v ON v.idVisitors = vn.idVisitors
                INNER JOIN Employees e ON e.idEmployees = vn.idEmployees
                WHERE vn.deletedAt IS NULL AND vn.notified = 0");
            // decryptVisitors handles the visitor columns; the employee's e-mails stay as stored.
            return dt == null ? null : aux.decryptVisitors(dt);
        }

        public int UpdateVisitorsNotification(string idVisitorsNotification)
        {
            // Marks one notification as sent and stamps updatedAt.
            return ExecuteNonQuery("UPDATE VisitorsNotification SET notified = 1, updatedAt = @now WHERE idVisitorsNotification = @id",
                Param("@now", DateTime.Now), Param("@id", idVisitorsNotification));
        }

        /// <summary>
        /// Telework movements of the employees in the period, with the employee and department.
        /// </summary>
        public DataTable GetTeleworkPictures(string listEmployees, DateTime startDate, DateTime endDate)
        {
            // @start and @end are used as given, and InParameters adds the employee ids to the
            // same list.
            List<SqlParameter> parameters = new List<SqlParameter> { Param("@start", startDate), Param("@end", endDate) };
            string ids = InParameters(listEmployees, "id", parameters);
            // Only movements flagged isTelework are read. pictures counts the live
            // TeleworkPictures of each movement and is 0 when there are none.
            return GetTable($@"SELECT m.idMoviments, m.date, m.idEmployee, e.number, e.name, e.idDepartment, d.name AS department,
                (SELECT COUNT(*) FROM TeleworkPictures tp WHERE tp.deletedAt IS NULL AND tp.idMoviments = m.idMoviments) AS pictures
                FROM Moviments m INNER JOIN Employees e ON e.idEmployees = m.idEmployee LEFT JOIN Department d ON d.idDepartment = e.idDepartment
                WHERE m.deletedAt IS NULL AND m.isTelework = 1 AND m.idEmployee IN ({ids}) AND m.date BETWEEN @start AND @end ORDER BY m.date DESC", parameters.ToArray());
        }

        /// <summary>
        /// The pictures taken with a telework movement; option 0 looks the movement up in Moviments,
        /// 1 in MovimentsLogs; url and portalURL come empty, for the pictures page to fill.
        /// </summary>
        public DataTable GetTeleworkPicturesByMovement(string idMoviments, int option)
        {
            // Any option other than 0 uses MovimentsLogs. Both join texts are fixed literals, and
            // either table is aliased m, so the rest of the query is shared.
            string movements = option == 0 ? "Moviments m ON m.idMoviments = tp.idMoviments" : "MovimentsLogs m ON m.idMovimentsLogs = tp.idMoviments";
            return GetTable($@"SELECT tp.idMoviments, tp.imageName, tp.imageBytes, m.date, e.number, e.name, '' AS url, '' AS portalURL FROM TeleworkPictures tp
                INNER JOIN {movements} INNER JOIN Employees e ON e.idEmployees = m.idEmployee
                WHERE tp.deletedAt IS NULL AND tp.idMoviments = @id ORDER BY m.date", Param("@id", idMoviments));
        }

        #endregion
    }
}
