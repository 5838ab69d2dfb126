/*
 * Wraps an HourPackageResumeDto as an employee row, passing its fields through to the DTO. It
 * formats both the computed total and the manual total as signed hh:mm strings. HourPackageResume
 * starts as null! and must be assigned before use.
 */
using System;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.ViewModels;

public class PackageHoursViewModel : IHasEmployeeDisplayInfo
{
    public HourPackageResumeDto HourPackageResume { get; set; } = null!;
    public Guid IdEmployee { get => HourPackageResume.IdEmployee; set => HourPackageResume.IdEmployee = value; }
    public string Name { get; set; } = string.Empty;
    public string PhotoUrl { get; set; } = string.Empty;
    public string DepartmentName { get; set; } = string.Empty;
    public int Number { get; set; }

    public Guid IdHoursPackageResume { get => HourPackageResume.IdHoursPackageResume; set => HourPackageResume.IdHoursPackageResume = value; }
    public Guid IdTypeHourPackageReal { get => HourPackageResume.IdTypeHourPackageReal; set => HourPackageResume.IdTypeHourPackageReal = value; }
    public float Total { get => HourPackageResume.Total; set => HourPackageResume.Total = value; }
    public float TotalManual { get => HourPackageResume.TotalManual; set => HourPackageResume.TotalManual = value; }

    public string TotalFormatted
    {
        get
        {
            // Total is taken as minutes and cut toward zero. For example, 90 gives "01:30" and -61
            // gives "-01:01". A value between -1 and 0, such as -0.5, becomes 0 and prints "00:00"
            // with no sign.
            int n = (int)Total;
            string sign = n < 0 ? "-" : "";
            n = Math.Abs(n);
            int h = n / 60;
            int m = n % 60;
            return $"{sign}{h:D2}:{m:D2}";
        }
    }

    public string TotalManualFormatted
    {
        get
        {
            // This uses the same minutes-to-hh:mm conversion as TotalFormatted, applied to
            // TotalManual. For example, 605 gives "10:05".
            int n = (int)TotalManual;
            string sign = n < 0 ? "-" : "";
            n = Math.Abs(n);
            int h = n / 60;
            int m = n % 60;
            return $"{sign}{h:D2}:{m:D2}";
        }
    }

    public DateTime Date { get => HourPackageResume.Date; set => HourPackageResume.Date = value; }
    public bool Approved { get => HourPackageResume.Approved; set => HourPackageResume.Approved = value; }
    public string NotesByEmployee { get => HourPackageResume.NotesByEmployee; set => HourPackageResume.NotesByEmployee = value; }
}
