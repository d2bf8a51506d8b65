/*
 * Holds one timed operation tied to a core schedule: its time, a numeric type code, the schedule
 * id, an alarm flag and an untyped list of employees. Values come in through the constructor or
 * the read-write properties, and nothing is validated or computed.
 */
using System;
using System.Collections;
using track.domain.Entities;

namespace track.application.Logic
{
    public class CoreOperations
    {
        #region Declarations

        DateTime _operationTime;
        int _operationType;
        int _idCoreSchedule;
        bool _alarm;
        ArrayList _employees;

        #endregion

        public CoreOperations(DateTime oTime, int oType, int idCoreSchedule)
        {
            _operationTime = oTime;
            _operationType = oType;
            _idCoreSchedule = idCoreSchedule;
            // The alarm starts off and the employee list starts empty, so Employees is not null on
            // a new instance unless a caller later assigns null through the setter.
            _alarm = false;
            _employees = new ArrayList();
        }

        #region Properties

        public DateTime OperationTime
        { 
            get { return _operationTime; } 
            set { _operationTime = value; } 
        }
        
        public int OperationType
        {
            get { return _operationType; }
            set { _operationType = value; }
        }
        
        public int IdCoreSchedule
        {
            get { return _idCoreSchedule; }
            set { _idCoreSchedule = value; }
        }
        
        public bool Alarm
        {
            get { return _alarm; }
            set { _alarm = value; }
        }

        /// <summary>
        /// The getter returns the stored list itself, so adding or removing items through it
        /// changes this instance.
        /// </summary>
        public ArrayList Employees
        {
            get { return _employees; }
            set { _employees = value; }
        }

        #endregion
    }
}
