/*
 * Carries the data for one schedule on a given date: an integer id, the date, a string schedule
 * identifier, the assigned employees, schedule and break tables, and a list of operations.
 * Schedule and break data exist in two shapes side by side, as DataTable properties and as the
 * typed ScheduleDto and BreakDto list, and each is set on its own with nothing keeping them in
 * step. Every member is plain storage with no checks.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using track.domain.Entities;

namespace track.application.Logic
{
    public class CoreSchedules
    {
        #region Declarations

        private int id;
        private DateTime date;

        private string idSchedule;
        private ArrayList employees;
        private DataTable schedule;

        private DataTable breaks;

        private ArrayList operations;

        #endregion

        /// <summary>
        /// Leaves every reference member null, Id at 0 and Date at DateTime.MinValue, so callers
        /// using this form must assign members before reading them.
        /// </summary>
        public CoreSchedules()
        { }

        public CoreSchedules(int id, DateTime date, string idSchedule, ArrayList empl)
        {
            this.id = id;
            this.date = date;
            this.idSchedule = idSchedule;
            // Keeps the caller's list reference, so later changes to that list show up here and
            // the reverse.
            employees = empl;
            // Both tables start empty with no columns, while Operations and the two DTO properties
            // are not set here and stay null until assigned.
            schedule = new DataTable();
            breaks = new DataTable();
        }

        #region Properties

        public int Id
        {
            set 
            { 
                id = value; 
            }
            get 
            { 
                return id; 
            }
        }

        public DateTime Date
        {
            set 
            { 
                date = value; 
            }
            get 
            { 
                return date; 
            }
        }

        public string IdSchedule
        {
            set 
            { 
                idSchedule = value; 
            }
            get 
            { 
                return idSchedule; 
            }
        }

        public ArrayList Employees
        {
            set 
            { 
                employees = value; 
            }
            get 
            { 
                return employees;
            }
        }

        public DataTable Schedule
        {
            set 
            { 
                schedule = value;
            }
            get 
            { 
                return schedule; 
            }
        }

        public DataTable Breaks
        {
            set 
            { 
                breaks = value;
            }
            get 
            { 
                return breaks; 
            }
        }

        public ArrayList Operations
        { 
            set 
            {
                operations = value;
            }
            get 
            { 
                return operations; 
            }
        }

        public ScheduleDto ScheduleDto { get; set; }
        public List<BreakDto> BreaksDtoList { get; set; }

        #endregion
    }
}
