/*
 * Holds one time window of an access schedule and turns a week of windows into the text formats of
 * several access-control terminals. The week is passed as a Hashtable that maps DayOfWeek values,
 * and the integer key 7 for holidays, to ZkDayScheduleBlockCollection lists. Each list position is
 * a block number, starting at 1. GetTZStringZK and GetTZStringFK write one block per day, Sunday
 * to Saturday, as decimal HHmm or as hex hour and minute pairs. GetTZStringZKInBio writes three
 * named blocks per day plus holiday entries. Missing days, short lists, a null map and failed
 * casts all produce zero times instead of throwing.
 */
using System;

namespace track.application.Models
{
    public class ZkDayScheduleBlock
    {
        /// <summary>
        /// Defaults to Sunday (0). Only the six-argument constructor sets it, and it is kept apart
        /// from DayOfWeek.
        /// </summary>
        private int _day = (int)DayOfWeek.Sunday;
        private DateTime _startHour;
        private DateTime _stopHour;
        /// <summary>
        /// Set only by the three-argument constructor; otherwise it keeps its default value,
        /// Sunday.
        /// </summary>
        private DayOfWeek _dayOfWeek;

        public string IdAccessSchedules { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }

        public int Day
        {
            // Returns the raw integer given to the six-argument constructor, with no range check
            // against DayOfWeek.
            get { return _day; }
        }

        public DateTime StopHour
        {
            get { return _stopHour; }
        }

        public DateTime StartHour
        {
            get { return _startHour; }
        }

        public DayOfWeek DayOfWeek
        {
            get { return _dayOfWeek; }
        }

        /// <summary>
        /// Leaves both times at DateTime.MinValue, which every output format writes as 00:00.
        /// </summary>
        public ZkDayScheduleBlock()
        {
        }

        public ZkDayScheduleBlock(string id, string code, string name, int day, DateTime startHour, DateTime stopHour)
        {
            IdAccessSchedules = id;
            Code = code;
            Name = name;
            _day = day;
            // Keeps only hour and minute on 1 January of year 1, so the input's date and seconds
            // are dropped; e.g. 08:30:45 is stored as 08:30:00.
            _startHour = new DateTime(1, 1, 1, startHour.Hour, startHour.Minute, 0);
            _stopHour = new DateTime(1, 1, 1, stopHour.Hour, stopHour.Minute, 0);
        }

        public ZkDayScheduleBlock(DayOfWeek day, DateTime startHour, DateTime stopHour)
        {
            // Unlike the six-argument constructor, this leaves the id, code, name and Day unset.
            _dayOfWeek = day;
            _startHour = new DateTime(1, 1, 1, startHour.Hour, startHour.Minute, 0);
            _stopHour = new DateTime(1, 1, 1, stopHour.Hour, stopHour.Minute, 0);
        }

        /// <summary>
        /// Writes the first block of each day, Sunday through Saturday, as start HHmm followed by
        /// stop HHmm with no separators, 56 digits in all. For example, a Monday block from 08:30
        /// to 17:00 adds 08301700, and a day with no blocks adds 00000000.
        /// </summary>
        public string GetTZStringZK(System.Collections.Hashtable weekTimeZone)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // Each helper appends to the builder it receives and returns that same builder, so the
            // reassignment keeps one instance.
            sb = AppendZKTimeZoneString(sb, DayOfWeek.Sunday, weekTimeZone);
            sb = AppendZKTimeZoneString(sb, DayOfWeek.Monday, weekTimeZone);
            sb = AppendZKTimeZoneString(sb, DayOfWeek.Tuesday, weekTimeZone);
            sb = AppendZKTimeZoneString(sb, DayOfWeek.Wednesday, weekTimeZone);
            sb = AppendZKTimeZoneString(sb, DayOfWeek.Thursday, weekTimeZone);
            sb = AppendZKTimeZoneString(sb, DayOfWeek.Friday, weekTimeZone);
            sb = AppendZKTimeZoneString(sb, DayOfWeek.Saturday, weekTimeZone);

            return sb.ToString();
        }

        /// <summary>
        /// Same layout as the one-argument overload, but each day uses its numberBlock-th block,
        /// counted from 1. Days with fewer blocks, or a numberBlock below 1, write 00000000.
        /// </summary>
        public string GetTZStringZK(System.Collections.Hashtable weekTimeZone, int numberBlock)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb = AppendZKTimeZoneString(sb, DayOfWeek.Sunday, weekTimeZone, numberBlock);
            sb = AppendZKTimeZoneString(sb, DayOfWeek.Monday, weekTimeZone, numberBlock);
            sb = AppendZKTimeZoneString(sb, DayOfWeek.Tuesday, weekTimeZone, numberBlock);
            sb = AppendZKTimeZoneString(sb, DayOfWeek.Wednesday, weekTimeZone, numberBlock);
            sb = AppendZKTimeZoneString(sb, DayOfWeek.Thursday, weekTimeZone, numberBlock);
            sb = AppendZKTimeZoneString(sb, DayOfWeek.Friday, weekTimeZone, numberBlock);
            sb = AppendZKTimeZoneString(sb, DayOfWeek.Saturday, weekTimeZone, numberBlock);

            return sb.ToString();
        }

        /// <summary>
        /// Builds one line of tab-separated key=value entries: SunTime1..3 through SatTime1..3,
        /// then Hol1Time1..3, then fixed zero entries for Hol2 and Hol3, ending with CRLF. Each
        /// value is the start and stop packed into one decimal number, as done in
        /// AppendZKInBioTimeZoneString.
        /// </summary>
        public string GetTZStringZKInBio(System.Collections.Hashtable weekTimeZone)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // Block numbers 1 to 3 are always written, whether or not the day has that many
            // blocks; missing ones get eight zeros.
            for (int i = 1; i < 4; i++)
            {
                // The helper returns a new builder that holds one entry. Appending it here is what
                // adds the entry to the line.
                sb.Append(AppendZKInBioTimeZoneString(sb, DayOfWeek.Sunday, weekTimeZone, i, false));
                sb.Append("\t");
            }

            for (int i = 1; i < 4; i++)
            {
                sb.Append(AppendZKInBioTimeZoneString(sb, DayOfWeek.Monday, weekTimeZone, i, false));
                sb.Append("\t");
            }

            for (int i = 1; i < 4; i++)
            {
                sb.Append(AppendZKInBioTimeZoneString(sb, DayOfWeek.Tuesday, weekTimeZone, i, false));
                sb.Append("\t");
            }

            for (int i = 1; i < 4; i++)
            {
                sb.Append(AppendZKInBioTimeZoneString(sb, DayOfWeek.Wednesday, weekTimeZone, i, false));
                sb.Append("\t");
            }

            for (int i = 1; i < 4; i++)
            {
                sb.Append(AppendZKInBioTimeZoneString(sb, DayOfWeek.Thursday, weekTimeZone, i, false));
                sb.Append("\t");
            }

            for (int i = 1; i < 4; i++)
            {
                sb.Append(AppendZKInBioTimeZoneString(sb, DayOfWeek.Friday, weekTimeZone, i, false));
                sb.Append("\t");
            }

            for (int i = 1; i < 4; i++)
            {
                sb.Append(AppendZKInBioTimeZoneString(sb, DayOfWeek.Saturday, weekTimeZone, i, false));
                sb.Append("\t");
            }

            //Holiday
            for (int i = 1; i < 4; i++)
            {
                // The holiday flag makes the helper read key 7 and use the Hol1TimeN label. The
                // day passed here is used only if the helper hits an exception, and the entry then
                // falls back to a SunTimeN label.
                sb.Append(AppendZKInBioTimeZoneString(sb, DayOfWeek.Sunday, weekTimeZone, i, true));
                sb.Append("\t");
            }

            // Only the first holiday set comes from the map; Hol2 and Hol3 are always zeros. The
            // loop above already ended with a tab, so these entries follow on directly.
            sb.Append("Hol2Time1=00000000\tHol2Time2=00000000\tHol2Time3=00000000\tHol3Time1=00000000\tHol3Time2=00000000\tHol3Time3=00000000\r\n");
            return sb.ToString();
        }

        /// <summary>
        /// Writes the numberBlock-th block of each day as four lowercase two-digit hex bytes: start
        /// hour, start minute, stop hour, stop minute. Bytes and days are separated by single
        /// spaces; e.g. 08:30 to 17:00 gives "08 1e 11 00".
        /// </summary>
        public string GetTZStringFK(System.Collections.Hashtable weekTimeZone, int numberBlock)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb = AppendFKTimeZoneString(sb, DayOfWeek.Sunday, weekTimeZone, numberBlock);
            sb.Append(" ");
            sb = AppendFKTimeZoneString(sb, DayOfWeek.Monday, weekTimeZone, numberBlock);
            sb.Append(" ");
            sb = AppendFKTimeZoneString(sb, DayOfWeek.Tuesday, weekTimeZone, numberBlock);
            sb.Append(" ");
            sb = AppendFKTimeZoneString(sb, DayOfWeek.Wednesday, weekTimeZone, numberBlock);
            sb.Append(" ");
            sb = AppendFKTimeZoneString(sb, DayOfWeek.Thursday, weekTimeZone, numberBlock);
            sb.Append(" ");
            sb = AppendFKTimeZoneString(sb, DayOfWeek.Friday, weekTimeZone, numberBlock);
            sb.Append(" ");
            sb = AppendFKTimeZoneString(sb, DayOfWeek.Saturday, weekTimeZone, numberBlock);

            return sb.ToString();
        }

        /// <summary>
        /// Formats a clock time as four decimal digits HHmm; e.g. 09:05 gives 0905.
        /// </summary>
        private string GetStringHour(DateTime date)
        {
            string hour = date.Hour.ToString("00");
            string minute = date.Minute.ToString("00");
            System.Text.StringBuilder hourResult = new System.Text.StringBuilder();
            hourResult.Append(hour).Append(minute);
            return hourResult.ToString();
        }

        /// <summary>
        /// Formats hour and minute as lowercase two-digit hex separated by a space; e.g. 14:45
        /// gives "0e 2d".
        /// </summary>
        private string GetStringHourInHex(DateTime date)
        {
            string hour = date.Hour.ToString("x2");
            string minute = date.Minute.ToString("x2");
            System.Text.StringBuilder hourResult = new System.Text.StringBuilder();
            hourResult.Append(hour).Append(" ").Append(minute);
            return hourResult.ToString();
        }

        /// <summary>
        /// Uses index 0 of the day's list. A missing key, a null value or an empty list writes
        /// 00000000. The bare catch turns any failure, such as a null map or a value that is not a
        /// ZkDayScheduleBlockCollection, into the same zeros.
        /// </summary>
        private System.Text.StringBuilder AppendZKTimeZoneString(System.Text.StringBuilder sb, DayOfWeek day, System.Collections.Hashtable weekTimeZone)
        {
            try
            {
                if (weekTimeZone.ContainsKey(day))
                {
                    if (weekTimeZone[day] != null && ((ZkDayScheduleBlockCollection)weekTimeZone[day]).Count > 0)
                    {
                        ZkDayScheduleBlock block = ((ZkDayScheduleBlockCollection)weekTimeZone[day])[0];
                        sb.Append(GetStringHour(block.StartHour));
                        sb.Append(GetStringHour(block.StopHour));
                    }
                    else
                    {
                        sb.Append(GetStringHour(new DateTime(1, 1, 1, 0, 0, 0)));
                        sb.Append(GetStringHour(new DateTime(1, 1, 1, 0, 0, 0)));
                    }
                }
                else
                {
                    sb.Append(GetStringHour(new DateTime(1, 1, 1, 0, 0, 0)));
                    sb.Append(GetStringHour(new DateTime(1, 1, 1, 0, 0, 0)));
                }
            }
            catch
            {
                sb.Append(GetStringHour(new DateTime(1, 1, 1, 0, 0, 0)));
                sb.Append(GetStringHour(new DateTime(1, 1, 1, 0, 0, 0)));

            }
            return sb;
        }

        /// <summary>
        /// Count &gt;= blockNumber checks that the 1-based block exists. A blockNumber of 0 or less
        /// passes that test, but the index blockNumber - 1 then throws, and the catch writes zeros.
        /// </summary>
        private System.Text.StringBuilder AppendZKTimeZoneString(System.Text.StringBuilder sb, DayOfWeek day, System.Collections.Hashtable weekTimeZone, int blockNumber)
        {
            try
            {
                if (weekTimeZone.ContainsKey(day))
                {
                    if (weekTimeZone[day] != null && ((ZkDayScheduleBlockCollection)weekTimeZone[day]).Count >= blockNumber)
                    {
                        ZkDayScheduleBlock block = ((ZkDayScheduleBlockCollection)weekTimeZone[day])[blockNumber - 1];
                        sb.Append(GetStringHour(block.StartHour));
                        sb.Append(GetStringHour(block.StopHour));
                    }
                    else
                    {
                        sb.Append(GetStringHour(new DateTime(1, 1, 1, 0, 0, 0)));
                        sb.Append(GetStringHour(new DateTime(1, 1, 1, 0, 0, 0)));
                    }
                }
                else
                {
                    sb.Append(GetStringHour(new DateTime(1, 1, 1, 0, 0, 0)));
                    sb.Append(GetStringHour(new DateTime(1, 1, 1, 0, 0, 0)));
                }
            }
            catch
            {
                sb.Append(GetStringHour(new DateTime(1, 1, 1, 0, 0, 0)));
                sb.Append(GetStringHour(new DateTime(1, 1, 1, 0, 0, 0)));

            }
            return sb;
        }

        /// <summary>
        /// Same lookup as the numbered ZK helper, but it writes hex pairs: start, a space, then
        /// stop. A missing block or a failed lookup gives "00 00 00 00".
        /// </summary>
        private System.Text.StringBuilder AppendFKTimeZoneString(System.Text.StringBuilder sb, DayOfWeek day, System.Collections.Hashtable weekTimeZone, int blockNumber)
        {
            try
            {
                if (weekTimeZone.ContainsKey(day))
                {
                    if (weekTimeZone[day] != null && ((ZkDayScheduleBlockCollection)weekTimeZone[day]).Count >= blockNumber)
                    {
                        ZkDayScheduleBlock block = ((ZkDayScheduleBlockCollection)weekTimeZone[day])[blockNumber - 1];
                        sb.Append(GetStringHourInHex(block.StartHour));
                        sb.Append(" ");
                        sb.Append(GetStringHourInHex(block.StopHour));
                    }
                    else
                    {
                        sb.Append(GetStringHourInHex(new DateTime(1, 1, 1, 0, 0, 0)));
                        sb.Append(" ");
                        sb.Append(GetStringHourInHex(new DateTime(1, 1, 1, 0, 0, 0)));
                    }
                }
                else
                {
                    sb.Append(GetStringHourInHex(new DateTime(1, 1, 1, 0, 0, 0)));
                    sb.Append(" ");
                    sb.Append(GetStringHourInHex(new DateTime(1, 1, 1, 0, 0, 0)));
                }
            }
            catch
            {
                sb.Append(GetStringHourInHex(new DateTime(1, 1, 1, 0, 0, 0)));
                sb.Append(" ");
                sb.Append(GetStringHourInHex(new DateTime(1, 1, 1, 0, 0, 0)));
            }
            return sb;
        }

        /// <summary>
        /// Builds its entry in the new builder returned by GetWeekDay and returns that builder; the
        /// incoming sb is replaced, not appended to.
        /// </summary>
        private System.Text.StringBuilder AppendZKInBioTimeZoneString(System.Text.StringBuilder sb, DayOfWeek day, System.Collections.Hashtable weekTimeZone, int blockNumber, bool holiday)
        {
            try
            {
                if (holiday)
                {
                    // Holiday blocks live under the integer key 7. A boxed DayOfWeek key never
                    // equals a boxed int, so holidays need their own entry in the map.
                    if (weekTimeZone.ContainsKey(7))
                    {
                        ZkDayScheduleBlock block = null;
                        int startHour, stopHour;
                        if (weekTimeZone[7] != null && ((ZkDayScheduleBlockCollection)weekTimeZone[7]).Count >= blockNumber)
                        {
                            block = ((ZkDayScheduleBlockCollection)weekTimeZone[7])[blockNumber - 1];
                            sb = GetWeekDay(DayOfWeek.Sunday, blockNumber, true);
                            // Packs each time as the decimal number HH*100+mm, then writes start
                            // in hex, followed by stop in hex padded to four digits. The result is
                            // read back as one hex number. For example, 08:30 to 17:00 gives 830 =
                            // 33e and 1700 = 06a4, so 33e06a4, written out as 54396580. This
                            // equals start*65536+stop because stop, at most 2359, fits in four hex
                            // digits.
                            startHour = block.StartHour.Hour * 100 + block.StartHour.Minute;
                            stopHour = block.StopHour.Hour * 100 + block.StopHour.Minute;
                            string hexarepesentation = startHour.ToString("x") + stopHour.ToString("x").PadLeft(4, '0');
                            int iOutput = System.Int32.Parse(hexarepesentation, System.Globalization.NumberStyles.HexNumber);
                            sb.Append(iOutput.ToString());
                            
                        }
                        else
                        {
                            // A missing holiday block writes Hol1TimeN= followed by eight zeros.
                            sb = GetWeekDay(day, blockNumber, true);
                            sb.Append("0000");
                            sb.Append("0000");
                        }
                    }
                    else
                    {
                        sb = GetWeekDay(day, blockNumber, true);
                        sb.Append("0000");
                        sb.Append("0000");
                    }
                }
                else
                {
                    if (weekTimeZone.ContainsKey(day))
                    {
                        ZkDayScheduleBlock block = null;
                        int startHour, stopHour;
                        // Same range check as the holiday branch: the 1-based block must exist in
                        // the day's list.
                        if (weekTimeZone[day] != null && ((ZkDayScheduleBlockCollection)weekTimeZone[day]).Count >= blockNumber)
                        {
                            block = ((ZkDayScheduleBlockCollection)weekTimeZone[day])[blockNumber - 1];
                            sb = GetWeekDay(day, blockNumber, false);
                            startHour = block.StartHour.Hour * 100 + block.StartHour.Minute;
                            stopHour = block.StopHour.Hour * 100 + block.StopHour.Minute;
                            string hexarepesentation = startHour.ToString("x") + stopHour.ToString("x").PadLeft(4, '0');
                            int iOutput = System.Int32.Parse(hexarepesentation, System.Globalization.NumberStyles.HexNumber);
                            sb.Append(iOutput.ToString());
                        }
                        else
                        {
                            sb = GetWeekDay(day, blockNumber, false);
                            sb.Append("0000");
                            sb.Append("0000");
                        }
                    }
                    else
                    {
                        sb = GetWeekDay(day, blockNumber, false);
                        sb.Append("0000");
                        sb.Append("0000");
                    }
                }
            }
            catch
            {
                // Any exception in either branch gives the day's non-holiday label followed by
                // eight zeros, even when a holiday entry was requested.
                sb = GetWeekDay(day, blockNumber, false);
                sb.Append("0000");
                sb.Append("0000");
            }
            return sb;
        }

        /// <summary>
        /// Builds the entry key; e.g. Monday block 2 gives MonTime2=, and any holiday block 3 gives
        /// Hol1Time3=. The day is ignored for holidays.
        /// </summary>
        private System.Text.StringBuilder GetWeekDay(DayOfWeek day, int blockNumber, bool holiday)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            if (holiday)
            {
                result.Append("Hol1Time").Append(blockNumber);
            }
            else
            {
                switch (day)
                {
                    case DayOfWeek.Monday:
                        result.Append("MonTime").Append(blockNumber);
                        break;
                    case DayOfWeek.Tuesday:
                        result.Append("TueTime").Append(blockNumber);
                        break;
                    case DayOfWeek.Wednesday:
                        result.Append("WedTime").Append(blockNumber);
                        break;
                    case DayOfWeek.Thursday:
                        result.Append("ThuTime").Append(blockNumber);
                        break;
                    case DayOfWeek.Friday:
                        result.Append("FriTime").Append(blockNumber);
                        break;
                    case DayOfWeek.Saturday:
                        result.Append("SatTime").Append(blockNumber);
                        break;
                    case DayOfWeek.Sunday:
                        result.Append("SunTime").Append(blockNumber);
                        break;
                }
            }
            result.Append("=");
            return result;
        }
    }
}
