/*
 * Holds one week's date range and a display label built from it.
 */
using System;
using track.application.Interfaces;

namespace track.application.Logic.Objects
{
    public class Week
    {
        public DateTime StartWeek
        {
            get
            {
                return _startWeek;
            }
            set
            {
                _startWeek = value;
            }
        }

        public DateTime StopWeek
        {
            get
            {
                return _stopWeek;
            }
            set
            {
                _stopWeek = value;
            }
        }

        public string WeekIntervalText
        {
            get
            {
                return _weekText;
            }
            set
            {
                _weekText = value;
            }
        }

        /// <summary>
        /// The start is cut to midnight and the stop is moved to the last second of its day, so the
        /// whole stop day is covered. The label is the day and month, then the lowercased localized
        /// To word, then the day and month, with month names taken from logic.Parameters.Months at
        /// month minus one. The property setters store values unchanged and do not rebuild the
        /// label.
        /// </summary>
        public Week(ILogicContext logic, DateTime startWeek, DateTime stopWeek)
        {
            _startWeek = startWeek.Date;
            _stopWeek = stopWeek.Date.AddDays(1).AddSeconds(-1);
            var monthStart = logic.Parameters.Months[_startWeek.Month - 1].ToString();
            var monthStop = logic.Parameters.Months[_stopWeek.Month - 1].ToString();
            _weekText = _startWeek.Day.ToString() + " " + monthStart + " " + track.resources.Resources.Localization.Resx.To.ToLower()
                + " " + _stopWeek.Day.ToString() + " " + monthStop;
        }

        private DateTime _startWeek;
        private DateTime _stopWeek;

        private string _weekText;
    }
}
