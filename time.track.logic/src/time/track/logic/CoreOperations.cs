/*
 * Mutable record of one operation: when it happens, its numeric type, a core-schedule id, an alarm
 * flag and a list of employees. Apart from the constructor's defaults, every member is a plain
 * read/write property.
 */
using System;
using System.Collections;


namespace time.track.logic
{
    public class CoreOperations
    {

        #region Declarations

        private DateTime operationTime;
        private int operationType;
        private int idCoreSchedule;
        private bool alarm;
        /// <summary>
        /// Untyped list: nothing restricts what element type callers store in it.
        /// </summary>
        private ArrayList employees;

        #endregion

        #region Construtor

        /// <summary>
        /// Alarm starts false and Employees starts as an empty list; the other three values are
        /// stored as given.
        /// </summary>
        public CoreOperations(DateTime oTime, int oType, int idCoreSchedule)
        {
            operationTime = oTime;
            operationType = oType;
            this.idCoreSchedule = idCoreSchedule;
            alarm = false;
            employees = new ArrayList(); ;
        }

        #endregion

        #region Getters and Setters

        public DateTime OperationTime
        {
            get
            {
                return operationTime;
            }
            set
            {
                operationTime = value;
            }
        }

        public int OperationType
        {
            get
            {
                return operationType;
            }
            set
            {
                operationType = value;
            }
        }

        public int IdCoreSchedule
        {
            get
            {
                return idCoreSchedule;
            }
            set
            {
                idCoreSchedule = value;
            }
        }

        public bool Alarm
        {
            get
            {
                return alarm;
            }
            set
            {
                alarm = value;
            }
        }

        /// <summary>
        /// The getter hands out the live list, so additions by callers change this object; the
        /// setter replaces the reference and accepts null.
        /// </summary>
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
