/*
 * Builds T-SQL text for canteen reservations and a few lookup tables, runs it through
 * GetFromDBDataTable or ExecuteScalar, and reshapes the canteen results into DataTables for
 * display. The canteen flow has a set order. GetCanteenMenuReservations lists an employee's menu
 * plates with quoted plate ids. MakeCanteenMenuReservations takes those ids back, checks the
 * booking deadline and existing bookings, and inserts one row per plate. The list, count, confirm
 * and delete methods then read, check in or cancel those rows. The menu setting
 * allowSelectIndividualPlates decides whether rows stay one per plate or are merged per day, and
 * no statement here deletes rows, since cancelling and deleting only set flags or deletedAt.
 */
using System;
using System.Data;
using track.domain;
using track.domain.Helpers;
using track.infrastructure.logging;

namespace Data
{
    public partial class AuxTables : MainObject
    {
        /// <summary>
        /// Returns one row per menu plate, or one row per day and submenu, for the given menu and
        /// date range, marked with whether the given employee holds a non-cancelled reservation for
        /// it. Returns null when the plates query yields no table, and an empty table with all
        /// columns when the menu has no plates in the range.
        /// </summary>
        public DataTable GetCanteenMenuReservations(string idCanteenMenu, string idEmployees, DateTime startDate, DateTime endDate)
        {
            // SET DATEFORMAT ymd makes SQL Server read the 'yyyy-MM-dd HH:mm:ss' strings as
            // year-month-day. Every row comes from the same CanteenMenu, so the menu settings are
            // repeated on each row. Ordering by date and submenuNumber, then plate type and name,
            // sets the order in which plates are appended in grouped mode.
            var select = @"SET DATEFORMAT ymd 
            SELECT cmp.*, cp.name as plate, cm.startTime, cm.endTime, cm.onlyOnePlateType, cm.allowSelectIndividualPlates, cm.reservationsNeedToBeInWeekBefore, cm.dayOfWeekUntilAllowReservation, cm.minNumberDaysToMakeReservation, cm.minNumberOfDaysToCancel, cpt.name as plateType
            FROM CanteenMenuPlates cmp, CanteenPlates cp, CanteenMenu cm, CanteenPlatesType cpt
            WHERE cmp.deletedAt IS NULL AND cp.deletedAt IS NULL AND cm.deletedAt IS NULL AND cpt.deletedAt IS NULL
            AND cmp.idCanteenPlates = cp.id AND cm.id = cmp.idCanteenMenu AND cpt.id = cp.idCanteenPlatesType
            AND cmp.idCanteenMenu = '" + EscapeSqlLiteral(idCanteenMenu) + "' AND cmp.date BETWEEN '" + Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss") + "' AND '" + Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss") + @"'
            ORDER BY cmp.date, cmp.submenuNumber, cpt.name, cp.name ";
            DataTable dtCanteenMenuPlates = this.GetFromDBDataTable(select, 0);

            // Loads the employee's non-cancelled reservations in the same range. The query does
            // not filter by menu; reservations are matched to plates later through
            // idCanteenMenuPlates, so reservations for other menus never match a row.
            var select2 = @"SET DATEFORMAT ymd 
            SELECT *
            FROM CanteenMenuReservations
            WHERE deletedAt IS NULL 
            AND idEmployees = '" + EscapeSqlLiteral(idEmployees) + "' AND dateReservation BETWEEN '" + Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss") + "' AND '" + Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss") + @"' AND canceled = 'False'
            ORDER BY dateReservation ";
            DataTable dtCanteenMenuReservations = this.GetFromDBDataTable(select2, 0);

            // The result table is built only when the plates query returned a table; a null result
            // is passed on as null.
            if (dtCanteenMenuPlates != null)
            {
                // Columns are added in the same order as the values in the Rows.Add calls below,
                // which fill rows by position, so any new column must be added in both places at
                // the same index.
                DataTable dtCanteenMenuPlatesReservation = new DataTable();
                dtCanteenMenuPlatesReservation.Columns.Add("id", typeof(string));
                dtCanteenMenuPlatesReservation.Columns.Add("date", typeof(string));
                dtCanteenMenuPlatesReservation.Columns.Add("weekDay", typeof(string));
                dtCanteenMenuPlatesReservation.Columns.Add("submenuNumber", typeof(string));
                dtCanteenMenuPlatesReservation.Columns.Add("plates", typeof(string));
                dtCanteenMenuPlatesReservation.Columns.Add("idCanteenPlates", typeof(string));
                dtCanteenMenuPlatesReservation.Columns.Add("reserved", typeof(bool));
                dtCanteenMenuPlatesReservation.Columns.Add("reservation", typeof(string));
                dtCanteenMenuPlatesReservation.Columns.Add("onlyOnePlateType", typeof(bool));
                dtCanteenMenuPlatesReservation.Columns.Add("allowSelectIndividualPlates", typeof(bool));
                dtCanteenMenuPlatesReservation.Columns.Add("reservationsNeedToBeInWeekBefore", typeof(bool));
                dtCanteenMenuPlatesReservation.Columns.Add("dayOfWeekUntilAllowReservation", typeof(int));
                dtCanteenMenuPlatesReservation.Columns.Add("minNumberDaysToMakeReservation", typeof(int));
                dtCanteenMenuPlatesReservation.Columns.Add("minNumberOfDaysToCancel", typeof(int));
                dtCanteenMenuPlatesReservation.Columns.Add("startTime", typeof(DateTime));
                dtCanteenMenuPlatesReservation.Columns.Add("endTime", typeof(DateTime));
                dtCanteenMenuPlatesReservation.Columns.Add("idCanteenMenuReservations", typeof(string));
                dtCanteenMenuPlatesReservation.Columns.Add("platesType", typeof(string));
                dtCanteenMenuPlatesReservation.Columns.Add("checkIn", typeof(bool));

                // rows loaded
                if (dtCanteenMenuPlates.Rows.Count > 0)
                {
                    // The menu settings are read once from the first row; this is valid because
                    // the query joins every plate to the one requested CanteenMenu.
                    bool onlyOnePlateType = Convert.ToBoolean(dtCanteenMenuPlates.Rows[0]["onlyOnePlateType"]);
                    bool allowSelectIndividualPlates = Convert.ToBoolean(dtCanteenMenuPlates.Rows[0]["allowSelectIndividualPlates"]);
                    bool reservationsNeedToBeInWeekBefore = Convert.ToBoolean(dtCanteenMenuPlates.Rows[0]["reservationsNeedToBeInWeekBefore"]);
                    int dayOfWeekUntilAllowReservation = Convert.ToInt32(dtCanteenMenuPlates.Rows[0]["dayOfWeekUntilAllowReservation"]);
                    int minNumberDaysToMakeReservation = Convert.ToInt32(dtCanteenMenuPlates.Rows[0]["minNumberDaysToMakeReservation"]);
                    int minNumberOfDaysToCancel = Convert.ToInt32(dtCanteenMenuPlates.Rows[0]["minNumberOfDaysToCancel"]);
                    DateTime startTime = Convert.ToDateTime(dtCanteenMenuPlates.Rows[0]["startTime"]);
                    DateTime endTime = Convert.ToDateTime(dtCanteenMenuPlates.Rows[0]["endTime"]);

                    // With individual plate selection each menu plate gets its own row; otherwise
                    // plates of the same day and submenu are merged into one row further down.
                    if (allowSelectIndividualPlates)
                    {
                        foreach (DataRow dr in dtCanteenMenuPlates.Rows)
                        {
                            // Finds this plate's reservations among the employee's reservations by
                            // menu-plate id; only the first match is used for the id and check-in
                            // state.
                            DataRow[] resultMenuReservations = dtCanteenMenuReservations.Select(string.Format("idCanteenMenuPlates = '{0}'", dr["id"]));

                            bool reservation = resultMenuReservations.Length > 0;
                            // checkIn is false whenever there is no reservation, so the first
                            // reservation row is read only when one exists.
                            bool checkIn = resultMenuReservations.Length > 0 && Convert.ToBoolean(resultMenuReservations[0]["checkIn"]);
                            string idCanteenMenuReservations = resultMenuReservations.Length == 0 ? "" : resultMenuReservations[0]["id"].ToString();

                            DateTime dateCanteenMenuReservations = Convert.ToDateTime(dr["date"]);
                            // The date is kept as a 'yyyy-MM-dd' string, which both fills the date
                            // column and serves as the lookup key when rows are grouped.
                            string dateDC = dateCanteenMenuReservations.ToString("yyyy-MM-dd");

                            // Maps DayOfWeek to its Portuguese weekday name; every DayOfWeek value
                            // has a case, so the name is never left empty.
                            string nameWeekDay = "";
                            switch (dateCanteenMenuReservations.DayOfWeek)
                            {
                                case DayOfWeek.Sunday:
                                    nameWeekDay = "Domingo"; break;
                                case DayOfWeek.Monday:
                                    nameWeekDay = "Segunda-feira"; break;
                                case DayOfWeek.Tuesday:
                                    nameWeekDay = "Terça-feira"; break;
                                case DayOfWeek.Wednesday:
                                    nameWeekDay = "Quarta-feira"; break;
                                case DayOfWeek.Thursday:
                                    nameWeekDay = "Quinta-feira"; break;
                                case DayOfWeek.Friday:
                                    nameWeekDay = "Sexta-feira"; break;
                                case DayOfWeek.Saturday:
                                    nameWeekDay = "Sábado"; break;
                            }

                            // The menu-plate id and any reservation id are wrapped in single
                            // quotes. This matches the quoted, comma-joined form built in grouped
                            // mode, and MakeCanteenMenuReservations strips the quotes again. The
                            // reservation column is always left as an empty string.
                            dtCanteenMenuPlatesReservation.Rows.Add(
                                string.Format("'{0}'", dr["id"].ToString()), // idCanteenMenuPlates
                                dateDC, // date canteen menu
                                nameWeekDay, // week day
                                dr["submenuNumber"].ToString(), // submenuNumber
                                dr["plate"].ToString(), // plate
                                dr["idCanteenPlates"].ToString(), // idCanteenPlates
                                reservation, // there is reservation
                                "", // mark that correspond with reservation -> empty
                                onlyOnePlateType, // onlyOnePlateType
                                allowSelectIndividualPlates, // allowSelectIndividualPlates
                                reservationsNeedToBeInWeekBefore, // reservationsNeedToBeInWeekBefore
                                dayOfWeekUntilAllowReservation, // dayOfWeekUntilAllowReservation
                                minNumberDaysToMakeReservation, // minNumberDaysToMakeReservation
                                minNumberOfDaysToCancel, // minNumberOfDaysToCancel
                                startTime, // startTime canteen
                                endTime, // endTime canteen
                                idCanteenMenuReservations != "" ? "'" + idCanteenMenuReservations + "'" : idCanteenMenuReservations, // idCanteenMenuReservations
                                dr["plateType"].ToString(), // platesType
                                checkIn // checkIn reservation
                            );
                        }
                    }
                    else
                    {
                        // Grouped mode: the first plate of a date and submenu creates the row, and
                        // each later plate is appended to that row.
                        foreach (DataRow dr in dtCanteenMenuPlates.Rows)
                        {
                            DataRow[] resultMenuReservations = dtCanteenMenuReservations.Select(string.Format("idCanteenMenuPlates = '{0}'", dr["id"]));

                            bool reservation = resultMenuReservations.Length > 0;
                            bool checkIn = resultMenuReservations.Length > 0 && Convert.ToBoolean(resultMenuReservations[0]["checkIn"]);
                            string idCanteenMenuReservations = resultMenuReservations.Length == 0 ? "" : resultMenuReservations[0]["id"].ToString();

                            DateTime dateCanteenMenuReservations = Convert.ToDateTime(dr["date"]);
                            string dateDC = dateCanteenMenuReservations.ToString("yyyy-MM-dd");

                            // Looks for a row already built for this date and submenu. For
                            // example, two plates on the same date in submenu 1 give one row, and
                            // a plate in submenu 2 starts a second row.
                            DataRow[] dtDay = dtCanteenMenuPlatesReservation.Select(string.Format("date = '{0}' AND submenuNumber = '{1}'", dateDC, dr["submenuNumber"]));
                            if (dtDay.Length == 0)
                            {
                                string nameWeekDay = "";
                                switch (dateCanteenMenuReservations.DayOfWeek)
                                {
                                    case DayOfWeek.Sunday:
                                        nameWeekDay = "Domingo"; break;
                                    case DayOfWeek.Monday:
                                        nameWeekDay = "Segunda-feira"; break;
                                    case DayOfWeek.Tuesday:
                                        nameWeekDay = "Terça-feira"; break;
                                    case DayOfWeek.Wednesday:
                                        nameWeekDay = "Quarta-feira"; break;
                                    case DayOfWeek.Thursday:
                                        nameWeekDay = "Quinta-feira"; break;
                                    case DayOfWeek.Friday:
                                        nameWeekDay = "Sexta-feira"; break;
                                    case DayOfWeek.Saturday:
                                        nameWeekDay = "Sábado"; break;
                                }

                                // Only the first plate of a group sets reserved and checkIn.
                                // Reservations on later plates of the group add only to the
                                // idCanteenMenuReservations list.
                                dtCanteenMenuPlatesReservation.Rows.Add(
                                    string.Format("'{0}'", dr["id"].ToString()), // idCanteenMenuPlates
                                    dateDC, // date canteen menu
                                    nameWeekDay, // week day
                                    dr["submenuNumber"].ToString(), // submenuNumber
                                    dr["plate"].ToString(), // plate
                                    dr["idCanteenPlates"].ToString(), // idCanteenPlates
                                    reservation, // there is reservation
                                    "", // mark that correspond with reservation -> empty
                                    onlyOnePlateType, // onlyOnePlateType
                                    allowSelectIndividualPlates, // allowSelectIndividualPlates
                                    reservationsNeedToBeInWeekBefore, // reservationsNeedToBeInWeekBefore
                                    dayOfWeekUntilAllowReservation, // dayOfWeekUntilAllowReservation
                                    minNumberDaysToMakeReservation, // minNumberDaysToMakeReservation
                                    minNumberOfDaysToCancel, // minNumberOfDaysToCancel
                                    startTime, // startTime canteen
                                    endTime, // endTime canteen
                                    idCanteenMenuReservations != "" ? "'" + idCanteenMenuReservations + "'" : idCanteenMenuReservations, // idCanteenMenuReservations
                                    dr["plateType"].ToString(), // platesType
                                    checkIn // checkIn reservation
                                );
                            }
                            else
                            {
                                // Appends this plate to the group's lists. For example, ids 'a'
                                // then b give "'a','b'" with each id quoted. Plate names are
                                // joined with ", ", and plate ids are joined with "," without
                                // quotes.
                                dtDay[0]["id"] = string.Format("{0},'{1}'", dtDay[0]["id"], dr["id"]);
                                dtDay[0]["plates"] = string.Format("{0}, {1}", dtDay[0]["plates"], dr["plate"]);
                                dtDay[0]["platesType"] = string.Format("{0}, {1}", dtDay[0]["platesType"], dr["plateType"]);
                                dtDay[0]["idCanteenPlates"] = string.Format("{0},{1}", dtDay[0]["idCanteenPlates"], dr["idCanteenPlates"]);
                                // A reservation id is appended only when this plate has one. If
                                // the row's list is still empty it starts as "'r2'"; otherwise
                                // ",'r2'" is added to the end. A plate with no reservation leaves
                                // the list as it is.
                                dtDay[0]["idCanteenMenuReservations"] = idCanteenMenuReservations != "" ? (dtDay[0]["idCanteenMenuReservations"].ToString() != "" ? string.Format("{0},'{1}'", dtDay[0]["idCanteenMenuReservations"], idCanteenMenuReservations) : "'" + idCanteenMenuReservations + "'" ) : dtDay[0]["idCanteenMenuReservations"];
                            }
                        }
                    }
                }

                // Returned whether or not any rows were added.
                return dtCanteenMenuPlatesReservation;
            }
            else
            {
                return null;
            }
        }
     
        /// <summary>
        /// Checks the booking deadline and existing bookings, then inserts one reservation per
        /// menu-plate id in idCanteenMenuPlates. It returns -2 when the deadline has passed and -3
        /// when a plate of the same type is already booked that day. It returns -4 when, without
        /// individual selection, any booking exists that day, and -1 on any exception. Otherwise it
        /// returns the value of ExecuteScalar for the inserts.
        /// </summary>
        public int MakeCanteenMenuReservations(string idEmployees, string idCanteenMenuPlates, DateTime dateReservation, bool onlyOnePlateType, bool allowSelectIndividualPlates, bool reservationsNeedToBeInWeekBefore, int dayOfWeekUntilAllowReservation, int minNumberDaysToMakeReservation, DateTime startTime)
        {
            try
            {
                // The week-before rule takes precedence; the minimum-days rule is checked only
                // when it is off.
                if (reservationsNeedToBeInWeekBefore)
                {
                    // verificar se o que está a reservar é da semana a seguir, caso esteja confirmar se já ultrapassou esse dia condição (senão lançar erro)
                    DateTime dateLimit = dateReservation.AddDays(-(int)dateReservation.DayOfWeek);

                    // AddDays(-(int)DayOfWeek) moved back to the Sunday of the reservation's week,
                    // because Sunday is 0. Going back 7 days reaches the previous Sunday, and
                    // adding dayOfWeekUntilAllowReservation reaches the deadline day. For example,
                    // a Wednesday reservation (3) goes back to Sunday, then to the previous
                    // Sunday. With a value of 4 the deadline is the previous Thursday.
                    dateLimit = dateLimit.AddDays(-7); // previous week
                    dateLimit = dateLimit.AddDays(dayOfWeekUntilAllowReservation); // end day to do reservation

                    // create limit datetime
                    dateLimit = new DateTime(dateLimit.Year, dateLimit.Month, dateLimit.Day, startTime.Hour, startTime.Minute, startTime.Second);

                    // check if is valid date
                    if (DateTime.Now > dateLimit)
                    {
                        // The deadline uses startTime's clock time and replaces any time on
                        // dateReservation; once the current local time is past it, nothing is
                        // inserted.
                        return -2;
                    }        
                }
                else if (minNumberDaysToMakeReservation >= 0)
                {
                    // verificar se existe X dias de diferença
                    DateTime limitMakeReservation = dateReservation.AddDays(-minNumberDaysToMakeReservation);
                    // The deadline is N days before the reservation at startTime's clock time. For
                    // example, N = 2 for a Friday reservation with startTime 12:00 gives Wednesday
                    // at 12:00. A negative N skips the check entirely, and N = 0 makes the
                    // deadline the reservation day itself.
                    limitMakeReservation = new DateTime(limitMakeReservation.Year, limitMakeReservation.Month, limitMakeReservation.Day, startTime.Hour, startTime.Minute, startTime.Second);

                    // check if is valid date
                    if (DateTime.Now > limitMakeReservation)
                    {
                        return -2;
                    }
                }

                // One timestamp is taken for all inserted rows, so every plate of a single booking
                // shares the same createdAt. GetListCanteenMenuReservations relies on this when it
                // groups plates in non-individual mode.
                string currentDateDB = Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false);

                if (allowSelectIndividualPlates)
                {
                    // ver se tem pratos marcados...
                    if (onlyOnePlateType)
                    {
                        // ver se já tem alguma reservação no dia certo e de pratos do mesmo tipo
                        DataTable dtCanteenMenuReservations = GetFromDBDataTable(@"SELECT * 
                        FROM CanteenMenuReservations cmr
                        WHERE cmr.deletedAt IS NULL AND cmr.idEmployees = '" + EscapeSqlLiteral(idEmployees) + "' AND cmr.dateReservation = '" + Conversions.DateTimeToString(dateReservation.Date, "yyyy-MM-dd HH:mm:ss") + @"' AND canceled = 'False'
                        AND cmr.idCanteenMenuPlates in (
                            SELECT id FROM CanteenMenuPlates cmp  WHERE cmp.deletedAt IS NULL AND cmp.date = '" + Conversions.DateTimeToString(dateReservation.Date, "yyyy-MM-dd HH:mm:ss") + @"' AND cmp.idCanteenPlates in (
	                            SELECT cp.id FROM CanteenPlates cp WHERE cp.deletedAt IS NULL AND cp.idCanteenPlatesType in 
                                (
		                            SELECT cp2.idCanteenPlatesType FROM CanteenPlates cp2 WHERE cp2.deletedAt IS NULL AND cp2.id in 
		                            (
			                            SELECT cmp2.idCanteenPlates FROM CanteenMenuPlates cmp2 WHERE cmp2.id = '" + idCanteenMenuPlates.Replace("'", "") + @"'
		                            ) 
	                            )
                            )
                        )", 0);

                        // The query above finds the plate type of the chosen menu plate. It then
                        // looks for any non-cancelled reservation by this employee on the same
                        // date whose menu plate on that date has a plate of that type. Any match
                        // blocks the booking with -3.
                        if (dtCanteenMenuReservations != null && dtCanteenMenuReservations.Rows.Count > 0)
                        {
                            return -3;
                        }
                    }
                  
                    string query = "";
                    // Accepts the quoted list produced by GetCanteenMenuReservations. For example,
                    // "'a','b'" becomes "a,b" and then two ids, giving two INSERT statements.
                    string[] ids = idCanteenMenuPlates.Replace("'", "").Split(',');
                    foreach (string id in ids)
                    {
                        // Each reservation gets a new Guid as its id and is stored as not
                        // cancelled. Its dateReservation is the reservation day at midnight, which
                        // matches the equality checks in the duplicate queries.
                        query += string.Format(@"INSERT INTO CanteenMenuReservations (id, idCanteenMenuPlates, idEmployees, dateReservation, canceled, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}', '0', '{4}')",
                                    Guid.NewGuid(),
                                    id,
                                    EscapeSqlLiteral(idEmployees),
                                    Conversions.DateTimeToString(dateReservation.Date, "yyyy-MM-dd HH:mm:ss"),
                                    currentDateDB);
                    }

                    if (query != "")
                    {
                        // All INSERT statements are concatenated and sent as one batch in a single
                        // ExecuteScalar call.
                        return base.ExecuteScalar(query);
                    }
                }
                else
                {
                    // ver se já tem alguma reservação no dia certo
                    DataTable dtCanteenMenuReservations = GetFromDBDataTable(@"SELECT * 
                        FROM CanteenMenuReservations cmr
                        WHERE cmr.deletedAt IS NULL AND cmr.idEmployees = '" + EscapeSqlLiteral(idEmployees) + "' AND cmr.dateReservation = '" + Conversions.DateTimeToString(dateReservation.Date, "yyyy-MM-dd HH:mm:ss") + @"' AND canceled = 'False'
                        ", 0);

                    // Without individual selection, only one booking per employee per day is
                    // allowed. The check covers every menu, since the query filters only on
                    // employee, date and cancelled state.
                    if (dtCanteenMenuReservations != null && dtCanteenMenuReservations.Rows.Count > 0)
                    {
                        return -4;
                    }

                    // só faz reservação dos pratos selecionados
                    string query = "";
                    // Same id handling as in the individual branch: quotes are removed and each
                    // comma-separated id becomes one INSERT.
                    string[] ids = idCanteenMenuPlates.Replace("'", "").Split(',');
                    foreach (string id in ids)
                    {
                        query += string.Format(@"INSERT INTO CanteenMenuReservations (id, idCanteenMenuPlates, idEmployees, dateReservation, canceled, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}', '0', '{4}')",
                                   Guid.NewGuid(),
                                   id,
                                   EscapeSqlLiteral(idEmployees),
                                   Conversions.DateTimeToString(dateReservation.Date, "yyyy-MM-dd HH:mm:ss"),
                                   currentDateDB);
                    }

                    if (query != "")
                    {
                        return base.ExecuteScalar(query);
                    }
                }
            }
            catch(Exception e)
            {
                // Any failure in the checks or the inserts is logged with its message and reported
                // as -1 rather than thrown.
                AppLog.Log.Error("Error make canteen menu reservation: " + e.Message, e);
                return -1;
            }

            return 1;
        }
       
        /// <summary>
        /// Delete canteen menu reservation
        /// </summary>
        /// <param name="listIds"> ID's CanteenMenuReservations</param>
        public int DeleteCanteenMenuReservations(string listIds, DateTime dateReservation, bool reservationsNeedToBeInWeekBefore, int dayOfWeekUntilAllowReservation, int minNumberOfDaysToCancel, DateTime startTime)
        {
            // Applies the same deadline rules as MakeCanteenMenuReservations, using
            // minNumberOfDaysToCancel instead of the booking minimum. It returns -2 when the
            // deadline has passed. There is no try/catch, so database errors propagate to the
            // caller.
            if (reservationsNeedToBeInWeekBefore)
            {
                // verificar se o que está a reservar é da semana a seguir, caso esteja confirmar se já ultrapassou esse dia condição (senão lançar erro)
                DateTime dateLimit = dateReservation.AddDays(-(int)dateReservation.DayOfWeek);

                dateLimit = dateLimit.AddDays(-7); // previous week
                dateLimit = dateLimit.AddDays(dayOfWeekUntilAllowReservation); // end day to do reservation

                // create limit datetime
                dateLimit = new DateTime(dateLimit.Year, dateLimit.Month, dateLimit.Day, startTime.Hour, startTime.Minute, startTime.Second);

                // check if is valid date
                if (DateTime.Now > dateLimit)
                {
                    return -2;
                }
            }
            else if (minNumberOfDaysToCancel >= 0)
            {
                // For example, minNumberOfDaysToCancel = 1 for a Thursday reservation with
                // startTime 12:00 allows cancelling until Wednesday at 12:00. A negative value
                // disables the check.
                DateTime dateMin = dateReservation.AddDays(-minNumberOfDaysToCancel);
                dateMin = new DateTime(dateMin.Year, dateMin.Month, dateMin.Day, startTime.Hour, startTime.Minute, startTime.Second);

                // check if is valid date
                if (DateTime.Now > dateMin)
                {
                    return -2;
                }
            }

            // Cancelling is a soft update that sets canceled, dateCancel and updatedAt to now for
            // every id in listIds. The list is passed through QuoteSqlList before being placed in
            // the IN clause.
            string query = "SET DATEFORMAT ymd UPDATE CanteenMenuReservations SET canceled = 'true', dateCancel = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "', updatedAt = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "' WHERE id in (" + QuoteSqlList(listIds) + ")";
            return base.ExecuteScalar(query);
        }

        /// <summary>
        /// Lists the reservations of a menu in a date range with employee number and name. The rows
        /// are merged per booking so that each output row can carry several plates and reservation
        /// ids. Returns null when the query yields no table.
        /// </summary>
        public DataTable GetListCanteenMenuReservations(string idCanteenMenu, DateTime startDate, DateTime endDate, int option)
        {
            string select = "";
            // option 1 gives open bookings (not cancelled, not checked in), 2 cancelled, 3 checked
            // in, and 4 all not cancelled. Any other value adds no filter, so every reservation in
            // the range is listed.
            if (option == 1)
            {
                select = "AND cmr.canceled = 'False' AND checkIn = 'False'";
            }
            else if (option == 2)
            {
                select = "AND cmr.canceled = 'True'";
            }
            else if (option == 3)
            {
                select = "AND cmr.canceled = 'False' AND checkIn = 'True'";
            }
            else if (option == 4)
            {
                select = "AND cmr.canceled = 'False'";
            }

            // Obtem os dados das refeições (obter os dados das refeições que tiverem em uma lista de pratos caso esta tenha que ser individual ou seja a reservação de uma refeição para um utilizador)    
            var queryCanteenMenu = @"SET DATEFORMAT ymd 
            SELECT e.number, e.name, cp.name as plate, cmp.submenuNumber, cm.allowSelectIndividualPlates, cmr.*, cmp.idCanteenPlates
            FROM CanteenMenuReservations cmr, Employees e, CanteenMenuPlates cmp, CanteenPlates cp, CanteenMenu cm
            WHERE cmr.deletedAt IS NULL AND e.deletedAt IS NULL AND cmp.deletedAt IS NULL AND cp.deletedAt IS NULL AND cm.deletedAt IS NULL
            AND cmr.idEmployees = e.idEmployees AND cmp.id = cmr.idCanteenMenuPlates AND cp.id = cmp.idCanteenPlates AND cm.id = cmp.idCanteenMenu
            AND cmp.idCanteenMenu = '" + EscapeSqlLiteral(idCanteenMenu) + "' AND dateReservation BETWEEN '" + Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss") + "' AND '" + Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss") + @"'
            " + select + @"
            ORDER BY cmr.dateReservation, cmr.createdAt ";
            // Rows arrive ordered by reservation date and then createdAt, which sets the order of
            // the merged plate lists.
            DataTable canteenMenuReservationOriginal = GetFromDBDataTable(queryCanteenMenu, 0);

            // Cria a tabela de resultado, preenchida dentro do loop
            DataTable canteenMenuReservation = new DataTable();
            // Column order must match the positional values of the two Rows.Add calls below.
            canteenMenuReservation.Columns.Add("idCanteenMenuReservations", typeof(string));
            canteenMenuReservation.Columns.Add("number", typeof(string));
            canteenMenuReservation.Columns.Add("name", typeof(string));
            canteenMenuReservation.Columns.Add("dateReservation", typeof(string));
            canteenMenuReservation.Columns.Add("weekDay", typeof(string));
            canteenMenuReservation.Columns.Add("plates", typeof(string));
            canteenMenuReservation.Columns.Add("createdAt", typeof(string));
            canteenMenuReservation.Columns.Add("canceled", typeof(bool));
            canteenMenuReservation.Columns.Add("dateCancel", typeof(string));
            canteenMenuReservation.Columns.Add("checkIn", typeof(bool));
            canteenMenuReservation.Columns.Add("dateCheckIn", typeof(string));
            canteenMenuReservation.Columns.Add("idCanteenPlates", typeof(string));

            // An empty query result gives the empty table with columns, while a null result gives
            // null.
            if (canteenMenuReservationOriginal != null)
            { 
                if (canteenMenuReservationOriginal.Rows.Count > 0)
                {
                    // The selection mode comes from the first row; it is a menu setting and the
                    // query is limited to one menu.
                    bool allowSelectIndividualPlates = Convert.ToBoolean(canteenMenuReservationOriginal.Rows[0]["allowSelectIndividualPlates"]);

                    if (allowSelectIndividualPlates)
                    {
                        // Individual mode merges all rows of one employee and day that share the
                        // same cancelled and check-in state. For example, two open plates and one
                        // checked-in plate for the same day give two output rows.
                        foreach (DataRow dr in canteenMenuReservationOriginal.Rows)
                        {
                            string number = dr["number"].ToString(); // empregado
                            string id = dr["id"].ToString();
                            string idCanteenPlates = dr["idCanteenPlates"].ToString();
                            bool canceled = Convert.ToBoolean(dr["canceled"]);
                            bool checkIn = Convert.ToBoolean(dr["checkIn"]);
                            DateTime dateReservation = Convert.ToDateTime(dr["dateReservation"]);
                            string dr_date = dateReservation.ToString("yyyy-MM-dd");

                            // DataTable.Select compares the bool columns with 'True' or 'False',
                            // which is how bool values are formatted into the filter string.
                            DataRow[] dtDay = canteenMenuReservation.Select(string.Format("number = '{0}' AND dateReservation = '{1}' AND canceled = '{2}' AND checkIn = '{3}' ", number, dr_date, canceled, checkIn));
                            if (dtDay.Length == 0)
                            {
                                string nameWeekDay = "";
                                switch (dateReservation.DayOfWeek)
                                {
                                    case DayOfWeek.Sunday:
                                        nameWeekDay = "Domingo"; break;
                                    case DayOfWeek.Monday:
                                        nameWeekDay = "Segunda-feira"; break;
                                    case DayOfWeek.Tuesday:
                                        nameWeekDay = "Terça-feira"; break;
                                    case DayOfWeek.Wednesday:
                                        nameWeekDay = "Quarta-feira"; break;
                                    case DayOfWeek.Thursday:
                                        nameWeekDay = "Quinta-feira"; break;
                                    case DayOfWeek.Friday:
                                        nameWeekDay = "Sexta-feira"; break;
                                    case DayOfWeek.Saturday:
                                        nameWeekDay = "Sábado"; break;
                                }

                                // se não existe add
                                canteenMenuReservation.Rows.Add(id, number, dr["name"].ToString(), dr_date, nameWeekDay, dr["plate"].ToString(), Convert.ToDateTime(dr["createdAt"]).ToString("yyyy-MM-dd HH:mm:ss"), canceled, canceled ? Convert.ToDateTime(dr["dateCancel"]).ToString("yyyy-MM-dd HH:mm:ss") : "", checkIn, checkIn ? Convert.ToDateTime(dr["dateCheckIn"]).ToString("yyyy-MM-dd HH:mm:ss") : "", idCanteenPlates);
                            }
                            else
                            {
                                 // se já existe concatenar o plate
                                 dtDay[0]["idCanteenMenuReservations"] = string.Format("{0},{1}", dtDay[0]["idCanteenMenuReservations"], id);
                                 // The reservation ids are joined with "," and no quotes. This
                                 // list is the form that ConfirmCanteenMenuReservations and
                                 // DeleteCanteenMenuReservations accept as listIds.
                                 dtDay[0]["plates"] = string.Format("{0}, {1}", dtDay[0]["plates"], dr["plate"]);                                 
                            }
                        }
                    }
                    else
                    {
                        // Non-individual mode groups rows by employee, day and createdAt. This
                        // rebuilds the set of plates inserted by one MakeCanteenMenuReservations
                        // call, since those rows share one timestamp.
                        foreach (DataRow dr in canteenMenuReservationOriginal.Rows)
                        {
                            string number = dr["number"].ToString(); // empregado
                            string id = dr["id"].ToString();
                            string idCanteenPlates = dr["idCanteenPlates"].ToString();
                            bool canceled = Convert.ToBoolean(dr["canceled"]);
                            bool checkIn = Convert.ToBoolean(dr["checkIn"]);
                            DateTime dateReservation = Convert.ToDateTime(dr["dateReservation"]);
                            string dr_date = dateReservation.ToString("yyyy-MM-dd");
                            // createdAt is compared at second precision through the 'yyyy-MM-dd
                            // HH:mm:ss' string, and the same string is stored in the output
                            // column.
                            DateTime dt_date = Convert.ToDateTime(dr["createdAt"]);
                            string dt_date1 = dt_date.ToString("yyyy-MM-dd HH:mm:ss");

                            // The cancelled and check-in values and their times are taken from the
                            // first row of each group; later rows add only their plate and id.
                            DataRow[] dtDay = canteenMenuReservation.Select("number = '" + number + "' AND dateReservation = '" + dr_date + "' AND createdAt = '" + dt_date1 + "'");
                            if (dtDay.Length == 0)
                            {
                                string nameWeekDay = "";
                                switch (dateReservation.DayOfWeek)
                                {
                                    case DayOfWeek.Sunday:
                                        nameWeekDay = "Domingo"; break;
                                    case DayOfWeek.Monday:
                                        nameWeekDay = "Segunda-feira"; break;
                                    case DayOfWeek.Tuesday:
                                        nameWeekDay = "Terça-feira"; break;
                                    case DayOfWeek.Wednesday:
                                        nameWeekDay = "Quarta-feira"; break;
                                    case DayOfWeek.Thursday:
                                        nameWeekDay = "Quinta-feira"; break;
                                    case DayOfWeek.Friday:
                                        nameWeekDay = "Sexta-feira"; break;
                                    case DayOfWeek.Saturday:
                                        nameWeekDay = "Sábado"; break;
                                }

                                // se não existe add
                                canteenMenuReservation.Rows.Add(id, number, dr["name"].ToString(), dr_date, nameWeekDay, dr["plate"].ToString(), dt_date1, canceled, canceled ? Convert.ToDateTime(dr["dateCancel"]).ToString("yyyy-MM-dd HH:mm:ss") : "", checkIn, checkIn ? Convert.ToDateTime(dr["dateCheckIn"]).ToString("yyyy-MM-dd HH:mm:ss") : "", idCanteenPlates);
                            }
                            else
                            {
                                // se já existe concatenar o plate
                                dtDay[0]["plates"] = string.Format("{0}, {1}", dtDay[0]["plates"], dr["plate"]);
                                dtDay[0]["idCanteenMenuReservations"] = string.Format("{0},{1}", dtDay[0]["idCanteenMenuReservations"], id);
                            }
                        }
                    }
                 
                }
                // Cancel and check-in times are formatted only when their flag is set and are
                // empty strings otherwise.
                return canteenMenuReservation;
            }
            else
            {
                return null;
            }
        }
      
        /// <summary>
        /// Marks every reservation in listIds as checked in now and updates updatedAt. No deadline
        /// or cancelled state is checked.
        /// </summary>
        public int ConfirmCanteenMenuReservations(string listIds)
        {
            string query = "SET DATEFORMAT ymd UPDATE CanteenMenuReservations SET checkIn = 'true', dateCheckIn = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "', updatedAt = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "' WHERE id in (" + QuoteSqlList(listIds) + ")";
            return base.ExecuteScalar(query); 
        }

        /// <summary>
        /// Counts reservations per plate name and reservation date for a menu and range, using the
        /// same option filter as GetListCanteenMenuReservations. The weekDay and date values are
        /// filled in afterwards.
        /// </summary>
        public DataTable GetCanteenMenuReservationsPlates(string idCanteenMenu, DateTime startDate, DateTime endDate, int option)
        {
            string select = "";
            if (option == 1)
            {
                select = "AND cmr.canceled = 'False' AND checkIn = 'False'";
            }
            else if (option == 2)
            {
                select = "AND cmr.canceled = 'True'";
            }
            else if (option == 3)
            {
                select = "AND cmr.canceled = 'False' AND checkIn = 'True'";
            }
            else if (option == 4)
            {
                select = "AND cmr.canceled = 'False'";
            }

            // Obtem os dados das refeições (obter os dados das refeições que tiverem em uma lista de pratos caso esta tenha que ser individual ou seja a reservação de uma refeição para um utilizador)    
            var queryCanteenMenu = @"SET DATEFORMAT ymd 
            SELECT COUNT(*) as total, cp.name as plate, cmr.dateReservation, '' as weekDay, '' as date
            FROM CanteenMenuReservations cmr, Employees e, CanteenMenuPlates cmp, CanteenPlates cp, CanteenMenu cm
            WHERE cmr.deletedAt IS NULL AND e.deletedAt IS NULL AND cmp.deletedAt IS NULL AND cp.deletedAt IS NULL AND cm.deletedAt IS NULL
            AND cmr.idEmployees = e.idEmployees AND cmp.id = cmr.idCanteenMenuPlates AND cp.id = cmp.idCanteenPlates AND cm.id = cmp.idCanteenMenu
            AND cmp.idCanteenMenu = '" + EscapeSqlLiteral(idCanteenMenu) + "' AND dateReservation BETWEEN '" + Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss") + "' AND '" + Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss") + @"'
            " + select + @"
            GROUP BY cp.name, cmr.dateReservation
            ORDER BY cmr.dateReservation, cp.name; ";
            // GROUP BY uses the plate name, so different plates with the same name are counted
            // together on a day.
            DataTable canteenMenuReservationOriginal = GetFromDBDataTable(queryCanteenMenu, 0);

            if (canteenMenuReservationOriginal != null)
            {
                // The weekDay and date columns start as empty string literals from the query and
                // are overwritten in place. The returned table is therefore the query's own table.
                foreach (DataRow dr in canteenMenuReservationOriginal.Rows)
                {
                    DateTime dt_date = Convert.ToDateTime(dr["dateReservation"]);
                    string dt_date1 = dt_date.ToString("yyyy-MM-dd");

                    string nameWeekDay = "";
                    switch (dt_date.DayOfWeek)
                    {
                        case DayOfWeek.Sunday:
                            nameWeekDay = "Domingo"; break;
                        case DayOfWeek.Monday:
                            nameWeekDay = "Segunda-feira"; break;
                        case DayOfWeek.Tuesday:
                            nameWeekDay = "Terça-feira"; break;
                        case DayOfWeek.Wednesday:
                            nameWeekDay = "Quarta-feira"; break;
                        case DayOfWeek.Thursday:
                            nameWeekDay = "Quinta-feira"; break;
                        case DayOfWeek.Friday:
                            nameWeekDay = "Sexta-feira"; break;
                        case DayOfWeek.Saturday:
                            nameWeekDay = "Sábado"; break;
                    }

                    dr["weekDay"] = nameWeekDay;
                    dr["date"] = dt_date1;
                }
            }

            // A null query result is returned as null, and an empty one is returned with no rows
            // changed.
            return canteenMenuReservationOriginal;
        }
        
        /// <summary>
        /// Returns users joined to their employee records where the employee is enabled and
        /// typeOfApproval is 0, 3 or 4. The employee's name is exposed as employeeName beside the
        /// columns from the asterisk.
        /// </summary>
        public DataTable GetAllUsersEnable()
        {
            var select = @"SET DATEFORMAT ymd 
            SELECT *, e.name as employeeName
            FROM Users as u, Employees as e 
            WHERE e.idEmployees = u.idEmployees AND u.deletedAt IS NULL AND e.deletedAt IS NULL AND e.enable = 'True' AND e.typeOfApproval IN (0, 3, 4) ";
            return GetFromDBDataTable(select, 0);
        }        
        
        /// <summary>
        /// Returns the user's pending commands (done = 0) whose type is the identifier in
        /// AppIdentifiers.idCommandsImportMobileMovements.
        /// </summary>
        public DataTable GetCommandImportMobileMovements(string idUsers)
        {
            var select = string.Format(@"SET DATEFORMAT ymd 
            SELECT *
            FROM CommandsDevices cd
            WHERE cd.deletedAt IS NULL AND cd.done = 0  AND idCommandsDevicesType = '{0}' AND idUsers = '{1}' ", AppIdentifiers.idCommandsImportMobileMovements, EscapeSqlLiteral(idUsers));
            return GetFromDBDataTable(select, 0);
        }
        
        /// <summary>
        /// Checks in one reservation, or cancels it when confirm is false, and returns a newly
        /// generated Guid string when ExecuteScalar gives a value of 0 or more. Otherwise it
        /// returns "-1". The Guid is not part of the query. The cancel branch applies none of the
        /// deadline rules that DeleteCanteenMenuReservations enforces.
        /// </summary>
        public string ConfirmCanteenMenuReservation(string idEmployee, string id, string dateReservation, bool confirm)
        {
            string autoNumber = Guid.NewGuid().ToString();

            string query = string.Format(@"SET DATEFORMAT ymd 
            UPDATE [CanteenMenuReservations] SET checkIn = '{0}', dateCheckIn = '{1}', updatedAt = '{2}' 
            WHERE idEmployees = '{3}' AND id = '{4}'", true, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), EscapeSqlLiteral(idEmployee), EscapeSqlLiteral(id));

            // The check-in statement is replaced rather than combined, so a call either checks in
            // or cancels, never both.
            if (!confirm)
            {
                query = string.Format(@"SET DATEFORMAT ymd 
                          UPDATE [CanteenMenuReservations] SET canceled = '{0}', dateCancel = '{1}' , updatedAt = '{2}' 
                          WHERE idEmployees = '{3}' AND id = '{4}'", true, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), EscapeSqlLiteral(idEmployee), EscapeSqlLiteral(id));
            }

            // Both idEmployees and id must match, so an id belonging to another employee changes
            // no rows.
            if (ExecuteScalar(query) >= 0)
            {
                return autoNumber;
            }

            return "-1";
        }
        
        /// <summary>
        /// Returns the non-deleted zones linked to the given employee.
        /// </summary>
        public DataTable GetZonesByIdEmployees(string idEmployees)
        {
            var select = @"SET DATEFORMAT ymd 
            SELECT *
            FROM Zones z
            WHERE z.deletedAt IS NULL AND z.idEmployees = '" + EscapeSqlLiteral(idEmployees) + @"'  ";
            return GetFromDBDataTable(select, 0);
        }
        
        /// <summary>
        /// Returns the non-deleted task records linked to the given employee.
        /// </summary>
        public DataTable GetTasksByIdEmployees(string idEmployees)
        {
            var select = @"SET DATEFORMAT ymd 
            SELECT *
            FROM TaskManagement 
            WHERE deletedAt IS NULL AND idEmployees = '" + EscapeSqlLiteral(idEmployees) + @"'  ";
            return GetFromDBDataTable(select, 0);
        }
        
        /// <summary>
        /// With no list, or an empty one, every non-deleted document type is returned; otherwise
        /// only the listed ids are returned after passing through QuoteSqlList. Results are ordered
        /// by name.
        /// </summary>
        public DataTable GetAllDocumentsType(string listIdDocumentsType = "")
        {
            string whereId = string.IsNullOrEmpty(listIdDocumentsType) ? "" : " AND id in (" + QuoteSqlList(listIdDocumentsType) + ") ";

            var select = @"SET DATEFORMAT ymd 
            SELECT *
            FROM DocumentsType
            WHERE deletedAt IS NULL " + whereId + @"
            ORDER BY name ";
            return base.GetFromDBDataTable(select, 0);
        }
        
        /// <summary>
        /// Returns the non-deleted document type with the given id, as a table with zero or one
        /// row.
        /// </summary>
        public DataTable GetDocumentsType(string id)
        {
            var select = @"SET DATEFORMAT ymd 
            SELECT *
            FROM DocumentsType
            WHERE deletedAt IS NULL AND id = '" + EscapeSqlLiteral(id) + @"'";
            return base.GetFromDBDataTable(select, 0);
        }
        
        /// <summary>
        /// Inserts a document type with a new Guid as id and the current time as createdAt;
        /// duplicate names are not checked here.
        /// </summary>
        public int AddDocumentsType(string name)
        {
            string query = string.Format(@"SET DATEFORMAT ymd INSERT INTO DocumentsType (id, name, createdAt) VALUES ('{0}', '{1}', '{2}') ", Guid.NewGuid(), EscapeSqlLiteral(name), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            return base.ExecuteScalar(query);
        }
        
        /// <summary>
        /// Renames a document type and sets updatedAt. The update does not filter on deletedAt, so
        /// soft-deleted rows are changed too.
        /// </summary>
        public int UpdateDocumentsType(string id, string name)
        {
            string query = "SET DATEFORMAT ymd UPDATE DocumentsType SET name = '" + EscapeSqlLiteral(name) + "', updatedAt = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "' WHERE id = '" + EscapeSqlLiteral(id) + "'";
            return base.ExecuteScalar(query); 
        }
        
        /// <summary>
        /// Soft-deletes by setting deletedAt, but only when it is still null, so a repeated delete
        /// keeps the first deletion time and changes no rows.
        /// </summary>
        public int DeleteDocumentsType(string id)
        {
            string query = "SET DATEFORMAT ymd UPDATE DocumentsType SET deletedAt = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "' WHERE deletedAt IS NULL AND id = '" + EscapeSqlLiteral(id) + "'";
            return base.ExecuteScalar(query); 
        }

        /// <summary>
        /// Sets both the username and usernameAD of one user and updates updatedAt.
        /// </summary>
        public int UpdateUserLogin(string idUser, string username, string usernameAD)
        {
            string query = "SET DATEFORMAT ymd UPDATE [Users] SET username = '" + EscapeSqlLiteral(username) + "', usernameAD = '" + EscapeSqlLiteral(usernameAD) + "', updatedAt = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "' WHERE idUsers = '" + EscapeSqlLiteral(idUser) + "'";
            return base.ExecuteScalar(query);
        }
    }
}
