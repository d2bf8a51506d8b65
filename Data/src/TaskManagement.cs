/*
 * Data access for production tasks, the machines and sectors a task passes through, and the timed
 * movements that employees and machines log against each task-sector pair. Every public method
 * builds a SQL Server statement as text and runs it through inherited helpers. Most statements
 * begin with SET DATEFORMAT ymd, so the yyyy-MM-dd HH:mm:ss literals are read in year-month-day
 * order on any server language. Rows are removed mostly by stamping deletedAt or by clearing
 * active, and reads filter on deletedAt IS NULL. New keys are GUIDs created here, and an id of
 * "-1" selects the insert path in the add-or-update methods, which report failure as negative
 * codes inside strings. FinishTaskManagementSectors links the tables: it closes a task's sector
 * once no movement there is open, then releases dependent sectors whose prerequisite sectors are
 * all done for that task.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using track.infrastructure.logging;
using Microsoft.ApplicationBlocks.Data;
using track.domain;
using track.domain.Constants;
using track.domain.Helpers;

namespace Data
{
    /// <summary>
    /// Extends MainObject, which provides SetConnection, ExecuteScalar, ExecuteNonQuery, GetFromDB,
    /// GetFromDBDataTable and SqlNullLiterals; none of these are defined in this class, and every
    /// statement built here runs through them.
    /// </summary>
    public class TaskManagement : MainObject
    {
        /// <summary>
        /// Helper opened on the same connection string. Only getAllTaskManagement uses it, to read
        /// a user's roles and cost centers.
        /// </summary>
        private readonly AuxTables aux;
        /// <summary>
        /// SetConnection runs first so the inherited query helpers point at conn before any call.
        /// aux receives the same string, so both read the same database.
        /// </summary>
        public TaskManagement(string conn)
        {
            SetConnection(conn);
            aux = new AuxTables(conn);
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' literal: O'Neil becomes
        /// O''Neil. A null input stays null through the ?. operator, and string.Format later writes
        /// a null argument as an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value?.Replace("'", "''");
        }

        #region TaskManagement

        #region Insert, Update, Select, Delete
        /// <summary>
        /// Inserts a task when idTaskManagement is "-1" and updates it otherwise. Each statement
        /// exists twice: one copy leaves out the icon columns when iconBytes is null, and one binds
        /// the icon as a parameter. Returns the new GUID or the given id on success. Returns "-1"
        /// when ExecuteScalar gives a negative result or the icon write throws, "-2" when an insert
        /// throws and "-3" when an update throws. The document fields (codSeccao and the others),
        /// sendedEticadata, idParent and idMachine are written only on insert.
        /// </summary>
        public string newOrUpdateTaskManagement(string idTaskManagement, string code, string name, string idTaskManagementProfile, int active, string barcodeNumber, string idParent, string idMachine, string idTaskManagementUnits, int minNumberEmployees,
            int maxNumberEmployees, int taskManagementIndexType, double taskManagementIndexValue, string idCostCenter, string nameDevice, string observations, DateTime expectedHours, string card, string iconName, byte[] iconBytes, string codeAuxiliar, string idEmployees,
            string codSeccao = "", string codExercicio = "", string numDoc = "", string tipoDoc = "", string codSeccao_encomenda = "", string codExercicio_encomenda = "", string numDoc_encomenda = "", string tipoDoc_encomenda = "", bool sendedEticadata = false)
        {
            // idEmployees becomes the text NULL when it is null or empty. idParent and idMachine
            // below change only on an exact empty string, so a null for either is formatted as an
            // empty quoted literal instead.
            if (string.IsNullOrEmpty(idEmployees)) idEmployees = "NULL";
            if (idParent == "")
            {
                idParent = "NULL";
            }

            if (idMachine == "")
            {
                idMachine = "NULL";
            }

            // With no icon the icon columns are absent from the statement, so an update through
            // this branch keeps whatever icon the row already has.
            if (iconBytes == null)
            {
                // "-1" is the sentinel id for a row that does not exist yet.
                if (idTaskManagement == "-1")
                {
                    try
                    {
                        // The key is generated in code instead of by the database, so it is known
                        // and can be returned as soon as the insert succeeds.
                        string uid = Guid.NewGuid().ToString();
                        // closedOnSgm and ignoreToSgm start as literal 0 for every new task.
                        // taskManagementIndexValue has any comma turned into a dot because
                        // ToString follows the current culture: 2.5 prints as 2,5 under a
                        // comma-decimal culture, and SQL would not read that as one number.
                        string sql = string.Format(@"SET DATEFORMAT ymd 
                        INSERT INTO TaskManagement (idTaskManagement, code, name, idTaskManagementProfile, active, barcodeNumber, createdAt, idParent, idMachine, idTaskManagementUnits, minNumberEmployees, maxNumberEmployees, taskManagementIndexType, taskManagementIndexValue, idCostCenter, nameDevice, observations, expectedHours, card, codSeccao, codExercicio, numDoc, tipoDoc, codSeccao_encomenda, codExercicio_encomenda, numDoc_encomenda, tipoDoc_encomenda, sendedEticadata, codeAuxiliar, idEmployees, closedOnSgm, ignoreToSgm) 
                        VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}', '{12}', '{13}', '{14}', '{15}', '{16}', '{17}', '{18}', '{19}', '{20}', '{21}', '{22}', '{23}', '{24}', '{25}', '{26}', '{27}', '{28}', '{29}', '0', '0')",
                            uid, code, EscapeSql(name), idTaskManagementProfile, active, barcodeNumber, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), idParent, idMachine, idTaskManagementUnits, minNumberEmployees, maxNumberEmployees, taskManagementIndexType, taskManagementIndexValue.ToString().Replace(",", "."),
                            idCostCenter, nameDevice, EscapeSql(observations), Conversions.DateTimeToString(expectedHours, "yyyy-MM-dd HH:mm:ss"), card, codSeccao, codExercicio, numDoc, tipoDoc, codSeccao_encomenda, codExercicio_encomenda, numDoc_encomenda, tipoDoc_encomenda, Conversions.BoolToInt(sendedEticadata), codeAuxiliar, idEmployees);

                        // SqlNullLiterals post-processes the finished text before it runs. Several
                        // sibling methods take the same step by hand with Replace("'NULL'",
                        // "NULL").
                        sql = SqlNullLiterals(sql);

                        // Any result of zero or more counts as success; only a negative value maps
                        // to "-1".
                        if (ExecuteScalar(sql) >= 0)
                        {
                            return uid;
                        }
                        else
                        {
                            return "-1";
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions are logged and turned into "-2", so callers must check the
                        // returned string rather than catch anything.
                        AppLog.Log.Error("Error add new TaskManagement!", ex);
                        return "-2";
                    }
                }
                else
                {
                    try
                    {
                        // Placeholders do not follow column order: {3} is the row id used in
                        // WHERE, and {4} is active. createdAt is never written on update;
                        // updatedAt receives the current time.
                        string sql = String.Format(@"SET DATEFORMAT ymd 
                    UPDATE TaskManagement SET code = '{0}', name = '{1}', idTaskManagementProfile = '{2}', active = '{4}', barcodeNumber = '{5}', updatedAt = '{6}', idTaskManagementUnits = '{7}', minNumberEmployees = '{8}', maxNumberEmployees = '{9}', taskManagementIndexType = '{10}', taskManagementIndexValue = '{11}', idCostCenter = '{12}', nameDevice = '{13}', observations = '{14}', expectedHours = '{15}', card = '{16}', codeAuxiliar = '{17}', idEmployees = '{18}' WHERE idTaskManagement = '{3}'",
                        code, EscapeSql(name), idTaskManagementProfile, idTaskManagement, active, barcodeNumber, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), idTaskManagementUnits, minNumberEmployees, maxNumberEmployees, taskManagementIndexType, taskManagementIndexValue.ToString().Replace(",", "."), idCostCenter, nameDevice, EscapeSql(observations), Conversions.DateTimeToString(expectedHours, "yyyy-MM-dd HH:mm:ss"), card, codeAuxiliar, idEmployees);

                        sql = SqlNullLiterals(sql);

                        if (ExecuteScalar(sql) >= 0)
                        {
                            return idTaskManagement;
                        }
                        else
                        {
                            return "-1";
                        }
                    }
                    catch (Exception ex)
                    {
                        // An update failure is reported as "-3", which the caller can tell apart
                        // from the insert codes "-1" and "-2".
                        AppLog.Log.Error("Error change TaskManagement!", ex);
                        return "-3";
                    }
                }
            }

            // From here on iconBytes is not null. The bytes are never formatted into the text: the
            // literal @iconBytes is substituted unquoted at {29}, so the server reads it as a
            // parameter name, and the value is bound below.
            if (idTaskManagement == "-1")
            {
                try
                {
                    string uid = Guid.NewGuid().ToString();

                    string sql = string.Format(@"SET DATEFORMAT ymd 
                        INSERT INTO TaskManagement (idTaskManagement, code, name, idTaskManagementProfile, active, barcodeNumber, createdAt, idParent, idMachine, idTaskManagementUnits, minNumberEmployees, maxNumberEmployees, taskManagementIndexType, taskManagementIndexValue, idCostCenter, nameDevice, observations, expectedHours, card, codSeccao, codExercicio, numDoc, tipoDoc, codSeccao_encomenda, codExercicio_encomenda, numDoc_encomenda, tipoDoc_encomenda, sendedEticadata, iconName, iconBytes, codeAuxiliar, idEmployees, closedOnSgm, ignoreToSgm) 
                        VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}', '{12}', '{13}', '{14}', '{15}', '{16}', '{17}', '{18}', '{19}', '{20}', '{21}', '{22}', '{23}', '{24}', '{25}', '{26}', '{27}', '{28}', {29}, '{30}', '{31}', '0', '0')",
                        uid, code, EscapeSql(name), idTaskManagementProfile, active, barcodeNumber, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), idParent, idMachine, idTaskManagementUnits, minNumberEmployees, maxNumberEmployees, taskManagementIndexType, taskManagementIndexValue.ToString().Replace(",", "."), idCostCenter, nameDevice, EscapeSql(observations), Conversions.DateTimeToString(expectedHours, "yyyy-MM-dd HH:mm:ss"), card, codSeccao, codExercicio, numDoc, tipoDoc, codSeccao_encomenda, codExercicio_encomenda, numDoc_encomenda, tipoDoc_encomenda, Conversions.BoolToInt(sendedEticadata), iconName, "@iconBytes", codeAuxiliar, idEmployees);

                    sql = SqlNullLiterals(sql);

                    // The inner try separates a failed icon write, which logs the statement and
                    // returns "-1", from a failure while building the statement, which the outer
                    // catch reports as "-2".
                    try
                    {
                        // The parameter name must match the @iconBytes marker placed in the SQL
                        // text. VarBinary with Size equal to the array length sends the whole
                        // image.
                        SqlParameter sqlParameter = new SqlParameter
                        {
                            ParameterName = "@iconBytes",
                            SqlDbType = SqlDbType.VarBinary,
                            Size = iconBytes.Length,
                            Value = iconBytes
                        };

                        // The command carries only the text and the parameter. It is handed to the
                        // inherited ExecuteNonQuery, and the using block disposes it afterwards.
                        using (SqlCommand sqlCommand = new SqlCommand(sql))
                        {
                            sqlCommand.Parameters.Add(sqlParameter);
                            ExecuteNonQuery(sqlCommand);
                        }
                    }
                    catch (Exception ex)
                    {
                        AppLog.Log.Info(sql);
                        AppLog.Log.Error("Error add new document!", ex);
                        return "-1";
                    }

                    // Unlike the no-icon path, no result count is checked here; reaching this line
                    // only means ExecuteNonQuery did not throw.
                    return uid;
                }
                catch (Exception ex)
                {
                    AppLog.Log.Error("Error add new TaskManagement!", ex);
                    return "-2";
                }
            }
            else
            {
                try
                {
                    // Same placeholder layout as the update without an icon, plus iconName at {17}
                    // and the unquoted @iconBytes marker at {18}, so both icon columns are
                    // overwritten.
                    string sql = String.Format(@"SET DATEFORMAT ymd 
                    UPDATE TaskManagement SET code = '{0}', name = '{1}', idTaskManagementProfile = '{2}', active = '{4}', barcodeNumber = '{5}', updatedAt = '{6}', idTaskManagementUnits = '{7}', minNumberEmployees = '{8}', maxNumberEmployees = '{9}', taskManagementIndexType = '{10}', taskManagementIndexValue = '{11}', idCostCenter = '{12}', nameDevice = '{13}', observations = '{14}', expectedHours = '{15}', card = '{16}', iconName = '{17}', iconBytes = {18}, codeAuxiliar = '{19}', idEmployees = '{20}' WHERE idTaskManagement = '{3}'",
                        code, EscapeSql(name), idTaskManagementProfile, idTaskManagement, active, barcodeNumber, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), idTaskManagementUnits, minNumberEmployees, maxNumberEmployees, taskManagementIndexType, taskManagementIndexValue.ToString().Replace(",", "."), idCostCenter, nameDevice, EscapeSql(observations), Conversions.DateTimeToString(expectedHours, "yyyy-MM-dd HH:mm:ss"), card, iconName, "@iconBytes", codeAuxiliar, idEmployees);

                    sql = SqlNullLiterals(sql);

                    try
                    {
                        SqlParameter sqlParameter = new SqlParameter
                        {
                            ParameterName = "@iconBytes",
                            SqlDbType = SqlDbType.VarBinary,
                            Size = iconBytes.Length,
                            Value = iconBytes
                        };

                        using (SqlCommand sqlCommand = new SqlCommand(sql))
                        {
                            sqlCommand.Parameters.Add(sqlParameter);
                            ExecuteNonQuery(sqlCommand);
                        }
                    }
                    catch (Exception ex)
                    {
                        AppLog.Log.Info(sql);
                        AppLog.Log.Error("Error add new document!", ex);
                        return "-1";
                    }

                    return idTaskManagement;
                }
                catch (Exception ex)
                {
                    AppLog.Log.Error("Error change TaskManagement!", ex);
                    return "-3";
                }
            }
        }

        /// <summary>
        /// Inner joins to the profile and the cost center mean that a task with a soft-deleted
        /// profile, or with an idCostCenter that matches no CostCenter row, comes back as no rows.
        /// A DataSet holding an empty table still counts as success and is returned, so callers
        /// must check the row count. Null is returned only when GetFromDB gives null or no tables.
        /// </summary>
        public DataSet getTaskManagementById(string idTaskManagement)
        {
            string sql = String.Format(@"SET DATEFORMAT ymd SELECT tm.[idTaskManagement], tm.[code], tm.codeAuxiliar, tm.[name], tm.[idTaskManagementProfile], tm.active, tmp.name as profile, tm.barcodeNumber, tm.idTaskManagementUnits, tm.minNumberEmployees, tm.maxNumberEmployees, tm.taskManagementIndexType, tm.taskManagementIndexValue, tm.idCostCenter, cc.name as costCenter, tm.nameDevice, tm.observations, tm.expectedHours, tm.card, tm.iconName, tm.iconBytes, tm.idEmployees, cc.code as costCenterCode FROM TaskManagement tm, TaskManagementProfile tmp, CostCenter cc WHERE tm.deletedAt IS NULL AND tmp.deletedAt IS NULL AND tm.idTaskManagementProfile = tmp.idTaskManagementProfile AND cc.idCostCenter = tm.idCostCenter AND idTaskManagement = '{0}'",
                idTaskManagement);

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            // The statement text is logged next to the error entry, which carries no exception
            // object.
            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error getting TaskManagement by id!", null);
            return null;
        }

        /// <summary>
        /// Reads the direct children of a task, meaning rows whose idParent is the given id, sorted
        /// by code. There is no profile or cost-center join, so children come back whatever their
        /// profile state.
        /// </summary>
        public DataSet getTaskManagementChildrens(string idTaskManagement)
        {
            string sql = String.Format(@"SET DATEFORMAT ymd SELECT [idTaskManagement], [code], codeAuxiliar, [name], active, barcodeNumber, idParent, idMachine, taskManagementIndexType, taskManagementIndexValue, idCostCenter, nameDevice, observations, expectedHours, card, iconName, iconBytes, idEmployees FROM TaskManagement WHERE deletedAt IS NULL AND idParent = '{0}' ORDER BY code",
            idTaskManagement);

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error getting TaskManagement by id!", null);
            return null;
        }

        /// <summary>
        /// Same columns as getTaskManagementById without the cost-center name and code, because
        /// CostCenter is not joined. If several tasks share a barcode, each of them is returned.
        /// </summary>
        public DataSet getTaskManagementByBarcodeNumber(string barcodeNumber)
        {
            string sql = String.Format(@"SET DATEFORMAT ymd SELECT tm.[idTaskManagement], tm.[code], tm.codeAuxiliar, tm.[name], tm.[idTaskManagementProfile], tm.active, tmp.name as profile, tm.barcodeNumber, tm.idTaskManagementUnits, tm.minNumberEmployees, tm.maxNumberEmployees, tm.taskManagementIndexType, tm.taskManagementIndexValue, tm.idCostCenter, tm.nameDevice, tm.observations, tm.expectedHours, tm.card, tm.iconName, tm.iconBytes, tm.idEmployees FROM TaskManagement tm, TaskManagementProfile tmp WHERE tm.deletedAt IS NULL AND tmp.deletedAt IS NULL AND tm.idTaskManagementProfile = tmp.idTaskManagementProfile AND barcodeNumber = '{0}'",
                barcodeNumber);

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error getting TaskManagement by id!", null);
            return null;
        }

        /// <summary>
        /// Exact match on tm.name. A failed read is logged at info level only, with no error entry.
        /// </summary>
        public DataSet getTaskManagementByName(string name)
        {
            string sql = String.Format(@"SET DATEFORMAT ymd SELECT tm.[idTaskManagement], tm.[code], tm.codeAuxiliar, tm.[name], tm.[idTaskManagementProfile], tm.active, tmp.name as profile, tm.barcodeNumber, tm.idTaskManagementUnits, tm.minNumberEmployees, tm.maxNumberEmployees, tm.taskManagementIndexType, tm.taskManagementIndexValue, tm.idCostCenter, tm.nameDevice, tm.observations, tm.expectedHours, tm.card, tm.iconName, tm.iconBytes, tm.idEmployees FROM TaskManagement tm, TaskManagementProfile tmp WHERE tm.deletedAt IS NULL AND tmp.deletedAt IS NULL AND tm.idTaskManagementProfile = tmp.idTaskManagementProfile AND tm.name = '{0}'",
                name);

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            AppLog.Log.Info(sql);
            return null;
        }

        /// <summary>
        /// Also returns idParent and idMachine, which the id, barcode and name lookups leave out.
        /// The match is on the code column, and a failed read is logged at info level only.
        /// </summary>
        public DataSet getTaskManagementByCode(string code)
        {
            string sql = String.Format(@"SET DATEFORMAT ymd SELECT tm.[idTaskManagement], tm.[code], tm.codeAuxiliar, tm.[name], tm.[idTaskManagementProfile], tm.active, tmp.name as profile, tm.barcodeNumber, tm.idTaskManagementUnits, tm.minNumberEmployees, tm.maxNumberEmployees, tm.taskManagementIndexType, tm.taskManagementIndexValue, tm.idCostCenter, tm.nameDevice, tm.idParent, tm.idMachine, tm.observations, tm.expectedHours, tm.card, tm.iconName, tm.iconBytes, tm.idEmployees FROM TaskManagement tm, TaskManagementProfile tmp WHERE tm.deletedAt IS NULL AND tmp.deletedAt IS NULL AND tm.idTaskManagementProfile = tmp.idTaskManagementProfile AND code = '{0}'",
                code);

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            AppLog.Log.Info(sql);
            return null;
        }

        /// <summary>
        /// Builds six optional WHERE fragments and splices them into one listing of tasks that have
        /// no idMachine, joined to their profile and cost center and sorted by code. Each fragment
        /// is either empty or begins with AND, so any combination forms one condition chain.
        /// listCostCenter is placed inside IN ( ) unchanged, so it must already be quoted ids
        /// joined by commas, for example 'a1','b2'.
        /// </summary>
        public DataTable getAllTaskManagement(string listCostCenter, bool showDisable, string idUser, bool sendedEticadata = true, bool onlyNotClosedOnSgm = false, bool onlyNotIgnoreToSgm = false)
        {
            string listCostCenterFilter = "";
            string showDisableFilter = "";

            // When this list and the per-user filter further down both apply, the two IN clauses
            // are joined by AND, so only cost centers present in both lists remain.
            if (listCostCenter != "")
            {
                listCostCenterFilter = string.Format("AND tm.idCostCenter IN ({0})", listCostCenter);
            }

            if (!showDisable)
            {
                showDisableFilter = "AND active = 1";
            }

            // The default, true, adds no condition. false limits the list to rows with
            // sendedEticadata = 0, so this parameter can never ask for sent rows only.
            string sendedEticaData = "";
            if (!sendedEticadata)
            {
                sendedEticaData = "AND sendedEticadata = 0";
            }

            // Both SGM switches narrow the list only when true, leaving rows with closedOnSgm = 0
            // or ignoreToSgm = 0 respectively.
            string closedOnSgm = "";
            if (onlyNotClosedOnSgm)
            {
                closedOnSgm = "AND closedOnSgm = 0";
            }

            string ignoreToSgm = "";
            if (onlyNotIgnoreToSgm)
            {
                ignoreToSgm = "AND ignoreToSgm = 0";
            }

            //só mostra dados sobre os cc que o utilizador tem acesso, exceto se exitir um argumento idUtilizador a falso
            string filterCostCenter = "";
            // An empty idUser skips the role and cost-center lookup, and tasks from every cost
            // center are listed.
            if (idUser != "")
            {
                bool IsAdmin = false;
                DataTable dtRoles = aux.GetUserRoles(idUser);
                // Only the first role row is compared, after lowercasing, with the text of
                // AppIdentifiers.idRolesAdmin. A user whose admin role is not in that first row is
                // treated as a non-admin.
                if (dtRoles != null && dtRoles.Rows.Count > 0 && dtRoles.Rows[0]["idRoles"].ToString().ToLower() == AppIdentifiers.idRolesAdmin.ToString())
                {
                    IsAdmin = true;
                }

                if (!IsAdmin)   //Se for admin, nn tem filtro
                {
                    DataSet dsCostCenter = aux.getUsersCostCenter(idUser);

                    // The list starts with one fixed cost-center id, so the IN clause is never
                    // empty even when the user has no cost centers. Each row from
                    // getUsersCostCenter is then appended as , 'id'. With two rows the clause
                    // reads IN ('<fixed>', 'x', 'y').
                    string listaCC = "'623e6c22-5f51-469d-851e-818b95d5bf32'";

                    if (dsCostCenter.Tables.Count > 0) if (dsCostCenter.Tables[0].Rows.Count > 0)
                            for (int u = 0; u < dsCostCenter.Tables[0].Rows.Count; u++)
                            {
                                listaCC += string.Format(", '{0}'", dsCostCenter.Tables[0].Rows[u]["idCostCenter"]);
                            }


                    filterCostCenter = string.Format("AND tm.idCostCenter IN ({0})", listaCC);
                }
            }

            // tm.idMachine IS NULL keeps machine-bound child rows out of this listing; those are
            // the rows deleteTaskManagementChildrens works on. codeName joins code and name as
            // code - name, so T01 and Assembly give T01 - Assembly.
            string sql = String.Format(@"SET DATEFORMAT ymd 
            SELECT tm.[idTaskManagement], tm.[code], tm.codeAuxiliar, tm.[name], tm.[idTaskManagementProfile], tm.active, tmp.name as profile, tm.barcodeNumber, tm.idTaskManagementUnits, tm.minNumberEmployees, 
            tm.maxNumberEmployees, tm.taskManagementIndexType, tm.taskManagementIndexValue, tm.idCostCenter, cc.name as costCenter, tm.nameDevice, tm.observations, tm.expectedHours, (tm.[code] + ' - ' + tm.[name]) as codeName, tm.card, tm.codSeccao, tm.codExercicio, tm.numDoc, tm.tipoDoc, tm.codSeccao_encomenda, tm.codExercicio_encomenda, tm.numDoc_encomenda, tm.tipoDoc_encomenda, tm.sendedEticadata, tm.iconName, tm.iconBytes, tm.closedOnSgm, tm.ignoreToSgm, tm.createdAt, tm.idEmployees
            FROM TaskManagement tm, TaskManagementProfile tmp, CostCenter cc 
            WHERE tm.deletedAt IS NULL AND tmp.deletedAt IS NULL AND tm.idTaskManagementProfile = tmp.idTaskManagementProfile AND tm.idMachine IS NULL AND cc.idCostCenter = tm.idCostCenter 
            {0}
            {1}
            {2}
            {3}
            {4}
            {5}
            ORDER BY tm.code ",
            listCostCenterFilter, showDisableFilter, filterCostCenter, sendedEticaData, closedOnSgm, ignoreToSgm);

            // The result is the DataTable from GetFromDBDataTable at index 0, with no logging at
            // this level.
            return GetFromDBDataTable(sql, 0);
        }

        /// <summary>
        /// Does not remove the row. It only writes active and updatedAt, so 0 disables the task and
        /// 1 enables it again. Returns 0 whatever ExecuteScalar reports.
        /// </summary>
        public int deleteTaskManagement(string idTaskManagement, int active)
        {
            string sql = String.Format(@"UPDATE TaskManagement SET active = '{0}', updatedAt = '{2}' WHERE idTaskManagement = '{1}'",
                active, idTaskManagement, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql);

            return 0;
        }

        /// <summary>
        /// Soft-deletes the live children of a task that have an idMachine; children without a
        /// machine stay untouched. Returns 0 whether or not any row changed.
        /// </summary>
        public int deleteTaskManagementChildrens(string idTaskManagement)
        {
            string sql = String.Format(@"UPDATE TaskManagement SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idParent = '{0}' AND idMachine IS NOT NULL",
                idTaskManagement, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql);

            return 0;
        }

        //Machine

        public string newOrUpdateMachine(string idMachines, string code, string name, string price, int active, string nameDevice, string card, string serialNumber, string iconName, byte[] iconBytes, bool canWorkWithoutEmployee)
        {
            // Same insert-or-update scheme as the task method, keyed on idMachines == "-1" and
            // split on whether iconBytes is null. Returns the new GUID after an insert and "0"
            // after an update that does not throw. Returns "-1" if the icon write throws, "-2" if
            // an insert throws and "-3" if an update throws. The insert without an icon returns
            // the GUID without looking at the ExecuteScalar result.
            if (iconBytes == null)
            {
                if (idMachines == "-1")
                {
                    try
                    {
                        string uid = Guid.NewGuid().ToString();

                        string sql = string.Format(@"SET DATEFORMAT ymd INSERT INTO Machines (idMachines, code, name, price, active, createdAt, nameDevice, card, serialNumber, canWorkWithoutEmployee) Values ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}')",
                             uid, code, name, price, active, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), nameDevice, card, serialNumber, Conversions.BoolToInt(canWorkWithoutEmployee));
                        ExecuteScalar(sql);

                        return uid;
                    }
                    catch (Exception ex)
                    {
                        AppLog.Log.Error("Error add new Machines!", ex);
                        return "-2";
                    }
                }
                else
                {
                    try
                    {
                        // {5} is the machine id used in WHERE. This update leaves iconName and
                        // iconBytes unchanged and, on success, falls through to the final return
                        // "0".
                        string sql = String.Format(@"SET DATEFORMAT ymd UPDATE Machines SET code = '{0}', name = '{1}', price = '{2}', active = '{3}', updatedAt = '{4}', nameDevice = '{6}', card = '{7}', serialNumber = '{8}', canWorkWithoutEmployee = '{9}' WHERE idMachines = '{5}'",
                         code, name, price, active, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), idMachines, nameDevice, card, serialNumber, Conversions.BoolToInt(canWorkWithoutEmployee));
                        ExecuteScalar(sql);
                    }
                    catch (Exception ex)
                    {
                        AppLog.Log.Error("Error change TaskManagement!", ex);
                        return "-3";
                    }
                }
            }
            else
            {
                if (idMachines == "-1")
                {
                    try
                    {
                        string uid = Guid.NewGuid().ToString();

                        // {10} is left unquoted so @iconBytes is read as a parameter, which is
                        // bound to the byte array just below.
                        string sql = string.Format(@"SET DATEFORMAT ymd INSERT INTO Machines (idMachines, code, name, price, active, createdAt, nameDevice, card, serialNumber, iconName, iconBytes, canWorkWithoutEmployee) Values ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', {10}, '{11}')",
                            uid, code, name, price, active, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), nameDevice, card, serialNumber, iconName, "@iconBytes", Conversions.BoolToInt(canWorkWithoutEmployee));

                        try
                        {
                            SqlParameter sqlParameter = new SqlParameter
                            {
                                ParameterName = "@iconBytes",
                                SqlDbType = SqlDbType.VarBinary,
                                Size = iconBytes.Length,
                                Value = iconBytes
                            };

                            using (SqlCommand sqlCommand = new SqlCommand(sql))
                            {
                                sqlCommand.Parameters.Add(sqlParameter);
                                ExecuteNonQuery(sqlCommand);
                            }
                        }
                        catch (Exception ex)
                        {
                            AppLog.Log.Info(sql);
                            AppLog.Log.Error("Error add new document!", ex);
                            return "-1";
                        }

                        return uid;
                    }
                    catch (Exception ex)
                    {
                        AppLog.Log.Error("Error add new Machines!", ex);
                        return "-2";
                    }
                }
                else

                {
                    try
                    {
                        // Overwrites both icon columns. As with the update without an icon,
                        // success leaves the branch and ends at the final return "0".
                        string sql = string.Format(@"SET DATEFORMAT ymd UPDATE Machines SET code = '{0}', name = '{1}', price = '{2}', active = '{3}', updatedAt = '{4}', nameDevice = '{6}', card = '{7}', serialNumber = '{8}', iconName = '{9}', iconBytes = {10}, canWorkWithoutEmployee = '{11}' WHERE idMachines = '{5}'",
                         code, name, price, active, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), idMachines, nameDevice, card, serialNumber, iconName, "@iconBytes", Conversions.BoolToInt(canWorkWithoutEmployee));

                        try
                        {
                            SqlParameter sqlParameter = new SqlParameter
                            {
                                ParameterName = "@iconBytes",
                                SqlDbType = SqlDbType.VarBinary,
                                Size = iconBytes.Length,
                                Value = iconBytes
                            };

                            using (SqlCommand sqlCommand = new SqlCommand(sql))
                            {
                                sqlCommand.Parameters.Add(sqlParameter);
                                ExecuteNonQuery(sqlCommand);
                            }
                        }
                        catch (Exception ex)
                        {
                            AppLog.Log.Info(sql);
                            AppLog.Log.Error("Error add new document!", ex);
                            return "-1";
                        }

                    }
                    catch (Exception ex)
                    {
                        AppLog.Log.Error("Error change TaskManagement!", ex);
                        return "-3";
                    }
                }
            }

            // Only the two update paths reach this line, since every insert path returns earlier.
            return "0";
        }

        /// <summary>
        /// Returns every column of the machine. As with the task lookups, a missing machine gives a
        /// DataSet with an empty table, not null.
        /// </summary>
        public DataSet getMachineById(string idMachines)
        {
            string sql = String.Format(@"SET DATEFORMAT ymd SELECT * FROM Machines WHERE deletedAt IS NULL AND idMachines = '{0}'",
                idMachines);

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error getting TaskManagement by id!", null);
            return null;
        }

        public DataSet getMachineByCode(string code)
        {
            // Built by concatenation instead of string.Format, but with the same result shape as
            // the id lookup.
            string sql = "SET DATEFORMAT ymd SELECT * FROM Machines WHERE deletedAt IS NULL AND code = '" + code + "'";

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error getting machines by code!", null);
            return null;
        }

        public DataSet getMachineByName(string name)
        {
            // Exact match on the machine name, so several machines with the same name all come
            // back.
            string sql = String.Format(@"SET DATEFORMAT ymd SELECT * FROM Machines WHERE deletedAt IS NULL AND name = '{0}'",
                name);

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error getting machines by name!", null);
            return null;
        }

        public DataSet getAllMachines()
        {
            // Includes inactive machines; getAllMachinesEnabled below adds active = 1. Both sort
            // by code and log a failed read without an error entry.
            string sql = "SET DATEFORMAT ymd SELECT * FROM Machines WHERE deletedAt IS NULL ORDER BY code ";

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            AppLog.Log.Info(sql);
            return null;
        }

        public DataSet getAllMachinesEnabled()
        {
            string sql = "SET DATEFORMAT ymd SELECT * FROM Machines WHERE deletedAt IS NULL AND active = 1 ORDER BY code ";

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            AppLog.Log.Info(sql);
            return null;
        }

        /// <summary>
        /// Like deleteTaskManagement, it only sets active and stamps updatedAt. Returns 0 whatever
        /// the update reports.
        /// </summary>
        public int DeleteMachine(string idMachine, int active)
        {
            string sql = String.Format(@"UPDATE Machines SET active = '{0}', updatedAt = '{2}' WHERE idMachines = '{1}'",
                active, idMachine, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql);

            return 0;
        }
        #endregion

        #region Sectors

        /// <summary>
        /// Returns the first table of the sector read, or null. A null or empty idSectors with
        /// number -1 lists every live sector, ordered by number.
        /// </summary>
        public DataTable GetSectors(string idSectors, int number)
        {
            string filterSectors = string.IsNullOrEmpty(idSectors) ? "" : string.Format("AND idSectors = '{0}'", idSectors);
            // A number other than -1 replaces the id filter instead of adding to it.
            // GetSectors("abc", 3) searches by number 3 alone, while GetSectors("abc", -1)
            // searches by id.
            filterSectors = number == -1 ? filterSectors : string.Format("AND number = '{0}'", number);

            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT *
            FROM Sectors
            WHERE deletedAt IS NULL {0}
            ORDER BY number ",
            filterSectors);

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetSectors!", null);
            return null;
        }

        /// <summary>
        /// Returns ExecuteScalar's result directly instead of a fixed code. deletedAt is not part
        /// of the WHERE, so the row is matched by id alone.
        /// </summary>
        public int UpdateSectorsActiveState(string idSectors, bool active)
        {
            string sql = string.Format(@"UPDATE Sectors SET active = '{0}', updatedAt = '{2}' WHERE idSectors = '{1}'",
                Conversions.BoolToInt(active), idSectors, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            return ExecuteScalar(sql);
        }

        /// <summary>
        /// "-1" inserts a new sector and returns its GUID, "-1" when ExecuteScalar reports a
        /// negative value, or "-2" on an exception. Any other id updates that row and returns
        /// ExecuteScalar's result as text, or "-3" on an exception. After an update the caller
        /// therefore receives a numeric string, not the id.
        /// </summary>
        public string AddOrUpdateSectors(string idSectors, int number, string name, bool active, bool lastSector, string codeEticadata)
        {
            if (idSectors == "-1")
            {
                try
                {
                    string uid = Guid.NewGuid().ToString();

                    string sql = string.Format(@"SET DATEFORMAT ymd 
                    INSERT INTO Sectors (idSectors, number, name, active, createdAt, lastSector, codeEticadata) 
                    VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}') ",
                    uid, number, name, Conversions.BoolToInt(active), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), Conversions.BoolToInt(lastSector), codeEticadata);

                    if (ExecuteScalar(sql) >= 0)
                    {
                        return uid;
                    }

                    return "-1";
                }
                catch (Exception ex)
                {
                    AppLog.Log.Error("Error add new TaskManagement!", ex);
                    return "-2";
                }
            }
            else
            {
                try
                {
                    // {0} is the id used in the WHERE clause, so the SET list starts at {1}.
                    string sql = string.Format(@"SET DATEFORMAT ymd 
                    UPDATE Sectors SET number = '{1}', name = '{2}', active = '{3}', updatedAt = '{4}', lastSector = '{5}', codeEticadata = '{6}' WHERE idSectors = '{0}' ",
                    idSectors, number, name, Conversions.BoolToInt(active), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), Conversions.BoolToInt(lastSector), codeEticadata);

                    return ExecuteScalar(sql).ToString();
                }
                catch (Exception ex)
                {
                    AppLog.Log.Error("Error change TaskManagement!", ex);
                    return "-3";
                }
            }

        }
        #endregion

        #region SectorMachines

        /// <summary>
        /// Every call adds a link row with a fresh key, so passing the same sector and machine
        /// twice stores two live links. Returns 0 whatever the insert reports.
        /// </summary>
        public int AddSectorsMachines(string idSectors, string idMachines)
        {
            string uid = Guid.NewGuid().ToString();

            string sql = String.Format(@"SET DATEFORMAT ymd INSERT INTO SectorsMachines (idSectorsMachines, idSectors, idMachines, createdAt) Values('{0}', '{1}', '{2}', '{3}')",
                uid, idSectors, idMachines, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql);

            return 0;
        }

        /// <summary>
        /// Soft-deletes every live link of the sector at once; there is no removal of a single
        /// machine from a sector here.
        /// </summary>
        public int DeleteSectorsMachines(string idSectors)
        {
            string sql = String.Format(@"UPDATE SectorsMachines SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idSectors = '{0}'",
                idSectors, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql);

            return 0;
        }

        /// <summary>
        /// Lists active, live machines with the sector each is linked to, ordered by machine code.
        /// An empty idSectors lists the links of all sectors. Inactive machines are hidden even
        /// while still linked.
        /// </summary>
        public DataTable GetSectorsMachines(string idSectors)
        {
            string filterSectors = string.IsNullOrEmpty(idSectors) ? "" : string.Format("AND sm.idSectors = '{0}'", idSectors);

            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT m.idMachines, m.code, m.name, m.active, m.nameDevice, m.card, m.serialNumber, s.idSectors, s.name as sector, s.number, sm.idSectorsMachines, m.iconName,
				   m.iconBytes, m.canWorkWithoutEmployee
            FROM SectorsMachines sm, Sectors s, Machines m
            WHERE sm.deletedAt IS NULL AND s.deletedAt IS NULL AND m.deletedAt IS NULL
            AND sm.idSectors = s.idSectors AND sm.idMachines = m.idMachines
            AND m.active = 1
            {0}
            ORDER BY m.code ",
            filterSectors);

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetSectorMachines!", null);
            return null;
        }

        /// <summary>
        /// With a valid GUID, links to that sector are ignored, so the result holds machines in no
        /// sector plus those already in the given one. With "", "-1" or a non-GUID, every linked
        /// machine is excluded and only unassigned active machines remain.
        /// </summary>
        public DataSet GetMachinesNotInSectors(string idSectors)
        {
            string filterIdSector = "";

            // The TryParse check keeps any value that is not a GUID out of the filter text; g
            // itself is not read.
            if (idSectors != "" && idSectors != "-1" && Guid.TryParse(idSectors, out Guid g))
            {
                filterIdSector = string.Format("AND idSectors <> '{0}'", idSectors);
            }

            string sql = string.Format(@"SET DATEFORMAT ymd SELECT * FROM Machines WHERE deletedAt IS NULL AND active = 1 AND idMachines NOT IN (SELECT idMachines FROM SectorsMachines WHERE deletedAt IS NULL {0}) ORDER BY code ",
                filterIdSector);

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            AppLog.Log.Info(sql);
            return null;
        }

        #endregion

        #region SectorsDependent

        /// <summary>
        /// Records that idSectorsSecondary depends on idSectorsMain. FinishTaskManagementSectors
        /// reads these rows to decide when a task's secondary sector becomes available. Returns 0
        /// whatever the insert reports.
        /// </summary>
        public int AddSectorsDependent(string idSectorsMain, string idSectorsSecondary)
        {
            string uid = Guid.NewGuid().ToString();

            string sql = String.Format(@"SET DATEFORMAT ymd INSERT INTO SectorsDependent (idSectorsDependent, idSectorsMain, idSectorsSecondary, createdAt) Values('{0}', '{1}', '{2}', '{3}')",
                uid, idSectorsMain, idSectorsSecondary, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql);

            return 0;
        }

        /// <summary>
        /// Soft-deletes the rows in which the given sector is the secondary, clearing all of its
        /// prerequisites at once. Rows in which it is the main sector are kept.
        /// </summary>
        public int DeleteSectorsDependent(string idSectors)
        {
            string sql = String.Format(@"UPDATE SectorsDependent SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idSectorsSecondary = '{0}'",
                idSectors, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql);

            return 0;
        }

        /// <summary>
        /// The Sectors columns come from the secondary side, which is the given sector itself,
        /// repeated once per prerequisite; the main sector appears only as idSectorsMain. SELECT *
        /// returns both tables' columns, so a name present in both, such as deletedAt, appears
        /// twice.
        /// </summary>
        public DataTable GetSectorsDependent(string idSectors)
        {
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT *
            FROM SectorsDependent sd, Sectors s
            WHERE sd.deletedAt IS NULL AND s.deletedAt IS NULL
            AND sd.idSectorsSecondary = s.idSectors
            AND sd.idSectorsSecondary = '{0}'
            ORDER BY number ",
            idSectors);

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetSectors!", null);
            return null;
        }

        /// <summary>
        /// With a valid GUID, removes the sectors already recorded as secondaries of that main
        /// sector; the main sector itself stays in the list. Without one, every live sector is
        /// returned, ordered by number.
        /// </summary>
        public DataTable GetSectorsNotDependent(string idSectors)
        {
            string filterSectors = "";

            if (!string.IsNullOrEmpty(idSectors) && idSectors != "-1" && Guid.TryParse(idSectors, out Guid g))
            {
                filterSectors = string.Format("AND idSectors NOT IN (SELECT idSectorsSecondary FROM SectorsDependent WHERE deletedAt IS NULL AND idSectorsMain = '{0}')", idSectors);
            }

            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT *
            FROM Sectors
            WHERE deletedAt IS NULL {0}
            ORDER BY number ",
            filterSectors);

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetSectors!", null);
            return null;
        }

        #endregion

        #region TaskSectors
        /// <summary>
        /// Attaches a sector to a task, with its position in orderSectors and its done and
        /// isAvailable state. done is formatted directly, so it enters as the text True or False,
        /// while isAvailable goes through BoolToInt. Returns ExecuteScalar's result.
        /// </summary>
        public int AddTaskManagementSectors(string idTaskManagement, string idSectors, int orderSectors, bool done, bool isAvailable)
        {
            string uid = Guid.NewGuid().ToString();

            string sql = String.Format(@"SET DATEFORMAT ymd INSERT INTO TaskManagementSectors (idTaskManagementSectors, idTaskManagement, idSectors, orderSectors, done, isAvailable, createdAt) Values('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}')",
                uid, idTaskManagement, idSectors, orderSectors, done, Conversions.BoolToInt(isAvailable), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            return ExecuteScalar(sql);
        }

        /// <summary>
        /// Sorted by orderSectors, so rows with equal orderSectors fall back to the sector number.
        /// </summary>
        public DataTable GetTaskManagementSectors(string idTaskManagement)
        {
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT *
            FROM TaskManagementSectors tms, Sectors s
            WHERE tms.deletedAt IS NULL AND s.deletedAt IS NULL 
            AND tms.idSectors = s.idSectors AND tms.idTaskManagement = '{0}'
            ORDER BY tms.orderSectors, s.number ",
            idTaskManagement);

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetSectors!", null);
            return null;
        }

        /// <summary>
        /// Turns each movement into two events, one dated at startDate and one at endDate. UNION
        /// ALL keeps both even when they are identical. The outer filter keeps events at or after
        /// date, newest first. An open movement has a NULL endDate, and NULL &gt;= date is never
        /// true, so only its start event can appear. Example: a movement from 08:00 to 12:00 with
        /// date 10:00 contributes only the 12:00 row.
        /// </summary>
        public DataTable GetLastTaskManagementEmployeesOrMachinesMovements(string idTaskManagement, DateTime date)
        {
            string sql = string.Format(@"SET DATEFORMAT ymd 
            select *
            from (
               SELECT tmm.idTaskManagement, tmm.idEmployees, tmm.idMachines, tmm.idSectors, s.codeEticadata, tmm.startDate as date
	            FROM TaskManagementEmployeesOrMachinesMovements tmm, Sectors s
	            WHERE tmm.deletedAt IS NULL AND s.deletedAt IS NULL 
                AND tmm.idSectors = s.idSectors AND tmm.idTaskManagement = '{0}'
               Union All
               SELECT tmm.idTaskManagement, tmm.idEmployees, tmm.idMachines, tmm.idSectors, s.codeEticadata, tmm.endDate as date
                FROM TaskManagementEmployeesOrMachinesMovements tmm, Sectors s
                WHERE tmm.deletedAt IS NULL AND s.deletedAt IS NULL 
                AND tmm.idSectors = s.idSectors AND tmm.idTaskManagement = '{0}'
            ) as v
            where v.date >= '{1}'
            order by v.date desc ",
            idTaskManagement, Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"));

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetSectors!", null);
            return null;
        }

        /// <summary>
        /// Sets the flag that getAllTaskManagement filters on when its sendedEticadata argument is
        /// false, and stamps updatedAt.
        /// </summary>
        public int UpdateTaskManagementSendedEticadata(string idTaskManagement, bool sendedEticadata)
        {
            string sql = string.Format(@"UPDATE TaskManagement SET sendedEticadata = '{0}', updatedAt = '{2}' WHERE idTaskManagement = '{1}'",
                Conversions.BoolToInt(sendedEticadata), idTaskManagement, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            return ExecuteScalar(sql);
        }

        /// <summary>
        /// Sums minutes per task and employee. DATEDIFF returns NULL for an open movement and
        /// ISNULL turns that into 0, so open movements add nothing: one movement from 08:00 to
        /// 10:30 plus one still open gives 150. Only movements with an employee count, because of
        /// the inner join on Employees. An empty, "-1" or non-GUID id covers all tasks.
        /// </summary>
        public DataTable GetTaskEmployeesHours(string idTaskManagement)
        {
            string filterTask = "";

            if (!string.IsNullOrEmpty(idTaskManagement) && idTaskManagement != "-1" && Guid.TryParse(idTaskManagement, out Guid g))
            {
                filterTask = string.Format("AND tmm.idTaskManagement = '{0}'", idTaskManagement);
            }

            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT tmm.idTaskManagement, tm.code, tm.name, e.number, e.name, e.rhEmployeeNumber, e.idEmployees, CAST(SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0)) as decimal) as minutes
            FROM TaskManagementEmployeesOrMachinesMovements tmm, TaskManagement tm, Employees e
            WHERE tmm.deletedAt IS NULL AND tm.deletedAt IS NULL AND e.deletedAt IS NULL 
            AND tmm.idTaskManagement = tm.idTaskManagement AND tmm.idEmployees = e.idEmployees {0}
            GROUP BY tmm.idTaskManagement, tm.code, tm.name, e.number, e.name, e.rhEmployeeNumber, e.idEmployees
            ",
            filterTask);


            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetSectors!", null);
            return null;
        }

        /// <summary>
        /// Returns one row holding the total labour cost. The inner query groups by task, sector
        /// and employee and computes minutes / 60 × price, rounding each group to decimal(10,2)
        /// before the outer SUM. price is read as text, with any comma turned into a dot before the
        /// CAST to float: 90 minutes at 12,50 gives 1.5 × 12.5 = 18.75. With no matching movements,
        /// that one row holds NULL.
        /// </summary>
        public DataTable GetTaskEmployeesCost(string idTaskManagement, string idEmployees)
        {
            string filterTask = "";

            if (!string.IsNullOrEmpty(idTaskManagement) && idTaskManagement != "-1" && Guid.TryParse(idTaskManagement, out Guid g))
            {
                filterTask = string.Format("AND tmm.idTaskManagement = '{0}'", idTaskManagement);
            }

            string filterEmployee = "";

            // Reuses g from the task check. Each filter is dropped on its own, so passing neither
            // id gives the cost of every task and employee.
            if (!string.IsNullOrEmpty(idEmployees) && idEmployees != "-1" && Guid.TryParse(idEmployees, out g))
            {
                filterEmployee = string.Format("AND e.idEmployees = '{0}'", idEmployees);
            }

            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT SUM(cost)
            FROM (
            SELECT CAST(CAST(SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0))as decimal) / 60 * CAST(REPLACE(e.price, ',', '.') AS float) as decimal(10,2)) as cost
            FROM TaskManagementEmployeesOrMachinesMovements tmm, TaskManagement tm, Sectors s, Employees e
            WHERE tmm.deletedAt IS NULL AND tm.deletedAt IS NULL AND s.deletedAt IS NULL AND e.deletedAt IS NULL 
            AND tmm.idTaskManagement = tm.idTaskManagement AND tmm.idSectors = s.idSectors AND tmm.idEmployees = e.idEmployees {0} {1}
            GROUP BY tmm.idTaskManagement, tm.code, tm.name, s.number, s.name, e.number, e.name, e.price
            ) as e",
            filterTask, filterEmployee);


            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetSectors!", null);
            return null;
        }

        /// <summary>
        /// Same calculation as GetTaskEmployeesCost but with the machine's price, and only for
        /// movements that carry an idMachines.
        /// </summary>
        public DataTable GetTaskMachinesCost(string idTaskManagement)
        {
            string filterTask = "";

            if (!string.IsNullOrEmpty(idTaskManagement) && idTaskManagement != "-1" && Guid.TryParse(idTaskManagement, out Guid g))
            {
                filterTask = string.Format("AND tmm.idTaskManagement = '{0}'", idTaskManagement);
            }

            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT SUM(cost)
            FROM (
            SELECT CAST(CAST(SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0)) AS decimal) / 60 * CAST(REPLACE(m.price, ',', '.') AS float) as decimal(10,2)) as cost
            FROM TaskManagementEmployeesOrMachinesMovements tmm, TaskManagement tm, Sectors s, Machines m
            WHERE tmm.deletedAt IS NULL AND tm.deletedAt IS NULL AND s.deletedAt IS NULL AND m.deletedAt IS NULL 
            AND tmm.idTaskManagement = tm.idTaskManagement AND tmm.idSectors = s.idSectors AND tmm.idMachines = m.idMachines {0}
            GROUP BY tmm.idTaskManagement, tm.code, tm.name, s.number, s.name, m.code, m.name, m.price
            ) as m",
            filterTask);

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetSectors!", null);
            return null;
        }

        /// <summary>
        /// Builds a report from four UNION blocks that share one column layout: a summary row per
        /// task, a row per task-sector, and rows per machine and per employee within a sector.
        /// Columns a block has no data for are filled with '' or 0 so the blocks line up. UNION,
        /// not UNION ALL, removes identical rows. The machine and employee blocks join both the
        /// starting and the finishing employee, so a movement with no idEmployeesThatFinished is
        /// left out of them.
        /// </summary>
        public DataTable GetTaskDetailsWithSectors(string listIdTaskManagement)
        {
            string filterTask = "";

            // The list goes into IN ( ) verbatim and must hold quoted ids joined by commas; "",
            // null or "-1" report every task.
            if (!string.IsNullOrEmpty(listIdTaskManagement) && listIdTaskManagement != "-1")
            {
                filterTask = string.Format("AND tm.idTaskManagement in ({0})", listIdTaskManagement);
            }

            // ORDER BY uses the aliases and applies to the whole union. For one task the summary
            // row has sectorNumber 0 and so comes first. Within a sector, the sector row has
            // machineCode '' and leads, followed by machines by code and employees by number.
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT tm.idTaskManagement, tm.code as taskCode, tm.name as task, '' as sector, 0 as sectorNumber, 0 as employeeNumber, '' as employee, '' as machine, '' as machineCode, tm.sendedEticadata as done, SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0)) as totalMinutes, '' as total, 0 as cost, MIN(tmm.startDate) as startDate, MAX(tmm.endDate) as endDate, '' as EmployeesThatStarted, '' as EmployeesThatFinished
            FROM TaskManagementEmployeesOrMachinesMovements tmm, TaskManagement tm
            WHERE tmm.deletedAt IS NULL AND tm.deletedAt IS NULL 
            AND tmm.idTaskManagement = tm.idTaskManagement {0}
            GROUP BY tm.idTaskManagement, tmm.idTaskManagement, tm.name, tm.code, tm.sendedEticadata
            UNION
            SELECT tm.idTaskManagement, tm.code as taskCode,'' as task, s.name as sector, s.number as sectorNumber, 0 as employeeNumber, '' as employee, '' as machine, '' as machineCode, tms.done, ISNULL((SELECT SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0)) FROM TaskManagementEmployeesOrMachinesMovements tmm WHERE tmm.idTaskManagement = tms.idTaskManagement AND tmm.idSectors = tms.idSectors), 0) as totalMinutes, '' as total, 0 as cost, (SELECT MIN(startDate) as startDate FROM TaskManagementEmployeesOrMachinesMovements tmm WHERE tmm.idTaskManagement = tms.idTaskManagement AND tmm.idSectors = tms.idSectors) as startDate, (SELECT MAX(endDate) as endDate FROM TaskManagementEmployeesOrMachinesMovements tmm WHERE tmm.idTaskManagement = tms.idTaskManagement AND tmm.idSectors = tms.idSectors) as endDate, '' as EmployeesThatStarted, '' as EmployeesThatFinished
            FROM TaskManagementSectors tms, TaskManagement tm, Sectors s
            WHERE tms.deletedAt IS NULL AND tm.deletedAt IS NULL AND s.deletedAt IS NULL 
            AND tms.idTaskManagement = tm.idTaskManagement AND tms.idSectors = s.idSectors {0}
            UNION
            SELECT tm.idTaskManagement, tm.code as taskCode,'' as task, '' as sector, s.number as sectorNumber, 0 as employeeNumber, '' as employee, m.name as machine, m.code as machineCode, tmm.done, SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0)) as totalMinutes, '' as total, CAST(CAST(SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0)) AS decimal) / 60 * CAST(REPLACE(m.price, ',', '.') AS float) as decimal(10,2)) as cost, MIN(tmm.startDate) as startDate, MAX(tmm.endDate) as endDate, em2.name as EmployeesThatStarted, em3.name as EmployeesThatFinished
            FROM TaskManagementEmployeesOrMachinesMovements tmm, TaskManagement tm, Sectors s, Machines m, Employees em2, Employees em3
            WHERE tmm.deletedAt IS NULL AND tm.deletedAt IS NULL AND s.deletedAt IS NULL AND m.deletedAt IS NULL AND em2.deletedAt IS NULL AND em3.deletedAt IS NULL 
            AND tmm.idTaskManagement = tm.idTaskManagement AND tmm.idSectors = s.idSectors AND tmm.idEmployeesThatStarted = em2.idEmployees AND tmm.idEmployeesThatFinished = em3.idEmployees AND tmm.idMachines = m.idMachines {0}
            GROUP BY tm.idTaskManagement, tmm.idTaskManagement, tm.code, tm.name, s.number, s.name, m.code, m.name, m.price, tmm.done, em2.name, em3.name
            UNION
            SELECT tm.idTaskManagement, tm.code as taskCode, '' as task, '' as sector, s.number as sectorNumber, e.number as employeeNumber, e.name as employee, '' as machine, '' as machineCode, tmm.done, SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0)) as totalMinutes, '' as total, CAST(CAST(SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0))as decimal) / 60 * CAST(REPLACE(e.price, ',', '.') AS float) as decimal(10,2)) as cost, MIN(tmm.startDate) as startDate, MAX(tmm.endDate) as endDate, em2.name as EmployeesThatStarted, em3.name as EmployeesThatFinished
            FROM TaskManagementEmployeesOrMachinesMovements tmm, TaskManagement tm, Sectors s, Employees e, Employees em2, Employees em3
            WHERE tmm.deletedAt IS NULL AND tm.deletedAt IS NULL AND s.deletedAt IS NULL AND e.deletedAt IS NULL AND em2.deletedAt IS NULL AND em3.deletedAt IS NULL 
            AND tmm.idTaskManagement = tm.idTaskManagement AND tmm.idSectors = s.idSectors AND tmm.idEmployeesThatStarted = em2.idEmployees AND tmm.idEmployeesThatFinished = em3.idEmployees AND tmm.idEmployees = e.idEmployees {0}
            GROUP BY tm.idTaskManagement, tmm.idTaskManagement, tm.code, tm.name, s.number, s.name, e.number, e.name, e.price, tmm.done, em2.name, em3.name

            ORDER BY taskCode, sectorNumber, machineCode, employeeNumber",
            filterTask);

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);

            AppLog.Log.Error("GetSectors!", null);
            return null;
        }

        /// <summary>
        /// Minutes and cost per task, sector and employee for movements whose startDate lies
        /// between startDate and endDate, both ends included. The constant machine and done columns
        /// copy the layout of GetTaskDetailsWithSectors. listIdEmployees goes verbatim into IN ( ).
        /// </summary>
        public DataTable GetEmployeeSector(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            string filterListEmployees = "";

            if (!string.IsNullOrEmpty(listIdEmployees) && listIdEmployees != "-1")
            {
                filterListEmployees = string.Format("AND tmm.idEmployees in ({0})", listIdEmployees);
            }

            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT tm.code as taskCode, tm.name as task, s.name as sector, s.number as sectorNumber, e.number as employeeNumber, e.name as employee, '' as machine, 0 as machineCode, 0 as done, SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0)) as totalMinutes, '' as total, CAST(CAST(SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0))as decimal) / 60 * CAST(REPLACE(e.price, ',', '.') AS float) as decimal(10,2)) as cost
            FROM TaskManagementEmployeesOrMachinesMovements tmm, TaskManagement tm, Sectors s, Employees e
            WHERE tmm.deletedAt IS NULL AND tm.deletedAt IS NULL AND s.deletedAt IS NULL AND e.deletedAt IS NULL 
            AND tmm.idTaskManagement = tm.idTaskManagement AND tmm.idSectors = s.idSectors AND tmm.idEmployees = e.idEmployees AND tmm.startDate BETWEEN '{1}' AND '{2}' {0}
            GROUP BY tmm.idTaskManagement, tm.code, tm.name, s.number, s.name, e.number, e.name, e.price

            ORDER BY taskCode, sectorNumber, machineCode, employeeNumber",
            filterListEmployees, Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"));

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);

            AppLog.Log.Error("GetSectors!", null);
            return null;
        }

        /// <summary>
        /// Machine counterpart of GetEmployeeSector. It also groups by the starting and finishing
        /// employee, so one machine in one sector can give several rows, one per pair of employees,
        /// each named through a scalar subquery.
        /// </summary>
        public DataTable GetMachinesSector(string listIdMachines, DateTime startDate, DateTime endDate)
        {
            string filterListMachines = "";

            if (!string.IsNullOrEmpty(listIdMachines) && listIdMachines != "-1")
            {
                filterListMachines = string.Format("AND tmm.idMachines in ({0})", listIdMachines);
            }

            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT tm.code as taskCode, tm.name as task, s.name as sector, s.number as sectorNumber, 0 as employeeNumber, '' as employee, m.name as machine, m.code as machineCode, 0 as done, SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0)) as totalMinutes, '' as total, CAST(CAST(SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0)) AS decimal) / 60 * CAST(REPLACE(m.price, ',', '.') AS float) as decimal(10,2)) as cost, (SELECT name FROM Employees WHERE idEmployees = tmm.idEmployeesThatStarted) as employeestarted, (SELECT name FROM Employees WHERE idEmployees = tmm.idEmployeesThatFinished) as employeeFinished
            FROM TaskManagementEmployeesOrMachinesMovements tmm, TaskManagement tm, Sectors s, Machines m
            WHERE tmm.deletedAt IS NULL AND tm.deletedAt IS NULL AND s.deletedAt IS NULL AND m.deletedAt IS NULL 
            AND tmm.idTaskManagement = tm.idTaskManagement AND tmm.idSectors = s.idSectors AND tmm.idMachines = m.idMachines AND tmm.startDate BETWEEN '{1}' AND '{2}' {0}
            GROUP BY tmm.idTaskManagement, tm.code, tm.name, s.number, s.name, m.code, m.name, m.price, tmm.idEmployeesThatStarted, tmm.idEmployeesThatFinished

            ORDER BY taskCode, sectorNumber, machineCode, employeeNumber",
            filterListMachines, Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"));

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetSectors!", null);
            return null;
        }

        /// <summary>
        /// Lists task-sector rows whatever their movements, but counts only the minutes of
        /// movements that start inside the window, so a sector with no work in the window still
        /// appears with totalMinutes 0. justNotCompleted keeps only sectors that are not done and
        /// are available.
        /// </summary>
        public DataTable GetSectorTime(string listIdSectors, DateTime startDate, DateTime endDate, bool justNotCompleted)
        {
            string filterListSectors = "";

            if (!string.IsNullOrEmpty(listIdSectors) && listIdSectors != "-1")
            {
                filterListSectors = string.Format("AND tms.idSectors in ({0})", listIdSectors);
            }

            string filterByCompleted = "";
            if (justNotCompleted)
            {
                filterByCompleted = string.Format("AND tms.done = 0 AND tms.isAvailable = 1");
            }

            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT tm.code as taskCode, tm.name as task, s.name as sector, s.number as sectorNumber, 0 as employeeNumber, '' as employee, '' as machine, '' as machineCode, tms.done, ISNULL((SELECT SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0)) FROM TaskManagementEmployeesOrMachinesMovements tmm WHERE tmm.idTaskManagement = tms.idTaskManagement AND tmm.idSectors = tms.idSectors AND tmm.startDate BETWEEN '{2}' AND '{3}'), 0) as totalMinutes, '' as total, 0 as cost, 0 as numberOfTasks, tms.idSectors
            FROM TaskManagementSectors tms, TaskManagement tm, Sectors s
            WHERE tms.deletedAt IS NULL AND tm.deletedAt IS NULL AND s.deletedAt IS NULL
            AND tms.idTaskManagement = tm.idTaskManagement AND tms.idSectors = s.idSectors {0} {1}
            ORDER BY taskCode, sectorNumber",
            filterListSectors, filterByCompleted, Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"));

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetSectors!", null);
            return null;
        }

        /// <summary>
        /// Same effect as deleteTaskManagement, but takes a bool and returns ExecuteScalar's
        /// result.
        /// </summary>
        public int UpdateTaskManagementActive(string idTaskManagement, bool active)
        {
            string sql = string.Format(@"UPDATE TaskManagement SET active = '{0}', updatedAt = '{2}' WHERE idTaskManagement = '{1}'",
                Conversions.BoolToInt(active), idTaskManagement, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            return ExecuteScalar(sql);
        }

        /// <summary>
        /// There is no done filter: every live task-sector row of the given sectors is listed, each
        /// with its total minutes across all time.
        /// </summary>
        public DataTable GetTasksInProgressBySector(string listIdSectors)
        {
            string filterListSectors = "";

            if (!string.IsNullOrEmpty(listIdSectors) && listIdSectors != "-1")
            {
                filterListSectors = string.Format("AND tms.idSectors in ({0})", listIdSectors);
            }

            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT tm.code as taskCode, tm.name as task, s.name as sector, s.number as sectorNumber, 0 as employeeNumber, '' as employee, '' as machine, '' as machineCode, tms.done, ISNULL((SELECT SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0)) FROM TaskManagementEmployeesOrMachinesMovements tmm WHERE tmm.idTaskManagement = tms.idTaskManagement AND tmm.idSectors = tms.idSectors), 0) as totalMinutes, '' as total, 0 as cost
            FROM TaskManagementSectors tms, TaskManagement tm, Sectors s
            WHERE tms.deletedAt IS NULL AND tm.deletedAt IS NULL AND s.deletedAt IS NULL
            AND tms.idTaskManagement = tm.idTaskManagement AND tms.idSectors = s.idSectors {0}
            ORDER BY taskCode, sectorNumber",
            filterListSectors);

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetSectors!", null);
            return null;
        }

        /// <summary>
        /// Finds task-sector rows in a sector flagged lastSector that are done and were updated at
        /// or after date, oldest update first. FinishTaskManagementSectors and
        /// UpdateTaskManagementSectorsDone both stamp updatedAt when they set done, so either can
        /// produce a match.
        /// </summary>
        public DataTable GetTaskManagementUpdatedInLastSector(DateTime date)
        {
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT * 
            FROM Sectors s, TaskManagementSectors tms, TaskManagement t
            WHERE s.idSectors = tms.idSectors AND tms.idTaskManagement = t.idTaskManagement AND s.lastSector = 1
            and tms.updatedAt >= '{0}' AND tms.done = 1 
            ORDER BY tms.updatedAt ", Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"));

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetTaskManagementUpdatedInLastSector!", null);
            return null;
        }

        #endregion


        /// <summary>
        /// With id "-1" it starts one movement, or one per employee when idEmployees holds several
        /// ids separated by ';', and returns the new key or keys. Any other id closes that movement
        /// by writing endDate, done, the finishing employee, onBreak and approved. Insert failures
        /// return "-1" or "-2"; an update returns "0" or "-1" by its result, or "-3" on an
        /// exception.
        /// </summary>
        public string NewOrUpdateTaskManagementMoviment(string idTaskManagementEmployeesOrMachinesMovements, string idTaskManagement, string idEmployees, string idMachines, string idSectors, string idEmployeesThatStarted, string idEmployeesThatFinished,
            DateTime startDate, DateTime endDate, string done, bool onBreak, bool approved, DateTime extraHours, DateTime breakHours, DateTime driveHours, string observations)
        {
            string filterMachines = "";

            // When an employee is given, filterMachines widens the closing UPDATE with OR. The
            // same statement then also closes every open movement in this task and sector that the
            // employee started on a machine that cannot work without an employee;
            // GetMachinesStartedByEmployees reads that same set. The clause is built from the raw
            // idEmployees and is used only by the update branch.
            if (string.IsNullOrEmpty(idEmployees)) idEmployees = "NULL";
            else filterMachines = "OR (idMachines in (SELECT idMachines FROM Machines WHERE deletedAt IS NULL AND canWorkWithoutEmployee = '0') AND idEmployeesThatStarted = '" + idEmployees + "' AND done = '0' AND idSectors = '" + idSectors + "' AND idTaskManagement = '" + idTaskManagement +"')";
            if (string.IsNullOrEmpty(idMachines)) idMachines = "NULL";
            if (string.IsNullOrEmpty(idEmployeesThatStarted)) idEmployeesThatStarted = "NULL";
            if (string.IsNullOrEmpty(idEmployeesThatFinished)) idEmployeesThatFinished = "NULL";
            if (idTaskManagementEmployeesOrMachinesMovements == "-1")
            {
                try
                {
                    string sql = "";
                    string uid = Guid.NewGuid().ToString();

                    // Example: "e1;e2" inserts two rows and returns "k1;k2", or "k1;-1" if the
                    // second insert does not report a positive result. The trailing ';' is removed
                    // before returning. Each row gets its own fresh key, and all other values are
                    // shared.
                    if (idEmployees != "NULL" && idEmployees.Contains(";"))
                    {
                        string uids = "";
                        string[] uidsE = idEmployees.Split(';');
                        foreach (string employee in uidsE)
                        {
                            uid = Guid.NewGuid().ToString();

                            // A new movement always starts with done 'false' and no endDate; it is
                            // closed later through the update branch.
                            sql = SqlNullLiterals(string.Format(@"SET DATEFORMAT ymd INSERT INTO TaskManagementEmployeesOrMachinesMovements (idTaskManagementEmployeesOrMachinesMovements, idTaskManagement, idSectors, idEmployees, idMachines, startDate, createdAt, done, idEmployeesThatStarted, onBreak, approved, extraHours, breakHours, driveHours, observations) Values ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}','{6}', 'false', '{7}', '{8}', '{9}', '{10}', '{11}', '{12}', '{13}')",
                                uid, idTaskManagement, idSectors, employee, idMachines, Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), idEmployeesThatStarted, Conversions.BoolToInt(onBreak), Conversions.BoolToInt(approved), Conversions.DateTimeToString(extraHours, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(breakHours, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(driveHours, "yyyy-MM-dd HH:mm:ss"), EscapeSql(observations)));

                            AppLog.Log.Info(sql);

                            int ret = ExecuteScalar(sql);

                            // An insert here counts as successful only with a result above zero,
                            // stricter than the >= 0 used by the update branch.
                            if (ret > 0)
                            {
                                uids = uids + uid + ";";
                            }
                            else
                            {
                                uids += "-1;";
                            }
                        }

                        uids = uids.Remove(uids.Length - 1);

                        return uids;
                    }
                    else
                    {
                        uid = Guid.NewGuid().ToString();

                        sql = SqlNullLiterals(string.Format(@"SET DATEFORMAT ymd INSERT INTO TaskManagementEmployeesOrMachinesMovements (idTaskManagementEmployeesOrMachinesMovements, idTaskManagement, idSectors, idEmployees, idMachines, startDate, createdAt, done, idEmployeesThatStarted, onBreak, approved, extraHours, breakHours, driveHours, observations) Values ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}','{6}', 'false', '{7}', '{8}', '{9}', '{10}', '{11}', '{12}', '{13}')",
                        uid, idTaskManagement, idSectors, idEmployees, idMachines, Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), idEmployeesThatStarted, Conversions.BoolToInt(onBreak), Conversions.BoolToInt(approved), Conversions.DateTimeToString(extraHours, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(breakHours, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(driveHours, "yyyy-MM-dd HH:mm:ss"), EscapeSql(observations)));

                        AppLog.Log.Info(sql);

                        int ret = ExecuteScalar(sql);

                        if (ret > 0)
                        {
                            return uid;
                        }
                        else
                        {
                            return "-1";
                        }
                    }

                }
                catch (Exception ex)
                {
                    AppLog.Log.Error("Error add new Machines!", ex);
                    return "-2";
                }
            }
            else
            {
                try
                {
                    // done is formatted from the literal true, so it is always set to True. {7}
                    // appends the OR clause built above, and Replace turns a quoted 'NULL' for a
                    // missing finishing employee into SQL NULL.
                    string sql = String.Format(@"SET DATEFORMAT ymd UPDATE TaskManagementEmployeesOrMachinesMovements SET endDate = '{0}', updatedAt = '{1}', done = '{2}', idEmployeesThatFinished = '{3}', onBreak = '{4}', approved = '{5}' WHERE idTaskManagementEmployeesOrMachinesMovements = '{6}' {7} ", 
                        Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"),
                        Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), true, idEmployeesThatFinished, Conversions.BoolToInt(onBreak), Conversions.BoolToInt(approved), idTaskManagementEmployeesOrMachinesMovements, filterMachines).Replace("'NULL'", "NULL");

                    int ret = ExecuteScalar(sql);

                    if (ret >= 0)
                    {
                        return "0";
                    }
                    else
                    {
                        return "-1";
                    }
                }
                catch (Exception ex)
                {
                    AppLog.Log.Error("Error change TaskManagement movement!", ex);
                    return "-3";
                }
            }
        }

        /// <summary>
        /// Lists task-sector rows still pending (done 0, isAvailable 1) for active tasks, oldest
        /// first. The LEFT JOIN to TaskManagement acts as an inner join, because ts.active = 1 in
        /// WHERE drops rows without a matching live task.
        /// </summary>
        public DataTable GetTaskManagementBySectores(string idSectors, string filterTask)
        {
            string filterSectors = string.IsNullOrEmpty(idSectors) ? "" : string.Format("AND tm.idSectors = '{0}'", idSectors);
            filterSectors += string.IsNullOrEmpty(filterTask) ? "" : string.Format("AND tm.idTaskManagement = '{0}'", filterTask);

            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT tm.idTaskManagementSectors as idTaskManagementSectors, 
                   tm.idTaskManagement as idTask,
	               ts.code as taskCode,
                   ts.name as taskName, 
                   tm.idSectors as idSectors, 
                   st.name as sectorName, 
                   tm.done as taskEnded,
                   st.lastSector as isLastSector,
                   tm.isAvailable as isAvailable,
				   ts.iconName,
				   ts.iconBytes

            FROM TaskManagementSectors tm
			LEFT JOIN TaskManagement ts ON ts.deletedAt IS NULL AND tm.idTaskManagement = ts.idTaskManagement
			LEFT JOIN Sectors st ON st.deletedAt IS NULL AND tm.idSectors = st.idSectors 
        
            WHERE tm.deletedAt IS NULL AND ts.active = 1 AND tm.done = '0' and tm.isAvailable = '1'
            {0}
            ORDER BY tm.createdAt ",
            filterSectors, idSectors);

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);

            AppLog.Log.Error("GetTaskManagement!", null);
            return null;
        }

        /// <summary>
        /// filterStatus chooses movements: empty or "0" gives open or on break, "1" open, "3" done,
        /// and "4" done and on break. Any other value, "2" included, adds no status condition.
        /// </summary>
        public DataTable GetTasksMachinesBySectoresMoviments(string idSectors, string idEmployee, DateTime startDate, DateTime endDate, string filterStatus, string filterMachine, string filterTask)
        {
            string filterSectors = string.IsNullOrEmpty(idSectors) ? "" : string.Format("AND tm.idSectors = '{0}'", idSectors);

            if (string.IsNullOrEmpty(filterStatus) || filterStatus == "0")
            {
                filterSectors += string.Format(" AND (tm.done = 'false' OR tm.onBreak = 'true')");
            }
            else if (filterStatus == "1")
            {
                filterSectors += string.Format(" AND (tm.done = 'false')");
            }
            else if (filterStatus == "3")
            {
                filterSectors += string.Format(" AND (tm.done = 'true')");
            }
            else if(filterStatus == "4")
            {
                filterSectors += " AND tm.onBreak = 'true' AND tm.done = 'true'";
            }

            // The employee filter also keeps rows with no employee, so machine-only movements stay
            // visible. A filterMachine of "0" means all machines.
            filterSectors += string.IsNullOrEmpty(idEmployee) ? "" : string.Format(" AND (tm.idEmployees = '{0}' OR tm.idEmployees IS NULL)", idEmployee);
            filterSectors += string.IsNullOrEmpty(filterMachine) || filterMachine == "0" ? "" : string.Format(" AND (tm.idMachines = '{0}')", filterMachine);
            filterSectors += string.IsNullOrEmpty(filterTask) ? "" : string.Format(" AND (tm.idTaskManagement = '{0}')", filterTask);

            // A default DateTime (0001-01-01) means no bound was given: the start becomes today at
            // 00:00:00 and the end today at 23:59:59.
            if (startDate == DateTime.Parse("01/01/0001 00:00:00"))
                startDate = DateTime.Now.Date;

            if (endDate == DateTime.Parse("01/01/0001 00:00:00"))
                endDate = DateTime.Now.Date.AddHours(23).AddMinutes(59).AddSeconds(59);

            // Rows with a null startDate or endDate skip the window, so movements still open from
            // earlier days are listed too. ts.name is not null drops movements whose task is
            // missing or soft-deleted. The newest created rows come first.
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT tm.idTaskManagementEmployeesOrMachinesMovements as idTaskFinal, 
                   tm.idTaskManagement as idTask, 
                   ts.name as taskName, 
                   ts.code as taskCode, 
                   tm.idSectors as idSectors, 
                   st.name as sectorName, 
                   tm.idMachines as idMachines,
                   ma.name as machineName,
                   tm.idEmployees as idEmployees,
                   em.name as employeeName,
                   tm.startDate as startDate,
                   tm.endDate as endDate,
                   tm.done as taskEnded,
                   ma.iconName as iconNameM,
				   ma.iconBytes as iconBytesM,
				   ts.iconName as iconNameT,
				   ts.iconBytes as iconBytesT,
                   tm.idEmployeesThatStarted as idEmployeesThatStarted,
                   tm.onBreak

            FROM TaskManagementEmployeesOrMachinesMovements tm
			LEFT JOIN TaskManagement ts ON ts.deletedAt IS NULL AND tm.idTaskManagement = ts.idTaskManagement
			LEFT JOIN Sectors st ON st.deletedAt IS NULL AND tm.idSectors = st.idSectors 
			LEFT JOIN Machines ma ON ma.deletedAt IS NULL AND tm.idMachines = ma.idMachines
			LEFT JOIN Employees em ON em.deletedAt IS NULL AND tm.idEmployees = em.idEmployees
        
            WHERE tm.deletedAt IS NULL
            AND ts.name is not null
            {0}
            AND (tm.startDate BETWEEN '{1}' AND '{2}' OR tm.startDate IS NULL OR tm.endDate IS NULL)        
            ORDER BY tm.createdAt desc",
            filterSectors, Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"));

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetSectorMachines!", null);
            return null;
        }

        /// <summary>
        /// Closes a task's sector and releases the sectors that depend on it. Returns "-4" if any
        /// movement of the task in that sector is still open, and "-1" if the update reports a
        /// negative result. Returns "1" when the sector closes and no sector depends on it, "2"
        /// when dependents were checked, and "-3" on any exception. A dependent becomes available
        /// for this task only when its prerequisite sectors read as done for this task.
        /// </summary>
        public string FinishTaskManagementSectors(string idTaskManagement, string idSectors)
        {
            try
            {
                string sql = string.Format(@"SET DATEFORMAT ymd Select [done] FROM [TaskManagementEmployeesOrMachinesMovements] WHERE [idTaskManagement] = '{0}' AND [idSectors] = '{1}' AND [done] = 'false' AND deletedAt is NULL",
                   idTaskManagement, idSectors);

                AppLog.Log.Info("Verificar se existem tarefas ativas para a tarefa: " + idTaskManagement + " No sector: " + idSectors);
                var dsMovements = GetFromDB(sql);

                // If GetFromDB returns null, control goes to the else branch, where reading
                // dsMovements.Tables throws and the catch returns "-3".
                if (dsMovements != null && dsMovements.Tables[0].Rows.Count == 0)
                {

                    // Marks the sector done and no longer available in one update. The bools are
                    // formatted as the text True and False.
                    sql = string.Format(@"SET DATEFORMAT ymd UPDATE [TaskManagementSectors] SET [done] = '{0}', [isAvailable] = '{1}', updatedAt = '{2}' WHERE [idTaskManagement] = '{3}' AND [idSectors] = '{4}'",
                        true, false, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), idTaskManagement, idSectors).Replace("'NULL'", "NULL");


                    AppLog.Log.Info("idTaskManagement: " + idTaskManagement);
                    AppLog.Log.Info("idSectors: " + idSectors);
                    AppLog.Log.Info(sql);

                    int ret = ExecuteScalar(sql);

                    // Dependents are the sectors recorded with this sector as idSectorsMain, and
                    // they are processed one at a time.
                    if (ret >= 0)
                    {
                        // Verificar se existem scetores dependentes 
                        string sqlDependency = string.Format(@"Select idSectorsSecondary FROM SectorsDependent WHERE  idSectorsMain = '{0}' AND deletedAt is NULL", idSectors);

                        AppLog.Log.Info(sqlDependency);
                        var dsDependency = GetFromDB(sqlDependency);

                        // isAvailabled is declared once, outside the loop. A dependent whose
                        // prerequisite lookups return no rows therefore keeps the value left by
                        // the previous dependent; for the first dependent it starts as false.
                        bool isAvailabled = false;
                        if (dsDependency != null && dsDependency.Tables[0].Rows.Count > 0)
                        {
                            AppLog.Log.Info("Numero de dependentes: "+ dsDependency.Tables[0].Rows.Count);
                            for (int i = 0; i < dsDependency.Tables[0].Rows.Count; i++)
                            {
                                string idSectorsSecondary = dsDependency.Tables[0].Rows[i]["idSectorsSecondary"].ToString();

                                AppLog.Log.Info("Dependency: " + idSectorsSecondary);

                                // Verificar se os pais estão terminados
                                string sqlParentDone = string.Format(@"SET DATEFORMAT ymd SELECT [idSectorsMain] FROM SectorsDependent  WHERE [idSectorsSecondary] = '{0}' AND deletedAt is NULL", idSectorsSecondary);

                                AppLog.Log.Info(sqlParentDone);
                                var dsParentDone = GetFromDB(sqlParentDone);
                                if (dsParentDone != null && dsParentDone.Tables[0].Rows.Count > 0)
                                {
                                    AppLog.Log.Info("Numero de Pais: " + dsParentDone.Tables[0].Rows.Count);
                                    // Each prerequisite is checked for this task, and the loop
                                    // stops at the first one not done. Example: C depends on A and
                                    // B. Finishing A while B is open reads B as False, so C stays
                                    // unavailable; finishing B later reads both as done and
                                    // releases C. A prerequisite with no row for this task is
                                    // skipped.
                                    for (int j = 0; j < dsParentDone.Tables[0].Rows.Count; j++)
                                    {
                                        string sqlParentDoneTask = string.Format(@"SET DATEFORMAT ymd SELECT [done] FROM [TaskManagementSectors] WHERE  [idTaskManagement] = '{0}' AND [idSectors] = '{1}' AND deletedAt is NULL", idTaskManagement, dsParentDone.Tables[0].Rows[j]["idSectorsMain"].ToString());
                                        var dsParentDoneTask = GetFromDB(sqlParentDoneTask);

                                        if (dsParentDoneTask != null && dsParentDoneTask.Tables[0].Rows.Count > 0)
                                        {
                                            AppLog.Log.Info("Sector: " + dsParentDone.Tables[0].Rows[j]["idSectorsMain"].ToString() + " Done: " + dsParentDoneTask.Tables[0].Rows[0]["done"]);
                                            // Convert.ToBoolean accepts only the text True or
                                            // False, in any case. A done value that reads back in
                                            // any other form throws, and the outer catch returns
                                            // "-3".
                                            isAvailabled = Convert.ToBoolean(dsParentDoneTask.Tables[0].Rows[0]["done"].ToString());
                                            if (!isAvailabled)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }

                                // Only ever sets isAvailable to true; a dependent that fails the
                                // check is not written back to false.
                                if (isAvailabled)
                                {
                                    // Colocar o sector secundario como disponivel para ser enviado à etiquetadora
                                    string sqlIsAvailabled = string.Format(@"SET DATEFORMAT ymd UPDATE [TaskManagementSectors] SET updatedAt = '{0}', [isAvailable] = '{1}' WHERE [idTaskManagement] = '{2}' AND [idSectors] = '{3}' ", Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), true, idTaskManagement, idSectorsSecondary);
                                    ExecuteScalar(sqlIsAvailabled);
                                }
                            }
                            AppLog.Log.Info("Return 2 - Tarefa terminada e alteração do estado dos sectores dependentes");
                            // "2" is returned whenever dependents exist, whether or not any of
                            // them was released.
                            return "2";
                        }
                        else
                        {
                            AppLog.Log.Info("Return 1 - Tarefa terminada mas não foram encontrados dependentes do sector");
                            return "1";
                        }
                    }
                    else
                    {
                        AppLog.Log.Info("Return -1 - Tarefa ou sector não encontrados");
                        return "-1";
                    }
                }
                else
                {
                    AppLog.Log.Info("Return -4 - Existem tarefas ativas : " + dsMovements.Tables[0].Rows.Count);
                    return "-4";
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Erro a finaliza sector!", ex);
                AppLog.Log.Info("Return -3");
                return "-3";
            }
        }

        /// <summary>
        /// Soft-deletes only the link between the task and the sector; movements recorded for that
        /// pair stay live.
        /// </summary>
        public int DeleteTaskManagementSectors(string idTaskManagement, string idSectors)
        {
            string sql = "UPDATE TaskManagementSectors SET deletedAt = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "' WHERE deletedAt IS NULL AND idTaskManagement = '" + idTaskManagement + "' AND idSectors = '" + idSectors + "'";
            return ExecuteScalar(sql);
        }

        /// <summary>
        /// Both lists go into IN ( ) verbatim and must hold quoted ids; onlyOpen keeps rows with
        /// done = 0. duration subtracts the two datetimes and prints style 8, the hh:mm:ss of the
        /// time part only. So 09:00 to 11:15 gives 02:15:00, 26 hours gives 02:00:00, and an open
        /// movement gives 00:00:00 through ISNULL.
        /// </summary>
        public DataTable GetTaskManagementEmployeesOrMachinesMovementsBySectorsAndTask(string listIdSectors, string listIdTasks, DateTime startDate, DateTime endDate, bool onlyOpen = false)
        {
            string filterSectors = string.IsNullOrEmpty(listIdSectors) ? "" : string.Format(" AND tm.idSectors in ({0}) ", listIdSectors);
            filterSectors += string.IsNullOrEmpty(listIdTasks) ? "" : string.Format(" AND tm.idTaskManagement in ({0}) ", listIdTasks);
            filterSectors += onlyOpen ? " AND tm.done = 0 " : "";

            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT tm.idTaskManagementEmployeesOrMachinesMovements, 
                   tm.idTaskManagement, 
                   ts.name as taskName, 
                   tm.idSectors, 
                   st.name as sectorName, 
                   tm.idMachines,
                   ma.name as machineName,
                   tm.idEmployees,
                   em.name as employeeName,
                   tm.startDate as startDate,
                   tm.endDate as endDate, ISNULL(convert(varchar, tm.endDate - tm.startDate, 8), '00:00:00') as duration,
                   tm.done as taskEnded, em2.name as EmployeesThatStarted, em3.name as EmployeesThatFinished, tm.approved, 
                   ts.code as taskCode

            FROM TaskManagementEmployeesOrMachinesMovements tm
			LEFT JOIN TaskManagement ts ON ts.deletedAt IS NULL AND tm.idTaskManagement = ts.idTaskManagement
			LEFT JOIN Sectors st ON st.deletedAt IS NULL AND tm.idSectors = st.idSectors 
			LEFT JOIN Machines ma ON ma.deletedAt IS NULL AND tm.idMachines = ma.idMachines
			LEFT JOIN Employees em ON em.deletedAt IS NULL AND tm.idEmployees = em.idEmployees
			LEFT JOIN Employees em2 ON em2.deletedAt IS NULL AND tm.idEmployeesThatStarted = em2.idEmployees
			LEFT JOIN Employees em3 ON em3.deletedAt IS NULL AND tm.idEmployeesThatFinished = em3.idEmployees
        
            WHERE tm.deletedAt IS NULL AND tm.startDate BETWEEN '{1}' AND '{2}'
            {0}
            ORDER BY tm.startDate ",
            filterSectors, Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"));

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);

            AppLog.Log.Error("GetTaskManagementEmployeesOrMachinesMovementsBySectorsAndTask!", null);
            return null;
        }

        /// <summary>
        /// Does not delete the movement: it sets the column named by move to NULL, so move
        /// "endDate" clears the end time while done keeps its value. move is placed in the text as
        /// a column name and must match one exactly.
        /// </summary>
        public int DeleteTaskManagementEmployeesOrMachinesMovements(string idTaskManagementEmployeesOrMachinesMovements, string move)
        {
            string sql = "UPDATE TaskManagementEmployeesOrMachinesMovements SET " + move + " = NULL WHERE idTaskManagementEmployeesOrMachinesMovements = '" + idTaskManagementEmployeesOrMachinesMovements + "' ";
            return ExecuteScalar(sql);
        }

        /// <summary>
        /// Returns one movement with machine code and employee number. The LEFT JOINs keep the row
        /// even when the linked task, sector, machine or employee is gone, with those columns NULL.
        /// </summary>
        public DataTable GetTaskManagementEmployeesOrMachinesMovementsDetails(string idTaskManagementEmployeesOrMachinesMovements)
        {
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT tm.idTaskManagementEmployeesOrMachinesMovements, 
                   tm.idTaskManagement, 
                   ts.name as taskName, 
                   tm.idSectors, 
                   st.name as sectorName, 
                   tm.idMachines,
                   ma.name as machineName,
                   ma.code as machineCode,
                   tm.idEmployees,
                   em.name as employeeName,
                   em.number as employeeNumber,
                   tm.startDate as startDate,
                   tm.endDate as endDate,
                   tm.done as taskEnded

            FROM TaskManagementEmployeesOrMachinesMovements tm
			LEFT JOIN TaskManagement ts ON ts.deletedAt IS NULL AND tm.idTaskManagement = ts.idTaskManagement
			LEFT JOIN Sectors st ON st.deletedAt IS NULL AND tm.idSectors = st.idSectors 
			LEFT JOIN Machines ma ON ma.deletedAt IS NULL AND tm.idMachines = ma.idMachines
			LEFT JOIN Employees em ON em.deletedAt IS NULL AND tm.idEmployees = em.idEmployees
        
            WHERE tm.deletedAt IS NULL AND 
            tm.idTaskManagementEmployeesOrMachinesMovements = '{0}'
            ORDER BY tm.startDate ",
            idTaskManagementEmployeesOrMachinesMovements);

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);

            AppLog.Log.Error("GetTaskManagementEmployeesOrMachinesMovementsBySectorsAndTask!", null);
            return null;
        }

        /// <summary>
        /// Inserts a complete movement with both dates and the done value as given, whereas
        /// NewOrUpdateTaskManagementMoviment always starts an open one. Empty ids become unquoted
        /// NULL through the final Replace. Returns the new key when ExecuteScalar gives zero or
        /// more, "-1" below zero and "-2" on an exception.
        /// </summary>
        public string AddTaskManagementEmployeesOrMachinesMovements(string idTaskManagement, string idEmployees, string idMachines, string idSectors, string idEmployeesThatStarted, string idEmployeesThatFinished, DateTime startDate, DateTime endDate,
            string done, bool onBreak, bool approved)
        {
            if (string.IsNullOrEmpty(idEmployees)) idEmployees = "NULL";
            if (string.IsNullOrEmpty(idMachines)) idMachines = "NULL";
            if (string.IsNullOrEmpty(idEmployeesThatStarted)) idEmployeesThatStarted = "NULL";
            if (string.IsNullOrEmpty(idEmployeesThatFinished)) idEmployeesThatFinished = "NULL";

            try
            {
                string uid = Guid.NewGuid().ToString();

                string sql = string.Format(@"SET DATEFORMAT ymd 
                INSERT INTO TaskManagementEmployeesOrMachinesMovements (idTaskManagementEmployeesOrMachinesMovements, idTaskManagement, idSectors, idEmployees, idMachines, startDate, endDate, createdAt, done, idEmployeesThatStarted, idEmployeesThatFinished, onBreak, approved) 
                Values ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}', '{12}')",
                    uid, idTaskManagement, idSectors, idEmployees, idMachines, Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), done, idEmployeesThatStarted, idEmployeesThatFinished, Conversions.BoolToInt(onBreak), Conversions.BoolToInt(approved)).Replace("'NULL'", "NULL");

                AppLog.Log.Info(sql);

                int ret = ExecuteScalar(sql);

                if (ret >= 0)
                {
                    return uid;
                }
                else
                {
                    return "-1";
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error add new Machines!", ex);
                return "-2";
            }
        }

        /// <summary>
        /// listIdTaskManagement goes into IN ( ) verbatim. For each task-sector row, three
        /// correlated subqueries over the movements give total minutes, first start and last end. A
        /// sector with no movements gets 0 minutes and NULL dates.
        /// </summary>
        public DataTable GetTaskManagementSectorsDetails(string listIdTaskManagement)
        {
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT tms.idTaskManagementSectors, tm.idTaskManagement, s.idSectors, tm.code as taskCode, tm.name as taskName, s.name as sectorName, s.number as sectorNumber, tms.isAvailable, tms.done, ISNULL((SELECT SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0)) FROM TaskManagementEmployeesOrMachinesMovements tmm WHERE tmm.idTaskManagement = tms.idTaskManagement AND tmm.idSectors = tms.idSectors), 0) as totalMinutes, '' as total, 0 as cost, (SELECT MIN(startDate) as startDate FROM TaskManagementEmployeesOrMachinesMovements tmm WHERE tmm.idTaskManagement = tms.idTaskManagement AND tmm.idSectors = tms.idSectors) as startDate, (SELECT MAX(endDate) as endDate FROM TaskManagementEmployeesOrMachinesMovements tmm WHERE tmm.idTaskManagement = tms.idTaskManagement AND tmm.idSectors = tms.idSectors) as endDate
            FROM TaskManagementSectors tms, TaskManagement tm, Sectors s
            WHERE tms.deletedAt IS NULL AND tm.deletedAt IS NULL AND s.deletedAt IS NULL 
            AND tms.idTaskManagement = tm.idTaskManagement AND tms.idSectors = s.idSectors AND tm.idTaskManagement in ({0})
            ORDER BY tm.code, s.number ",
            listIdTaskManagement);

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetTaskManagementSectorsDetails!", null);
            return null;
        }

        /// <summary>
        /// done and isAvailable are always written as opposites: closing a sector makes it
        /// unavailable, and reopening makes it available again. Returns ExecuteScalar's result.
        /// </summary>
        public int UpdateTaskManagementSectorsDone(string idTaskManagementSectors, bool done)
        {
            string sql = string.Format(@"UPDATE TaskManagementSectors SET done = '{0}', isAvailable = '{1}', updatedAt = '{2}' WHERE idTaskManagementSectors = '{3}' ", 
                Conversions.BoolToInt(done), Conversions.BoolToInt(!done), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), idTaskManagementSectors);

            return ExecuteScalar(sql);
        }

        /// <summary>
        /// Builds one grid for a sector from two blocks. Type 0 rows are the task-sector entries of
        /// active tasks, and type 1 rows are the sector's movements. ORDER BY type DESC puts every
        /// movement before the task rows, each part in creation order. filterDepartments ({1})
        /// narrows only the movements, and filterTasksDone ({2}) only the task rows.
        /// </summary>
        public DataTable GetTaskManagementSectorsGridInformation(string idSectors, string listDepartments, string idEmployees, bool showMovementsDone, bool showTasksDone)
        {
            // listDepartments is wrapped as ('...'), so several ids must be joined as a','b to
            // produce ('a','b'). The department and employee filters both let through movements
            // with no starting employee.
            string filterDepartments = string.IsNullOrEmpty(listDepartments) ? "" : " AND (tms.idEmployeesThatStarted is null OR tms.idEmployeesThatStarted in (select idemployees from employees where idDepartment in ('" + listDepartments + "'))) ";
            filterDepartments += string.IsNullOrEmpty(idEmployees) ? "" : " AND (tms.idEmployeesThatStarted is null OR tms.idEmployeesThatStarted = '" + idEmployees + "')";
            filterDepartments += showMovementsDone ? "" : " AND tms.done = 0";

            string filterTasksDone = showTasksDone ? "" : " AND tms.done = 0 AND tms.isAvailable = 1";

            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT convert(nvarchar(36), tms.idTaskManagementSectors) as id, tm.idTaskManagement, tm.name as taskName, '' as idEmployees, '' as employeeName, '' as idMachines, '' as machineName, '' as startDate, '' as endDate, '' as duration, 0 as type, tms.createdAt, tms.done, tm.code as taskCode, '' as EmployeesThatStarted, '' as EmployeesThatFinished

            FROM TaskManagementSectors tms, TaskManagement tm
        
            WHERE tms.deletedAt IS NULL AND tm.active = 1 AND tm.deletedAt IS NULL AND tm.idTaskManagement = tms.idTaskManagement 
            AND tms.idSectors = '{0}' {2}
            
            UNION

            SELECT convert(nvarchar(36), tms.idTaskManagementEmployeesOrMachinesMovements) as id, tm.idTaskManagement, tm.name as taskName, ISNULL(convert(nvarchar(36), e.idEmployees), '') as idEmployees, ISNULL(e.name, '') as employeeName, ISNULL(convert(nvarchar(36), m.idMachines), '') as idMachines, ISNULL(m.name, '') as machineNam, convert(varchar, tms.startDate, 120) as startDate, ISNULL(convert(varchar, tms.endDate, 120), '') as endDate, ISNULL(convert(varchar, tms.endDate - tms.startDate, 8), '00:00:00') as duration, 1 as type, tms.createdAt, tms.done, tm.code as taskCode, ISNULL(em2.name, '') as EmployeesThatStarted, ISNULL(em3.name, '') as EmployeesThatFinished

            FROM TaskManagementEmployeesOrMachinesMovements tms
            LEFT JOIN TaskManagement tm ON tm.deletedAt IS NULL AND tm.idTaskManagement = tms.idTaskManagement AND tm.active = 1
            LEFT JOIN Employees e ON e.deletedAt IS NULL AND e.idEmployees = tms.idEmployees
            LEFT JOIN Employees em2 ON em2.deletedAt IS NULL AND tms.idEmployeesThatStarted = em2.idEmployees
            LEFT JOIN Employees em3 ON em3.deletedAt IS NULL AND tms.idEmployeesThatFinished = em3.idEmployees
            LEFT JOIN Machines m ON m.deletedAt IS NULL AND m.idMachines = tms.idMachines
        
            WHERE tms.deletedAt IS NULL AND tms.idSectors = '{0}' {1}

            ORDER BY type DESC, createdAt
            ", idSectors, filterDepartments, filterTasksDone);

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetTaskManagement!", null);
            return null;
        }

        /// <summary>
        /// Active machines linked to the sector that have no open movement anywhere, meaning no
        /// live row with done = 0 for that machine in any task or sector.
        /// </summary>
        public DataTable GetMachinesBySectorAvailable(string idSectors)
        {
            string sql = @"SET DATEFORMAT ymd 
            SELECT m.* 
            FROM Machines m, SectorsMachines sm 
            WHERE m.deletedAt IS NULL AND sm.deletedAt IS NULL AND m.active = 1 AND m.idMachines = sm.idMachines AND sm.idSectors = '" + idSectors + "' AND m.idMachines NOT IN (SELECT idMachines FROM TaskManagementEmployeesOrMachinesMovements t WHERE t.deletedAT IS NULL AND t.idMachines = m.idMachines AND t.done = 0)\r\n            ORDER BY m.code\r\n            ";

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);

            AppLog.Log.Error("GetTaskManagement!", null);
            return null;
        }

        /// <summary>
        /// Enabled employees with typeOfApproval 0, 3 or 4 and no open movement, ordered by number;
        /// one fixed employee id is always left out. listDepartments uses the same ('a','b')
        /// quoting as the sector grid. The statement is logged before it runs, and again if the
        /// read fails.
        /// </summary>
        public DataTable GetEmployeesBySectorAvailable(string listDepartments, string idEmployees)
        {
            string filterDepartments = string.IsNullOrEmpty(listDepartments) ? "" : " AND idDepartment in ('" + listDepartments + "') ";
            filterDepartments += string.IsNullOrEmpty(idEmployees) ? "" : " AND idEmployees = '" + idEmployees + "'";

            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT * 
            FROM Employees e
            WHERE deletedAt IS NULL AND idEmployees <> '2f890c23-f934-4b95-ad6d-8a7cbda52b22' AND enable = 'True' AND typeOfApproval IN (0, 3, 4) AND idEmployees NOT IN (SELECT idEmployees FROM TaskManagementEmployeesOrMachinesMovements t WHERE t.deletedAt IS NULL AND t.idEmployees = e.idEmployees AND t.done = 0) {0}
            ORDER BY number
            ",
            filterDepartments);

            AppLog.Log.Info(sql);

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);

            AppLog.Log.Error("GetTaskManagement!", null);
            return null;
        }

        /// <summary>
        /// Writes TaskManagementSectors, not the movements table, with the same done and
        /// isAvailable pairing as UpdateTaskManagementSectorsDone. Its argument is a task-sector
        /// key.
        /// </summary>
        public int UpdateTaskManagementEmployeesOrMachinesMovements(string idTaskManagementSectors, bool done)
        {
            string sql = string.Format(@"UPDATE TaskManagementSectors SET done = '{0}', isAvailable = '{1}', updatedAt = '{2}' WHERE idTaskManagementSectors = '{3}' ",
                Conversions.BoolToInt(done), Conversions.BoolToInt(!done), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), idTaskManagementSectors);

            return ExecuteScalar(sql);
        }

        /// <summary>
        /// Closes a single movement with done 1, its endDate and the finishing employee. Unlike the
        /// update in NewOrUpdateTaskManagementMoviment, it neither closes related machine movements
        /// nor changes approved.
        /// </summary>
        public string UpdateTaskManagementEmployeesOrMachinesMovementsDone(string idTaskManagementEmployeesOrMachinesMovements, string idEmployeesThatFinished, DateTime endDate, bool onBreak)
        {
            try
            {
                string sql = String.Format(@"SET DATEFORMAT ymd UPDATE TaskManagementEmployeesOrMachinesMovements SET endDate = '{0}', updatedAt = '{1}', done = '{2}', idEmployeesThatFinished = '{3}', onBreak = '{4}' WHERE idTaskManagementEmployeesOrMachinesMovements = '{5}'",
                        Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"),
                        Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), 1, idEmployeesThatFinished, Conversions.BoolToInt(onBreak), idTaskManagementEmployeesOrMachinesMovements);

                int ret = ExecuteScalar(sql);

                if (ret >= 0)
                {
                    return "0";
                }
                else
                {
                    return "-1";
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error change TaskManagement movement!", ex);
                return "-3";
            }
        }

        /// <summary>
        /// True when at least one live movement of the task in the sector has done = 0. The
        /// ordinary case of no open movement also reaches the log lines below and writes an error
        /// entry before returning false.
        /// </summary>
        public bool CheckIfTaskHasOpenMovements(string idSectors, string idTaskManagement)
        {

            string sql = "SET DATEFORMAT ymd SELECT * FROM TaskManagementEmployeesOrMachinesMovements t WHERE t.deletedAT IS NULL AND t.idTaskManagement = '" + idTaskManagement + "' AND t.idSectors = '" + idSectors + "' AND t.done = 0";

            DataSet ds = GetFromDB(sql);

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }

            AppLog.Log.Info(sql);

            AppLog.Log.Error("CheckIfTaskHasOpenMovements!", null);
            return false;
        }

        /// <summary>
        /// Matches the codeEticadata column, not the sector number or name.
        /// </summary>
        public DataTable GetSectorsByCode(string code)
        {
            string sql = @"SET DATEFORMAT ymd 
            SELECT *
            FROM Sectors
            WHERE deletedAt IS NULL AND codeEticadata = '" + code + @"'
            ORDER BY number ";

            DataSet ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetSectors!", null);
            return null;
        }

        /// <summary>
        /// Sets the closedOnSgm flag that getAllTaskManagement can filter on, and stamps updatedAt.
        /// </summary>
        public int UpdateTaskManagementClosedOnSgm(string idTaskManagement, bool closedOnSgm)
        {
            string sql = string.Format(@"UPDATE TaskManagement SET closedOnSgm = '{0}', updatedAt = '{1}' WHERE idTaskManagement = '{2}'",
                Conversions.BoolToInt(closedOnSgm), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), idTaskManagement);

            return ExecuteScalar(sql);
        }

        /// <summary>
        /// Sets the ignoreToSgm flag that getAllTaskManagement can filter on, and stamps updatedAt.
        /// </summary>
        public int UpdateTaskManagementIgnoreToSgm(string idTaskManagement, bool ignoreToSgm)
        {
            string sql = string.Format(@"UPDATE TaskManagement SET ignoreToSgm = '{0}', updatedAt = '{1}' WHERE idTaskManagement = '{2}'",
                Conversions.BoolToInt(ignoreToSgm), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), idTaskManagement);

            return ExecuteScalar(sql);
        }

        /// <summary>
        /// Three UNION blocks with one layout: type 0 for open movements, type 1 for movements
        /// closed while on break, and type 2 for pending task-sectors of active tasks. For type 2,
        /// totalMovs counts the pair's movements. When showAllTasks is false, the first two blocks
        /// keep only the employee's own movements, or those they started when a movement has no
        /// employee; the task rows are not narrowed. Sorting by type lists open work first, then
        /// paused work, then waiting sectors.
        /// </summary>
        public DataTable GetSectorsTasksAndMovements(string listIdSectors, DateTime startDate, DateTime endDate, bool showAllTasks, string idEmployees)
        {
            string filterListSectors = string.IsNullOrEmpty(listIdSectors) ? "" : string.Format(" AND tms .idSectors in ({0}) ", listIdSectors);
            string filterListUsers = showAllTasks ? "" : " AND (tms.idEmployees = '" + idEmployees + "' OR (tms.idEmployees IS NULL AND tms.idEmployeesThatStarted = '" + idEmployees + "')) ";

            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT  convert(nvarchar(36), tms.idTaskManagementEmployeesOrMachinesMovements) as id, 
                    tms.idTaskManagement, 
                    ts.name as taskName, 
                    tms.idSectors, 
                    st.name as sectorName, 
                    convert(nvarchar(36), tms.idMachines) as idMachines,
                    ma.name as machineName,
                    convert(nvarchar(36), tms.idEmployees) as idEmployees,
                    em.name as employeeName,
                    convert(varchar, tms.startDate, 120) as startDate, 
                    ISNULL(convert(varchar, tms.endDate, 120), '') as endDate,
					ISNULL(convert(varchar, tms.endDate - tms.startDate, 8), '00:00:00') as duration,
                    tms.done as taskEnded,
                    0 as type, 0 as number, 0 as totalMovs, em2.name as EmployeesThatStarted, em3.name as EmployeesThatFinished, 
                    ts.code as taskCode

            FROM TaskManagementEmployeesOrMachinesMovements tms
			LEFT JOIN TaskManagement ts ON ts.deletedAt IS NULL AND tms.idTaskManagement = ts.idTaskManagement
			LEFT JOIN Sectors st ON st.deletedAt IS NULL AND tms.idSectors = st.idSectors 
			LEFT JOIN Machines ma ON ma.deletedAt IS NULL AND tms.idMachines = ma.idMachines
			LEFT JOIN Employees em ON em.deletedAt IS NULL AND tms.idEmployees = em.idEmployees
			LEFT JOIN Employees em2 ON em2.deletedAt IS NULL AND tms.idEmployeesThatStarted = em2.idEmployees
			LEFT JOIN Employees em3 ON em3.deletedAt IS NULL AND tms.idEmployeesThatFinished = em3.idEmployees
        
            WHERE tms.deletedAt IS NULL AND tms.done = '0'
            {0} {3}

            UNION 

            SELECT  convert(nvarchar(36), tms.idTaskManagementEmployeesOrMachinesMovements) as id, 
                    tms.idTaskManagement, 
                    ts.name as taskName, 
                    tms.idSectors, 
                    st.name as sectorName, 
                    convert(nvarchar(36), tms.idMachines) as idMachines,
                    ma.name as machineName,
                    convert(nvarchar(36), tms.idEmployees) as idEmployees,
                    em.name as employeeName,
                    convert(varchar, tms.startDate, 120) as startDate, 
                    ISNULL(convert(varchar, tms.endDate, 120), '') as endDate,
					ISNULL(convert(varchar, tms.endDate - tms.startDate, 8), '00:00:00') as duration,
                    tms.done as taskEnded,
                    1 as type, 0 as number, 0 as totalMovs, em2.name as EmployeesThatStarted, em3.name as EmployeesThatFinished, 
                    ts.code as taskCode

            FROM TaskManagementEmployeesOrMachinesMovements tms
			LEFT JOIN TaskManagement ts ON ts.deletedAt IS NULL AND tms.idTaskManagement = ts.idTaskManagement
			LEFT JOIN Sectors st ON st.deletedAt IS NULL AND tms.idSectors = st.idSectors 
			LEFT JOIN Machines ma ON ma.deletedAt IS NULL AND tms.idMachines = ma.idMachines
			LEFT JOIN Employees em ON em.deletedAt IS NULL AND tms.idEmployees = em.idEmployees
			LEFT JOIN Employees em2 ON em2.deletedAt IS NULL AND tms.idEmployeesThatStarted = em2.idEmployees
			LEFT JOIN Employees em3 ON em3.deletedAt IS NULL AND tms.idEmployeesThatFinished = em3.idEmployees
        
            WHERE tms.deletedAt IS NULL AND tms.done = '1' AND tms.onBreak = '1'
            {0} {3}

            UNION 

            SELECT convert(nvarchar(36), tms.idTaskManagementSectors) as id, 
            tm.idTaskManagement, 
            tm.name as taskName, 
            tms.idSectors, 
            st.name as sectorName, 
            '' as idMachines, 
            '' as machineName, 
            '' as idEmployees, '' as employeeName,  
            '' as startDate,
            '' as endDate, 
            '' as duration,
            tms.done as taskEnded,
            2 as type,
            st.number,
			(SELECT COUNT(*) FROM TaskManagementEmployeesOrMachinesMovements tmm WHERE tmm.deletedAt IS NULL AND tmm.idTaskManagement = tms.idTaskManagement AND tmm.idSectors = st.idSectors) as totalMovs,
            '' as EmployeesThatStarted, '' as EmployeesThatFinished, 
                    tm.code as taskCode

            FROM TaskManagementSectors tms, TaskManagement tm, Sectors st
        
            WHERE tms.deletedAt IS NULL AND st.deletedAt IS NULL AND tm.deletedAt IS NULL 
            AND tm.idTaskManagement = tms.idTaskManagement AND st.idSectors = tms.idSectors
            AND tm.active = 1 AND tms.done = 'false'
            {0}

            ORDER BY type, taskCode, startDate, number",
            filterListSectors, Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"), filterListUsers);

            return GetFromDBDataTable(sql, 0);
        }

        /// <summary>
        /// Open movements narrowed by whichever of the four ids are non-empty; if all four are
        /// empty, every open movement is returned.
        /// </summary>
        public DataTable GetTaskManagementEmployeesOrMachinesMovements(string idEmployees, string idMachines, string idTaskManagement, string idSectors)
        {
            string filterEmployees = string.IsNullOrEmpty(idEmployees) ? "" : " AND idEmployees = '" + idEmployees + "' ";
            filterEmployees += string.IsNullOrEmpty(idMachines) ? "" : " AND idMachines = '" + idMachines + "' ";
            filterEmployees += string.IsNullOrEmpty(idTaskManagement) ? "" : " AND idTaskManagement = '" + idTaskManagement + "' ";
            filterEmployees += string.IsNullOrEmpty(idSectors) ? "" : " AND idSectors = '" + idSectors + "' ";

            string sql = "SELECT * FROM TaskManagementEmployeesOrMachinesMovements WHERE deletedAt IS NULL AND done = 'False' " + filterEmployees;

            return GetFromDBDataTable(sql, 0);
        }

        /// <summary>
        /// Reads the Moviments table, not the task movements, keeping live rows whose done is
        /// False.
        /// </summary>
        public DataTable GetTaskMovementsNotSentToEticadata()
        {
            string sql = "SELECT * FROM Moviments WHERE deletedAt IS NULL AND done = 'False' ";

            return GetFromDBDataTable(sql, 0);
        }

        /// <summary>
        /// Changes only onBreak and updatedAt; done and endDate stay as they are.
        /// </summary>
        public int UpdateTaskManagementEmployeesOrMachinesMovementsOnBreak(string idTaskManagementEmployeesOrMachinesMovements, bool onBreak)
        {
            string sql = string.Format(@"UPDATE TaskManagementEmployeesOrMachinesMovements SET onBreak = '{0}', updatedAt = '{1}' WHERE idTaskManagementEmployeesOrMachinesMovements = '{2}'",
                Conversions.BoolToInt(onBreak), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), idTaskManagementEmployeesOrMachinesMovements);

            return ExecuteScalar(sql);
        }

        /// <summary>
        /// Machine movements that this employee closed while on break in the given task and sector,
        /// together with each machine's canWorkWithoutEmployee flag.
        /// </summary>
        public DataTable GetMachinesOnBreakByEmployees(string idEmployees, string idTaskManagement, string idSectors)
        {
            string sql = @"SELECT t.*, m.canWorkWithoutEmployee 
            FROM TaskManagementEmployeesOrMachinesMovements t, Machines m 
            WHERE t.deletedAt IS NULL AND m.deletedAt IS NULL AND t.idMachines = m.idMachines
            AND t.done = 'True' AND t.onBreak = 'True' AND t.idMachines IS NOT NULL 
            AND t.idEmployeesThatFinished = '" + idEmployees + "' AND t.idSectors = '" + idSectors + "' AND t.idTaskManagement = '" + idTaskManagement + "' ";

            return GetFromDBDataTable(sql, 0);
        }

        /// <summary>
        /// Soft delete by key; a row already stamped is not matched again, so its first deletedAt
        /// is kept.
        /// </summary>
        public int DeleteTaskManagementEmployeesOrMachinesMovementsById(string idTaskManagementEmployeesOrMachinesMovements)
        {
            string sql = "UPDATE TaskManagementEmployeesOrMachinesMovements SET deletedAt = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "' WHERE deletedAt IS NULL AND idTaskManagementEmployeesOrMachinesMovements = '" + idTaskManagementEmployeesOrMachinesMovements + "' ";
            return ExecuteScalar(sql);
        }

        /// <summary>
        /// Open movements on machines that cannot work without an employee, started by this
        /// employee in this task and sector. These are the rows that the OR clause in
        /// NewOrUpdateTaskManagementMoviment closes along with the employee's own movement.
        /// </summary>
        public DataTable GetMachinesStartedByEmployees(string idEmployees, string idTaskManagement, string idSectors)
        {
            string sql = "SELECT * FROM TaskManagementEmployeesOrMachinesMovements WHERE deletedAt IS NULL AND done = 'False' AND idMachines IS NOT NULL AND idEmployeesThatStarted = '" + idEmployees + "' AND idSectors = '" + idSectors + "' AND idTaskManagement = '" + idTaskManagement + "' AND idMachines in (SELECT idMachines FROM Machines WHERE deletedAt IS NULL AND canWorkWithoutEmployee = '0') ";

            return GetFromDBDataTable(sql, 0);
        }

        /// <summary>
        /// Sectors that are both assigned to the user through UsersSectors and attached to the
        /// task, in the task's sector order; a sector that meets only one of the two conditions is
        /// left out.
        /// </summary>
        public DataTable GetSectorsByUserAndTask(string idUsers, string idTaskManagement)
        {
            string sql = "SET DATEFORMAT ymd SELECT us.[idUsers], s.* \r\n            FROM UsersSectors us, Sectors s, TaskManagementSectors tms \r\n            WHERE us.deletedAt IS NULL AND tms.deletedAt IS NULL AND s.deletedAt IS NULL \r\n            AND us.idSectors = s.idSectors AND tms.idSectors = s.idSectors \r\n            AND us.idUsers = '" + idUsers + "' AND tms.idTaskManagement = '" + idTaskManagement + "' \r\n            ORDER BY tms.orderSectors, s.number ";

            return GetFromDBDataTable(sql, 0);
        }

        /// <summary>
        /// Changes only approved and updatedAt on one movement.
        /// </summary>
        public int UpdateTaskManagementEmployeesOrMachinesMovementsApproved(string idTaskManagementEmployeesOrMachinesMovements, bool approved)
        {
            string sql = string.Format(@"UPDATE TaskManagementEmployeesOrMachinesMovements SET approved = '{0}', updatedAt = '{1}' WHERE idTaskManagementEmployeesOrMachinesMovements = '{2}'",
                Conversions.BoolToInt(approved), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), idTaskManagementEmployeesOrMachinesMovements);

            return ExecuteScalar(sql);
        }

        /// <summary>
        /// Reads Moviments rows that are not approved and not ignored and count as time movements
        /// (isTimeMoviment True or NULL). It keeps those whose workCode equals the code of a live
        /// task and whose date is before date, oldest first. The employee filter uses the column
        /// m.idEmployee.
        /// </summary>
        public DataTable GetTaskManagementMovementsToApprove(string idEmployees, DateTime date)
        {
            string filterIdEmployees = "";
            if (!string.IsNullOrEmpty(idEmployees))
            {
                filterIdEmployees = "AND m.idEmployee = '" + idEmployees + "'";
            }

            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT *
            FROM Moviments as m
            WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND m.ignored = 0 AND approved = 'False' 
            AND m.workCode in (SELECT code FROM TaskManagement WHERE deletedAt IS NULL)
            {0} AND m.date < '{1}'
            ORDER BY m.date ASC ", filterIdEmployees, Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"));

            return GetFromDBDataTable(sql, 0);
        }

        /// <summary>
        /// Renames a task and sets or clears its idEmployees; an empty idEmployees writes SQL NULL.
        /// The name goes through EscapeSql, and the three false arguments are passed unchanged to
        /// the ExecuteScalar overload.
        /// </summary>
        public int UpdateTaskManagementName(string idTaskManagement, string name, string idEmployees)
        {
            string sqlEmployee = string.IsNullOrEmpty(idEmployees) ? "idEmployees = NULL" : "idEmployees = '" + idEmployees + "'"; 
            return ExecuteScalar("SET DATEFORMAT ymd UPDATE TaskManagement SET name = '" + EscapeSql(name) + "', updatedAt = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "', " + sqlEmployee + " WHERE idTaskManagement = '" + idTaskManagement + "'", false, false, false);
        }

        /// <summary>
        /// Open movements in which the employee is either the starter or the assigned employee, so
        /// machine movements they started are included.
        /// </summary>
        public DataTable GetEmployeesOrMachinesRunningByEmployeeToClose(string idEmployees)
        {
            string sql = "SET DATEFORMAT ymd SELECT * FROM TaskManagementEmployeesOrMachinesMovements WHERE deletedAt IS NULL AND done = 'False' AND (idEmployeesThatStarted = '" + idEmployees + "' OR idEmployees = '" + idEmployees + "') ";

            return GetFromDBDataTable(sql, 0);
        }

        /// <summary>
        /// Sets active on every task created strictly before date, in a single statement with no
        /// other condition, so soft-deleted tasks are included too.
        /// </summary>
        public int UpdateTaskManagementActiveByCreatedAt(bool active, DateTime date)
        {
            return ExecuteScalar(string.Format("SET DATEFORMAT ymd UPDATE TaskManagement SET active = '{0}', updatedAt = '{1}' WHERE createdAt < '{2}'", Conversions.BoolToInt(active), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss")), false, false, false);
        }

        /// <summary>
        /// Distinct task and sector names of open movements; an empty idEmployees lists them for
        /// everyone. The filter checks the movement's own idEmployees, so movements the employee
        /// only started are not matched.
        /// </summary>
        public DataTable GetTasksInProgressByEmployee(string idEmployees)
        {
            string filterEmployees = "";

            if (!string.IsNullOrEmpty(idEmployees))
            {
                filterEmployees = "AND tm.idEmployees = '" + idEmployees + "'";
            }

            string sql = "SET DATEFORMAT ymd SELECT distinct t.name as taskName, s.name as sectorName\r\n            FROM TaskManagementEmployeesOrMachinesMovements tm, TaskManagement t, Sectors s\r\n            WHERE tm.deletedAt IS NULL AND t.deletedAt is null AND t.idTaskManagement = tm.idTaskManagement AND s.idSectors = tm.idSectors  AND tm.Done = '0'\r\n            " + filterEmployees + "\r\n           ORDER BY t.name ASC";

            return GetFromDBDataTable(sql, 0);
        }

        /// <summary>
        /// Rewrites both dates of a movement without touching done, normalHours or the finishing
        /// employee.
        /// </summary>
        public int UpdateTaskManagementEmployeesOrMachinesMovementsDates(string idTaskManagementEmployeesOrMachinesMovements, DateTime startDate, DateTime endDate)
        {
            string sql = "SET DATEFORMAT ymd UPDATE TaskManagementEmployeesOrMachinesMovements SET startDate = '" + Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss") + "', endDate = '" + Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss") + "', updatedAt = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "' WHERE idTaskManagementEmployeesOrMachinesMovements = '" + idTaskManagementEmployeesOrMachinesMovements + "' ";

            return ExecuteScalar(sql);
        }

        /// <summary>
        /// Updates name and nameDevice together and stamps updatedAt; idEmployees is left as it is.
        /// </summary>
        public int UpdateTaskManagementNameAndDevice(string idTaskManagement, string name, string nameDevice)
        {
            return ExecuteScalar("SET DATEFORMAT ymd UPDATE TaskManagement SET name = '" + name + "', nameDevice = '" + nameDevice + "', updatedAt = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "' WHERE idTaskManagement = '" + idTaskManagement + "'", false, false, false);
        }

        /// <summary>
        /// Full task rows of active tasks whose entry for this sector is not done, sorted by name;
        /// isAvailable is not checked.
        /// </summary>
        public DataTable GetTasksInSector(string idSectors)
        {
            string sql = "SET DATEFORMAT ymd \r\n            SELECT tm.*\r\n\r\n            FROM TaskManagementSectors tms, TaskManagement tm\r\n        \r\n            WHERE tms.deletedAt IS NULL AND tm.deletedAt IS NULL \r\n            AND tm.idTaskManagement = tms.idTaskManagement \r\n            AND tm.active = 1 AND tms.done = 'false' AND tms.idSectors = '" + idSectors + "'\r\n\r\n           ORDER BY tm.name ASC";

            return GetFromDBDataTable(sql, 0);
        }

        /// <summary>
        /// Movements starting within the range, with task, sector, employee and starting employee.
        /// The inner joins drop rows without an idEmployees or a starter, so machine-only movements
        /// never appear. The id list passes through Conversions.CheckGuidStartAndEndChars before it
        /// is placed in IN ( ).
        /// </summary>
        public DataTable GetTaskManagementEmployeesOrMachinesMovements(string idTaskManagementList, DateTime startDate, DateTime endDate)
        {
            string filterTask = string.IsNullOrEmpty(idTaskManagementList) ? "" : " AND tm.idTaskManagement in (" + Conversions.CheckGuidStartAndEndChars(idTaskManagementList) + ")";

            string sql = @"SET DATEFORMAT ymd 
            SELECT t.code, t.codeAuxiliar, t.name, t.observations as taskObservations, s.name as sector, e.number, e.name as employeeName, e2.name as employee, FORMAT(tm.startDate, 'dd-MM-yyyy') as day, tm.startDate, tm.endDate, tm.extraHours, tm.breakHours, tm.driveHours, tm.observations, tm.normalHours, tm.approved, tm.idTaskManagementEmployeesOrMachinesMovements
            FROM TaskManagementEmployeesOrMachinesMovements tm, TaskManagement t, Sectors s, Employees e, Employees e2
            WHERE tm.deletedAt IS NULL AND t.deletedAt IS NULL AND s.deletedAt IS NULL AND e.deletedAt IS NULL AND e2.deletedAt IS NULL
            AND tm.idTaskManagement = t.idTaskManagement AND tm.idSectors = s.idSectors AND e.idEmployees = tm.idEmployees AND tm.idEmployeesThatStarted = e2.idEmployees 
            AND tm.startDate BETWEEN '" + Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss") + "' AND '" + Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss") + @"' " + filterTask + @"

            ORDER BY tm.startDate, t.code ";

            return GetFromDBDataTable(sql, 0);
        }

        /// <summary>
        /// Inserts a complete movement, including extra, break and drive hours and observations. It
        /// returns ExecuteScalar's result, not the generated key, so the caller has no way to get
        /// the new id back. Empty ids are set to the NULL text before SqlNullLiterals processes the
        /// statement.
        /// </summary>
        public int InsertTaskManagementEmployeesOrMachinesMovements(string idTaskManagement, string idEmployees, string idMachines, string idSectors, string idEmployeesThatStarted, string idEmployeesThatFinished,
            DateTime startDate, DateTime endDate, string done, bool onBreak, bool approved, DateTime extraHours, DateTime breakHours, DateTime driveHours, string observations)
        {
            if (string.IsNullOrEmpty(idEmployees)) idEmployees = "NULL";
            if (string.IsNullOrEmpty(idMachines)) idMachines = "NULL";
            if (string.IsNullOrEmpty(idEmployeesThatStarted)) idEmployeesThatStarted = "NULL";
            if (string.IsNullOrEmpty(idEmployeesThatFinished)) idEmployeesThatFinished = "NULL";

            return ExecuteScalar(SqlNullLiterals(string.Format(@"SET DATEFORMAT ymd 
                INSERT INTO TaskManagementEmployeesOrMachinesMovements (idTaskManagementEmployeesOrMachinesMovements, idTaskManagement, idSectors, idEmployees, idMachines, startDate, endDate, createdAt, done, idEmployeesThatStarted, idEmployeesThatFinished, onBreak, approved, extraHours, breakHours, driveHours, observations) 
                Values ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}','{6}', '{7}', '{8}', '{9}', '{10}', '{11}', '{12}', '{13}', '{14}', '{15}', '{16}')",
                Guid.NewGuid(), idTaskManagement, idSectors, idEmployees, idMachines, Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), done, idEmployeesThatStarted, idEmployeesThatFinished,
                Conversions.BoolToInt(onBreak), Conversions.BoolToInt(approved), Conversions.DateTimeToString(extraHours, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(breakHours, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(driveHours, "yyyy-MM-dd HH:mm:ss"), EscapeSql(observations))));
        }

        /// <summary>
        /// showAll lists every active task without a machine that has a live profile and a cost
        /// center. Otherwise only tasks with at least one started movement whose approved equals
        /// showApproved are listed. hasTasksToApprove is the text True or False from a CASE EXISTS
        /// over unapproved started movements. Sorting it DESC puts True before False, so tasks
        /// still needing approval come first, then by code.
        /// </summary>
        public DataTable GetTaskManagementSectorsValidation(bool showApproved, bool showAll)
        {
            string filterShowApproved = "";
            if (!showAll)
            {
                filterShowApproved = string.Format("AND tm.idTaskManagement IN (SELECT distinct t.idTaskManagement FROM TaskManagementEmployeesOrMachinesMovements t WHERE t.deletedAt IS NULL AND t.startDate IS NOT NULL AND t.approved = {0})", showApproved ? 1 : 0);
            }

            string sql = @"SET DATEFORMAT ymd 
            SELECT tm.[idTaskManagement], tm.[code], tm.codeAuxiliar, tm.[name], tm.[idTaskManagementProfile], tm.active, tmp.name as profile, tm.barcodeNumber, tm.idTaskManagementUnits, tm.minNumberEmployees,  tm.maxNumberEmployees, tm.taskManagementIndexType, tm.taskManagementIndexValue, tm.idCostCenter, cc.name as costCenter, tm.nameDevice, tm.observations, tm.expectedHours, (tm.[code] + ' - ' + tm.[name]) as codeName, tm.card, tm.codSeccao, tm.codExercicio, tm.numDoc, tm.tipoDoc, tm.codSeccao_encomenda, tm.codExercicio_encomenda, tm.numDoc_encomenda, tm.tipoDoc_encomenda, tm.sendedEticadata, tm.iconName, tm.iconBytes, tm.closedOnSgm, tm.ignoreToSgm, tm.createdAt, tm.idEmployees, CASE WHEN EXISTS (SELECT t.idTaskManagement FROM TaskManagementEmployeesOrMachinesMovements t WHERE t.deletedAt IS NULL AND t.startDate IS NOT NULL AND t.approved = 0 AND t.idTaskManagement = tm.idTaskManagement) THEN 'True' ELSE 'False' END as hasTasksToApprove
            FROM TaskManagement tm, TaskManagementProfile tmp, CostCenter cc 
            WHERE tm.deletedAt IS NULL AND tmp.deletedAt IS NULL AND tm.idTaskManagementProfile = tmp.idTaskManagementProfile AND tm.idMachine IS NULL AND cc.idCostCenter = tm.idCostCenter AND tm.active = 1 
            " + filterShowApproved + @"
            ORDER BY hasTasksToApprove DESC, tm.code ";

            return GetFromDBDataTable(sql, 0);
        }

        /// <summary>
        /// Reads a task's started movements between pStartDate and the end of pEndDate's day as
        /// given by AppConstants.GetEndDay, optionally narrowed by approved, then fills the HH:mm
        /// text columns in memory. For rows with an empty normalHours, the value is computed and
        /// written back to the database during this read.
        /// </summary>
        public DataTable GetTaskManagementEmployeesOrMachinesMovements(string idTaskManagement, bool showApproved, bool showAll, DateTime pStartDate, DateTime pEndDate)
        {
            string filterShowApproved = "";
            if (!showAll)
            {
                filterShowApproved = string.Format("AND tm.approved = {0}", showApproved ? 1 : 0);
            }

            string sql = @"SET DATEFORMAT ymd 
            SELECT t.code, t.codeAuxiliar, t.name, t.observations as taskObservations, s.name as sector, e.number, e.name as employeeName, e2.name as employee, FORMAT(tm.startDate, 'dd-MM-yyyy') as day, tm.startDate, tm.endDate, tm.extraHours, tm.breakHours, tm.driveHours, tm.observations, tm.approved, tm.idTaskManagementEmployeesOrMachinesMovements, tm.normalHours, '' as startTime, '' as endTime, '' as normalHoursTime, '' as extraHoursTime, '' as breakHoursTime, '' as driveHoursTime
            FROM TaskManagementEmployeesOrMachinesMovements tm, TaskManagement t, Sectors s, Employees e, Employees e2
            WHERE tm.deletedAt IS NULL AND t.deletedAt IS NULL AND s.deletedAt IS NULL AND e.deletedAt IS NULL AND e2.deletedAt IS NULL
            AND tm.idTaskManagement = t.idTaskManagement AND tm.idSectors = s.idSectors AND e.idEmployees = tm.idEmployees AND tm.idEmployeesThatStarted = e2.idEmployees AND tm.startDate IS NOT NULL
            AND tm.startDate BETWEEN '" + Conversions.DateTimeToString(pStartDate, "yyyy-MM-dd HH:mm:ss") + "' AND '" + Conversions.DateTimeToString(AppConstants.GetEndDay(pEndDate), "yyyy-MM-dd HH:mm:ss") + "' AND tm.idTaskManagement = '" + idTaskManagement + "'\r\n            " + filterShowApproved + @"

            ORDER BY tm.startDate, t.code ";

            DataTable dt = GetFromDBDataTable(sql, 0);
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    DateTime startTime = Convert.ToDateTime(row["startDate"]);
                    DateTime endTime;

                    // A movement without an end is treated as zero-length: the returned row's
                    // endDate takes the start time, while the stored row keeps its NULL.
                    if (string.IsNullOrEmpty(row["endDate"].ToString()))
                    {
                        endTime = startTime;
                        row["endDate"] = startTime;
                    }
                    else 
                    {
                        endTime = Convert.ToDateTime(row["endDate"]);
                    }

                    DateTime extraHours = Convert.ToDateTime(row["extraHours"]);
                    DateTime breakHours = Convert.ToDateTime(row["breakHours"]);
                    DateTime driveHours = Convert.ToDateTime(row["driveHours"]);

                    DateTime normalHours = DateTime.Now;
                    if (string.IsNullOrEmpty(row["normalHours"].ToString()))
                    {
                        // normal = (end − start) − extra − break, using only the time of day of
                        // extraHours and breakHours; driveHours is not subtracted. Example: 08:00
                        // to 17:00 with extra 01:00 and break 00:30 gives 9:00 − 1:00 − 0:30 =
                        // 7:30.
                        TimeSpan ts = endTime - startTime;
                        ts = ts.Subtract(new TimeSpan(extraHours.Hour, extraHours.Minute, extraHours.Second));
                        ts = ts.Subtract(new TimeSpan(breakHours.Hour, breakHours.Minute, breakHours.Second));
                        // A negative result becomes zero, for example a 30-minute movement with a
                        // one-hour break.
                        if (ts.TotalHours < 0)
                            ts = new TimeSpan();

                        // The span is stored as a time on the fixed date 2000-01-01, so 7:30
                        // becomes 2000-01-01 07:30:00. ts.Hours drops whole days, which turns a
                        // 25-hour span into 01:00.
                        normalHours = new DateTime(2000, 1, 1, ts.Hours, ts.Minutes, ts.Seconds);

                        // Because the value is stored, later reads take the else branch and use
                        // the saved figure instead of computing it again.
                        UpdateTaskManagementEmployeesOrMachinesMovementsNormalHours(row["idTaskManagementEmployeesOrMachinesMovements"].ToString(), normalHours);

                        row["normalHours"] = normalHours;
                    }
                    else
                    {
                        normalHours = Convert.ToDateTime(row["normalHours"]);
                    }
                       

                    // The HH:mm columns are the text forms the query selected as ''; they are
                    // filled only in the returned table and never saved.
                    row["startTime"] = startTime.ToString("HH:mm");
                    row["endTime"] = endTime.ToString("HH:mm");
                    row["normalHoursTime"] = normalHours.ToString("HH:mm");
                    row["extraHoursTime"] = extraHours.ToString("HH:mm");
                    row["breakHoursTime"] = breakHours.ToString("HH:mm");
                    row["driveHoursTime"] = driveHours.ToString("HH:mm");
                }
            }

            return dt;
        }

        /// <summary>
        /// Stores normalHours as a full date-time literal; only its time of day carries meaning, as
        /// built in the loop above.
        /// </summary>
        public int UpdateTaskManagementEmployeesOrMachinesMovementsNormalHours(string idTaskManagementEmployeesOrMachinesMovements, DateTime normalHours)
        {
            return ExecuteScalar("SET DATEFORMAT ymd UPDATE TaskManagementEmployeesOrMachinesMovements SET normalHours = '" + Conversions.DateTimeToString(normalHours, "yyyy-MM-dd HH:mm:ss") + "', updatedAt = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "' WHERE idTaskManagementEmployeesOrMachinesMovements = '" + idTaskManagementEmployeesOrMachinesMovements + "'", false, false, false);
        }

        /// <summary>
        /// Saves every field edited during validation in a single statement. observations goes
        /// through EscapeSql, and approved is written as given, so saving can also unapprove a
        /// movement.
        /// </summary>
        public int UpdateTaskManagementEmployeesOrMachinesMovementsValidation(string idTaskManagementEmployeesOrMachinesMovements, DateTime startDate, DateTime endDate, DateTime normalHours, DateTime extraHours, DateTime breakHours, DateTime driveHours, string observations, bool approved)
        {
            return ExecuteScalar(string.Format("SET DATEFORMAT ymd UPDATE TaskManagementEmployeesOrMachinesMovements SET startDate = '{0}', endDate = '{1}', normalHours = '{2}', extraHours = '{3}', breakHours = '{4}', driveHours = '{5}', observations = '{6}', approved = '{7}', updatedAt = '{8}' WHERE idTaskManagementEmployeesOrMachinesMovements = '{9}'",
            Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(normalHours, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(extraHours, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(breakHours, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(driveHours, "yyyy-MM-dd HH:mm:ss"), EscapeSql(observations), Conversions.BoolToInt(approved), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), idTaskManagementEmployeesOrMachinesMovements), false, false, false);
        }
        #endregion
    }
}
