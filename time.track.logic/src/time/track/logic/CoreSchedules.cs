/*
 * Mutable holder for one schedule on a date: an id, the date, a string schedule id, an employee
 * list, schedule and break tables, and an operations list. What it starts with depends on the
 * constructor used, so callers should not assume any list or table is non-null.
 */
using System;
using System.Collections;
using System.Data;

namespace time.track.logic
{
    public class CoreSchedules
    {

        #region Declarations

        private int id;
        private DateTime date;
        private string idSchedule;
        private ArrayList employees;
        /// <summary>
        /// Created empty, with no columns or rows, by the four-argument constructor; callers fill
        /// or replace it.
        /// </summary>
        private DataTable schedule;
        private DataTable breaks;
        /// <summary>
        /// Neither constructor creates this list, so Operations stays null until a caller assigns
        /// it.
        /// </summary>
        private ArrayList operations;

        #endregion

        #region Construtor

        /// <summary>
        /// Leaves every reference member null, Id at 0 and Date at DateTime.MinValue.
        /// </summary>
        public CoreSchedules() { }

        public CoreSchedules(int id, DateTime date, string idSchedule, ArrayList empl)
        {
            this.id = id;
            this.date = date;
            this.idSchedule = idSchedule;
            // The caller's list is kept by reference, not copied, so later changes to it show
            // through Employees.
            this.employees = empl;
            schedule = new DataTable();
            breaks = new DataTable();
        }
        #endregion

        #region Getters and Setters

        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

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

        public string IdSchedule
        {
            get
            {
                return idSchedule;
            }
            set
            {
                idSchedule = value;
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

        public DataTable Schedule
        {
            get
            {
                return schedule;
            }
            set
            {
                schedule = value;
            }
        }

        public DataTable Breaks
        {
            get
            {
                return breaks;
            }
            set
            {
                breaks = value;
            }
        }

        public ArrayList Operations
        {
            get
            {
                return operations;
            }
            set
            {
                operations = value;
            }
        }
        #endregion
    }
}
