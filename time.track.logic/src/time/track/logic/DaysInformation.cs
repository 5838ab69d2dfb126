/*
 * Per-day container for the date, its holidays, several employee lists (vacations, absences,
 * EmployeesFault), the day's core schedules and its employees. The date constructor creates every
 * collection empty so callers can add to them at once; the parameterless one leaves all of them
 * null. The lists are ArrayLists, so element types are not checked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using track.domain.Entities;

namespace time.track.logic
{
    public class DaysInformation
    {
        #region Declarations

        private DateTime date;
        private ArrayList employeesOnVacations;
        private ArrayList employeesOnAbsences;
        private ArrayList employeesFault;
        private ArrayList coreSchedules;
        private ArrayList employees;

        /// <summary>
        /// Typed list of HolidayDto, unlike the ArrayList members; it is null when the
        /// parameterless constructor is used.
        /// </summary>
        public List<HolidayDto> HolidaysList { get; set; }

        #endregion

        #region Construtor

        /// <summary>
        /// Leaves Date at DateTime.MinValue and every collection, HolidaysList included, null.
        /// </summary>
        public DaysInformation(){}

        public DaysInformation(DateTime date)
        {
            this.date = date;
            HolidaysList = new List<HolidayDto>();
            employeesOnVacations = new ArrayList();
            employeesOnAbsences = new ArrayList();
            employeesFault = new ArrayList();
            coreSchedules = new ArrayList();
            employees = new ArrayList();
        }

        #endregion

        #region Getters and Setters

        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
            }
        }

        /// <summary>
        /// Each list property returns the live list, and its setter swaps the reference without
        /// copying or null checks.
        /// </summary>
        public ArrayList EmployeesOnVacations
        {
            get
            {
                return employeesOnVacations;
            }
            set
            {
                employeesOnVacations = value;
            }
        }

        public ArrayList EmployeesOnAbsences
        {
            get
            {
                return employeesOnAbsences;
            }
            set
            {
                employeesOnAbsences = value;
            }
        }

        public ArrayList EmployeesFault
        {
            get
            {
                return employeesFault;
            }
            set
            {
                employeesFault = value;
            }
        }

        public ArrayList CoreSchedules
        {
            get
            {
                return coreSchedules;
            }
            set
            {
                coreSchedules = value;
            }
        }

        public ArrayList Employees
        {
            get
            {
                return employees;
            }
            set
            {
                employees = value;
            }
        }
        #endregion
    }
}
