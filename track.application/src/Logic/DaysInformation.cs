/*
 * Gathers what is known about one calendar day: holidays, employees on vacation, employees absent,
 * employees in the fault list, the core schedules for the day and the day's employees. Apart from
 * HolidaysList, a typed list of HolidayDto, each collection is an untyped ArrayList, so the
 * element types depend on whoever fills them. All members are read-write storage with no logic.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using track.domain.Entities;

namespace track.application.Logic
{
    public class DaysInformation
    {
        #region Declarations

        private DateTime date;
        public List<HolidayDto> HolidaysList { get; set; }
        private ArrayList employeesOnVacations;
        private ArrayList employeesOnAbsences;
        private ArrayList employeesFault;

        private ArrayList coreSchedules;
        
        private ArrayList employees;

        #endregion

        /// <summary>
        /// Leaves Date at DateTime.MinValue and every collection, HolidaysList included, null.
        /// </summary>
        public DaysInformation()
        { }

        public DaysInformation(DateTime date)
        {
            this.date = date;
            // Every collection starts as a new empty list, so callers can add to them straight
            // away without null checks.
            HolidaysList = new List<HolidayDto>();
            employeesOnVacations = new ArrayList();
            employeesOnAbsences = new ArrayList();
            employeesFault = new ArrayList();
            coreSchedules = new ArrayList();
            employees = new ArrayList();
        }

        #region Properties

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

        public ArrayList EmployeesOnVacations
        {
            set 
            { 
                employeesOnVacations = value; 
            }
            get 
            { 
                return employeesOnVacations;
            }
        }

        public ArrayList EmployeesOnAbsences
        {
            set 
            { 
                employeesOnAbsences = value; 
            }
            get 
            { 
                return employeesOnAbsences; 
            }
        }

        public ArrayList EmployeesFault
        {
            set 
            { 
                employeesFault = value; 
            }
            get 
            { 
                return employeesFault;
            }
        }

        public ArrayList CoreSchedules
        {
            set
            {
                coreSchedules = value; 
            }
            get
            {
                return coreSchedules; 
            }
        }

        /// <summary>
        /// Each getter here returns the stored list itself rather than a copy, so changes made
        /// through it alter this instance.
        /// </summary>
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

        #endregion
    }
}
