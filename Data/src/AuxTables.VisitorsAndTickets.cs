/*
 * Provides SQL Server data access for school schedule scales, visitors, visitor RFID card
 * requests, users, RFID card renumbering and paid parking tickets. Each method builds a SQL string
 * by formatting escaped or encrypted values into a template, then runs it with GetFromDB for reads
 * or ExecuteScalar for writes. Parking tickets follow a fixed sequence: AddVisitorsParkTickets
 * creates an unpaid ticket, getTicketInformation prices it, payTicket marks it paid, isTicketValid
 * checks that the paid time window has not run out, and ticketExit closes it. Rows are
 * soft-deleted by setting deletedAt, and reads filter on deletedAt IS NULL.
 */
using System;
using System.Data;
using Microsoft.ApplicationBlocks.Data;
using track.domain.Helpers;
using track.infrastructure.logging;

namespace Data
{
    public partial class AuxTables : MainObject
    {

        /// <summary>
        /// Turns a comma-separated id list into SQL string literals for an IN clause. Each item is
        /// trimmed and stripped of one pair of surrounding quotes, with doubled quotes inside
        /// undone, so a list that is already quoted is not quoted twice. Each item is then passed
        /// through EscapeSql and wrapped in single quotes. For example, "a, 'b''c'" yields items
        /// "a" and "b'c" before escaping.
        /// </summary>
        private static string QuoteSqlList(string list)
        {
            // A null or empty list is returned unchanged, and the caller's IN clause then receives
            // it as it is.
            if (string.IsNullOrEmpty(list))
            {
                return list;
            }
            string[] items = list.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                string item = items[i].Trim();
                // Requiring a length of at least 2 keeps a lone "'" from being treated as an
                // opening and closing quote pair.
                if (item.Length >= 2 && item.StartsWith("'") && item.EndsWith("'"))
                {
                    item = item.Substring(1, item.Length - 2).Replace("''", "'");
                }
                items[i] = "'" + EscapeSql(item) + "'";
            }
            return string.Join(",", items);
        }



        /// <summary>
        /// Returns the live schedule scales of one employee whose inclusive startDate..endDate
        /// range contains the given moment, joined to the employee's name. Returns null and logs
        /// the SQL when the query yields no DataSet or no table. An empty table means no scale
        /// matched.
        /// </summary>
        public DataTable GetSchoolSchedulesScalesByEmployeeAndDate(string idEmployees, DateTime date)
        {
            // SET DATEFORMAT ymd makes SQL Server read the 'yyyy-MM-dd HH:mm:ss' literals as
            // year-month-day, whatever the session language.
            string sql = String.Format(@"SET DATEFORMAT ymd 
            SELECT sss.*, e.name 
            FROM SchoolSchedulesScales sss, Employees e 
            WHERE sss.deletedAt IS NULL AND e.deletedAt IS NULL AND sss.idEmployees = e.idEmployees AND sss.idEmployees = '{0}' AND '{1}' BETWEEN sss.startDate AND sss.endDate
            ORDER BY sss.startDate "
            , EscapeSql(idEmployees), Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"));
            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }
            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error getting GetSchoolSchedulesScalesByEmployeeAndDate", null);
            return null;
        }

        /// <summary>
        /// Returns scales for several employees that overlap the period. A scale matches if it
        /// contains the start, contains the end, or lies strictly inside the period. For a period
        /// from Jan 10 to Jan 20, a scale from Jan 1 to Jan 31 matches the first test and one from
        /// Jan 12 to Jan 15 matches the third. listIdEmployees is requoted by QuoteSqlList, so bare
        /// or quoted ids both work. Returns null on a missing result set, as the single-date query
        /// does.
        /// </summary>
        public DataTable GetSchoolSchedulesScalesByListEmployeeAndPeriod(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            string sql = String.Format(@"SET DATEFORMAT ymd 
            SELECT sss.*, e.name, e.number 
            FROM SchoolSchedulesScales sss, Employees e 
            WHERE sss.deletedAt IS NULL AND e.deletedAt IS NULL AND sss.idEmployees = e.idEmployees AND sss.idEmployees in ({0}) 
            AND ('{1}' BETWEEN sss.startDate AND sss.endDate OR '{2}' BETWEEN sss.startDate AND sss.endDate OR (sss.startDate > '{1}' AND sss.endDate < '{2}'))
            ORDER BY sss.startDate "
            , QuoteSqlList(listIdEmployees), Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"));
            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }
            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error getting GetSchoolSchedulesScalesByEmployeeAndDate", null);
            return null;
        }




        /// <summary>
        /// Inserts a new scale with a fresh GUID and one schedule string per weekday, stamped with
        /// the current time in createdAt. Returns the new id when ExecuteScalar gives zero or more,
        /// and "-1" otherwise.
        /// </summary>
        public string addSchoolSchedulesScales(string idEmployees, DateTime startDate, DateTime endDate, string mondaySchoolSchedules, string tuesdaySchoolSchedules
            , string wednesdaySchoolSchedules, string thursdaySchoolSchedules, string fridaySchoolSchedules, string saturdaySchoolSchedules, string sundaySchoolSchedules)
        {
            string idSchoolSchedulesScales = Guid.NewGuid().ToString();
            string sql = String.Format(@"SET DATEFORMAT ymd 
            INSERT INTO SchoolSchedulesScales (idSchoolSchedulesScales, idEmployees, startDate, endDate, mondaySchoolSchedules, tuesdaySchoolSchedules, wednesdaySchoolSchedules, thursdaySchoolSchedules, fridaySchoolSchedules, saturdaySchoolSchedules, sundaySchoolSchedules, createdAt) 
            VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}') ",
            idSchoolSchedulesScales, EscapeSql(idEmployees), Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"), EscapeSql(mondaySchoolSchedules), EscapeSql(tuesdaySchoolSchedules),
            EscapeSql(wednesdaySchoolSchedules), EscapeSql(thursdaySchoolSchedules), EscapeSql(fridaySchoolSchedules), EscapeSql(saturdaySchoolSchedules), EscapeSql(sundaySchoolSchedules), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            if (ExecuteScalar(sql) >= 0)
            {
                return idSchoolSchedulesScales;
            }
            else
            {
                return "-1";
            }
        }

        public int changeSchoolSchedulesScales(string idSchoolSchedulesScales)
        {
            return 0;
        }


        /// <summary>
        /// Soft-deletes a scale by stamping deletedAt. The deletedAt IS NULL filter means a repeat
        /// call leaves the first deletion time in place. Placeholder {0} is the id and {1} is the
        /// timestamp, matching the argument order.
        /// </summary>
        public int deleteSchoolSchedulesScales(string idSchoolSchedulesScales)
        {
            string sql = String.Format(@"SET DATEFORMAT ymd UPDATE SchoolSchedulesScales SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idSchoolSchedulesScales = '{0}' "
                , EscapeSql(idSchoolSchedulesScales), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            return ExecuteScalar(sql);
        }


        /// <summary>
        /// Reads the whole VisitorsPrintTicketsLastNumber table. Returns null with logging when no
        /// table comes back.
        /// </summary>
        public DataTable GetVisitorsPrintTicketsLastNumber()
        {
            string sql = "SET DATEFORMAT ymd SELECT * FROM VisitorsPrintTicketsLastNumber";
            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }
            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error getting GetVisitorsPrintTicketsLastNumber", null);
            return null;
        }

       
        /// <summary>
        /// Derives the next visitor number as MAX(number) + 1 over all Visitors rows, soft-deleted
        /// ones included. For example, a maximum of 10234 gives 10235.
        /// </summary>
        public int GetNextVisitorNumber()
        {
            string sql = "SET DATEFORMAT ymd SELECT MAX(number) as 'max' FROM Visitors ";
            int minVisitorIntervalValue = 10000; // valor mínimo que na marca de gerar número automaticamente de visitante
            DataSet ds = GetFromDB(sql);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // MAX over an empty table yields DBNull, which prints as an empty string. Only in
                // that case does the 10000 floor apply, so an existing maximum below 10000, such
                // as 42, still yields 43.
                if (ds.Tables[0].Rows[0]["max"].ToString().Trim() != string.Empty)
                {
                    int value = Convert.ToInt32(ds.Tables[0].Rows[0]["max"]);
                    AppLog.Log.Debug(string.Format("Exist Visitors, last value: {0} ", value));
                    return value + 1;
                }
            }
            AppLog.Log.Debug(string.Format("does not exist visitors, create with value minVisitorIntervalValue: {0} ", minVisitorIntervalValue));
            return minVisitorIntervalValue;
        }


        /// <summary>
        /// Inserts or updates a visitor, depending on insert. Most personal and date fields are
        /// stored through CryptorEngine.Encrypt, while ids, name, password and template go through
        /// EscapeSql. Booleans are formatted as their True/False text inside quotes.
        /// </summary>
        public string AddOrUpdateVisitor(int number, string name, string company, string observations, string idDocuments, string docNumber, string password,
                                        string template, bool allowAcess, bool insert, string idUsers, bool active, int gender, string idVisitors, string idCardProfile, int master,
                                        DateTime dateBirth, string profession, string address, string fiscalNumber, string maritalStatus, string phone, string cellphone, string email,
                                        string protocol, string package, string family, DateTime dateRegistration, string healthObservations, string emergencyName, string emergencyPhone,
                                        string weight, string goals, string preferences, string personalTrainerName, string personalTrainerSchedule, DateTime lastPayment,
                                        DateTime annuity, DateTime monthlyPayment, string oidClientPos, bool allowNegativeBalance
            )
        {
            if (insert)
            {
                // The insert path always makes a new GUID and does not use the idVisitors
                // argument.
                string idVisitors2 = Guid.NewGuid().ToString();
                string sql;
                // The two templates differ only by the oidClientPos column. The same 41 arguments
                // are passed to both, and String.Format ignores the unused last one, so the
                // shorter template leaves oidClientPos out of the row.
                if (oidClientPos!="")
                    sql= @"SET DATEFORMAT ymd INSERT INTO Visitors (idVisitors, number, name, company, observations, idDocuments, docNumber, password, template, allowAcess, idUsers, registerDate, active, gender, 
                    idCardProfile, master, dateBirth, profession, address, fiscalNumber, maritalStatus, phone, cellphone, email, protocol, package, family, dateRegistration, healthObservations,
                    emergencyName, emergencyPhone, weight, goals, preferences, personalTrainerName, personalTrainerSchedule, lastPayment, annuity, monthlyPayment, allowNegativeBalance, oidClientPos) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}',
                    '{8}', '{9}', '{10}', '{11}', '{12}', '{13}', '{14}', '{15}', '{16}', '{17}', '{18}', '{19}', '{20}', '{21}', '{22}', '{23}', '{24}', '{25}', '{26}', '{27}', '{28}',
                    '{29}', '{30}', '{31}', '{32}', '{33}', '{34}', '{35}', '{36}', '{37}', '{38}', '{39}', '{40}')";
                else
                    sql = @"SET DATEFORMAT ymd INSERT INTO Visitors (idVisitors, number, name, company, observations, idDocuments, docNumber, password, template, allowAcess, idUsers, registerDate, active, gender, 
                    idCardProfile, master, dateBirth, profession, address, fiscalNumber, maritalStatus, phone, cellphone, email, protocol, package, family, dateRegistration, healthObservations,
                    emergencyName, emergencyPhone, weight, goals, preferences, personalTrainerName, personalTrainerSchedule, lastPayment, annuity, monthlyPayment, allowNegativeBalance) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}',
                    '{8}', '{9}', '{10}', '{11}', '{12}', '{13}', '{14}', '{15}', '{16}', '{17}', '{18}', '{19}', '{20}', '{21}', '{22}', '{23}', '{24}', '{25}', '{26}', '{27}', '{28}',
                    '{29}', '{30}', '{31}', '{32}', '{33}', '{34}', '{35}', '{36}', '{37}', '{38}', '{39}')";

                // Argument order must match the placeholders exactly, for example {11} is
                // registerDate (the current time, encrypted), {16} is dateBirth and {40} is
                // oidClientPos. Adding a column means renumbering both templates.
                sql = String.Format(sql, idVisitors2, number, EscapeSql(name), CryptorEngine.Encrypt(company), CryptorEngine.Encrypt(observations), EscapeSql(idDocuments), CryptorEngine.Encrypt(docNumber),
                                    EscapeSql(password), EscapeSql(template), allowAcess, EscapeSql(idUsers), CryptorEngine.Encrypt(Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss")), active, gender,
                                    EscapeSql(idCardProfile), master, CryptorEngine.Encrypt(Conversions.DateTimeToString(dateBirth, "yyyy-MM-dd HH:mm:ss")), CryptorEngine.Encrypt(profession),
                                    CryptorEngine.Encrypt(address), CryptorEngine.Encrypt(fiscalNumber), CryptorEngine.Encrypt(maritalStatus), CryptorEngine.Encrypt(phone), CryptorEngine.Encrypt(cellphone),
                                    CryptorEngine.Encrypt(email), CryptorEngine.Encrypt(protocol), CryptorEngine.Encrypt(package), CryptorEngine.Encrypt(family), CryptorEngine.Encrypt(Conversions.DateTimeToString(dateRegistration, "yyyy-MM-dd HH:mm:ss")),
                                    CryptorEngine.Encrypt(healthObservations), CryptorEngine.Encrypt(emergencyName), CryptorEngine.Encrypt(emergencyPhone), CryptorEngine.Encrypt(weight), CryptorEngine.Encrypt(goals),
                                    CryptorEngine.Encrypt(preferences), CryptorEngine.Encrypt(personalTrainerName), CryptorEngine.Encrypt(personalTrainerSchedule), CryptorEngine.Encrypt(Conversions.DateTimeToString(lastPayment, "yyyy-MM-dd HH:mm:ss")),
                                    CryptorEngine.Encrypt(Conversions.DateTimeToString(annuity, "yyyy-MM-dd HH:mm:ss")), CryptorEngine.Encrypt(Conversions.DateTimeToString(monthlyPayment, "yyyy-MM-dd HH:mm:ss")), allowNegativeBalance, EscapeSql(oidClientPos));
                // Success returns the new visitor id. Anything below zero from ExecuteScalar
                // returns "-1".
                if (ExecuteScalar(sql) >= 0)
                {
                    return idVisitors2;
                }
                else
                {
                    return "-1";
                }
            }
            else
            {
                string sql;
                // In both update templates the WHERE id is placeholder {34}, between
                // personalTrainerSchedule {33} and lastPayment {35}. That is why
                // EscapeSql(idVisitors) sits in the middle of the argument list below.
                if (oidClientPos != "")
                    sql = @"SET DATEFORMAT ymd UPDATE Visitors SET number = '{0}', name = '{1}', company = '{2}', observations = '{3}', idDocuments = '{4}', docNumber = '{5}', password = '{6}', 
                    template = '{7}', allowAcess = '{8}', idUsers = '{9}', active = '{10}', gender = '{11}', idCardProfile = '{12}', master = '{13}', dateBirth = '{14}', profession = '{15}', 
                    address = '{16}', fiscalNumber = '{17}', maritalStatus = '{18}', phone = '{19}', cellphone = '{20}', email = '{21}', protocol = '{22}', package = '{23}', family = '{24}', 
                    dateRegistration = '{25}', healthObservations = '{26}', emergencyName = '{27}', emergencyPhone = '{28}', weight = '{29}', goals = '{30}', preferences = '{31}', personalTrainerName = '{32}', 
                    personalTrainerSchedule = '{33}', lastPayment = '{35}', annuity = '{36}', monthlyPayment = '{37}', allowNegativeBalance = '{38}', oidClientPos = '{39}' WHERE idVisitors = '{34}' ";
                else
                    sql = @"SET DATEFORMAT ymd UPDATE Visitors SET number = '{0}', name = '{1}', company = '{2}', observations = '{3}', idDocuments = '{4}', docNumber = '{5}', password = '{6}', 
                    template = '{7}', allowAcess = '{8}', idUsers = '{9}', active = '{10}', gender = '{11}', idCardProfile = '{12}', master = '{13}', dateBirth = '{14}', profession = '{15}', 
                    address = '{16}', fiscalNumber = '{17}', maritalStatus = '{18}', phone = '{19}', cellphone = '{20}', email = '{21}', protocol = '{22}', package = '{23}', family = '{24}', 
                    dateRegistration = '{25}', healthObservations = '{26}', emergencyName = '{27}', emergencyPhone = '{28}', weight = '{29}', goals = '{30}', preferences = '{31}', personalTrainerName = '{32}', 
                    personalTrainerSchedule = '{33}', lastPayment = '{35}', annuity = '{36}', monthlyPayment = '{37}', allowNegativeBalance = '{38}' WHERE idVisitors = '{34}' ";

                // This logs the template before formatting, so the placeholders are written to the
                // log rather than the visitor's values.
                AppLog.Log.Info(sql);
                sql = String.Format(sql, number, EscapeSql(name), CryptorEngine.Encrypt(company), CryptorEngine.Encrypt(observations), EscapeSql(idDocuments), CryptorEngine.Encrypt(docNumber),
                                    EscapeSql(password), EscapeSql(template), allowAcess, EscapeSql(idUsers), active, gender, EscapeSql(idCardProfile), master, CryptorEngine.Encrypt(Conversions.DateTimeToString(dateBirth, "yyyy-MM-dd HH:mm:ss")),
                                    CryptorEngine.Encrypt(profession), CryptorEngine.Encrypt(address), CryptorEngine.Encrypt(fiscalNumber), CryptorEngine.Encrypt(maritalStatus), CryptorEngine.Encrypt(phone),
                                    CryptorEngine.Encrypt(cellphone), CryptorEngine.Encrypt(email), CryptorEngine.Encrypt(protocol), CryptorEngine.Encrypt(package), CryptorEngine.Encrypt(family),
                                    CryptorEngine.Encrypt(Conversions.DateTimeToString(dateRegistration, "yyyy-MM-dd HH:mm:ss")), CryptorEngine.Encrypt(healthObservations),
                                    CryptorEngine.Encrypt(emergencyName), CryptorEngine.Encrypt(emergencyPhone), CryptorEngine.Encrypt(weight), CryptorEngine.Encrypt(goals),
                                    CryptorEngine.Encrypt(preferences), CryptorEngine.Encrypt(personalTrainerName), CryptorEngine.Encrypt(personalTrainerSchedule), EscapeSql(idVisitors),
                                    CryptorEngine.Encrypt(Conversions.DateTimeToString(lastPayment, "yyyy-MM-dd HH:mm:ss")), CryptorEngine.Encrypt(Conversions.DateTimeToString(annuity, "yyyy-MM-dd HH:mm:ss")),
                                    CryptorEngine.Encrypt(Conversions.DateTimeToString(monthlyPayment, "yyyy-MM-dd HH:mm:ss")), allowNegativeBalance, EscapeSql(oidClientPos));
                // Unlike the insert path, the update returns ExecuteScalar's result as text
                // instead of an id.
                return ExecuteScalar(sql).ToString();
            }
        }




        /// <summary>
        /// Records that a card was issued to a visitor and returns the new requisition id, or "-1".
        /// The card number is normalized by FormatIntCardNumber first, so "00123" is stored as
        /// "123". idCardProfile is always written as the same fixed GUID literal. balance is
        /// written with double.ToString using the current culture.
        /// </summary>
        public string AddVisitorRFIDcardRequisition(string cardNumber, DateTime requisitionDate, string idVisitor, string idDevicesType, string originalNumber, double balance, DateTime expiringDate)
        {
            string idVisitorCardRequisition = Guid.NewGuid().ToString();
            string sql = "SET DATEFORMAT ymd " +
                " INSERT INTO VisitorCardRequisition " +
                " (idVisitorCardRequisition, cardNumber,requisitionDate,idVisitor,idDevicesType,originalNumber, balance, expiringDate, idCardProfile) " +
                " VALUES('" + idVisitorCardRequisition + "', '" + EscapeSql(FormatIntCardNumber(cardNumber)) + "','" + Conversions.DateTimeToString(requisitionDate, "yyyy-MM-dd HH:mm:ss") + "', " +
                " '" + EscapeSql(idVisitor) + "' , '" + EscapeSql(idDevicesType) + "', '" + EscapeSql(originalNumber) + "', '" + balance.ToString() + "', " +
                " '" + Conversions.DateTimeToString(expiringDate, "yyyy-MM-dd HH:mm:ss") + "', '2c795b56-1eb4-4a72-b8b3-e4e489b0c05a') ";
            if (ExecuteScalar(sql) >= 0)
            {
                return idVisitorCardRequisition;
            }
            else
            {
                return "-1";
            }
        }

        /// <summary>
        /// Strips leading zeros by round-tripping through Int32, so "000456" becomes "456". Text
        /// that does not parse, or that is beyond the Int32 range such as "12345678901", throws
        /// inside the try and is returned unchanged. A null input makes Convert.ToInt32 return 0,
        /// giving "0".
        /// </summary>
        public static string FormatIntCardNumber(String cardNumber)
        {
            string cardNumberInt = cardNumber;
            try
            {
                cardNumberInt = Convert.ToInt32(cardNumber).ToString();
            }
            catch
            {

            }
            return cardNumberInt;
        }


        /// <summary>
        /// With no WHERE clause, every row of VisitorsPrintTicketsLastNumber receives the new
        /// ticket number.
        /// </summary>
        public int UpdateVisitorsPrintTicketsLastNumber(string ticketNumber)
        {
            string sql = String.Format(@"UPDATE [VisitorsPrintTicketsLastNumber] SET [ticketNumber] = '{0}' ", EscapeSql(ticketNumber));
            return ExecuteScalar(sql);
        }


        /// <summary>
        /// Appends a row holding the ticket number and returns ExecuteScalar's result as text.
        /// </summary>
        public string AddVisitorsPrintTicketsLastNumber(string ticketNumber)
        {
            string sql = String.Format(@"INSERT INTO [VisitorsPrintTicketsLastNumber] (ticketNumber) VALUES ('{0}') ", EscapeSql(ticketNumber));
            return ExecuteScalar(sql).ToString();
        }


        /// <summary>
        /// Creates an unpaid, not-exited parking ticket. The current time is written to datePrint,
        /// datePaid and createdAt through the repeated {3}. Filling datePaid here is what lets
        /// getTicketInformation and isTicketValid convert it to a DateTime on a ticket that was
        /// never paid. Newlines are removed and the number trimmed, the same cleanup every ticket
        /// method applies before matching ticketNumber.
        /// </summary>
        public int AddVisitorsParkTickets(string ticketNumber, string idVisitors)
        {
            ticketNumber = ticketNumber.Replace("\n", "").Trim();
            string sql = String.Format(@"INSERT INTO [VisitorsParkTickets] (idVisitorsParkTickets, ticketNumber, idVisitors, datePrint, alreadyPaid, datePaid, alreadyExit, createdAt) 
                VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{3}', '{5}', '{3}') ",
                System.Guid.NewGuid().ToString(), EscapeSql(ticketNumber), EscapeSql(idVisitors), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), 0, 0);
            return ExecuteScalar(sql);
        }

        


        /// <summary>
        /// Runs three statements in one batch. It soft-deletes the visitor, sets returnDate on that
        /// visitor's open requisition for the given card number, and clears the visitor's link to a
        /// card requisition. The deletedAt IS NULL and returnDate IS NULL filters keep earlier
        /// timestamps when the call is repeated.
        /// </summary>
        public int delVisitor(string idVisitor, string cardNumber)
        {
            string sql = String.Format(@"SET DATEFORMAT ymd  UPDATE visitors SET deletedAt = '{0}' WHERE deletedAt IS NULL AND idVisitors = '{1}';", Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), EscapeSql(idVisitor));
            //Se invalida el carnet
            sql = sql + "SET DATEFORMAT ymd UPDATE VisitorCardRequisition ";
            sql = sql + "SET [returnDate] = '" + Conversions.DateTimeToString(System.DateTime.Now, "yyyy-MM-dd HH:mm:ss") + "' ";
            sql = sql + "WHERE idVisitor = '" + EscapeSql(idVisitor) + "' AND returnDate is NULL AND cardNumber='" + EscapeSql(cardNumber) + "' ;";
            //Se elimina la relacion de carnet en el visitante
            sql = sql + " UPDATE Visitors SET idVisitorCardRequisition= NULL WHERE idVisitors = '" + EscapeSql(idVisitor) + "' ";            
            return ExecuteScalar(sql);
        }

        /// <summary>
        /// Renames a live RFID card from cardNumber to newCardNumber and returns ExecuteScalar's
        /// result. The catch logs the exception, and only that path falls through to the debug log
        /// and -1.
        /// </summary>
        public int updateCard(string cardNumber, string newCardNumber)
        {
            try
            {
                string sql = String.Format(@"SET DATEFORMAT ymd UPDATE RfidCards SET number = '{1}' WHERE number = '{0}' AND deletedAt IS NULL", EscapeSql(cardNumber), EscapeSql(newCardNumber));

                return ExecuteScalar(sql);
            }
            catch (Exception e)
            {
                AppLog.Log.Error(e.Message, e);
            }
            AppLog.Log.Debug(string.Format("error add card: {0} ", cardNumber));
            return -1;
        }


        /// <summary>
        /// Fills SQL_INSERT_Users with a fresh GUID and always performs an insert. The password is
        /// stored as the output of Conversions.GetMd5Hash, and the flags are stored as integers via
        /// BoolToInt. Returns the new id, or "-1" when ExecuteScalar gives a negative value.
        /// </summary>
        public string addOrUpdateUsers(string name, string email, string username, string password, Boolean active, string phone, string idEmployee, string usernameAD, bool automaticApproval, bool changePasswordNextLogin, bool adminApproval)
        {
            string idUser = Guid.NewGuid().ToString();
            string sql = string.Format(SQL_INSERT_Users, idUser, EscapeSql(name), EscapeSql(email), EscapeSql(username), Conversions.GetMd5Hash(password), Conversions.BoolToInt(active), EscapeSql(phone), EscapeSql(idEmployee), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), EscapeSql(usernameAD), Conversions.BoolToInt(automaticApproval), Conversions.BoolToInt(changePasswordNextLogin), Conversions.BoolToInt(adminApproval));
            if (ExecuteScalar(sql) >= 0)
            {
                return idUser;
            }
            else
            {
                return "-1";
            }
        }





        /// <summary>
        /// Prices a parking ticket and returns a one-row table of string fields plus two boolean
        /// flags. The table has its columns but no row when the ticket is missing, has an empty
        /// datePrint, or any step throws (the exception is caught and logged). Charging is in whole
        /// fractions of parcelMinutes, each costing parcelValue.
        /// </summary>
        public DataTable getTicketInformation(string ticketNumber)
        {

            ticketNumber = ticketNumber.Replace("\n", "").Trim();
            string sql = String.Format("SET DATEFORMAT ymd SELECT * FROM VisitorsParkTickets WHERE ticketNumber = '{0}' ", EscapeSql(ticketNumber));
            DataSet ds = GetFromDB(sql);
            DataTable dataTable = new DataTable("TicketInformation");
            dataTable.Columns.Add("date", typeof(string));
            dataTable.Columns.Add("minutes", typeof(string));
            dataTable.Columns.Add("quantity", typeof(string));
            dataTable.Columns.Add("price", typeof(string));
            dataTable.Columns.Add("description", typeof(string));
            dataTable.Columns.Add("alreadyPaid", typeof(bool));
            dataTable.Columns.Add("alreadyExit", typeof(bool));
            dataTable.Columns.Add("datePaid", typeof(string));
            dataTable.Columns.Add("dateTolerance", typeof(string));
            dataTable.Columns.Add("dateExit", typeof(string));
            // 1900-01-01 is the placeholder exit time reported for tickets that have not exited.
            string dateExitStr = "1900-01-01 00:00:00";
            try
            {
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    if (ds.Tables[0].Rows[0]["datePrint"].ToString().Trim() != string.Empty)
                    {
                        int parcelMinutes = 15; // dafault
                        try
                        {
                            // A missing parcelMinutes setting falls back through ?? to the default
                            // text. A value that does not parse throws, is logged, and leaves 15
                            // in place.
                            parcelMinutes = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["parcelMinutes"] ?? parcelMinutes.ToString());
                        }
                        catch (Exception e)
                        {
                            AppLog.Log.Error(e.Message, e);
                        }
                        double parcelValue = 1.5; // dafault
                        try
                        {
                            // 1.5 is passed as the fallback that Conversions.GetDouble receives
                            // along with the parcelValue setting.
                            parcelValue = Conversions.GetDouble(System.Configuration.ConfigurationManager.AppSettings["parcelValue"], parcelValue);
                        }
                        catch (Exception e)
                        {
                            AppLog.Log.Error(e.Message, e);
                        }

                        DateTime datePrint = Convert.ToDateTime(ds.Tables[0].Rows[0]["datePrint"]);
                        AppLog.Log.Debug(string.Format("ticket found, datePrint: {0} ", datePrint));
                        bool alreadyExit = Convert.ToBoolean(ds.Tables[0].Rows[0]["alreadyExit"]);
                        bool alreadyPaid = Convert.ToBoolean(ds.Tables[0].Rows[0]["alreadyPaid"]);
                        DateTime datePaid = Convert.ToDateTime(ds.Tables[0].Rows[0]["datePaid"]);
                        string datePaidStr = datePaid.ToString("yyyy-MM-dd HH:mm:ss");
                        // The tolerance end is the payment time plus one fraction, for example
                        // paid at 10:00 with 15 minutes gives 10:15. It is reported even for
                        // tickets that are not paid.
                        string dateToleranceStr = datePaid.AddMinutes(parcelMinutes).ToString("yyyy-MM-dd HH:mm:ss");
                        // An exited ticket is treated as paid so that nothing is charged. Its exit
                        // time is taken from updatedAt, which ticketExit stamps.
                        if (alreadyExit == true)
                        {
                            AppLog.Log.Debug(string.Format("ticket already exit, not need to pay again "));
                            alreadyPaid = true;
                            dateExitStr = Convert.ToDateTime(ds.Tables[0].Rows[0]["updatedAt"]).ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        else if (alreadyPaid == true)
                        {
                            // esta-se a verificar se já passaram os minutos de tolerancia
                            AppLog.Log.Debug(string.Format("ticket already paid, check if need to pay again "));
                            AppLog.Log.Debug(string.Format("datePaid: " + datePaidStr));
                            AppLog.Log.Debug(string.Format("dateTolerance: " + dateToleranceStr));
                            AppLog.Log.Debug(string.Format("DateTime.Now: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));

                            // Once the tolerance has passed, the ticket counts as unpaid again and
                            // charging restarts from the payment time rather than the print time.
                            // For example, paid at 10:00 and checked at 10:20 with 15-minute
                            // fractions gives 20 minutes, so 2 fractions are charged.
                            if (DateTime.Now > (datePaid.AddMinutes(parcelMinutes)))
                            {
                                AppLog.Log.Debug(string.Format("Need to pay ticket again, already passed the minutes defined in config"));
                                alreadyPaid = false;
                                datePrint = datePaid;
                            }

                        }
                        int minutes = 0;
                        int quantity = 0;
                        double price = 0.0;
                        if (alreadyPaid == false)
                        {
                            // The cast truncates partial minutes. Elapsed times under one minute,
                            // including a negative one from a future date, are raised to 1 so that
                            // at least one fraction is charged.
                            minutes = (int)DateTime.Now.Subtract(datePrint).TotalMinutes;
                            if (minutes < 1)
                            {
                                minutes = 1;
                            }
                            // Integer ceiling division: 1 to 15 minutes gives 1, 30 gives
                            // (30+14)/15 = 2, and 31 gives 45/15 = 3. With the default price, 31
                            // minutes costs 3 * 1.5 = 4.5.
                            quantity = (minutes + (parcelMinutes - 1)) / parcelMinutes;
                            price = quantity * parcelValue;
                        }
                        AppLog.Log.Debug("datePrint: " + datePrint.ToString("yyyy-MM-dd HH:mm:ss"));
                        AppLog.Log.Debug("minutes: " + minutes.ToString());
                        AppLog.Log.Debug("quantity: " + quantity.ToString());
                        AppLog.Log.Debug("price: " + price.ToString());
                        AppLog.Log.Debug("description: " + quantity.ToString() + " frações de " + parcelMinutes.ToString() + " minutos");
                        AppLog.Log.Debug("alreadyPaid: " + alreadyPaid.ToString());
                        AppLog.Log.Debug("alreadyExit: " + alreadyExit.ToString());
                        AppLog.Log.Debug("datePaidStr: " + datePaidStr);
                        AppLog.Log.Debug("dateToleranceStr: " + dateToleranceStr);
                        AppLog.Log.Debug("dateExitStr: " + dateExitStr);
                        // Values are added in column order, with price formatted by
                        // double.ToString in the current culture. minutes, quantity and price stay
                        // 0 when the ticket is treated as paid.
                        dataTable.Rows.Add(datePrint.ToString("yyyy-MM-dd HH:mm:ss")
                                                , minutes.ToString()
                                                , quantity.ToString()
                                                , price.ToString()
                                                , quantity.ToString() + " frações de " + parcelMinutes.ToString() + " minutos"
                                                , alreadyPaid
                                                , alreadyExit
                                                , datePaidStr
                                                , dateToleranceStr
                                                , dateExitStr);
                    }
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error(e.Message, e);
            }
            return dataTable;
        }

        /// <summary>
        /// Marks a ticket as paid now, restarting its tolerance window, and stamps updatedAt with
        /// the same time. Returns true only when ExecuteScalar returns more than zero. Zero is
        /// logged as the ticket probably not existing.
        /// </summary>
        public bool payTicket(string ticketNumber)
        {
            ticketNumber = ticketNumber.Replace("\n", "").Trim();
            string sql = String.Format(@"UPDATE [VisitorsParkTickets] SET [alreadyPaid] = 1, datePaid = '{1}', updatedAt = '{1}' WHERE ticketNumber = '{0}' ", EscapeSql(ticketNumber), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            if (ExecuteScalar(sql) > 0)
            {
                AppLog.Log.Debug(string.Format("ticket paid with success: {0} ", ticketNumber));
                return true;
            }
            AppLog.Log.Debug(string.Format("Error pay ticket, probably not exists: {0} ", ticketNumber));
            return false;
        }

        /// <summary>
        /// Marks a ticket as exited and stamps updatedAt, which getTicketInformation later reports
        /// as the exit time. Returns true only for a result above zero.
        /// </summary>
        public bool ticketExit(string ticketNumber)
        {
            ticketNumber = ticketNumber.Replace("\n", "").Trim();
            string sql = String.Format(@"UPDATE [VisitorsParkTickets] SET [alreadyExit] = 1, updatedAt = '{1}' WHERE ticketNumber = '{0}' ", EscapeSql(ticketNumber), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            if (ExecuteScalar(sql) > 0)
            {
                AppLog.Log.Debug(string.Format("ticket exit with success: {0} ", ticketNumber));
                return true;
            }
            AppLog.Log.Debug(string.Format("Error exit ticket: {0} ", ticketNumber));
            return false;
        }

        /// <summary>
        /// A ticket is valid only if it exists, is paid, has not exited, and the current time is
        /// not later than datePaid plus parcelMinutes. A missing ticket returns false. Exceptions
        /// are logged, and the value of isValid at that moment is returned.
        /// </summary>
        public bool isTicketValid(string ticketNumber)
        {
            ticketNumber = ticketNumber.Replace("\n", "").Trim();
            string sql = String.Format("SET DATEFORMAT ymd SELECT * FROM VisitorsParkTickets WHERE ticketNumber = '{0}' ", EscapeSql(ticketNumber));
            bool isValid = false;
            DataSet ds = GetFromDB(sql);
            try
            {
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    AppLog.Log.Debug(string.Format("found ticketNumber: {0} ", ticketNumber));
                    isValid = Convert.ToBoolean(ds.Tables[0].Rows[0]["alreadyPaid"]);
                    if (isValid == true)
                    {
                        if (Convert.ToBoolean(ds.Tables[0].Rows[0]["alreadyExit"]) == true)
                        {
                            AppLog.Log.Debug(string.Format("ticketNumber already exit: {0} ", ticketNumber));
                            isValid = false;
                        }
                        else
                        {
                            // esta-se a verificar se já passaram os minutos de tolerancia
                            int parcelMinutes = 15;
                            try
                            {
                                // The parcelMinutes lookup mirrors getTicketInformation, so the
                                // validity window and the price fraction always share one length.
                                parcelMinutes = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["parcelMinutes"] ?? parcelMinutes.ToString());
                            }
                            catch (Exception e)
                            {
                                AppLog.Log.Error(e.Message, e);
                            }
                            DateTime datePaid = Convert.ToDateTime(ds.Tables[0].Rows[0]["datePaid"]);

                            // The value logged under the datePaid label is the end of the
                            // tolerance window, not the payment time itself.
                            AppLog.Log.Debug(string.Format("datePaid: " + datePaid.AddMinutes(parcelMinutes).ToString("yyyy-MM-dd HH:mm:ss")));
                            AppLog.Log.Debug(string.Format("DateTime.Now: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));

                            if (DateTime.Now > (datePaid.AddMinutes(parcelMinutes)))
                            {
                                AppLog.Log.Debug(string.Format("Need to pay ticket again, already passed the minutes defined in config"));
                                isValid = false;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error(e.Message, e);
            }
            AppLog.Log.Debug(string.Format("ticket valid: {0} ", isValid));
            return isValid;
        }





    }
}
