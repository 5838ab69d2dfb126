/*
 * Wraps an HourPackageDto as an employee row. It shows the balance as signed hours and minutes.
 * HourPackage must be set before use.
 */
using System;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.ViewModels;

public class PackageHourAvailableViewModel : IHasEmployeeDisplayInfo
{
    public HourPackageDto HourPackage { get; set; } = null!;
    public Guid IdEmployee { get => HourPackage.IdEmployee; set => HourPackage.IdEmployee = value; }
    public string Name { get; set; } = string.Empty;
    public string PhotoUrl { get; set; } = string.Empty;
    public string DepartmentName { get; set; } = string.Empty;
    public int Number { get; set; }

    public Guid IdHoursPackage { get => HourPackage.IdHoursPackage; set => HourPackage.IdHoursPackage = value; }
    public DateTime Date { get => HourPackage.Date; set => HourPackage.Date = value; }
    public float Balance { get => HourPackage.Balance; set => HourPackage.Balance = value; }

    public string BalanceHoursFormat
    {
        get
        {
            // Balance is read as minutes, and the cast drops the fraction toward zero. For
            // example, -125.7 becomes -125, which gives "-02:05". Hours above 99 print with more
            // digits.
            int n = (int)Balance;
            string sign = n < 0 ? "-" : "";
            n = Math.Abs(n);
            int h = n / 60;
            int m = n % 60;
            return $"{sign}{h:D2}:{m:D2}";
        }
    }
}
