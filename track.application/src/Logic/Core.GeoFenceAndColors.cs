/*
 * Part of the Core class covering the daily work summary and location checks. It finds which
 * configured zone, as a circle or polygon geofence, contains a reported position, optionally
 * limited to the zone's daily hours. It also fills a WorkResumeDto for one day: the meal flag,
 * compensatory break time, how worked time splits into weekly-break, holiday, diurnal-extra and
 * night-extra parts, pending-approval flags, display colours, shown extra hours and night work.
 * All of it reads settings, repositories and CrudService through _logic. DetermineColors reads the
 * flags GetApprovalStatus sets. GetExtraHoursType builds the type list HandleNightWork consumes.
 * CalculateCompensatoryBreakMinutes produces the minutes CalculateCompensatoryBreak applies.
 */
#region library
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Reflection;

using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Dtos;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.application.Services;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.licensing;
using track.infrastructure.logging;

#endregion

namespace track.application.Logic
{
    public partial class Core
    {
        #region [GEO FENCE]

        ///<summary>
        ///Verifica se localização encontra-se dentro de algum polígono cadastrado
        ///</summary>
        public string CheckActualEmployeeZone(String idEmployee, String latitude, String longitude, bool checkHour = true)
        {
            // One entry per polygon id; geofence rows that share an id add their coordinates to
            // the same entry.
            var polygons = new List<Objects.Polygons>();
            // The result is a zone id, an empty string when no zone contains the point, or "-1"
            // when a zone matches but the current time is outside its hours.
            var idZone = "";

            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Check actual employee zone: " + latitude + " " + longitude);

            try
            {
                var zonedto = new List<ZoneDto>();
                EmployeeDto employeedto = null;

                // With no employee id every zone is checked and employeedto stays null, so the
                // hours check near the end is skipped.
                if (string.IsNullOrEmpty(idEmployee))
                    zonedto = _logic.CrudService.GetAll<ZoneDto>().ToList();
                else
                {
                    // Guid.Parse throws on a malformed id. The outer catch logs it and the method
                    // returns an empty string.
                    employeedto = _logic.CrudService.Get<EmployeeDto>(Guid.Parse(idEmployee));

                    if (employeedto == null)
                        return idZone;

                    // AllowAllZones equal to 0 limits the search to zones linked to the employee;
                    // any other value searches all zones.
                    if (employeedto.AllowAllZones == 0)
                        zonedto = _logic.ZoneRepository.GetZoneListDtoByEmployee(Guid.Parse(idEmployee));
                    else
                        zonedto = _logic.CrudService.GetAll<ZoneDto>().ToList();
                }

                // Empty coordinates, or the exact text "0", return before any geofence is loaded.
                // Text such as "0.0" does not match this test.
                if (string.IsNullOrEmpty(latitude) || string.IsNullOrEmpty(longitude) || latitude == "0" || longitude == "0")
                    return "";

                foreach (var zone in zonedto)
                {
                    foreach (var geofence in _logic.CrudService.GetByColumn<ZoneGeofenceDto>(zone.IdZones, "IdZones"))
                    {
                        // The first row of a polygon creates the entry and supplies its type and
                        // radius; later rows only append a coordinate. A polygon reached from two
                        // zones keeps the zone of the first row seen.
                        if (!polygons.Where(x => x.idPolygons == geofence.IdPolygons).Any())
                        {
                            polygons.Add(new Objects.Polygons()
                            {
                                idPolygons = geofence.IdPolygons,
                                idZones = geofence.IdZones,
                                type = geofence.Type,
                                coordinates = new List<Objects.Coordinates>(),
                                radius = geofence.Radius.ToString()
                            });

                            polygons.Last().coordinates.Add(new Objects.Coordinates { coordinates = geofence.Coordinates });
                        }
                        else if (polygons.Where(x => x.idPolygons == geofence.IdPolygons).Any())
                        {
                            polygons.FirstOrDefault(x => x.idPolygons == geofence.IdPolygons).coordinates.Add(new track.application.Logic.Objects.Coordinates { coordinates = geofence.Coordinates });
                        }
                    }
                }

                if (polygons.Count > 0)
                {
                    foreach (var gp in polygons)
                    {
                        // The position is converted for each polygon, with 0 passed to
                        // Conversions.GetDouble as its second argument.
                        var lat = Conversions.GetDouble(latitude, 0);
                        var longt = Conversions.GetDouble(longitude, 0);

                        // Only the exact, case-sensitive type "circle" is treated as a circle;
                        // every other type is tested as a polygon.
                        if (gp.type.Equals("circle"))
                        {
                            // A circle's centre is the first coordinate row, read as "lat,lon".
                            // Circles whose row splits into fewer than two parts are skipped.
                            var circleCoordinate = gp.coordinates[0].coordinates.Split(',');

                            if (circleCoordinate.Length < 2)
                                continue;

                            var latCircle = Conversions.GetDouble(circleCoordinate[0].Trim(), 0);
                            var lonCircle = Conversions.GetDouble(circleCoordinate[1].Trim(), 0);
                            var radius = Conversions.GetDouble(gp.radius.Trim(), 0);

                            // The distance is multiplied by 1000 before comparing with the radius.
                            // For example, a distance of 0.2 becomes 200, which is inside a radius
                            // of 250. A point exactly on the edge does not match.
                            if (MathHelper.GetDistance(lat, longt, latCircle, lonCircle) * 1000 < radius)
                            {
                                idZone = gp.idZones.ToString();
                                AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "idZones: " + idZone);
                                // The first containing shape wins, in the order of the zone list
                                // and then of each zone's geofence rows.
                                break;
                            }
                        }
                        else
                        {
                            // Each vertex goes to the same index as its row, with latitude as X
                            // and longitude as Y, both narrowed to float.
                            System.Drawing.PointF[] coordinates = new System.Drawing.PointF[gp.coordinates.Count];
                            coordinates.Initialize();

                            foreach (var c in gp.coordinates)
                            {
                                var coordinate = c.coordinates.Split(',');

                                if (coordinate.Length >= 2)
                                {
                                    var lat1 = Conversions.GetDouble(coordinate[0].Trim(), 0);
                                    var longt1 = Conversions.GetDouble(coordinate[1].Trim(), 0);
                                    coordinates[gp.coordinates.IndexOf(c)] = new System.Drawing.PointF(Convert.ToSingle(lat1), Convert.ToSingle(longt1));
                                }
                            }

                            while (true)
                            {
                                // The position is built as (latitude, longitude) to match the
                                // vertex order above.
                                if (MathHelper.IsCurrentLocationInPolygon(coordinates, new System.Drawing.PointF(Convert.ToSingle(lat), Convert.ToSingle(longt))))
                                {
                                    idZone = gp.idZones.ToString();
                                    AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "idZones: " + idZone);
                                    break;
                                }

                                break;
                            }

                            // A polygon match ends the scan of the remaining shapes, as the circle
                            // branch does with its own break.
                            if (!string.IsNullOrEmpty(idZone))
                                break;
                        }
                    }
                }

                // The hours check runs only for a specific employee, when a zone was found and
                // checkHour is true.
                if (!string.IsNullOrEmpty(idZone) && employeedto != null && zonedto != null && zonedto.Count > 0 && checkHour)
                {
                    // The matched zone is found again by comparing its id as text, because idZone
                    // holds a string.
                    var zone = zonedto.FirstOrDefault(x => x.IdZones.ToString() == idZone);

                    if (zone != null)
                    {
                        // Only the time of day of StartHour and EndHour is used; both are moved
                        // onto today's date before the comparison.
                        var siDt = zone.StartHour;
                        var siEt = zone.EndHour;
                        siDt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, siDt.Hour, siDt.Minute, siDt.Second);
                        siEt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, siEt.Hour, siEt.Minute, siEt.Second);

                        // An end hour earlier than the start hour means the zone's hours cross
                        // midnight. For example, 22:00–06:00 becomes yesterday 22:00 to today
                        // 06:00 up to 06:00, and today 22:00 to tomorrow 06:00 after it. The
                        // window is built on the current clock date, not on any
                        // movement date.
                        if (siEt < siDt && DateTime.Now <= siEt)
                            siDt = siDt.AddDays(-1);
                        else if (siEt < siDt)
                            siEt = siEt.AddDays(1);

                        // Both ends are inclusive. For a 08:00–17:00 zone, 17:00 returns the zone
                        // id and 17:01 returns "-1".
                        if (DateTime.Now >= siDt && DateTime.Now <= siEt)
                            return idZone;
                        else
                            return "-1";
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure is logged and the method returns whatever idZone held at that point.
                _logic.LogExceptions("", e, MethodBase.GetCurrentMethod().Name);
            }

            return idZone;
        }

        #endregion

        /// <summary>
        /// Sets Meal to 1 only and never to 0, so the caller's starting value stays when no rule
        /// passes. A scheduled day and a day off each use their own minute threshold when that
        /// threshold is above zero. Otherwise the rule is more than half the minimum work hours.
        /// For example, a minimum of 8h needs over 240 worked minutes.
        /// </summary>
        public void CalculateMeal(WorkResumeDto workResume, ScheduleDto schedule)
        {
            if (_logic.Parameters.ParametersDto.MinimumWokTimeToCountMeal > 0 && schedule.EmployeeHasSchedule)
            {
                // The comparison is strict, so working exactly the threshold number of minutes
                // does not count.
                if (workResume.FullEfectiveWorkHoursTimeSpan.TotalMinutes > _logic.Parameters.ParametersDto.MinimumWokTimeToCountMeal)
                {
                    workResume.Meal = 1;
                }
            }
            else if (_logic.Parameters.ParametersDto.MinimumWokTimeOnDayOffToCountMeal > 0 && !schedule.EmployeeHasSchedule)
            {
                if (workResume.FullEfectiveWorkHoursTimeSpan.TotalMinutes > _logic.Parameters.ParametersDto.MinimumWokTimeOnDayOffToCountMeal)
                {
                    workResume.Meal = 1;
                }
            }
            else if ((workResume.MinWorkHoursTimeSpan.TotalMinutes / 2) < workResume.FullEfectiveWorkHoursTimeSpan.TotalMinutes)
            {
                workResume.Meal = 1;
            }
        }

        /// <summary>
        /// The minutes are applied when the employee has no hour package per day, when the day is a
        /// weekly complementary break, or when breaks come from rest between shifts. For example,
        /// 30 minutes add 30 to CompensatoryBreak and set the seconds to 1800.
        /// </summary>
        public void CalculateCompensatoryBreak(EmployeeParameterSettings employeeParameters, ScheduleDto schedule, WorkResumeDto workResume, double compensatoryBreakMinutes, TimeSpan discountFromCompensatoryBreakTime)
        {
            if (!employeeParameters.PackageHourDay || schedule.WeeklyComplementaryBreak || _logic.Parameters.ParametersDto.CompensatoryBreakCalculatedThroughRestHoursBetweenShifts)
            {
                workResume.CompensatoryBreak = workResume.CompensatoryBreak.AddMinutes(compensatoryBreakMinutes);
                workResume.CompensatoryBreakSeconds = (int)(compensatoryBreakMinutes * 60);
            }
            else if (employeeParameters.HourPackageNotCountNightWork)
            {
                compensatoryBreakMinutes = workResume.ExtraNightTimeSpan.TotalMinutes * .25;
                workResume.CompensatoryBreak = workResume.CompensatoryBreak.AddMinutes(compensatoryBreakMinutes);
                workResume.CompensatoryBreakSeconds = (int)(compensatoryBreakMinutes * 60);
            }
            // The discount is always taken from the seconds, even when nothing was added, so the
            // value can fall below zero.
            workResume.CompensatoryBreakSeconds -= (int)discountFromCompensatoryBreakTime.TotalSeconds;
        }

        /// <summary>
        /// Returns minutes and changes nothing. In rest mode with a scheduled day, it returns how
        /// far tomorrow's entry falls inside the 11 hours after today's scheduled exit. In every
        /// other case it returns a quarter of the extra, weekly complementary break and holiday
        /// spans already on the work resume.
        /// </summary>
        public double CalculateCompensatoryBreakMinutes(WorkResumeDto workResume, ScheduleDto schedule, DateTime date, EmployeesWorkResumeInformation employeesWorkResumeInformation)
        {
            double compensatoryBreakMinutes = 0;
            if (_logic.Parameters.ParametersDto.CompensatoryBreakCalculatedThroughRestHoursBetweenShifts && schedule.EmployeeHasSchedule)
            {
                // Tomorrow's schedule is looked up by its midnight date. A missing entry, a null
                // schedule or a day without a schedule tomorrow gives 0.
                if (!employeesWorkResumeInformation.SchedulesDictionary.TryGetValue(date.Date.AddDays(1), out var nextSchedule) || nextSchedule == null || !nextSchedule.EmployeeHasSchedule)
                {
                    return compensatoryBreakMinutes;
                }

                // Example: an exit at 22:00 makes the rest end at 09:00 the next day. A next entry
                // at 07:00 gives 120 minutes, and an entry at or after 09:00 gives 0.
                var endRestDate = schedule.ExitHourDate.AddHours(11);

                if (endRestDate > nextSchedule.EntryHourDate)
                {
                    compensatoryBreakMinutes = (endRestDate - nextSchedule.EntryHourDate).TotalMinutes;
                }
            }
            else
            {
                // Example: 2h of diurnal extra plus 2h of holiday work totals 240 minutes, which
                // returns 60.
                compensatoryBreakMinutes = (workResume.ExtraDiurnalTimeSpan.TotalMinutes + workResume.ExtraNightTimeSpan.TotalMinutes + workResume.WeeklyComplementaryBreakUntil8hTimeSpan.TotalMinutes + workResume.WeeklyComplementaryBreakAfter8hTimeSpan.TotalMinutes + workResume.HolidayUntil8hTimeSpan.TotalMinutes + workResume.HolidayAfter8hTimeSpan.TotalMinutes) * .25;
            }

            return compensatoryBreakMinutes;
        }

        /// <summary>
        /// Sorts the day's effective work into one category, taking the first that applies: weekly
        /// required break, weekly complementary break, holiday, or extra time above the minimum
        /// hours. Durations are stored as DateTimes offset from AppConstants.GetMinimunDate().
        /// Nothing is set when none applies.
        /// </summary>
        public void CalculateDateTimes(WorkResumeDto workResume, ScheduleDto schedule, DateTime date, EmployeeParameterSettings employeeParameters, DateTime lastMove)
        {
            if (schedule.WeeklyRequiredBreak)
            {
                // Over 480 minutes the time splits at 8h. For example, 10h gives Until8h 8h and
                // After8h 2h. At 480 or less only Until8h is set.
                if (workResume.FullEfectiveWorkHoursTimeSpan.TotalMinutes > 480)
                {
                    workResume.WeeklyRequiredBreakUntil8h = AppConstants.GetMinimunDate().AddHours(8);
                    workResume.WeeklyRequiredBreakAfter8h = AppConstants.GetMinimunDate().Add(workResume.FullEfectiveWorkHoursTimeSpan.Subtract(TimeSpan.FromHours(8)));
                }
                else
                    workResume.WeeklyRequiredBreakUntil8h = AppConstants.GetMinimunDate().Add(workResume.FullEfectiveWorkHoursTimeSpan);
            }
            else if (schedule.WeeklyComplementaryBreak)
            {
                if (workResume.FullEfectiveWorkHoursTimeSpan.TotalMinutes > 480)
                {
                    workResume.WeeklyComplementaryBreakUntil8h = AppConstants.GetMinimunDate().AddHours(8);
                    workResume.WeeklyComplementaryBreakAfter8h = AppConstants.GetMinimunDate().Add(workResume.FullEfectiveWorkHoursTimeSpan.Subtract(TimeSpan.FromHours(8)));
                }
                else
                    workResume.WeeklyComplementaryBreakUntil8h = AppConstants.GetMinimunDate().Add(workResume.FullEfectiveWorkHoursTimeSpan);
            }
            else if (workResume.IsHoliday)
            {
                if (workResume.FullEfectiveWorkHoursTimeSpan.TotalMinutes > 480)
                {
                    workResume.HolidayUntil8h = AppConstants.GetMinimunDate().AddHours(8);
                    workResume.HolidayAfter8h = AppConstants.GetMinimunDate().Add(workResume.FullEfectiveWorkHoursTimeSpan.Subtract(TimeSpan.FromHours(8)));
                }
                else
                    workResume.HolidayUntil8h = AppConstants.GetMinimunDate().Add(workResume.FullEfectiveWorkHoursTimeSpan);
            }
            else if (workResume.FullEfectiveWorkHoursTimeSpan.TotalMinutes > workResume.MinWorkHoursTimeSpan.TotalMinutes)
            {
                // The extra time is assumed to end at lastMove. The night part starts on this date
                // at the time of day of ExtraHourNightShift.
                var extraTsFinal = workResume.FullEfectiveWorkHoursTimeSpan - workResume.MinWorkHoursTimeSpan;
                var extraNight = date.Date.Add(employeeParameters.ExtraHourNightShift.TimeOfDay);

                // A night start at or before the schedule's StartOfDay moves to the next day. For
                // example, 05:00 with a day starting at 06:00 becomes 05:00 tomorrow.
                if (extraNight <= schedule.StartOfDay)
                    extraNight = extraNight.AddDays(1);

                if (lastMove > extraNight)
                {
                    var extraNightFinal = lastMove - extraNight;

                    // If more time passed after the night start than the extra lasts, all of the
                    // extra is night, ending at lastMove. For example, 1h of extra with a 22:00
                    // start and a last move at 23:30 gives night from 22:30 to 23:30.
                    if (extraNightFinal.TotalMinutes > extraTsFinal.TotalMinutes)
                    {
                        workResume.ExtraNight = AppConstants.GetMinimunDate().Add(extraTsFinal);
                        workResume.ExtraNightEnd = lastMove;
                        workResume.ExtraNightStart = lastMove.Add(-extraTsFinal);
                    }
                    else
                    {
                        // Otherwise night runs from the night start to lastMove and the rest is
                        // diurnal, ending at the night start. For example, 3h of extra with a last
                        // move at 23:00 gives 1h of night and 2h diurnal from 20:00 to 22:00.
                        workResume.ExtraNight = AppConstants.GetMinimunDate().Add(extraNightFinal);
                        workResume.ExtraNightStart = extraNight;
                        workResume.ExtraNightEnd = lastMove;

                        extraTsFinal = extraTsFinal.Subtract(extraNightFinal);

                        workResume.ExtraDiurnalTimeSpan = extraTsFinal;
                        workResume.ExtraEnd = extraNight;
                        workResume.ExtraStart = extraNight.Add(-extraTsFinal);
                    }
                }
                else
                {
                    // A last move at or before the night start makes all of the extra diurnal,
                    // ending at lastMove; the night fields are left as they were.
                    workResume.ExtraDiurnalTimeSpan = extraTsFinal;
                    workResume.ExtraEnd = lastMove;
                    workResume.ExtraStart = workResume.ExtraEnd.Add(-extraTsFinal);
                }
            }
        }

        #region [APPROVAL]

        /// <summary>
        /// Movements, absences and vacations are searched over the work resume's StartOfDay to
        /// EndOfDay. Hour packages are searched over the calendar day of date. The results set four
        /// flags on the work resume.
        /// </summary>
        public void GetApprovalStatus(Guid idEmployees, WorkResumeDto workResume, DateTime date)
        {
            var employeesId = new List<Guid>()
            {
                idEmployees
            };

            var movementsToApprove = _logic.MovementRepository.GetListNotApproved(employeesId, workResume.StartOfDay, workResume.EndOfDay); 
            var absencesWithReason = _logic.AbsenceRepository.GetAbsencesWithReasonListDto(employeesId, workResume.StartOfDay, workResume.EndOfDay, null, 0, 2, false);
            var vacationsToApprove = _logic.VacationRepository.GetVacationListDto(employeesId, workResume.StartOfDay, workResume.EndOfDay, 2);
            // An hour package counts as pending when Approved is 0 and JustificationByEmployee is
            // 1.
            var hoursPackageToApprove = _logic.CrudService.GetByFilters<HourPackageResumeDto>(new CrudFilter[]
             {
                 CrudFilter.In("IdEmployee", employeesId),
                 CrudFilter.Between("Date", date.Date, AppConstants.GetEndDay(date)),
                 CrudFilter.Equal("Approved", 0),
                 CrudFilter.Equal("JustificationByEmployee", 1)
             },
             new CrudOrderBy[]
             {
                 CrudOrderBy.Ascending("Date"),
             });

            // A flag is true only for a non-null, non-empty result. DetermineColors reads these
            // flags, so this must run before it.
            workResume.HasMovementsToApprove = movementsToApprove != null && movementsToApprove.Count > 0;
            workResume.HasAbsencesToApprove = absencesWithReason != null && absencesWithReason.Count > 0;
            workResume.HasVacationsToApprove = vacationsToApprove != null && vacationsToApprove.Count > 0;
            workResume.HasHoursPackageToApprove = hoursPackageToApprove != null && hoursPackageToApprove.Count > 0;
        }

        #endregion

        #region [CELL COLORS]

        /// <summary>
        /// Applies the first matching rule in this order: pending approvals, absence colours,
        /// vacation colours, untreated exceptions, then holiday or weekend. When nothing matches,
        /// BackColor and TextColor keep their previous values.
        /// </summary>
        public void DetermineColors(List<AbsenceWithReasonDto> listAbsencesOfDay, WorkResumeDto workResume, DateTime date, List<MovementDto> todayTimeMovementsList)
        {
            try
            {
                // Pending hour packages are not part of this test. They only block the holiday and
                // weekend colours at the end.
                if (workResume.HasMovementsToApprove || workResume.HasAbsencesToApprove || workResume.HasVacationsToApprove)
                {
                    workResume.BackColor = _logic.Parameters.ParametersDto.ApprovalsBackColor;
                    workResume.TextColor = _logic.Parameters.ParametersDto.ApprovalsTextColor;
                }
                else if (_logic.Parameters.ParametersDto.ShowAbsencesColor && listAbsencesOfDay != null && listAbsencesOfDay.Count > 0)
                {
                    bool setColor = false;

                    // On a day with movements, the first absence whose reason has
                    // DifferentColorsWhenMovements equal to 1 supplies its "when movements"
                    // colours. If none has it, the first absence's normal colours are used. A null
                    // movement list throws and reaches the catch below.
                    if (todayTimeMovementsList.Count > 0)
                    {
                        foreach (var absence in listAbsencesOfDay)
                        {
                            setColor = absence.Reason.DifferentColorsWhenMovements == 1;

                            if (setColor)
                            {
                                workResume.BackColor = absence.Reason.BackColorWhenMovements;
                                workResume.TextColor = absence.Reason.TextColorWhenMovements;
                                break;
                            }
                        }
                    }

                    if (!setColor)
                    {
                        workResume.BackColor = listAbsencesOfDay[0].Reason.BackColor;
                        workResume.TextColor = listAbsencesOfDay[0].Reason.TextColor;
                    }
                }
                else if (_logic.Parameters.ParametersDto.ShowAbsencesColor && workResume.IsOnVacancies)
                {
                    // Vacation colours change on days with movements only when
                    // VacationsDifferentColorsWhenMovements is enabled.
                    if (todayTimeMovementsList.Count > 0 && _logic.Parameters.ParametersDto.VacationsDifferentColorsWhenMovements)
                    {
                        workResume.BackColor = _logic.Parameters.ParametersDto.VacationsBackColorWhenMovements;
                        workResume.TextColor = _logic.Parameters.ParametersDto.VacationsTextColorWhenMovements;
                    }
                    else
                    {
                        workResume.BackColor = _logic.Parameters.ParametersDto.VacationsBackColor;
                        workResume.TextColor = _logic.Parameters.ParametersDto.VacationsTextColor;
                    }
                }
                else if (workResume.NotTratedExceptions)
                {
                    workResume.BackColor = _logic.Parameters.ParametersDto.ExceptionsBackColor;
                    workResume.TextColor = _logic.Parameters.ParametersDto.ExceptionsTextColor;
                }
                else if (!workResume.HasHoursPackageToApprove)
                {
                    if (workResume.IsHoliday)
                    {
                        workResume.BackColor = _logic.Parameters.ParametersDto.HolidaysBackColor;
                        workResume.TextColor = _logic.Parameters.ParametersDto.HolidaysTextColor;
                    }
                    else if (BusinessCalendarHelper.IsWeekend(date))
                    {
                        workResume.BackColor = _logic.Parameters.ParametersDto.WeekendsBackColor;
                        workResume.TextColor = _logic.Parameters.ParametersDto.WeekendsTextColor;
                    }
                }
            }
            catch
            {
                // Any exception blanks both colours.
                workResume.BackColor = "";
                workResume.TextColor = "";
            }
        }

        #endregion 

        #region [EXTRA HOURS]

        public void DetermineExtraHoursToDisplay(WorkResumeDto workResume, bool ignoreExtraHours, EmployeeParameterSettings employeeParameters)
        {
            // A manual value always wins and skips the rounding and the reset of the
            // work-information id below.
            if (workResume.ExtraHoursManual)
            {
                workResume.ExtraHoursToDisplay = DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(workResume.ExtraHoursManualValue, false);
                return;
            }

            // Shows "00:00" when extra hours are ignored, or when the employee has an hour package
            // per day and the settings hide extra hours for packages. Otherwise the span is shown,
            // rounded with MinTimeForExtraHours and the round-up flag when rounding is enabled.
            workResume.ExtraHoursToDisplay = ignoreExtraHours || (!_logic.Parameters.ParametersDto.HourPackageShowExtraHours && employeeParameters.PackageHourDay) ? "00:00" : DateTimeHelper.TimeSpanToHourFormat(_logic.Parameters.ParametersDto.RoundExtraHours ? Conversions.RoundTimeSpan(workResume.ExtraHoursTimeSpan, _logic.Parameters.ParametersDto.MinTimeForExtraHours, _logic.Parameters.ParametersDto.RoundExtraHoursUp) : workResume.ExtraHoursTimeSpan);

            // When nothing is shown, a work-information id marking extra hours is replaced with
            // the default id.
            if (workResume.ExtraHoursToDisplay == "00:00" && workResume.IdWorkInformation == AppIdentifiers.idWorkInformationExtraHours)
                workResume.IdWorkInformation = AppIdentifiers.idWorkInformationDefault;
        }

        #endregion

        #region [NIGHT WORK]

        public void HandleNightWork(DateTime date, EmployeeParameterSettings employeeParameters, ScheduleDto schedule, Guid idEmployees, List<TypeExtraHourDto> typeExtraHoursList, List<MovementDto> todayTimeMovementsList, WorkResumeDto workResume)
        {
            // Days with one move a day or with no movements return before anything is written, so
            // NightWork keeps its previous value.
            if (employeeParameters.OneMoveADay || todayTimeMovementsList == null || todayTimeMovementsList.Count == 0)
                return;

            // Nothing is recorded when HasManualCharacterizedExtraHours returns true for the
            // employee and date.
            if (HasManualCharacterizedExtraHours(idEmployees, date))
                return;

            var nightPeriods = CalculateNightWorkPeriods(date, employeeParameters, schedule);
            TimeSpan tsNightHours;
            double nightWorkHours;

            if (schedule.CountAsNightHours)
            {
                // When the whole schedule counts as night, night hours are the lower of expected
                // and effective hours. For example, 8h expected and 9h worked give 8.
                nightWorkHours = schedule.TsExpectedWorkHours > workResume.FullEfectiveWorkHoursTimeSpan ? workResume.FullEfectiveWorkHoursTimeSpan.TotalHours : schedule.TsExpectedWorkHours.TotalHours;
            }
            else
            {
                // Otherwise night hours are the movements' overlap with the night periods for this
                // date and schedule.
                tsNightHours = CalculateNightHours(todayTimeMovementsList, nightPeriods);
                nightWorkHours = tsNightHours.TotalHours;
            }

            if (_logic.Parameters.ParametersDto.ToleranceNightWork > 0 && nightWorkHours > 0)
            {
                // Night time under the tolerance is dropped. For example, a 15-minute tolerance
                // turns 10 minutes of night work into 0.
                if (TimeSpan.FromHours(nightWorkHours).TotalMinutes < _logic.Parameters.ParametersDto.ToleranceNightWork)
                    nightWorkHours = 0;
            }

            // When the split by calendar day returns null, all effective hours go to this date for
            // the holiday, Sunday and Saturday checks.
            var splittedWorkHoursByCalendarDay = TrySplitWorkedHoursByCalendarDay(todayTimeMovementsList, schedule, workResume, date);
            var workHoursOnDayOff = Convert.ToDecimal(workResume.FullEfectiveWorkHoursTimeSpan.TotalHours);

            // Each extra-hour type in the list is matched by id; every record is written through
            // AddExtraHoursDto with date as both its start and end.
            foreach (var typeExtraHour in typeExtraHoursList)
            {
                if (typeExtraHour.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursNocturnal && nightWorkHours > 0)
                    AddExtraHoursDto(idEmployees, date, date, Convert.ToDecimal(nightWorkHours), typeExtraHour.IdTypeExtraHours, typeExtraHour.IdTypeExtraHoursByCountry);

                if (typeExtraHour.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursWorkOnHolidays)
                {
                    // With a split, only the slices that fall on holidays are summed. Without one,
                    // all hours count when the work resume is marked as a holiday.
                    decimal workHoursHolidays = splittedWorkHoursByCalendarDay != null
                        ? SumCalendarDaySlices(splittedWorkHoursByCalendarDay, day => VerifyHolidays(day, idEmployees))
                        : workResume.IsHoliday ? workHoursOnDayOff : 0;

                    if (workHoursHolidays > 0)
                        AddExtraHoursDto(idEmployees, date, date, workHoursHolidays, typeExtraHour.IdTypeExtraHours, typeExtraHour.IdTypeExtraHoursByCountry);
                }

                if (typeExtraHour.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursWorkOnSundays)
                {
                    // With a split, only the slices that fall on a Sunday are summed. Without one,
                    // all hours count when date is a Sunday.
                    decimal workHoursSunday = splittedWorkHoursByCalendarDay != null
                        ? SumCalendarDaySlices(splittedWorkHoursByCalendarDay, day => day.DayOfWeek == DayOfWeek.Sunday)
                        : date.DayOfWeek == DayOfWeek.Sunday ? workHoursOnDayOff : 0;

                    if (workHoursSunday > 0)
                        AddExtraHoursDto(idEmployees, date, date, workHoursSunday, typeExtraHour.IdTypeExtraHours, typeExtraHour.IdTypeExtraHoursByCountry);
                }

                if (typeExtraHour.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursWorkOnSaturdays)
                {
                    // With a split, only the slices that fall on a Saturday are summed. Without
                    // one, all hours count when date is a Saturday.
                    decimal workHoursSaturday = splittedWorkHoursByCalendarDay != null
                        ? SumCalendarDaySlices(splittedWorkHoursByCalendarDay, day => day.DayOfWeek == DayOfWeek.Saturday)
                        : date.DayOfWeek == DayOfWeek.Saturday ? workHoursOnDayOff : 0;

                    if (workHoursSaturday > 0)
                        AddExtraHoursDto(idEmployees, date, date, workHoursSaturday, typeExtraHour.IdTypeExtraHours, typeExtraHour.IdTypeExtraHoursByCountry);
                }
            }

            // Stored after the tolerance check, as an offset from the minimum date, and written
            // even when zero.
            workResume.NightWork = AppConstants.GetMinimunDate().AddHours(nightWorkHours);
        }

        #endregion

        #region [TYPEEXTRAHOURS]

        /// <summary>
        /// Returns whether country-specific types are in use, together with the type list.
        /// Employees with their own types get their own list, with the flag false and no
        /// IdTypeExtraHoursByCountry set.
        /// </summary>
        public (bool, List<TypeExtraHourDto>) GetExtraHoursType(Guid idEmployees, EmployeeParameterSettings employeeParameters, string idCountry)
        {
            bool differentTypeExtraHours = false;
            var typeExtraHours = new List<TypeExtraHourDto>();

            if (employeeParameters.DifferentTypeExtraHours)
            {
                typeExtraHours = _logic.CrudService.GetByColumn<EmployeeTypeExtraHourDto>(idEmployees, "IdEmployees").Select(e => new TypeExtraHourDto
                {
                    IdTypeExtraHours = e.IdTypeExtraHours,
                    Code = e.Code,
                    Description = e.Description,
                    Factor = e.Factor,
                    NumberHours = e.NumberHours
                }).ToList();
            }
            else
            {
                // The country matching AppIdentifiers.idCountry uses the global list. Any other id
                // goes through Guid.Parse, which throws on malformed text, and this method does
                // not catch it.
                if (idCountry == AppIdentifiers.idCountry.ToString())
                {
                    typeExtraHours = _logic.CrudService.GetAll<TypeExtraHourDto>().ToList();
                }
                else
                {
                    var typesByCountry = _logic.CrudService.GetByColumn<TypeExtraHourByCountryDto>(Guid.Parse(idCountry), "IdCountry");

                    // A country with no types of its own falls back to the global list, and the
                    // flag stays false.
                    if (typesByCountry == null || !typesByCountry.Any())
                    {
                        typeExtraHours = _logic.CrudService.GetAll<TypeExtraHourDto>().ToList();
                    }
                    else
                    {
                        // Only this branch sets the flag and carries IdTypeExtraHoursByCountry,
                        // which HandleNightWork passes on to AddExtraHoursDto.
                        differentTypeExtraHours = true;
                        typeExtraHours = typesByCountry.Select(c => new TypeExtraHourDto
                        {
                            IdTypeExtraHours = c.IdTypeExtraHours,
                            Code = c.Code,
                            Description = c.Description,
                            Factor = c.Factor,
                            NumberHours = c.NumberHours,
                            IdTypeExtraHoursByCountry = c.IdTypeExtraHoursByCountry
                        }).ToList();
                    }
                }
            }

            // A null list is replaced by an empty one, so callers can loop over it without a null
            // check.
            return (differentTypeExtraHours, typeExtraHours ?? new List<TypeExtraHourDto>());
        }

        #endregion

        #region [VALIDATION METHODS]

        /// <summary>
        /// When the schedule passed in is null, it is loaded and written back to the caller through
        /// ref. Returns true only for a day with a schedule that is not a holiday, vacation or
        /// absence. All three checks run once a schedule exists, and the absence check uses the
        /// schedule's day bounds and Isento value.
        /// </summary>
        public bool EmployeeHasScheduleAndIsNotHolidaysVacationOrAbsence(DateTime date, string idEmployees, ref ScheduleDto schedule)
        {
            if (schedule == null)
                schedule = GetScheduleFromDate(idEmployees, date);
            if (schedule == null || !schedule.EmployeeHasSchedule)
                return false;
            bool isHoliday = VerifyHolidays(date, idEmployees);
            bool isOnVacaion = IsEmployeeOnVacations(idEmployees, date, out int _);
            bool isOnAbsence = IsEmployeeOnAbsenceForDate(idEmployees, date, schedule.StartOfDay, schedule.EndOfDay, schedule.Isento);
            return !isHoliday && !isOnVacaion && !isOnAbsence;
        }

        #endregion
    }
}
