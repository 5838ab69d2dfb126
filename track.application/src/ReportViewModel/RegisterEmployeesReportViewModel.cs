/*
 * Holds one employee's row showing which identification methods are registered. Each method is a
 * boolean: password, card, fingerprint, face, visible-light face, bio photo and palm.
 */
using System;

namespace track.application.ReportViewModel
{
    public class RegisterEmployeesReportViewModel
    {
        public Guid IdEmployee { get; set; }
        
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string NameDepartment { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        /// <summary>
        /// Every flag defaults to false, so any method that is not set reads as not registered.
        /// </summary>
        public bool Password { get; set; } = false;
        public bool Card { get; set; } = false;
        public bool FingerPrint { get; set; } = false;
        public bool Face { get; set; } = false;
        public bool FaceVisibleLight { get; set; } = false;
        public bool BioPhoto { get; set; } = false;
        public bool Palm { get; set; } = false;
    }
}
