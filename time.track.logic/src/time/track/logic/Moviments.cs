/*
 * A plain data holder for one dated movement, classed as ENTRY or OUT and flagged as virtual or
 * not; the constructors and setters only store values, with no checks.
 */
using System;

namespace time.track.logic
{
    /// <summary>
    /// Summary description for Moviments.
    /// </summary>
    public class Moviments
    {
        private DateTime _movimentDate;
        private MovimentClass _movimentClassification;
        private Boolean  _isVirtualMoviment;
       

        public DateTime MovimentDate
        {
            get { return _movimentDate; }
            set { _movimentDate = value; }
        }
        public MovimentClass MovimentClassification
        {
            get { return _movimentClassification; }
            set { _movimentClassification = value; }
        }
        public Boolean IsVirtualMoviment
        {
            get { return _isVirtualMoviment; }
            set { _isVirtualMoviment = value; }
        }
        /// <summary>
        /// With no arguments the date is DateTime.MinValue, the class is ENTRY and the flag is
        /// false; the two-argument form also leaves the flag false.
        /// </summary>
        public Moviments()
        {
            _movimentDate = DateTime.MinValue;
            _movimentClassification = MovimentClass.ENTRY;
            _isVirtualMoviment = false;
        }

        public Moviments(DateTime movDate,MovimentClass movClass)
        {
            _movimentDate = movDate;
            _movimentClassification = movClass;
            _isVirtualMoviment = false;
        }
        public Moviments(DateTime movDate,MovimentClass movClass,Boolean isVirtualmov)
        {
            _movimentDate = movDate;
            _movimentClassification = movClass;
            _isVirtualMoviment = isVirtualmov;
        }
    

        /// <summary>
        /// ENTRY is 0, so a default MovimentClass value reads as ENTRY.
        /// </summary>
        public enum MovimentClass
        {
            ENTRY = 0,
            OUT = 1
        }
    }
}
