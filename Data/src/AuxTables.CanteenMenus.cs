/*
 * These data-access helpers on the AuxTables partial class build SQL Server statements as strings
 * and run them through the class's GetFromDB, GetFromDBDataTable and ExecuteScalar. They cover
 * visitor lookup and field decryption, a parameter lookup, entry counts per device, employee
 * extra-hour types, user sectors, and the canteen hierarchy: plate types, plates, menus, and the
 * plates assigned to a menu per day and submenu. Every statement starts with SET DATEFORMAT ymd,
 * so the yyyy-MM-dd HH:mm:ss strings it embeds are read year first. Deletes set deletedAt instead
 * of removing rows. GetCanteenMenuPlates packs grouped row ids into a quoted, comma-separated list
 * that DeleteCanteenMenuPlates can take back through ToSqlInList.
 */
using System;
using System.Collections.Generic;
using System.Data;
using track.domain;
using track.domain.Helpers;
using track.infrastructure.logging;

namespace Data
{
    public partial class AuxTables : MainObject
    {
        /// <summary>
        /// Turns a comma-separated list into the body of a SQL IN clause. The list may mix bare
        /// items and items already wrapped in single quotes, and each item comes out trimmed,
        /// passed through EscapeSqlValue and wrapped in single quotes. For example, " 'A' , B"
        /// splits into "'A'" and "B", which become A and B, and the result is the two quoted items
        /// joined by ", ".
        /// </summary>
        private static string ToSqlInList(string list)
        {
            List<string> items = new List<string>();
            foreach (string part in list.Split(','))
            {
                string item = part.Trim();
                // Only an item that both starts and ends with a quote, and is at least two
                // characters long, is unwrapped. Inside it, a doubled '' goes back to a single '
                // so the item reaches EscapeSqlValue as plain text, the same as a bare item would.
                if (item.Length >= 2 && item[0] == '\'' && item[item.Length - 1] == '\'')
                    item = item.Substring(1, item.Length - 2).Replace("''", "'");
                items.Add("'" + EscapeSqlValue(item) + "'");
            }
            return string.Join(", ", items);
        }

        /// <summary>
        /// Rewrites the table in place and returns the same instance. For every row, each listed
        /// column that exists in the table is replaced by CryptorEngine.Decrypt of its string form.
        /// Columns the table lacks are skipped, so any SELECT shape can be passed in.
        /// </summary>
        public DataTable decryptVisitors(DataTable dtVisitors)
        {
            try
            {
                // The column checks run again for every row. A table with zero rows is returned
                // untouched.
                for (int i = 0; i < dtVisitors.Rows.Count; i++)
                {
                    if (ContainColumn("company", dtVisitors))
                        dtVisitors.Rows[i]["company"] = CryptorEngine.Decrypt(dtVisitors.Rows[i]["company"].ToString());
                    if (ContainColumn("observations", dtVisitors))
                        dtVisitors.Rows[i]["observations"] = CryptorEngine.Decrypt(dtVisitors.Rows[i]["observations"].ToString());
                    if (ContainColumn("docNumber", dtVisitors))
                        dtVisitors.Rows[i]["docNumber"] = CryptorEngine.Decrypt(dtVisitors.Rows[i]["docNumber"].ToString());
                    if (ContainColumn("password", dtVisitors))
                        dtVisitors.Rows[i]["password"] = CryptorEngine.Decrypt(dtVisitors.Rows[i]["password"].ToString());
                    if (ContainColumn("dateBirth", dtVisitors))
                        dtVisitors.Rows[i]["dateBirth"] = CryptorEngine.Decrypt(dtVisitors.Rows[i]["dateBirth"].ToString());
                    if (ContainColumn("profession", dtVisitors))
                        dtVisitors.Rows[i]["profession"] = CryptorEngine.Decrypt(dtVisitors.Rows[i]["profession"].ToString());
                    if (ContainColumn("address", dtVisitors))
                        dtVisitors.Rows[i]["address"] = CryptorEngine.Decrypt(dtVisitors.Rows[i]["address"].ToString());
                    if (ContainColumn("fiscalNumber", dtVisitors))
                        dtVisitors.Rows[i]["fiscalNumber"] = CryptorEngine.Decrypt(dtVisitors.Rows[i]["fiscalNumber"].ToString());
                    if (ContainColumn("maritalStatus", dtVisitors))
                        dtVisitors.Rows[i]["maritalStatus"] = CryptorEngine.Decrypt(dtVisitors.Rows[i]["maritalStatus"].ToString());
                    if (ContainColumn("phone", dtVisitors))
                        dtVisitors.Rows[i]["phone"] = CryptorEngine.Decrypt(dtVisitors.Rows[i]["phone"].ToString());
                    if (ContainColumn("cellphone", dtVisitors))
                        dtVisitors.Rows[i]["cellphone"] = CryptorEngine.Decrypt(dtVisitors.Rows[i]["cellphone"].ToString());
                    if (ContainColumn("email", dtVisitors))
                        dtVisitors.Rows[i]["email"] = CryptorEngine.Decrypt(dtVisitors.Rows[i]["email"].ToString());
                    if (ContainColumn("protocol", dtVisitors))
                        dtVisitors.Rows[i]["protocol"] = CryptorEngine.Decrypt(dtVisitors.Rows[i]["protocol"].ToString());
                    if (ContainColumn("package", dtVisitors))
                        dtVisitors.Rows[i]["package"] = CryptorEngine.Decrypt(dtVisitors.Rows[i]["package"].ToString());
                    if (ContainColumn("family", dtVisitors))
                        dtVisitors.Rows[i]["family"] = CryptorEngine.Decrypt(dtVisitors.Rows[i]["family"].ToString());
                    if (ContainColumn("dateRegistration", dtVisitors))
                        dtVisitors.Rows[i]["dateRegistration"] = CryptorEngine.Decrypt(dtVisitors.Rows[i]["dateRegistration"].ToString());
                    if (ContainColumn("healthObservations", dtVisitors))
                        dtVisitors.Rows[i]["healthObservations"] = CryptorEngine.Decrypt(dtVisitors.Rows[i]["healthObservations"].ToString());
                    if (ContainColumn("emergencyName", dtVisitors))
                        dtVisitors.Rows[i]["emergencyName"] = CryptorEngine.Decrypt(dtVisitors.Rows[i]["emergencyName"].ToString());
                    if (ContainColumn("emergencyPhone", dtVisitors))
                        dtVisitors.Rows[i]["emergencyPhone"] = CryptorEngine.Decrypt(dtVisitors.Rows[i]["emergencyPhone"].ToString());
                    if (ContainColumn("weight", dtVisitors))
                        dtVisitors.Rows[i]["weight"] = CryptorEngine.Decrypt(dtVisitors.Rows[i]["weight"].ToString());
                    if (ContainColumn("goals", dtVisitors))
                        dtVisitors.Rows[i]["goals"] = CryptorEngine.Decrypt(dtVisitors.Rows[i]["goals"].ToString());
                    if (ContainColumn("preferences", dtVisitors))
                        dtVisitors.Rows[i]["preferences"] = CryptorEngine.Decrypt(dtVisitors.Rows[i]["preferences"].ToString());
                    if (ContainColumn("personalTrainerName", dtVisitors))
                        dtVisitors.Rows[i]["personalTrainerName"] = CryptorEngine.Decrypt(dtVisitors.Rows[i]["personalTrainerName"].ToString());
                    if (ContainColumn("personalTrainerSchedule", dtVisitors))
                        dtVisitors.Rows[i]["personalTrainerSchedule"] = CryptorEngine.Decrypt(dtVisitors.Rows[i]["personalTrainerSchedule"].ToString());
                    if (ContainColumn("lastPayment", dtVisitors))
                        dtVisitors.Rows[i]["lastPayment"] = CryptorEngine.Decrypt(dtVisitors.Rows[i]["lastPayment"].ToString());
                    if (ContainColumn("annuity", dtVisitors))
                        dtVisitors.Rows[i]["annuity"] = CryptorEngine.Decrypt(dtVisitors.Rows[i]["annuity"].ToString());
                    if (ContainColumn("monthlyPayment", dtVisitors))
                        dtVisitors.Rows[i]["monthlyPayment"] = CryptorEngine.Decrypt(dtVisitors.Rows[i]["monthlyPayment"].ToString());
                }
                return dtVisitors;
            }
            catch (Exception ex)
            {
                // An exception ends the loop early. Rows and columns already rewritten keep their
                // decrypted values, the rest keep what was read, and the caller still gets the
                // table.
                AppLog.Log.Error("Error decrypting visitors " + ex.Message);
                return dtVisitors;
            }
        }

        /// <summary>
        /// Reports whether the table has a column with the given name, using
        /// DataColumnCollection.Contains.
        /// </summary>
        public static bool ContainColumn(string columnName, DataTable table)
        {
            DataColumnCollection columns = table.Columns;
            if (columns.Contains(columnName))
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Looks up visitors whose number matches and returns the first result table, which may
        /// have no rows. It returns null only when GetFromDB gives null or no tables. No deletedAt
        /// filter is applied.
        /// </summary>
        public DataTable GetVisitorFromNumber(string number)
        {
            string SQL = string.Format("SET DATEFORMAT ymd SELECT * FROM Visitors WHERE number = '{0}' ", EscapeSqlValue(number));
            DataSet ds = GetFromDB(SQL);
            if (ds != null && ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }
            else return null;
        }

        /// <summary>
        /// Same lookup and null rule as GetVisitorFromNumber, matching on idVisitors instead.
        /// </summary>
        public DataTable GetVisitorFromIdVisitor(string idVisitors)
        {
            string SQL = string.Format("SET DATEFORMAT ymd SELECT * FROM Visitors WHERE idVisitors = '{0}' ", EscapeSqlValue(idVisitors));
            DataSet ds = GetFromDB(SQL);
            if (ds != null && ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }
            else return null;
        }

        /// <summary>
        /// Returns every Visitors row, with no filter at all, or null when no table comes back.
        /// </summary>
        public DataTable GetVisitorAllVisitors()
        {
            string SQL = string.Format("SET DATEFORMAT ymd SELECT * FROM Visitors ");
            DataSet ds = GetFromDB(SQL);
            if (ds != null && ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }
            else return null;
        }

        /// <summary>
        /// Returns the whole DataSet, whose first table holds the matching parameter's value in a
        /// column named result. Only rows with deletedAt IS NULL count.
        /// </summary>
        public DataSet GetParameterValueByName(string pParameterName)
        {
            DataSet result;
            string SQL = string.Format("SET DATEFORMAT ymd SELECT [value] as result FROM Parameters WHERE [name] = '{0}' AND deletedAt IS NULL", EscapeSqlValue(pParameterName));
            result = GetFromDB(SQL);
            if (result != null)
            {
                if (result.Tables.Count > 0)
                {
                    return result;
                }
            }
            // Reached when GetFromDB returns null or no tables. The SQL is logged at Info before
            // the error, so the failing statement can be seen.
            AppLog.Log.Info(SQL);
            AppLog.Log.Error("Error getting parameter by name.");
            return null;
        }

        /// <summary>
        /// Counts, per device name, how many distinct idEmployee values have movements in the
        /// range. Only movements of the three fixed movimentType ids count, and rows where either
        /// the movement or the device is soft-deleted are ignored.
        /// </summary>
        public DataTable GetTotalDistinctEntriesByDevices(DateTime startDate, DateTime endDate)
        {
            // BETWEEN includes both endpoints at second precision. Grouping is by d.name, so two
            // devices that share a name are counted as one row.
            string SQL = string.Format(@"SET DATEFORMAT ymd 
            SELECT d.name, COUNT(DISTINCT idEmployee) as total
                FROM Moviments m, Devices d
                WHERE m.deletedAt IS NULL AND d.deletedAt IS NULL
                AND m.device = d.idDevices
                AND m.date BETWEEN '" + Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss") + "' AND '" + Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss") + @"'
                AND (m.movimentType = '47dbbf47-5a16-4c7b-85eb-f85f88e83cce' OR m.movimentType = 'e1129b5a-e175-4e50-8a4c-01a4f89d5a53' OR m.movimentType = 'efbee471-0088-4938-b963-2d3ef7b63a55')
                GROUP BY d.name ");
            DataSet ds = GetFromDB(SQL);
            if (ds != null && ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }
            else return null;
        }

        /// <summary>
        /// Soft-deletes every active row for the country by stamping the current time. The
        /// deletedAt IS NULL test keeps rows deleted earlier from getting a new timestamp.
        /// </summary>
        public int DeleteTypeExtraHoursByCountry(string idCountry)
        {
            string SQL = "SET DATEFORMAT ymd UPDATE TypeExtraHoursByCountry SET deletedAt = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) +
                "' WHERE deletedAt IS NULL AND idCountry = '" + EscapeSqlValue(idCountry) + "'";
            return ExecuteScalar(SQL);
        }

        /// <summary>
        /// Inserts a row under a new GUID with createdAt set to now. The factor is stored as text
        /// after its commas become dots, for example "1,5" becomes "1.5".
        /// </summary>
        public int AddEmployeesTypeExtraHours(string idTypeExtraHours, string idEmployees, string code, string description, string factor, int numberHours)
        {
            factor = factor.Replace(',', '.');
            string idEmployeesTypeExtraHours = Guid.NewGuid().ToString();
            string SQL = "SET DATEFORMAT ymd INSERT INTO EmployeesTypeExtraHours (idEmployeesTypeExtraHours, idTypeExtraHours, idEmployees, code, description, factor, createdAt) " +
                "VALUES ('" + idEmployeesTypeExtraHours + "', '" + EscapeSqlValue(idTypeExtraHours) + "', '" + EscapeSqlValue(idEmployees) + "', '" + EscapeSqlValue(code) + "', '" + EscapeSqlValue(description) + "', '" + EscapeSqlValue(factor) + "', '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "')";
            return ExecuteScalar(SQL);
        }

        /// <summary>
        /// Updates code, factor and numberHours and stamps updatedAt. The factor gets the same
        /// comma-to-dot change as on insert, and numberHours is written inside quotes.
        /// </summary>
        public int ChangeEmployeesTypeExtraHours(string idEmployeesTypeExtraHours, string code, string factor, int numberHours)
        {
            factor = factor.Replace(',', '.');
            string SQL = string.Format("SET DATEFORMAT ymd UPDATE [EmployeesTypeExtraHours] SET code = '{0}', factor = '{1}', numberHours = '{2}', updatedAt = '{3}' WHERE idEmployeesTypeExtraHours = '{4}'",
                EscapeSqlValue(code), EscapeSqlValue(factor), numberHours, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), EscapeSqlValue(idEmployeesTypeExtraHours));
            return ExecuteScalar(SQL);
        }


        /// <summary>
        /// Returns the employee's active extra-hour types sorted by code. It returns null, with no
        /// log entry, when no table comes back.
        /// </summary>
        public DataTable GetEmployeesTypeExtraHours(string idEmployees)
        {
            string SQL = "SET DATEFORMAT ymd SELECT * FROM EmployeesTypeExtraHours WHERE deletedAt IS NULL AND idEmployees = '" + EscapeSqlValue(idEmployees) + "' ORDER BY code";
            DataSet result = GetFromDB(SQL);
            if (result != null)
            {
                if (result.Tables.Count > 0)
                {
                    return result.Tables[0];
                }
            }
            return null;
        }

        /// <summary>
        /// Soft-deletes all active extra-hour types of one employee at once, the same pattern as
        /// DeleteTypeExtraHoursByCountry.
        /// </summary>
        public int DeleteEmployeesTypeExtraHours(string idEmployees)
        {
            string SQL = "SET DATEFORMAT ymd UPDATE EmployeesTypeExtraHours SET deletedAt = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) +
                "' WHERE deletedAt IS NULL AND idEmployees = '" + EscapeSqlValue(idEmployees) + "'";
            return ExecuteScalar(SQL);
        }
        /// <summary>
        /// Links a user to a sector under a new GUID with createdAt set to now. It does not check
        /// whether the link already exists.
        /// </summary>
        public int AddUsersSectors(string idUser, string idSectors)
        {
            string idUsersSectors = Guid.NewGuid().ToString();
            string SQL = string.Format("SET DATEFORMAT ymd INSERT INTO [UsersSectors] (idUsersSectors, idUsers, idSectors, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}')", idUsersSectors, EscapeSqlValue(idUser), EscapeSqlValue(idSectors), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            return ExecuteScalar(SQL);
        }

        /// <summary>
        /// The format places the timestamp in {1} and the user id in {0}, so the argument order
        /// differs from the order they appear in the text. This removes all of the user's active
        /// sector links.
        /// </summary>
        public int DeleteUsersSectors(string idUsers)
        {
            string SQL = string.Format("SET DATEFORMAT ymd UPDATE UsersSectors SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idUsers = '{0}'", EscapeSqlValue(idUsers), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            return ExecuteScalar(SQL);
        }

        /// <summary>
        /// Joins active UsersSectors links to their Sectors rows. Each row carries every sector
        /// column plus idUsers. It returns the DataSet, or null after logging at Info level.
        /// </summary>
        public DataSet GetUsersSectors(string idUsers)
        {
            string SQL = string.Format(@"SET DATEFORMAT ymd SELECT s.*, us.[idUsers] FROM UsersSectors us, Sectors s WHERE us.deletedAt IS NULL AND us.idUsers = '{0}' AND us.idSectors = s.idSectors ORDER BY number ", EscapeSqlValue(idUsers));
            DataSet result = GetFromDB(SQL);
            if (result != null)
            {
                if (result.Tables.Count > 0)
                {
                    return result; 
                }
            }
            AppLog.Log.Info(SQL);
            AppLog.Log.Info("Error getting user reasons.");
            return null;
        }

        /// <summary>
        /// Creates a plate type under a new GUID. idFather is stored as given, and nothing here
        /// checks that the parent exists.
        /// </summary>
        public int AddCanteenPlatesType(string idFather, string name)
        {
            string id = Guid.NewGuid().ToString();
            string SQL = $@"SET DATEFORMAT ymd 
            INSERT INTO [CanteenPlatesType] (id, idFather, name, createdAt) VALUES ('{id}', '{EscapeSqlValue(idFather)}', '{EscapeSqlValue(name)}', '{Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false)}')";
            return ExecuteScalar(SQL);
        }

        /// <summary>
        /// Overwrites parent and name and stamps updatedAt. Nothing here prevents a type from being
        /// made its own parent.
        /// </summary>
        public int EditCanteenPlatesType(string id, string idFather, string name)
        {
            string SQL = $@"SET DATEFORMAT ymd 
            UPDATE [CanteenPlatesType] SET idFather = '{EscapeSqlValue(idFather)}', name = '{EscapeSqlValue(name)}', updatedAt = '{Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false)}' WHERE id = '{EscapeSqlValue(id)}'";
            return ExecuteScalar(SQL);
        }

        /// <summary>
        /// Runs two statements in one batch. First, every type whose parent is this id is moved
        /// under AppIdentifiers.idCanteenPlatesType, whether or not it is deleted. Then the type
        /// itself is soft-deleted. Because the moves come first, no child is left pointing at a
        /// deleted parent.
        /// </summary>
        public int DeleteCanteenPlatesType(string id)
        {
            string SQL = string.Format("SET DATEFORMAT ymd UPDATE CanteenPlatesType SET idFather = '{0}' WHERE idFather = '{1}'; UPDATE CanteenPlatesType SET deletedAt = '{2}' WHERE  deletedAt IS NULL AND id = '{3}'",
                AppIdentifiers.idCanteenPlatesType, EscapeSqlValue(id), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), EscapeSqlValue(id));
            return ExecuteScalar(SQL);
        }

        /// <summary>
        /// A null or empty id returns all active types, and otherwise only that one. Results are
        /// sorted by name. It returns null after logging the SQL at Info level.
        /// </summary>
        public DataTable GetCanteenPlatesType(string id = "")
        {
            string SQL = "SET DATEFORMAT ymd SELECT * FROM CanteenPlatesType WHERE deletedAt IS NULL" + (string.IsNullOrEmpty(id) ? "" : " AND id = '" + EscapeSqlValue(id) + "'") + " ORDER BY name ";
            DataSet result = GetFromDB(SQL);
            if (result != null)
            {
                if (result.Tables.Count > 0)
                {
                    return result.Tables[0];
                }
            }
            AppLog.Log.Info(SQL);
            AppLog.Log.Info("Error getting user reasons.");
            return null;
        }

        /// <summary>
        /// Creates a plate under a new GUID linked to a plate type given by id.
        /// </summary>
        public int AddCanteenPlates(string idCanteenPlatesType, string name)
        {
            string id = Guid.NewGuid().ToString();
            string SQL = $@"SET DATEFORMAT ymd 
            INSERT INTO [CanteenPlates] (id, idCanteenPlatesType, name, createdAt) VALUES ('{id}', '{EscapeSqlValue(idCanteenPlatesType)}', '{EscapeSqlValue(name)}', '{Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false)}')";
            return ExecuteScalar(SQL);
        }

        /// <summary>
        /// Overwrites the plate's type and name and stamps updatedAt.
        /// </summary>
        public int EditCanteenPlates(string id, string idCanteenPlatesType, string name)
        {
            string SQL = $@"SET DATEFORMAT ymd 
            UPDATE [CanteenPlates] SET idCanteenPlatesType = '{EscapeSqlValue(idCanteenPlatesType)}', name = '{EscapeSqlValue(name)}', updatedAt = '{Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false)}' WHERE id = '{EscapeSqlValue(id)}'";
            return ExecuteScalar(SQL);
        }

        /// <summary>
        /// Soft-deletes one plate. Rows in CanteenMenuPlates that refer to it are left as they are,
        /// and GetCanteenMenuPlates hides them through its cp.deletedAt filter.
        /// </summary>
        public int DeleteCanteenPlates(string id)
        {
            string SQL = string.Format("SET DATEFORMAT ymd UPDATE CanteenPlates SET deletedAt = '{1}' WHERE deletedAt IS NULL AND id = '{0}'", EscapeSqlValue(id), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            return ExecuteScalar(SQL);
        }

        /// <summary>
        /// Returns active plates with their type's name as typeName. A plate whose type is
        /// soft-deleted is also left out, because of the join.
        /// </summary>
        public DataTable GetCanteenPlates(string id = "", string listIdCanteenPlatesType = "")
        {
            // Both filters are optional. The type list goes through ToSqlInList, so "A,B" and
            // "'A','B'" both give IN with the two quoted ids. When both filters are empty, every
            // active plate is returned, sorted by name.
            string SQL = $@"SET DATEFORMAT ymd 
            SELECT cp.*, cpt.name as typeName
            FROM CanteenPlates cp, CanteenPlatesType cpt
            WHERE cp.deletedAt IS NULL AND cpt.deletedAt IS NULL AND cp.idCanteenPlatesType = cpt.id" + (string.IsNullOrEmpty(id) ? "" : " AND cp.id = '" + EscapeSqlValue(id) + "'") +
            $@" 
            {(string.IsNullOrEmpty(listIdCanteenPlatesType) ? "" : " AND cp.idCanteenPlatesType IN (" + ToSqlInList(listIdCanteenPlatesType) + ")")}
            ORDER BY cp.name ";

            DataSet result = GetFromDB(SQL);
            if (result != null)
            {
                if (result.Tables.Count > 0)
                {
                    return result.Tables[0];
                }
            }
            AppLog.Log.Info(SQL);
            AppLog.Log.Info("Error getting user reasons.");
            return null;
        }

        /// <summary>
        /// Inserts a menu under a new GUID. The three flags go through Conversions.BoolToInt, the
        /// two times are written as yyyy-MM-dd HH:mm:ss, and the day counts are written as they
        /// are.
        /// </summary>
        public int AddCanteenMenu(string name, bool onlyOnePlateType, bool allowSelectIndividualPlates, DateTime startTime, DateTime endTime, bool reservationsNeedToBeInWeekBefore, int dayOfWeekUntilAllowReservation, int minNumberDaysToMakeReservation, int minNumberOfDaysToCancel)
        {
            string id = Guid.NewGuid().ToString();
            string SQL = string.Format(@"SET DATEFORMAT ymd 
            INSERT INTO [CanteenMenu] (id, name, onlyOnePlateType, allowSelectIndividualPlates, startTime, endTime, reservationsNeedToBeInWeekBefore, dayOfWeekUntilAllowReservation, minNumberDaysToMakeReservation, minNumberOfDaysToCancel, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}')",
                id, EscapeSqlValue(name), Conversions.BoolToInt(onlyOnePlateType), Conversions.BoolToInt(allowSelectIndividualPlates), Conversions.DateTimeToString(startTime, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endTime, "yyyy-MM-dd HH:mm:ss"), Conversions.BoolToInt(reservationsNeedToBeInWeekBefore), dayOfWeekUntilAllowReservation, minNumberDaysToMakeReservation, minNumberOfDaysToCancel, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            return ExecuteScalar(SQL);
        }

        /// <summary>
        /// Rewrites every menu setting in one UPDATE, so callers must pass all current values, not
        /// only the changed ones.
        /// </summary>
        public int EditCanteenMenu(string id, string name, bool onlyOnePlateType, bool allowSelectIndividualPlates, DateTime startTime, DateTime endTime, bool reservationsNeedToBeInWeekBefore, int dayOfWeekUntilAllowReservation, int minNumberDaysToMakeReservation, int minNumberOfDaysToCancel)
        {
            string SQL = string.Format(@"SET DATEFORMAT ymd 
            UPDATE [CanteenMenu] SET name = '{0}', onlyOnePlateType = '{1}', allowSelectIndividualPlates = '{2}', startTime = '{3}', endTime = '{4}', reservationsNeedToBeInWeekBefore = '{5}', dayOfWeekUntilAllowReservation = '{6}', minNumberDaysToMakeReservation = '{7}', minNumberOfDaysToCancel = '{8}', updatedAt = '{9}' WHERE id = '{10}'",
                EscapeSqlValue(name), Conversions.BoolToInt(onlyOnePlateType), Conversions.BoolToInt(allowSelectIndividualPlates), Conversions.DateTimeToString(startTime, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endTime, "yyyy-MM-dd HH:mm:ss"), Conversions.BoolToInt(reservationsNeedToBeInWeekBefore), dayOfWeekUntilAllowReservation, minNumberDaysToMakeReservation, minNumberOfDaysToCancel, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), EscapeSqlValue(id));
            return ExecuteScalar(SQL);
        }

        /// <summary>
        /// Soft-deletes only the menu row. Its CanteenMenuPlates rows are not touched.
        /// </summary>
        public int DeleteCanteenMenu(string id)
        {
            string SQL = string.Format("SET DATEFORMAT ymd UPDATE CanteenMenu SET deletedAt = '{1}' WHERE deletedAt IS NULL AND id = '{0}'", EscapeSqlValue(id), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            return ExecuteScalar(SQL);
        }

        /// <summary>
        /// Adds an empty weekDay column, so each row has the same weekDay column that
        /// GetCanteenMenuPlates builds. A null or empty id returns all active menus, sorted by
        /// name.
        /// </summary>
        public DataTable GetCanteenMenu(string id = "")
        {
            string SQL =  $@"SET DATEFORMAT ymd 
            SELECT *, '' as weekDay
            FROM CanteenMenu
            WHERE deletedAt IS NULL " + (string.IsNullOrEmpty(id) ? "" : " AND id = '" + EscapeSqlValue(id) + "'") + @" 
            ORDER BY name ";
            return GetFromDBDataTable(SQL);
        }

        /// <summary>
        /// Reads a menu's plate assignments in the date range and folds them into one row per day
        /// and submenu. Each folded row lists that group's row ids, plate names and plate ids. It
        /// returns null when the query returns null.
        /// </summary>
        public DataTable GetCanteenMenuPlates(string idCanteenMenu, DateTime startDate, DateTime endDate)
        {
            // Assignments whose plate is soft-deleted are excluded by the join. Both range ends
            // are inclusive.
            string SQL = $@"SET DATEFORMAT ymd 
            SELECT cm.*, cp.name as plate
            FROM CanteenMenuPlates cm, CanteenPlates cp
            WHERE cm.deletedAt IS NULL AND cp.deletedAt IS NULL
            AND cm.idCanteenPlates = cp.id
            AND cm.idCanteenMenu = '{EscapeSqlValue(idCanteenMenu)}' AND cm.date BETWEEN '{Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'
            ORDER BY cm.date, cm.submenuNumber, cp.name ";

            DataTable dt = GetFromDBDataTable(SQL);

            if(dt != null)
            {
                // All columns are strings, so submenuNumber sorts as text in the final view.
                DataTable result = new DataTable();
                result.Columns.Add("id", typeof(string));
                result.Columns.Add("date", typeof(string));
                result.Columns.Add("weekDay", typeof(string));
                result.Columns.Add("submenuNumber", typeof(string));
                result.Columns.Add("plates", typeof(string));
                result.Columns.Add("idCanteenPlates", typeof(string));

                foreach (DataRow dr in dt.Rows)
                {
                    // Rows are grouped by the calendar day only, so any time part of the stored
                    // date does not split a group.
                    DateTime date = Convert.ToDateTime(dr["date"]);
                    string strDate = date.ToString("yyyy-MM-dd");
                    // Looks for the group already started for this day and submenu. Later rows of
                    // that group are appended to the row found here.
                    DataRow[] rows = result.Select(string.Format("date = '{0}' AND submenuNumber = '{1}'", strDate, dr["submenuNumber"]));
                    if (rows.Length == 0)
                    {
                        string desc = "";
                        // Sets the weekday label in Portuguese for the group's day.
                        switch (date.DayOfWeek)
                        {
                            case DayOfWeek.Sunday: desc = "Domingo"; break;
                            case DayOfWeek.Monday: desc = "Segunda-feira"; break;
                            case DayOfWeek.Tuesday: desc = "Terça-feira"; break;
                            case DayOfWeek.Wednesday: desc = "Quarta-feira"; break;
                            case DayOfWeek.Thursday: desc = "Quinta-feira"; break;
                            case DayOfWeek.Friday: desc = "Sexta-feira"; break;
                            case DayOfWeek.Saturday: desc = "Sábado"; break;
                        }
                        // The first row of a group stores its id wrapped in single quotes. This
                        // keeps the id column in the quoted list form that DeleteCanteenMenuPlates
                        // accepts.
                        result.Rows.Add(string.Format("'{0}'", dr["id"]), strDate, desc, dr["submenuNumber"].ToString(), dr["plate"].ToString(), dr["idCanteenPlates"].ToString());
                    }
                    else
                    {
                        // Each later row is appended to the group. For example, ids A then B give
                        // 'A','B', plate names Soup then Fish give "Soup, Fish", and plate ids
                        // give A,B.
                        rows[0]["id"] = string.Format("{0},'{1}'", rows[0]["id"], dr["id"]);
                        rows[0]["plates"] = string.Format("{0}, {1}", rows[0]["plates"], dr["plate"]);
                        rows[0]["idCanteenPlates"] = string.Format("{0},{1}", rows[0]["idCanteenPlates"], dr["idCanteenPlates"]);
                    }
                }
                // Sorts by the yyyy-MM-dd text, which orders by date, then by submenu and plate
                // list. ToTable returns a new, sorted table.
                DataView dv = result.DefaultView;
                dv.Sort = "date, submenuNumber, plates";
                return dv.ToTable();
            }
            else return null;
        }

        /// <summary>
        /// Builds one batch with a guarded INSERT for each plate id, each with its own new GUID.
        /// All of them share the menu, date, submenu and createdAt. An empty list sends only the
        /// SET DATEFORMAT statement.
        /// </summary>
        public int AddCanteenMenuPlates(string idCanteenMenu, List<string> idCanteenPlates, DateTime date, int submenuNumber)
        {
            string SQL = "SET DATEFORMAT ymd;";
            foreach (string item in idCanteenPlates)
            {
                // The insert is skipped when an active row already has the same menu, plate, date
                // and submenu. Statements in the batch run in order, so a plate listed twice is
                // inserted only once.
                SQL += string.Format(@"IF NOT EXISTS (SELECT * from CanteenMenuPlates WHERE [idCanteenMenu] = '{0}' AND idCanteenPlates = '{1}' AND date = '{2}' AND submenuNumber = '{3}' AND deletedAt IS NULL) 
                INSERT INTO [CanteenMenuPlates] (id, idCanteenMenu, idCanteenPlates, date, submenuNumber, createdAt) VALUES ('{4}', '{5}', '{6}', '{7}', '{8}', '{9}');",
                    EscapeSqlValue(idCanteenMenu), EscapeSqlValue(item), Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"), submenuNumber, Guid.NewGuid(), EscapeSqlValue(idCanteenMenu), EscapeSqlValue(item), Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"), submenuNumber, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            }
            // The whole batch goes out in a single ExecuteScalar call, so its return value covers
            // the batch as a whole, not each plate.
            return ExecuteScalar(SQL);
        }

        /// <summary>
        /// Soft-deletes the listed assignment rows. The list may be the quoted id column of a
        /// GetCanteenMenuPlates row or bare comma-separated ids, since ToSqlInList accepts both.
        /// </summary>
        public int DeleteCanteenMenuPlates(string listIds)
        {
            string SQL = string.Format("SET DATEFORMAT ymd UPDATE CanteenMenuPlates SET deletedAt = '{1}' WHERE deletedAt IS NULL AND id in ({0})", ToSqlInList(listIds), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            return ExecuteScalar(SQL);
        }
    }
}
