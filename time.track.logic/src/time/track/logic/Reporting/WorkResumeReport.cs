/*
 * Builds the per-day rows of a work-summary report. Each row pairs a WorkResumeDto (punches,
 * required and effective time, colours, text) with an HourPackageResumeDto and carries the
 * employee's Number, name and department. With the demo parameter on, the method returns a fixed
 * sample set for two employees over two sample months, without reading its arguments or the
 * database. Otherwise it loads stored rows and, if the all-days parameter is on, adds a
 * placeholder for each missing employee and day, coloured for holidays or weekends. Both paths
 * merge display info from the session's employee list, then sort by Number and Date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.ViewModels;
using track.domain;
using track.domain.Entities;
using track.resources.Resources.Localization;

namespace time.track.logic.Reporting
{
    public partial class WorkResumeReport : ReportBase
    {
        /// <summary>
        /// Hands the shared Logic object to ReportBase. The member pLogic is read throughout the
        /// method below for parameters, database access, auxiliary tables and session details. It
        /// is not declared in this part of the class, so it comes from the base type or from
        /// another part of the partial class.
        /// </summary>
        public WorkResumeReport(Logic logic) : base(logic)
        {
        }

        /// <summary>
        /// Retrieves employee treatment view model.
        /// </summary>
        /// <param name="idEmployeeList">List of employee ids</param>
        /// <param name="startDate">From Date</param>
        /// <param name="endDate">To Date</param>
        /// <returns>Returns a list of the found work resumes</returns>
        public List<EmployeeTreatmentViewModel> GetEmployeeTreatmentViewModel(List<Guid> idEmployeeList, DateTime startDate, DateTime endDate)
        {
            // Declared without a value. The demo branch and the stored-data branch each assign it
            // before they return, and the compiler requires that before any read. On the
            // stored-data path it starts as the database result and is extended in place with
            // filler rows. It is then replaced by a sorted copy, and that copy is what gets
            // returned.
            List<EmployeeTreatmentViewModel> workResumeDtoList;

            // In demo mode the fixed sample rows are returned straight away. The employee list and
            // the date range passed in are not used on this path.
            if (pLogic.Parameters.ParametersDto.PortalUseDemo)
            {
                // Collects every sample row for both demo employees. The two employees' blocks are
                // interleaved, and days are not appended in date order. Nothing in this branch
                // reads the list's order before the OrderBy at its end, which builds the list that
                // is returned.
                var portalDemoEmployeeTreatmentViewModel = new List<EmployeeTreatmentViewModel>();
                // Every sample row for the first demo employee uses this id. The display merge
                // further down relies on it to match the employee.
                var idEmployeDemo = Guid.Parse("83af10a4-e22f-4436-bd5a-aa1357952787");
                // Sample days marked as holidays carry an empty IdWorkResume and IsNew = true, the
                // same way the real path marks days that have no stored record.
                var date = DateTime.Parse("2021-01-01"); // Feriado

                // First sample day for Number 1000, a holiday. Only identity, date parts, colours
                // and text are set on the WorkResumeDto, so M1 to M8, StartOfDay, EndOfDay,
                // MinWorkHours and EfectiveWorkHours keep the DTO defaults. The package has
                // neither IdHoursPackageResume nor Total. ExtraHoursAproved on every demo row is
                // the negation of the global approval-required parameter. When approval is
                // required, each sample day starts unapproved; when it is not, each starts
                // approved.
                portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto()
                    {
                        IdWorkResume = Guid.Empty,
                        IdEmployee = idEmployeDemo,
                        Date = date,
                        Day = date.Day,
                        Month = date.Month,
                        Year = date.Year,
                        BackColor = "#FF00FF",
                        TextColor = "#000080",
                        Observations = "- Feriado",
                        IsNew = true,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto()
                    {
                        IdEmployee = idEmployeDemo,
                        Date = date,
                        Day = date.Day,
                        Month = date.Month,
                        Year = date.Year,
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = true,
                    },
                    Number = 1000,
                    Name = "Carlos Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software",
                });

                // First of two weekend placeholders for Number 1000. The demo rows write the
                // colour names literally, "DarkGray" on "Black". The stored-data path reads
                // weekend colours from parameters instead, so changing those parameters has no
                // effect on demo mode.
                var date2 = DateTime.Parse("2021-01-02");// Fim de semana

                // Weekend row. Unlike the holiday row just before it, no Observations text is set,
                // so the text stays at the DTO default. It carries no ids and has IsNew true on
                // both parts. The next weekend row differs from it only in Date and the Day, Month
                // and Year copied from it.
                portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto()
                    {
                        IdWorkResume = Guid.Empty,
                        IdEmployee = idEmployeDemo,
                        Date = date2,
                        Day = date2.Day,
                        Month = date2.Month,
                        Year = date2.Year,
                        BackColor = "DarkGray",
                        TextColor = "Black",
                        IsNew = true,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto()
                    {
                        IdEmployee = idEmployeDemo,
                        Date = date2,
                        Day = date2.Day,
                        Month = date2.Month,
                        Year = date2.Year,
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = true,
                    },
                    Number = 1000,
                    Name = "Carlos Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software",
                });

                // Second weekend day in a row. Day, Month and Year are read from this parsed
                // value, so they agree with Date on this row.
                var date3 = DateTime.Parse("2021-01-03");//Fim de semana

                // Same shape as the previous weekend row. The placeholder layout is built
                // separately in several places: these standalone rows, the isNew branches of the
                // tuple loops, the two day loops and the placeholder branches of the list loops. A
                // change to the layout has to be made in each of them.
                portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto()
                    {
                        IdWorkResume = Guid.Empty,
                        IdEmployee = idEmployeDemo,
                        Date = date3,
                        Day = date3.Day,
                        Month = date3.Month,
                        Year = date3.Year,
                        BackColor = "DarkGray",
                        TextColor = "Black",
                        IsNew = true,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto()
                    {
                        IdEmployee = idEmployeDemo,
                        Date = date3,
                        Day = date3.Day,
                        Month = date3.Month,
                        Year = date3.Year,
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = true,
                    },
                    Number = 1000,
                    Name = "Carlos Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software",
                });

                // On worked sample days the effective time is the eight-hour minimum plus the
                // extra time, here 480 + 279 = 759 minutes. ExtraHoursOriginalValue holds only the
                // extra part.
                var date4 = DateTime.Parse("2021-01-04");// Dia normal

                // First worked sample day. The punch spans are M1 to M2 (04:51 to 13:00, 489
                // minutes), M3 to M4 (240) and M5 to M6 (30). They add up to 759, the figure the
                // EfectiveWorkHours expression yields. ParseMinutesFromTime("4:39") reads four
                // hours and 39 minutes and returns 279, which feeds both the effective and the
                // extra value. The package Total is set apart from these: 120 minutes from "2:00",
                // cast to float, so it does not follow the extra time.
                portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto()
                    {
                        IdWorkResume = Guid.Parse("a278f6af-d146-4c7a-9e52-ee8181f5a7ab"),
                        IdEmployee = idEmployeDemo,
                        Date = date4,
                        Day = date4.Day,
                        Month = date4.Month,
                        Year = date4.Year,
                        M1 = ParseTime("04:51", date4),
                        M2 = ParseTime("13:00", date4),
                        M3 = ParseTime("14:00", date4),
                        M4 = ParseTime("18:00", date4),
                        M5 = ParseTime("19:00", date4),
                        M6 = ParseTime("19:30", date4),
                        StartOfDay = date4.Date,
                        EndOfDay = date4.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(8 * 60 + ParseMinutesFromTime("4:39"))),
                        ExtraHoursOriginalValue = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(ParseMinutesFromTime("4:39"))),
                        BackColor = "White",
                        TextColor = "Black",
                        Observations = "Horas Extra",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto()
                    {
                        IdHoursPackageResume = Guid.Parse("046a3e83-3a9e-4da9-8139-3dd866dc7f00"),
                        IdEmployee = idEmployeDemo,
                        Date = date4,
                        Day = date4.Day,
                        Month = date4.Month,
                        Year = date4.Year,
                        Total = (float)ParseMinutesFromTime("2:00"),
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false,
                    },
                    Number = 1000,
                    Name = "Carlos Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software",
                });

                // A short day. Eight hours are required and six were worked, so 120 minutes are
                // recorded as late time and the day gets the absence colors.
                var date5 = DateTime.Parse("2021-01-05");// Dia normal - Falta

                // M1 and M2 span 08:00 to 14:00, which is 360 minutes, the 6 * 60 given to
                // EfectiveWorkHours. The required 480 minus 360 gives the 120 minutes in LateTime.
                // The package Total comes from "0:00". That is not the exact "00:00" literal the
                // helper tests for, so it goes through TimeSpan parsing, which still yields 0. The
                // absence colours "#FF0000" on "#000000" replace the white worked-day colours.
                portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto()
                    {
                        IdWorkResume = Guid.Parse("a360ad2d-765d-453c-ab46-067ef240af12"),
                        IdEmployee = idEmployeDemo,
                        Date = date5,
                        Day = date5.Day,
                        Month = date5.Month,
                        Year = date5.Year,
                        M1 = ParseTime("08:00", date5),
                        M2 = ParseTime("14:00", date5),
                        StartOfDay = date5.Date,
                        EndOfDay = date5.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(6 * 60)),
                        LateTime = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(2 * 60)),
                        BackColor = "#FF0000",
                        TextColor = "#000000",
                        Observations = "Falta Injustificada - 02:00",
                        AbsenceDescription = "Falta Injustificada - 02:00",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto()
                    {
                        IdHoursPackageResume = Guid.Parse("bbcfd328-7d71-4107-ba74-52546591b219"),
                        IdEmployee = idEmployeDemo,
                        Date = date5,
                        Day = date5.Day,
                        Month = date5.Month,
                        Year = date5.Year,
                        Total = (float)ParseMinutesFromTime("0:00"),
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false,
                    },
                    Number = 1000,
                    Name = "Carlos Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software",
                });

                // Each tuple is one day. Rows with isNew = true become empty gray days with no
                // punches and no stored ids.
                foreach (var (date6, idWorkResumeGuid, idHoursPackageResumeGuid, entryTime, firstExitTime, firstEntryTime, lastExitTime, isNew) in new[]
                {
                    (DateTime.Parse("2021-01-06"), Guid.Parse("3478ee5e-8792-4817-aa20-505b0b195246"), Guid.Parse("aabd7050-6943-4cd9-bfa6-24aee6ba0120"), "04:57", "13:31", "02:03", "00:34", false),
                    (DateTime.Parse("2021-01-07"), Guid.Parse("14861568-3ce4-477d-8760-cba50d4105c4"), Guid.Parse("14774e1e-1db3-46ae-b72c-0fd1e9f6f4d9"), "04:57",  "13:31", "02:03", "00:34", false),
                    (DateTime.Parse("2021-01-08"), Guid.Parse("07df6a98-9e24-40d2-aca6-76ebd7fdd490"), Guid.Parse("69756f81-7fd2-42fc-9797-af28dfb75afd"), "04:57",  "13:30", "02:03", "00:33", false),
                    (DateTime.Parse("2021-01-09"), Guid.Empty, Guid.Empty, "",  "", "", "", true),
                    (DateTime.Parse("2021-01-10"), Guid.Empty, Guid.Empty, "",  "", "", "", true),
                    (DateTime.Parse("2021-01-11"), Guid.Parse("622896a0-b907-49d7-a9dd-b78a3a17e0f3"), Guid.Parse("91964563-beb2-49c3-a7aa-136616141b5a"), "04:58",  "13:31", "02:02", "00:33", false),
                    (DateTime.Parse("2021-01-12"), Guid.Parse("aa8a3515-b7d0-4b98-88e2-f24fb407f1cb"), Guid.Parse("43b13769-70ba-4e9a-8ebb-bd01403b6139"), "04:56",  "13:31", "02:04", "00:35", false),
                    (DateTime.Parse("2021-01-13"), Guid.Parse("3279e48a-4dfd-4217-9254-b631fdc064e4"), Guid.Parse("e95f51a8-513f-40a5-886f-665c4d020793"), "04:57",  "13:31", "02:03", "00:34", false),
                    (DateTime.Parse("2021-01-14"), Guid.Parse("f72c1fd5-e84a-4fe2-a88a-cb8cf2325a0d"), Guid.Parse("076b4dd0-1fe9-4242-8714-dc3eefaec6e3"), "04:58",  "13:29", "02:02", "00:31", false),
                    (DateTime.Parse("2021-01-15"), Guid.Parse("f21773bb-8364-450e-ad4a-49351368ec6c"), Guid.Parse("14a2c703-2700-474b-94f9-1bfe3193d205"), "05:28",  "14:00", "01:32", "00:32", false),
                    (DateTime.Parse("2021-01-16"), Guid.Empty,Guid.Empty, "",  "", "", "", true),
                    (DateTime.Parse("2021-01-17"), Guid.Empty,Guid.Empty, "",  "", "", "", true),
                    (DateTime.Parse("2021-01-18"), Guid.Parse("a17ac0c6-0b9a-4d83-9e30-d186ffbf7ec6"), Guid.Parse("18bc2304-ca8b-4c85-8a28-825ed9728a53"), "05:29",  "14:00", "01:31", "00:31", false),
                    (DateTime.Parse("2021-01-19"), Guid.Parse("de64d8d4-cad6-4b4a-a8fc-460c56a882d2"), Guid.Parse("b1268659-6aa8-4745-961d-79d3577a8781"), "04:59",  "13:30", "02:01", "00:31", false),
                })
                {
                    // Days flagged isNew get no punch times and no package total, so they look
                    // like days without any stored summary.
                    if (isNew)
                    {
                        // Placeholder for a tuple flagged isNew. The tuple's empty ids and empty
                        // time strings are not read here. The row is built only from the date:
                        // gray colours, no ids and IsNew true on both parts, the same as the
                        // standalone weekend rows above.
                        portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                        {
                            WorkResume = new WorkResumeDto()
                            {
                                IdWorkResume = Guid.Empty,
                                IdEmployee = idEmployeDemo,
                                Date = date6,
                                Day = date6.Day,
                                Month = date6.Month,
                                Year = date6.Year,
                                BackColor = "DarkGray",
                                TextColor = "Black",
                                IsNew = true,
                                ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                            },
                            HourPackageResume = new HourPackageResumeDto()
                            {
                                IdEmployee = idEmployeDemo,
                                Date = date6,
                                Day = date6.Day,
                                Month = date6.Month,
                                Year = date6.Year,
                                Approved = true,
                                IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                                JustificationByEmployee = true,
                                IsNew = true,
                            },
                            Number = 1000,
                            Name = "Carlos Mendes",
                            DepartmentName = "Departamento Desenvolvimento Software",
                        });
                    }
                    else
                    {
                        // The effective time is the 480-minute minimum plus the last tuple value,
                        // e.g. "00:34" gives 480 + 34 = 514 minutes. The same value also sets the
                        // extra hours and the package total.
                        var effectiveWorkTime = 8 * 60 + ParseMinutesFromTime(lastExitTime);
                        // Worked row from a tuple. Only entryTime and firstExitTime become
                        // punches, so M3 to M8 keep their defaults. For the first tuple, 04:57 to
                        // 13:31 spans 514 minutes, which equals 480 plus the "00:34" extra value.
                        // The tuple's ids are copied as they are, so an unflagged tuple holding
                        // Guid.Empty would give a row with an empty id and IsNew false.
                        portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                        {
                            WorkResume = new WorkResumeDto()
                            {
                                IdWorkResume = idWorkResumeGuid,
                                IdEmployee = idEmployeDemo,
                                Date = date6,
                                Day = date6.Day,
                                Month = date6.Month,
                                Year = date6.Year,
                                M1 = ParseTime(entryTime, date6),
                                M2 = ParseTime(firstExitTime, date6),
                                StartOfDay = date6.Date,
                                EndOfDay = date6.Date.AddDays(1).AddSeconds(-1),
                                MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                                EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(effectiveWorkTime)),
                                ExtraHoursOriginalValue = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(ParseMinutesFromTime(lastExitTime))),
                                BackColor = "White",
                                TextColor = "Black",
                                Observations = "Horas Extra",
                                IsNew = false,
                                ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                            },
                            HourPackageResume = new HourPackageResumeDto()
                            {
                                IdHoursPackageResume = idHoursPackageResumeGuid,
                                IdEmployee = idEmployeDemo,
                                Date = date6,
                                Day = date6.Day,
                                Month = date6.Month,
                                Year = date6.Year,
                                Total = (float)ParseMinutesFromTime(lastExitTime),
                                Approved = true,
                                IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                                JustificationByEmployee = true,
                                IsNew = false,
                            },
                            Number = 1000,
                            Name = "Carlos Mendes",
                            DepartmentName = "Departamento Desenvolvimento Software",
                        });
                    }
                }

                // Every sample row for the second demo employee uses this id. Rows are told apart
                // by Number after sorting.
                var idEmployeeDemo2 = Guid.Parse("4df8fc8c-585c-44bd-a972-e556c728e050");

                // Holiday row for the second employee, Number 1001. It reuses the date variable
                // from the first employee's holiday, so both employees have a row on that day.
                // After the sort, the two rows sit in separate Number groups.
                portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto()
                    {
                        IdWorkResume = Guid.Empty,
                        IdEmployee = idEmployeeDemo2,
                        Date = date,
                        Day = date.Day,
                        Month = date.Month,
                        Year = date.Year,
                        BackColor = "#FF00FF",
                        TextColor = "#000080",
                        Observations = "- Feriado",
                        IsNew = true,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto()
                    {
                        IdEmployee = idEmployeeDemo2,
                        Date = date,
                        Day = date.Day,
                        Month = date.Month,
                        Year = date.Year,
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = true,
                    },
                    Number = 1001,
                    Name = "Nuno Rocha",
                    DepartmentName = "Departamento Desenvolvimento Software",
                });

                // A separate variable for the same day as date2. The two hold equal values, so
                // both employees' first weekend rows fall on the same day.
                var date8 = DateTime.Parse("2021-01-02");// Fim de semana

                // Weekend placeholder for Number 1001. It matches the first employee's row except
                // for IdEmployee, Number and the display fields.
                portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto()
                    {
                        IdWorkResume = Guid.Empty,
                        IdEmployee = idEmployeeDemo2,
                        Date = date8,
                        Day = date8.Day,
                        Month = date8.Month,
                        Year = date8.Year,
                        BackColor = "DarkGray",
                        TextColor = "Black",
                        IsNew = true,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto()
                    {
                        IdEmployee = idEmployeeDemo2,
                        Date = date8,
                        Day = date8.Day,
                        Month = date8.Month,
                        Year = date8.Year,
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = true,
                    },
                    Number = 1001,
                    Name = "Nuno Rocha",
                    DepartmentName = "Departamento Desenvolvimento Software",
                });

                // Equal in value to date3. It is parsed again rather than reusing that variable.
                var date9 = DateTime.Parse("2021-01-03");//Fim de semana

                // Second weekend placeholder for Number 1001, built the same way as the one before
                // it.
                portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto()
                    {
                        IdWorkResume = Guid.Empty,
                        IdEmployee = idEmployeeDemo2,
                        Date = date9,
                        Day = date9.Day,
                        Month = date9.Month,
                        Year = date9.Year,
                        BackColor = "DarkGray",
                        TextColor = "Black",
                        IsNew = true,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto()
                    {
                        IdEmployee = idEmployeeDemo2,
                        Date = date9,
                        Day = date9.Day,
                        Month = date9.Month,
                        Year = date9.Year,
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = true,
                    },
                    Number = 1001,
                    Name = "Nuno Rocha",
                    DepartmentName = "Departamento Desenvolvimento Software",
                });

                // First worked day for Number 1001, written out in full rather than through a
                // tuple.
                var date10 = DateTime.Parse("2021-01-04");// Dia normal

                // Two punches: M1 to M2 runs from 04:51 to 13:30, which is 519 minutes, 480 plus
                // the 39 minutes parsed from "0:39". Here the package Total equals the extra
                // minutes, 39. On the first employee's row for the same day, the Total was set to
                // 120 on its own.
                portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto()
                    {
                        IdWorkResume = Guid.Parse("bc8298b8-75ad-4aff-bd10-25be4af4f492"),
                        IdEmployee = idEmployeeDemo2,
                        Date = date10,
                        Day = date10.Day,
                        Month = date10.Month,
                        Year = date10.Year,
                        M1 = ParseTime("04:51", date10),
                        M2 = ParseTime("13:30", date10),
                        StartOfDay = date10.Date,
                        EndOfDay = date10.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(8 * 60 + ParseMinutesFromTime("0:39"))),
                        ExtraHoursOriginalValue = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(ParseMinutesFromTime("0:39"))),
                        BackColor = "White",
                        TextColor = "Black",
                        Observations = "Horas Extra",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto()
                    {
                        IdHoursPackageResume = Guid.Parse("772c7315-3659-45fc-bced-8077565f0cc2"),
                        IdEmployee = idEmployeeDemo2,
                        Date = date10,
                        Day = date10.Day,
                        Month = date10.Month,
                        Year = date10.Year,
                        Total = (float)ParseMinutesFromTime("0:39"),
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false,
                    },
                    Number = 1001,
                    Name = "Nuno Rocha",
                    DepartmentName = "Departamento Desenvolvimento Software",
                });

                // Only entryTime, exitTime and extraHours feed the rows. The effectiveValue column
                // is carried in the tuple but not read.
                foreach (var (date11, idWorkResumeGuid, idHoursPackageResumeGuid, entryTime, exitTime, effectiveValue, extraHours, isNew) in new[]
                {
                    (DateTime.Parse("2021-01-05"), Guid.Parse("020df4a3-6440-4381-af84-e1f0e325c964"), Guid.Parse("be6413f1-957b-4338-8c25-a8f912a85f81"), "04:58",  "13:29", "02:02", "00:31", false),
                    (DateTime.Parse("2021-01-06"), Guid.Parse("506cc9ee-a69b-4a2c-b1aa-1d0e7e9299ec"), Guid.Parse("31ea9d36-3c5e-4be3-82ae-86193ea4da21"), "04:56",  "13:30", "02:04", "00:34", false),
                    (DateTime.Parse("2021-01-07"), Guid.Parse("190fd636-a069-4a5f-a8d1-89a78bcbce6b"), Guid.Parse("314c0304-de93-4c73-bd33-e33a5a29e391"), "04:57",  "13:30", "02:03", "00:33", false),
                    (DateTime.Parse("2021-01-08"), Guid.Parse("bea991fc-8df7-4e4a-bb87-c0ab5dbc8cb7"), Guid.Parse("2f1fb8d3-bebd-4a1a-9867-34e780da72d0"), "04:57",  "13:29", "02:03", "00:32", false),
                    (DateTime.Parse("2021-01-09"), Guid.Empty, Guid.Empty,  "", "", "", "", true),
                    (DateTime.Parse("2021-01-10"), Guid.Empty, Guid.Empty,  "", "", "", "", true),
                    (DateTime.Parse("2021-01-11"), Guid.Parse("1f80a70f-d1a8-4796-ada8-ffe7d992f3ea"), Guid.Parse("9036f983-8526-4810-8bad-21da56802398"), "04:58",  "13:31", "02:02", "00:33", false),
                    (DateTime.Parse("2021-01-12"), Guid.Parse("cb2a7fdb-6676-4e82-83a6-78cf77ee440a"), Guid.Parse("a2a5b1c6-63c5-470b-915d-eb60c96e39d1"), "04:54",  "13:29", "02:06", "00:35", false),
                    (DateTime.Parse("2021-01-13"), Guid.Parse("f561aa28-8824-4eee-9fb6-2afce5211066"), Guid.Parse("aeff5bfe-ba11-4be9-a9a8-4cb733cdf52b"), "04:57",  "13:30", "02:03", "00:33", false),
                    (DateTime.Parse("2021-01-14"), Guid.Parse("085036ee-3991-4a94-babc-a9366fd0a8b7"), Guid.Parse("154411e8-91a6-4300-bf46-33c8e2eaba0a"), "04:57",  "13:28", "02:03", "00:31", false),
                    (DateTime.Parse("2021-01-15"), Guid.Parse("1a5bd94b-a520-4011-b0d6-761c3e74e8ea"), Guid.Parse("4cf2c3f9-38e2-423e-9bcd-090720b5972d"), "05:28",  "13:30", "01:32", "00:02", false),
                    (DateTime.Parse("2021-01-16"), Guid.Empty,Guid.Empty,  "", "", "", "", true),
                    (DateTime.Parse("2021-01-17"), Guid.Empty,Guid.Empty,  "", "", "", "", true),
                    (DateTime.Parse("2021-01-18"), Guid.Parse("edad627e-923b-4bff-a7b9-d623d985d6e0"), Guid.Parse("7974657a-870e-4f7b-940d-850c45505941"), "05:29",  "13:59", "01:31", "00:30", false),
                    (DateTime.Parse("2021-01-19"), Guid.Parse("25a15a21-8f59-40ce-ae86-90c312ac01d8"), Guid.Parse("e151bb00-e13a-4ad6-9852-3801091d5b10"), "04:59",  "13:29", "02:01", "00:30", false),
                })
                {
                    // Only the tuple's flag picks the branch; the ids and times in a flagged tuple
                    // are not checked. In this list, the flag is true exactly on the tuples whose
                    // other fields are all empty.
                    if (isNew)
                    {

                        // Placeholder for Number 1001, built only from the tuple's date.
                        // IdEmployee is the second demo id and Number is 1001, and those two
                        // fields decide where the row lands after the sort.
                        portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                        {
                            WorkResume = new WorkResumeDto()
                            {
                                IdWorkResume = Guid.Empty,
                                IdEmployee = idEmployeeDemo2,
                                Date = date11,
                                Day = date11.Day,
                                Month = date11.Month,
                                Year = date11.Year,
                                BackColor = "DarkGray",
                                TextColor = "Black",

                                IsNew = true,
                                ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                            },
                            HourPackageResume = new HourPackageResumeDto()
                            {
                                IdEmployee = idEmployeeDemo2,
                                Date = date11,
                                Day = date11.Day,
                                Month = date11.Month,
                                Year = date11.Year,
                                Approved = true,
                                IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                                JustificationByEmployee = true,
                                IsNew = true,
                            },
                            Number = 1001,
                            Name = "Nuno Rocha",
                            DepartmentName = "Departamento Desenvolvimento Software",
                        });
                    }
                    else
                    {
                        // Same rule as for the first employee: 480 minutes plus the extra minutes,
                        // e.g. "00:31" gives 511.
                        var effectiveWorkTime = 8 * 60 + ParseMinutesFromTime(extraHours);
                        // Worked row for Number 1001, with M1 and M2 taken from entryTime and
                        // exitTime. For the first tuple, 04:58 to 13:29 spans 511 minutes, which
                        // matches 480 plus "00:31". ExtraHoursOriginalValue and the package Total
                        // both come from the same extraHours text, so in this loop they always
                        // hold the same number of minutes.
                        portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                        {
                            WorkResume = new WorkResumeDto()
                            {
                                IdWorkResume = idWorkResumeGuid,
                                IdEmployee = idEmployeeDemo2,
                                Date = date11,
                                Day = date11.Day,
                                Month = date11.Month,
                                Year = date11.Year,
                                M1 = ParseTime(entryTime, date11),
                                M2 = ParseTime(exitTime, date11),
                                StartOfDay = date11.Date,
                                EndOfDay = date11.Date.AddDays(1).AddSeconds(-1),
                                MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                                EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(effectiveWorkTime)),
                                ExtraHoursOriginalValue = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(ParseMinutesFromTime(extraHours))),
                                BackColor = "White",
                                TextColor = "Black",
                                Observations = "Horas Extra",
                                IsNew = false,
                                ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                            },
                            HourPackageResume = new HourPackageResumeDto()
                            {
                                IdHoursPackageResume = idHoursPackageResumeGuid,
                                IdEmployee = idEmployeeDemo2,
                                Date = date11,
                                Day = date11.Day,
                                Month = date11.Month,
                                Year = date11.Year,
                                Total = (float)ParseMinutesFromTime(extraHours),
                                Approved = true,
                                IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                                JustificationByEmployee = true,
                                IsNew = false,
                            },
                            Number = 1001,
                            Name = "Nuno Rocha",
                            DepartmentName = "Departamento Desenvolvimento Software",
                        });
                    }
                }

                // These rows are attached to the first demo employee and Number 1000, even though
                // they follow the second employee's block. The final sort puts them back in order.
                foreach (var (date12, idWorkResumeGuid, idHoursPackageResumeGuid, entryTime, exitTime, effectiveValue, extraHours, isNew) in new[]
                {
                    (DateTime.Parse("2021-01-20"), Guid.Parse("4a33ec9e-4bbc-490f-a07d-d95041b0ecba"), Guid.Parse("c02bc948-bab2-478c-b207-9e6bb65e524b"), "04:56",  "13:30", "02:04", "00:34", false),
                    (DateTime.Parse("2021-01-21"), Guid.Parse("22ba7515-761b-48aa-b1ba-9b8915fcc860"), Guid.Parse("f9959f33-d3a0-46c5-a24d-819e87a6173b"), "04:57",  "13:30", "02:03", "00:33", false),
                    (DateTime.Parse("2021-01-22"), Guid.Parse("a679a1e6-2569-42cf-9cf5-9fee62bdcd02"), Guid.Parse("f8d9451f-1bf4-4c7b-90f9-2fe400962f26"), "04:58",  "13:31", "02:02", "00:33", false),
                    (DateTime.Parse("2021-01-23"), Guid.Empty, Guid.Empty,  "", "", "", "", true),
                    (DateTime.Parse("2021-01-24"), Guid.Empty, Guid.Empty,  "", "", "", "", true),
                    (DateTime.Parse("2021-01-25"), Guid.Parse("6a37c53f-3edb-4d7a-b222-f4957fee3ac9"), Guid.Parse("ecdfb428-729a-4ce4-bbed-09868c5f1852"), "05:55",  "14:32", "01:05", "00:37", false),
                    (DateTime.Parse("2021-01-26"), Guid.Parse("264b71fc-4a04-4a9d-856a-09471234027e"), Guid.Parse("9a8f57d3-6f18-4a48-8cf4-92971c3d7443"), "05:56",  "14:30", "01:04", "00:34", false),
                    (DateTime.Parse("2021-01-27"), Guid.Parse("cc988d1e-f1a2-4016-9dd9-7919edb9edb4"), Guid.Parse("e9da66e2-69c2-4e15-927d-d05f2970e53e"), "05:56",  "14:36", "01:04", "00:40", false),
                    (DateTime.Parse("2021-01-28"), Guid.Parse("13da3b3d-ced4-4906-9d71-dedb57b65b97"), Guid.Parse("2745d974-82e8-4ffa-b015-faca1d762cf0"), "05:55",  "14:33", "01:05", "00:38", false),
                    (DateTime.Parse("2021-01-29"), Guid.Parse("bfc91e9b-46ee-4fe6-a814-43e3d5ebe5e9"), Guid.Parse("d6b8986f-a3f1-4099-8215-f76ce3fa4f94"), "04:57",  "13:34", "02:03", "00:37", false),
                    (DateTime.Parse("2021-01-30"), Guid.Empty, Guid.Empty,  "", "", "", "", true),
                    (DateTime.Parse("2021-01-31"), Guid.Empty, Guid.Empty,  "", "", "", "", true),
                })
                {
                    // The same split as the earlier loops: a flagged tuple gives a placeholder,
                    // and every other tuple gives a worked row. This list holds the later days of
                    // the first sample month, and its rows go to Number 1000.
                    if (isNew)
                    {
                        // Placeholder for the first employee. IdEmployee and Number both point to
                        // that employee. This is what groups the row with that employee's earlier
                        // days after sorting, wherever it sits in the list.
                        portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                        {
                            WorkResume = new WorkResumeDto()
                            {
                                IdWorkResume = Guid.Empty,
                                IdEmployee = idEmployeDemo,
                                Date = date12,
                                Day = date12.Day,
                                Month = date12.Month,
                                Year = date12.Year,
                                BackColor = "DarkGray",
                                TextColor = "Black",
                                IsNew = true,
                                ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                            },
                            HourPackageResume = new HourPackageResumeDto()
                            {
                                IdEmployee = idEmployeDemo,
                                Date = date12,
                                Day = date12.Day,
                                Month = date12.Month,
                                Year = date12.Year,
                                Approved = true,
                                IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                                JustificationByEmployee = true,
                                IsNew = true,
                            },
                            Number = 1000,
                            Name = "Carlos Mendes",
                            DepartmentName = "Departamento Desenvolvimento Software",
                        });
                    }
                    else
                    {
                        // 480 plus the extra minutes, e.g. "00:37" gives 517.
                        var effectiveWorkTime = 8 * 60 + ParseMinutesFromTime(extraHours);
                        // Worked row for Number 1000. For the first tuple, 04:56 to 13:30 spans
                        // 514 minutes, which matches 480 plus "00:34". If a tuple's extraHours
                        // text could not be parsed, the helper would return 0, and the row would
                        // get exactly 480 effective minutes with no extra time.
                        portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                        {
                            WorkResume = new WorkResumeDto()
                            {
                                IdWorkResume = idWorkResumeGuid,
                                IdEmployee = idEmployeDemo,
                                Date = date12,
                                Day = date12.Day,
                                Month = date12.Month,
                                Year = date12.Year,
                                M1 = ParseTime(entryTime, date12),
                                M2 = ParseTime(exitTime, date12),
                                StartOfDay = date12.Date,
                                EndOfDay = date12.Date.AddDays(1).AddSeconds(-1),
                                MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                                EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(effectiveWorkTime)),
                                ExtraHoursOriginalValue = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(ParseMinutesFromTime(extraHours))),
                                BackColor = "White",
                                TextColor = "Black",
                                Observations = "Horas Extra",
                                IsNew = false,
                                ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                            },
                            HourPackageResume = new HourPackageResumeDto()
                            {
                                IdHoursPackageResume = idHoursPackageResumeGuid,
                                IdEmployee = idEmployeDemo,
                                Date = date12,
                                Day = date12.Day,
                                Month = date12.Month,
                                Year = date12.Year,
                                Total = (float)ParseMinutesFromTime(extraHours),
                                Approved = true,
                                IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                                JustificationByEmployee = true,
                                IsNew = false,
                            },
                            Number = 1000,
                            Name = "Carlos Mendes",
                            DepartmentName = "Departamento Desenvolvimento Software",
                        });
                    }
                }

                // Sick-leave days with eight required hours and zero effective time. The ids are
                // picked per day by the ternary chain.
                for (int i = 1; i <= 5; i++)
                {
                    // Builds the day from text. ToString("D2") pads the counter to two digits, so
                    // 1 becomes "01" and the string keeps a fixed year-month-day shape for
                    // DateTime.Parse. The later day loops build their dates the same way.
                    var date20 = DateTime.Parse("2021-02-" + i.ToString("D2"));
                    // Sick-leave row with no punches, StartOfDay or EndOfDay. For every i from 1
                    // to 5 the test i > 5 is false, so each row gets the eight-hour MinWorkHours.
                    // The ternary chains compare i with 1 to 4 and fall through to their last id,
                    // so i = 5 takes the final value. Any further value of i would also land on
                    // that last id.
                    portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                    {
                        WorkResume = new WorkResumeDto()
                        {
                            IdWorkResume = i == 1 ? Guid.Parse("e6f3960c-1f4c-4a88-844b-e96e69ba86e1") : i == 2 ? Guid.Parse("7cb03027-efd2-48af-8a20-090ea9b5b4c2") : i == 3 ? Guid.Parse("cbd94c9a-0cdd-445f-b4ad-080dd5bb5a17") : i == 4 ? Guid.Parse("d0b0b06f-a8d6-49ed-bd65-fd419840478f") : Guid.Parse("6e51b022-1780-492b-bc53-396165b5c4f8"),
                            IdEmployee = idEmployeDemo,
                            Date = date20,
                            Day = date20.Day,
                            Month = date20.Month,
                            Year = date20.Year,
                            BackColor = "#8080FF",
                            TextColor = "#FF8000",
                            Observations = "Baixa Médica - 08:00",
                            AbsenceDescription = "Baixa Médica - 08:00",
                            MinWorkHours = i > 5 ? SharedUtils.GetMinimunDate() : SharedUtils.GetMinimunDate().AddHours(8),
                            EfectiveWorkHours = SharedUtils.GetMinimunDate(),
                            IsNew = false,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                        },
                        HourPackageResume = new HourPackageResumeDto()
                        {
                            IdHoursPackageResume = i == 1 ? Guid.Parse("da3e4916-f395-4078-b45b-0f219cd466ae") : i == 2 ? Guid.Parse("7c13f236-0646-4151-8884-67cbc3bb3170") : i == 3 ? Guid.Parse("0ea276dc-19df-4e2c-afb4-6998dbca6396") : i == 4 ? Guid.Parse("d0d93780-e1bc-4a6d-bbdd-29e3c98189fa") : Guid.Parse("cef0a00d-2c18-446b-9d14-24c455481e8f"),
                            IdEmployee = idEmployeDemo,
                            Date = date20,
                            Day = date20.Day,
                            Month = date20.Month,
                            Year = date20.Year,
                            Total = 0,
                            Approved = true,
                            IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = false,
                        },
                        Number = 1000,
                        Name = "Carlos Mendes",
                        DepartmentName = "Departamento Desenvolvimento Software",
                    });

                }

                // Sick-leave days with no required hours set, so MinWorkHours keeps its default.
                for (int i = 6; i <= 7; i++)
                {
                    // Days 6 and 7 of the second sample month, padded to two digits as before.
                    var date20 = DateTime.Parse("2021-02-" + i.ToString("D2"));
                    // Sick-leave row whose text names zero hours. MinWorkHours and
                    // EfectiveWorkHours are not assigned, so they keep the DTO defaults rather
                    // than the shared minimum date set on the other sick-leave rows. The two-way
                    // ternaries give i = 6 the first id of each pair and i = 7 the second.
                    portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                    {
                        WorkResume = new WorkResumeDto()
                        {
                            IdWorkResume = i == 6 ? Guid.Parse("a04f38a3-f421-4c1b-9cd8-425e1a819fcc") : Guid.Parse("3dde91d7-6e40-4ea3-a0a1-41f5e8366e50"),
                            IdEmployee = idEmployeDemo,
                            Date = date20,
                            Day = date20.Day,
                            Month = date20.Month,
                            Year = date20.Year,
                            BackColor = "#8080FF",
                            TextColor = "#FF8000",
                            Observations = "Baixa Médica - 00:00",
                            AbsenceDescription = "Baixa Médica - 00:00",
                            IsNew = false,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                        },
                        HourPackageResume = new HourPackageResumeDto()
                        {
                            IdHoursPackageResume = i == 6 ? Guid.Parse("60f6c94c-2973-484f-ab28-a47b1684914f") : Guid.Parse("7abd74a4-2d0e-473e-85fe-121eeffdcbcc"),
                            IdEmployee = idEmployeDemo,
                            Date = date20,
                            Day = date20.Day,
                            Month = date20.Month,
                            Year = date20.Year,
                            Total = 0,
                            Approved = true,
                            IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = false,
                        },
                        Number = 1000,
                        Name = "Carlos Mendes",
                        DepartmentName = "Departamento Desenvolvimento Software",
                    });

                }

                // Days 8 and 9 go back to the eight-hour sick-leave form. Unlike the first
                // sick-leave loop, MinWorkHours is assigned here directly, with no condition.
                for (int i = 8; i <= 9; i++)
                {
                    // Padded day text for 8 and 9.
                    var date20 = DateTime.Parse("2021-02-" + i.ToString("D2"));
                    // Eight hours are required, and EfectiveWorkHours sits at the shared minimum
                    // date with nothing added, so the row shows no worked time. i = 8 takes the
                    // first id of each ternary and i = 9 the second.
                    portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                    {
                        WorkResume = new WorkResumeDto()
                        {
                            IdWorkResume = i == 8 ? Guid.Parse("f6e88954-9ec3-4c12-a5f3-e3086e993f3f") : Guid.Parse("964584f4-9dec-4e83-8b80-92d86ec96bf5"),
                            IdEmployee = idEmployeDemo,
                            Date = date20,
                            Day = date20.Day,
                            Month = date20.Month,
                            Year = date20.Year,
                            BackColor = "#8080FF",
                            TextColor = "#FF8000",
                            Observations = "Baixa Médica - 08:00",
                            AbsenceDescription = "Baixa Médica - 08:00",
                            MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                            EfectiveWorkHours = SharedUtils.GetMinimunDate(),
                            IsNew = false,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                        },
                        HourPackageResume = new HourPackageResumeDto()
                        {
                            IdHoursPackageResume = i == 8 ? Guid.Parse("acb95c4b-c1c7-49fc-b14c-8f1029e00dad") : Guid.Parse("51f204c2-e918-49be-b9bc-f686069cbdb0"),
                            IdEmployee = idEmployeDemo,
                            Date = date20,
                            Day = date20.Day,
                            Month = date20.Month,
                            Year = date20.Year,
                            Total = 0,
                            Approved = true,
                            IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = false,
                        },
                        Number = 1000,
                        Name = "Carlos Mendes",
                        DepartmentName = "Departamento Desenvolvimento Software",
                    });

                }

                // A full day taken from the hour bank: eight hours required, none worked, and a
                // package total of 0.
                var date19 = DateTime.Parse("2021-02-10");// Banco de Horas

                // Hour-bank row. No punches are set. The text and AbsenceDescription carry the
                // eight hours, while EfectiveWorkHours stays at the shared minimum date with
                // nothing added. Both the summary and the package keep stored ids, and IsNew is
                // false on both.
                portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto()
                    {
                        IdWorkResume = Guid.Parse("854f8237-0694-4dd7-baf0-44b46676b2a3"),
                        IdEmployee = idEmployeDemo,
                        Date = date19,
                        Day = date19.Day,
                        Month = date19.Month,
                        Year = date19.Year,
                        BackColor = "#FFFF00",
                        TextColor = "#400000",
                        Observations = "Banco de Horas - 08:00",
                        AbsenceDescription = "Banco de Horas - 08:00",
                        MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = SharedUtils.GetMinimunDate(),
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto()
                    {
                        IdHoursPackageResume = Guid.Parse("0ed4f6fe-2c85-43e6-9669-0b7adc30174c"),
                        IdEmployee = idEmployeDemo,
                        Date = date19,
                        Day = date19.Day,
                        Month = date19.Month,
                        Year = date19.Year,
                        Total = 0,
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false,
                    },
                    Number = 1000,
                    Name = "Carlos Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software",
                });

                // Eight punches give four pairs. The effective time is 9 * 60 + 30 = 570 minutes.
                var date21 = DateTime.Parse("2021-02-11");

                // Eight punches. The spans are 05:56 to 09:38 (222 minutes), 10:14 to 14:32 (258),
                // 18:00 to 18:30 (30) and 19:00 to 20:00 (60), which add up to the 570 of the
                // effective expression. The extra value is 30 minutes. The package Total comes
                // from "01:30"; the leading zero does not change the parse, so it is 90 minutes.
                portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto()
                    {
                        IdWorkResume = Guid.Parse("1bf8e17a-2de5-4dde-8a86-59186c4ccde9"),
                        IdEmployee = idEmployeDemo,
                        Date = date21,
                        Day = date21.Day,
                        Month = date21.Month,
                        Year = date21.Year,
                        M1 = ParseTime("05:56", date21),
                        M2 = ParseTime("09:38", date21),
                        M3 = ParseTime("10:14", date21),
                        M4 = ParseTime("14:32", date21),
                        M5 = ParseTime("18:00", date21),
                        M6 = ParseTime("18:30", date21),
                        M7 = ParseTime("19:00", date21),
                        M8 = ParseTime("20:00", date21),
                        StartOfDay = date21.Date,
                        EndOfDay = date21.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(9 * 60 + ParseMinutesFromTime("0:30"))),
                        ExtraHoursOriginalValue = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(ParseMinutesFromTime("0:30"))),
                        BackColor = "White",
                        TextColor = "Black",
                        Observations = "Horas Extra",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto()
                    {
                        IdHoursPackageResume = Guid.Parse("ca1844b4-7e19-48b2-8cff-ae1ed531dc3d"),
                        IdEmployee = idEmployeDemo,
                        Date = date21,
                        Day = date21.Day,
                        Month = date21.Month,
                        Year = date21.Year,
                        Total = (float)ParseMinutesFromTime("01:30"),
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false,
                    },
                    Number = 1000,
                    Name = "Carlos Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software",
                });

                // 11 * 60 + 23 = 683 effective minutes. The extra value "3:23" (203 minutes) is
                // larger than effective minus 480, and the package total is set on its own.
                var date22 = DateTime.Parse("2021-02-12");

                // Eight punches, with the effective, extra and package values each written as its
                // own literal. None of the three is computed from M1 to M8, so changing a punch
                // time here leaves those figures as they are.
                portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto()
                    {
                        IdWorkResume = Guid.Parse("17ca415c-3449-4054-abcc-2f95c47ffa7c"),
                        IdEmployee = idEmployeDemo,
                        Date = date22,
                        Day = date22.Day,
                        Month = date22.Month,
                        Year = date22.Year,
                        M1 = ParseTime("05:00", date22),
                        M2 = ParseTime("09:19", date22),
                        M3 = ParseTime("09:56", date22),
                        M4 = ParseTime("14:00", date22),
                        M5 = ParseTime("18:00", date22),
                        M6 = ParseTime("19:00", date22),
                        M7 = ParseTime("22:00", date22),
                        M8 = ParseTime("23:00", date22),
                        StartOfDay = date22.Date,
                        EndOfDay = date22.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(11 * 60 + ParseMinutesFromTime("0:23"))),
                        ExtraHoursOriginalValue = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(ParseMinutesFromTime("3:23"))),
                        BackColor = "White",
                        TextColor = "Black",
                        Observations = "Horas Extra",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto()
                    {
                        IdHoursPackageResume = Guid.Parse("77f414cb-f561-419c-8262-7ab79b46f8ca"),
                        IdEmployee = idEmployeDemo,
                        Date = date22,
                        Day = date22.Day,
                        Month = date22.Month,
                        Year = date22.Year,
                        Total = (float)ParseMinutesFromTime("2:00"),
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false,
                    },
                    Number = 1000,
                    Name = "Carlos Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software",
                });

                // Two placeholder days for Number 1000 in the middle of the second sample month.
                for (int i = 13; i <= 14; i++)
                {
                    // Padded day text for 13 and 14.
                    var date23 = DateTime.Parse("2021-02-" + i.ToString("D2"));
                    // Placeholder row. The loop changes only the date, so the two rows differ only
                    // in Date, Day, Month and Year.
                    portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                    {
                        WorkResume = new WorkResumeDto()
                        {
                            IdWorkResume = Guid.Empty,
                            IdEmployee = idEmployeDemo,
                            Date = date23,
                            Day = date23.Day,
                            Month = date23.Month,
                            Year = date23.Year,
                            BackColor = "DarkGray",
                            TextColor = "Black",
                            IsNew = true,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                        },
                        HourPackageResume = new HourPackageResumeDto()
                        {
                            IdEmployee = idEmployeDemo,
                            Date = date23,
                            Day = date23.Day,
                            Month = date23.Month,
                            Year = date23.Year,
                            Approved = true,
                            IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = true,
                        },
                        Number = 1000,
                        Name = "Carlos Mendes",
                        DepartmentName = "Departamento Desenvolvimento Software",
                    });
                }

                // A day that has a stored record but no worked time.
                var date24 = DateTime.Parse("2021-02-15");

                // Vacation row. It keeps stored ids with IsNew false but sets no MinWorkHours,
                // EfectiveWorkHours or punches, so those stay at the DTO defaults. The package
                // Total is 0, and the text goes into both Observations and AbsenceDescription.
                portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto()
                    {
                        IdWorkResume = Guid.Parse("01ad8d1f-cffc-4ada-b150-17ab4b38a58f"),
                        IdEmployee = idEmployeDemo,
                        Date = date24,
                        Day = date24.Day,
                        Month = date24.Month,
                        Year = date24.Year,
                        BackColor = "#FF8000",
                        TextColor = "#000000",
                        Observations = "Férias",
                        AbsenceDescription = "Férias",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto()
                    {
                        IdHoursPackageResume = Guid.Parse("6da8ad1c-6dd5-44d2-becd-264438c694a7"),
                        IdEmployee = idEmployeDemo,
                        Date = date24,
                        Day = date24.Day,
                        Month = date24.Month,
                        Year = date24.Year,
                        Total = 0,
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false,
                    },
                    Number = 1000,
                    Name = "Carlos Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software",
                });

                // Second holiday in the first employee's sample set.
                var date25 = DateTime.Parse("2021-02-16");// Feriado

                // Holiday placeholder with the same hex colours and text as the first holiday row:
                // IsNew true, no ids and no times.
                portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto()
                    {
                        IdWorkResume = Guid.Empty,
                        IdEmployee = idEmployeDemo,
                        Date = date25,
                        Day = date25.Day,
                        Month = date25.Month,
                        Year = date25.Year,
                        BackColor = "#FF00FF",
                        TextColor = "#000080",
                        Observations = "- Feriado",
                        IsNew = true,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto()
                    {
                        IdEmployee = idEmployeDemo,
                        Date = date25,
                        Day = date25.Day,
                        Month = date25.Month,
                        Year = date25.Year,
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = true,
                    },
                    Number = 1000,
                    Name = "Carlos Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software",
                });

                // 11 * 60 + 56 = 716 effective minutes, with 236 extra minutes recorded.
                var date26 = DateTime.Parse("2021-02-17");

                // Six punches: 04:59 to 09:18 (259 minutes), 09:52 to 13:29 (217) and 14:00 to
                // 18:00 (240) add up to 716. The extra value of 236 minutes is 716 minus the 480
                // required. The package Total is set on its own to 120.
                portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto()
                    {
                        IdWorkResume = Guid.Parse("834ed61d-f723-4287-a042-1f061694c048"),
                        IdEmployee = idEmployeDemo,
                        Date = date26,
                        Day = date26.Day,
                        Month = date26.Month,
                        Year = date26.Year,
                        M1 = ParseTime("04:59", date26),
                        M2 = ParseTime("09:18", date26),
                        M3 = ParseTime("09:52", date26),
                        M4 = ParseTime("13:29", date26),
                        M5 = ParseTime("14:00", date26),
                        M6 = ParseTime("18:00", date26),
                        StartOfDay = date26.Date,
                        EndOfDay = date26.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(11 * 60 + ParseMinutesFromTime("0:56"))),
                        ExtraHoursOriginalValue = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(ParseMinutesFromTime("3:56"))),
                        BackColor = "White",
                        TextColor = "Black",
                        Observations = "Horas Extra",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto()
                    {
                        IdHoursPackageResume = Guid.Parse("f91cdaa1-ba66-4420-9650-e71242fed93d"),
                        IdEmployee = idEmployeDemo,
                        Date = date26,
                        Day = date26.Day,
                        Month = date26.Month,
                        Year = date26.Year,
                        Total = (float)ParseMinutesFromTime("2:00"),
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false,
                    },
                    Number = 1000,
                    Name = "Carlos Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software",
                });

                // Each entry is one day. Effective is already in minutes, e.g. 476 is eight hours
                // less the four minutes named in Absent. Entries with an empty Summary and an
                // empty Entry become placeholder days.
                var daysList = new[]
                {
                    new { Date = "2021-02-18", Summary = Guid.Parse("b02a73b2-eb2a-47e4-8346-bbb41acc9e86"), Detail = Guid.Parse("7d1a6a1f-3c56-4acb-8ddc-56e77b777c1d"), Entry = "04:58", LunchStart = "09:54", LunchEnd = "10:30", Exit = "13:30", Absent = "Falta Injustificada - 00:04", Effective = 476 },
                    new { Date = "2021-02-19", Summary = Guid.Parse("819df0d3-d4e0-4b4d-9b96-8c54f38f9dd7"), Detail = Guid.Parse("2c0e5f74-190c-4a28-9201-37d7aa11450b"), Entry = "04:59", LunchStart = "09:17", LunchEnd = "09:53", Exit = "13:30", Absent = "Falta Injustificada - 00:05", Effective = 475 },
                    new { Date = "2021-02-20", Summary = Guid.Empty, Detail = Guid.Empty, Entry = "", LunchStart = "", LunchEnd = "", Exit = "", Absent = "", Effective = 0 },
                    new { Date = "2021-02-21", Summary = Guid.Empty, Detail = Guid.Empty, Entry = "", LunchStart = "", LunchEnd = "", Exit = "", Absent = "", Effective = 0 },
                    new { Date = "2021-02-22", Summary = Guid.Parse("49e4ecfe-d962-456c-9370-91f606972d9d"), Detail = Guid.Parse("e4266a9d-447f-4335-999e-4d42207e14b0"), Entry = "04:57", LunchStart = "09:16", LunchEnd = "09:52", Exit = "13:31", Absent = "Falta Injustificada - 00:02", Effective = 478 },
                    new { Date = "2021-02-23", Summary = Guid.Parse("519ef0b3-1bf5-4d1f-9e15-936adb4440dc"), Detail = Guid.Parse("b99fafe7-62cd-42c9-8091-bff834607404"), Entry = "04:59", LunchStart = "09:48", LunchEnd = "10:21", Exit = "13:31", Absent = "Falta Injustificada - 00:01", Effective = 479 },
                    new { Date = "2021-02-24", Summary = Guid.Parse("c2480e05-6780-4edb-bd3b-089cbf31d311"), Detail = Guid.Parse("d0e13d40-a922-4222-b259-c1cb406e2a03"), Entry = "04:58", LunchStart = "09:23", LunchEnd = "09:59", Exit = "13:31", Absent = "Falta Injustificada - 00:03", Effective = 477 },
                    new { Date = "2021-02-25", Summary = Guid.Parse("dad29aad-3e48-43dd-92df-f8f4ca51aa25"), Detail = Guid.Parse("71523193-c7f6-43c8-961c-7df5a16da0ad"), Entry = "04:58", LunchStart = "09:17", LunchEnd = "09:52", Exit = "13:30", Absent = "Falta Injustificada - 00:03", Effective = 477 },
                    new { Date = "2021-02-26", Summary = Guid.Parse("07bc38cd-055d-4c85-ad5d-7701251dc210"), Detail = Guid.Parse("582a7863-867c-4790-8e33-e566feae69cb"), Entry = "04:58", LunchStart = "09:36", LunchEnd = "10:10", Exit = "13:30", Absent = "Falta Injustificada - 00:02", Effective = 478 },
                };

                // Each item is a value of the anonymous type built above. item.Date is text and is
                // parsed again at each use, giving the same value each time. For the first item,
                // 04:58 to 09:54 (296 minutes) plus 10:30 to 13:30 (180) make 476, its Effective
                // figure. The four absent minutes in its text are 480 minus 476.
                foreach (var item in daysList)
                {
                    // Both checks must hold for a row to count as a placeholder. A row with an
                    // empty Summary but with punch times still goes through the full branch.
                    if (item.Summary == Guid.Empty && string.IsNullOrEmpty(item.Entry))
                    {
                        // Placeholder built only from the item's date text. The item's empty ids,
                        // empty times and zero Effective are not read.
                        portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel
                        {
                            WorkResume = new WorkResumeDto()
                            {
                                IdWorkResume = Guid.Empty,
                                IdEmployee = idEmployeDemo,
                                Date = DateTime.Parse(item.Date),
                                Day = DateTime.Parse(item.Date).Day,
                                Month = DateTime.Parse(item.Date).Month,
                                Year = DateTime.Parse(item.Date).Year,
                                BackColor = "DarkGray",
                                TextColor = "Black",
                                IsNew = true,
                                ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                            },
                            HourPackageResume = new HourPackageResumeDto()
                            {
                                IdEmployee = idEmployeDemo,
                                Date = DateTime.Parse(item.Date),
                                Day = DateTime.Parse(item.Date).Day,
                                Month = DateTime.Parse(item.Date).Month,
                                Year = DateTime.Parse(item.Date).Year,
                                Approved = true,
                                IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                                JustificationByEmployee = true,
                                IsNew = true,
                            },
                            Number = 1000,
                            Name = "Carlos Mendes",
                            DepartmentName = "Departamento Desenvolvimento Software"
                        });
                    }
                    else
                    {
                        // Build the WorkResumeDto first
                        var workResumeDto = new WorkResumeDto()
                        {
                            IdWorkResume = item.Summary,
                            IdEmployee = idEmployeDemo,
                            Date = DateTime.Parse(item.Date),
                            Day = DateTime.Parse(item.Date).Day,
                            Month = DateTime.Parse(item.Date).Month,
                            Year = DateTime.Parse(item.Date).Year,
                            M1 = ParseTime(item.Entry, DateTime.Parse(item.Date)),
                            M2 = ParseTime(item.LunchStart, DateTime.Parse(item.Date)),
                            StartOfDay = DateTime.Parse(item.Date).Date,
                            EndOfDay = DateTime.Parse(item.Date).Date.AddDays(1).AddSeconds(-1),
                            MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                            EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(item.Effective)),
                            BackColor = "#FF0000",
                            TextColor = "#000000",
                            Observations = item.Absent,
                            AbsenceDescription = item.Absent,
                            IsNew = false,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                        };

                        // Conditionally set M3 and M4 only if the values are not empty
                        if (!string.IsNullOrEmpty(item.LunchEnd))
                        {
                            // M3 and M4 are set only when a time is given. Otherwise they keep
                            // their default, rather than the minimum date that ParseTime would
                            // return.
                            workResumeDto.M3 = ParseTime(item.LunchEnd, DateTime.Parse(item.Date));
                        }

                        // Every worked item in this list has an Exit, so M4 is set for all of them
                        // here. The check matters for the second employee's list, which repeats
                        // these steps with items that lack one.
                        if (!string.IsNullOrEmpty(item.Exit))
                        {
                            // Parsed onto the item's own day, so the exit time lands on that date.
                            workResumeDto.M4 = ParseTime(item.Exit, DateTime.Parse(item.Date));
                        }

                        // Now create the view model with the properly constructed WorkResumeDto
                        portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel
                        {
                            WorkResume = workResumeDto,
                            HourPackageResume = new HourPackageResumeDto()
                            {
                                IdHoursPackageResume = item.Detail,
                                IdEmployee = idEmployeDemo,
                                Date = DateTime.Parse(item.Date),
                                Day = DateTime.Parse(item.Date).Day,
                                Month = DateTime.Parse(item.Date).Month,
                                Year = DateTime.Parse(item.Date).Year,
                                Total = 0,
                                Approved = true,
                                IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                                JustificationByEmployee = true,
                                IsNew = false,
                            },
                            Number = 1000,
                            Name = "Carlos Mendes",
                            DepartmentName = "Departamento Desenvolvimento Software"
                        });
                    }
                }

                // Saturday placeholder near the end of the first employee's second sample month.
                var date61 = DateTime.Parse("2021-02-27");// Sabado

                // Gray placeholder with IsNew true on both parts and no ids.
                portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto()
                    {
                        IdWorkResume = Guid.Empty,
                        IdEmployee = idEmployeDemo,
                        Date = date61,
                        Day = date61.Day,
                        Month = date61.Month,
                        Year = date61.Year,
                        BackColor = "DarkGray",
                        TextColor = "Black",
                        IsNew = true,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto()
                    {
                        IdEmployee = idEmployeDemo,
                        Date = date61,
                        Day = date61.Day,
                        Month = date61.Month,
                        Year = date61.Year,
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = true,
                    },
                    Number = 1000,
                    Name = "Carlos Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software",
                });

                // Last day of the second sample month for Number 1000.
                var date62 = DateTime.Parse("2021-02-28");// Domingo

                // Sunday placeholder, the same shape as the Saturday row before it.
                portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto()
                    {
                        IdWorkResume = Guid.Empty,
                        IdEmployee = idEmployeDemo,
                        Date = date62,
                        Day = date62.Day,
                        Month = date62.Month,
                        Year = date62.Year,
                        BackColor = "DarkGray",
                        TextColor = "Black",
                        IsNew = true,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto()
                    {
                        IdEmployee = idEmployeDemo,
                        Date = date62,
                        Day = date62.Day,
                        Month = date62.Month,
                        Year = date62.Year,
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = true,
                    },
                    Number = 1000,
                    Name = "Carlos Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software",
                });

                // Rows for the second employee built straight from tuples without an isNew check,
                // so every entry here must carry real ids and times.
                foreach (var (date13, idWorkResumeGuid, idHoursPackageResumeGuid, entryTime, exitTime, effectiveValue, extraHours, isNew) in new[]
                {
                    (DateTime.Parse("2021-01-20"), Guid.Parse("f669fe3e-b114-469b-aada-83b2ef81ac8d"), Guid.Parse("d6be4d7a-81c3-4861-9b99-028166525ecd"), "04:56",  "13:29", "02:04", "00:33", false),
                    (DateTime.Parse("2021-01-21"), Guid.Parse("4c8e3e61-211e-435c-92aa-8549a3f29716"), Guid.Parse("cd658242-c258-4e89-a7e2-abd6ae6e0cb3"), "04:56",  "13:29", "02:04", "00:33", false),
                })
                {

                    // 480 plus the extra minutes, e.g. "00:33" gives 513.
                    var effectiveWorkTime = 8 * 60 + ParseMinutesFromTime(extraHours);
                    // Worked row for Number 1001 from the short tuple list. For the first tuple,
                    // 04:56 to 13:29 spans 513 minutes, which matches 480 plus "00:33". These two
                    // days are appended after the first employee's second-month rows, and only the
                    // final sort moves them between the second employee's earlier and later days.
                    portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                    {
                        WorkResume = new WorkResumeDto()
                        {
                            IdWorkResume = idWorkResumeGuid,
                            IdEmployee = idEmployeeDemo2,
                            Date = date13,
                            Day = date13.Day,
                            Month = date13.Month,
                            Year = date13.Year,
                            M1 = ParseTime(entryTime, date13),
                            M2 = ParseTime(exitTime, date13),
                            StartOfDay = date13.Date,
                            EndOfDay = date13.Date.AddDays(1).AddSeconds(-1),
                            MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                            EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(effectiveWorkTime)),
                            ExtraHoursOriginalValue = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(ParseMinutesFromTime(extraHours))),
                            BackColor = "White",
                            TextColor = "Black",
                            Observations = "Horas Extra",
                            IsNew = false,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                        },
                        HourPackageResume = new HourPackageResumeDto()
                        {
                            IdHoursPackageResume = idHoursPackageResumeGuid,
                            IdEmployee = idEmployeeDemo2,
                            Date = date13,
                            Day = date13.Day,
                            Month = date13.Month,
                            Year = date13.Year,
                            Total = (float)ParseMinutesFromTime(extraHours),
                            Approved = true,
                            IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = false,
                        },
                        Number = 1001,
                        Name = "Nuno Rocha",
                        DepartmentName = "Departamento Desenvolvimento Software",
                    });

                }

                // Assistencia a filhos

                for (int i = 22; i <= 31; i++)
                {
                    // Days 22 to 31 of the first sample month for Number 1001, padded to two
                    // digits.
                    var date27 = DateTime.Parse("2021-01-" + i.ToString("D2"));
                    // These day numbers are treated as weekend for this sample month. Such days
                    // get gray colors, no text and IsNew = true, while the other days keep their
                    // stored ids.
                    var isWeekend = i == 23 || i == 24 || i == 30 || i == 31;
                    // The ternary chains give each day its own ids, and i = 31 takes the last one.
                    // Weekend days still get those ids, but with IsNew true, gray colours and
                    // empty text. Other days use "08:00" when i is 29 or less and "00:00"
                    // otherwise; since 30 and 31 are weekend days here, every non-weekend day in
                    // this loop shows "08:00". For example, i = 25 gives MistyRose, the 08:00 text
                    // and IsNew false.
                    portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                    {
                        WorkResume = new WorkResumeDto()
                        {
                            IdWorkResume = i == 22 ? Guid.Parse("619aed70-48a1-4a3b-8147-4ada0e8214a9") : i == 23 ? Guid.Parse("46719f6d-b34b-43ff-9bd0-81e23a05fc5b") : i == 24 ? Guid.Parse("affa4c84-381a-442c-a16b-a7c88e87a27d") : i == 25 ? Guid.Parse("7b6baa07-d4fc-4a6c-af52-b9603bbf650a") : i == 26 ? Guid.Parse("3ccdc06c-328c-4cc4-b5c8-0fb19863100c") : i == 27 ? Guid.Parse("faa04a27-21c1-4d55-af41-7fb9fcfe332e") : i == 28 ? Guid.Parse("0127af6d-2ee8-46cc-b780-8ca9898bab90") : i == 29 ? Guid.Parse("bc5b4e58-0af4-4733-9cf2-2fcedb17a10a") : i == 30 ? Guid.Parse("3de45425-cc4f-4922-bd92-6a503691907d") : Guid.Parse("227f6dba-0c60-4cf8-8d5d-2c8bd5c8a986"),
                            IdEmployee = idEmployeeDemo2,
                            Date = date27,
                            Day = date27.Day,
                            Month = date27.Month,
                            Year = date27.Year,
                            BackColor = isWeekend ? "DarkGray" : "MistyRose",
                            TextColor = isWeekend ? "Black" : "#00FFFF",
                            Observations = isWeekend ? "" : "Assistencia a filhos - " + (i <= 29 ? "08:00" : "00:00"),
                            AbsenceDescription = isWeekend ? "" : "Assistencia a filhos - " + (i <= 29 ? "08:00" : "00:00"),
                            IsNew = isWeekend,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                        },
                        HourPackageResume = new HourPackageResumeDto()
                        {
                            IdHoursPackageResume = i == 22 ? Guid.Parse("f7b27da2-c955-4b13-b838-45775786cff1") : i == 23 ? Guid.Parse("706c2d1c-8560-4d03-b6b5-109cd06d7b04") : i == 24 ? Guid.Parse("66a67b03-f34f-484b-9186-3ae341063718") : i == 25 ? Guid.Parse("8bbc5af8-6cc2-4fa1-8a88-88308e5ce032") : i == 26 ? Guid.Parse("7d966561-4ee9-4db9-ad22-6b623d43c0f8") : i == 27 ? Guid.Parse("9cb60025-8562-497e-ba25-e062a26f49a7") : i == 28 ? Guid.Parse("512cedb9-0c6f-4949-8b4f-26297f08c2b6") : i == 29 ? Guid.Parse("53d299dd-d73c-460f-8442-69fa182d7e27") : i == 30 ? Guid.Parse("3ea0d5d8-e009-4392-95b9-5b0887499d6c") : Guid.Parse("307d6b22-6b03-4879-aa5f-b8d5f7256419"),
                            IdEmployee = idEmployeeDemo2,
                            Date = date27,
                            Day = date27.Day,
                            Month = date27.Month,
                            Year = date27.Year,
                            Total = 0,
                            Approved = true,
                            IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = isWeekend,
                        },
                        Number = 1001,
                        Name = "Nuno Rocha",
                        DepartmentName = "Departamento Desenvolvimento Software",
                    });
                }

                // Absence days that keep their stored ids (IsNew = false) and have a package total
                // of 0.
                for (int i = 1; i <= 5; i++)
                {
                    // First five days of the second sample month for Number 1001.
                    var date20 = DateTime.Parse("2021-02-" + i.ToString("D2"));
                    // Child-care absence rows with stored ids. No MinWorkHours or
                    // EfectiveWorkHours are set, unlike the first employee's sick-leave rows on
                    // the same days, so those fields keep the DTO defaults. The chains give i = 5
                    // the last id.
                    portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                    {
                        WorkResume = new WorkResumeDto()
                        {
                            IdWorkResume = i == 1 ? Guid.Parse("58173f4c-129f-4936-a7ec-1a13015987c2") : i == 2 ? Guid.Parse("90e5689d-453e-4ac6-a28d-25d9487c66ae") : i == 3 ? Guid.Parse("f4aa9e72-5ec3-44da-863c-8925711df42a") : i == 4 ? Guid.Parse("f36df31d-44b3-47dc-95c4-32b55b9e973e") : Guid.Parse("f0aea5b5-92b1-428e-98b4-e67c8acdd794"),
                            IdEmployee = idEmployeeDemo2,
                            Date = date20,
                            Day = date20.Day,
                            Month = date20.Month,
                            Year = date20.Year,
                            BackColor = "MistyRose",
                            TextColor = "#00FFFF",
                            Observations = "Assistencia a filhos - 08:00",
                            AbsenceDescription = "Assistencia a filhos - 08:00",
                            IsNew = false,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                        },
                        HourPackageResume = new HourPackageResumeDto()
                        {
                            IdHoursPackageResume = i == 1 ? Guid.Parse("f964ff4c-edaa-4dd4-89d1-544c1ccdb1f7") : i == 2 ? Guid.Parse("7203ad97-487d-4dc4-9c4c-15efff68bf1f") : i == 3 ? Guid.Parse("cd165b4d-2a38-4db7-ba0f-b41748a8e554") : i == 4 ? Guid.Parse("9212ab7b-8d51-43ea-8b9d-270505dacfc2") : Guid.Parse("56c0590c-9eec-4134-beb1-2c48c2acc832"),
                            IdEmployee = idEmployeeDemo2,
                            Date = date20,
                            Day = date20.Day,
                            Month = date20.Month,
                            Year = date20.Year,
                            Total = 0,
                            Approved = true,
                            IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = false,
                        },
                        Number = 1001,
                        Name = "Nuno Rocha",
                        DepartmentName = "Departamento Desenvolvimento Software",
                    });
                }
                // Placeholder days with no stored record.
                for (int i = 6; i <= 7; i++)
                {
                    // Days 6 and 7, padded.
                    var date20 = DateTime.Parse("2021-02-" + i.ToString("D2"));
                    // Gray placeholders with no ids and IsNew true. The first employee has stored
                    // sick-leave rows on these same two days.
                    portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                    {
                        WorkResume = new WorkResumeDto()
                        {
                            IdWorkResume = Guid.Empty,
                            IdEmployee = idEmployeeDemo2,
                            Date = date20,
                            Day = date20.Day,
                            Month = date20.Month,
                            Year = date20.Year,
                            BackColor = "DarkGray",
                            TextColor = "Black",
                            IsNew = true,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                        },
                        HourPackageResume = new HourPackageResumeDto()
                        {
                            IdEmployee = idEmployeeDemo2,
                            Date = date20,
                            Day = date20.Day,
                            Month = date20.Month,
                            Year = date20.Year,
                            Approved = true,
                            IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = true,
                        },
                        Number = 1001,
                        Name = "Nuno Rocha",
                        DepartmentName = "Departamento Desenvolvimento Software",
                    });
                }

                // A worked day for Number 1001.
                var date32 = DateTime.Parse("2021-02-08");

                // M1 to M2 runs from 04:58 to 13:30, which is 512 minutes, 480 plus the 32 parsed
                // from "0:32". The package Total takes the same 32.
                portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto()
                    {
                        IdWorkResume = Guid.Parse("8323d74e-a6eb-49e9-b0a9-66f688f9da73"),
                        IdEmployee = idEmployeeDemo2,
                        Date = date32,
                        Day = date32.Day,
                        Month = date32.Month,
                        Year = date32.Year,
                        M1 = ParseTime("04:58", date32),
                        M2 = ParseTime("13:30", date32),
                        StartOfDay = date32.Date,
                        EndOfDay = date32.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(8 * 60 + ParseMinutesFromTime("0:32"))),
                        ExtraHoursOriginalValue = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(ParseMinutesFromTime("0:32"))),
                        BackColor = "White",
                        TextColor = "Black",
                        Observations = "Horas Extra",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto()
                    {
                        IdHoursPackageResume = Guid.Parse("b728a22f-78d1-4a76-951a-c753eda52a8e"),
                        IdEmployee = idEmployeeDemo2,
                        Date = date32,
                        Day = date32.Day,
                        Month = date32.Month,
                        Year = date32.Year,
                        Total = (float)ParseMinutesFromTime("0:32"),
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false,
                    },
                    Number = 1001,
                    Name = "Nuno Rocha",
                    DepartmentName = "Departamento Desenvolvimento Software",
                });

                // Four punches, 8 * 60 + 1 = 481 effective minutes, but a package total of 0.
                var date33 = DateTime.Parse("2021-02-09");

                // Four punches: 04:57 to 09:01 (244 minutes) and 09:32 to 13:29 (237) make 481.
                // The package Total is parsed from "0:00". That is not the exact "00:00" literal,
                // so it goes through TryParse and gives 0.
                portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto()
                    {
                        IdWorkResume = Guid.Parse("96a4425d-ab13-4024-aac9-17752cf68c3a"),
                        IdEmployee = idEmployeeDemo2,
                        Date = date33,
                        Day = date33.Day,
                        Month = date33.Month,
                        Year = date33.Year,
                        M1 = ParseTime("04:57", date33),
                        M2 = ParseTime("09:01", date33),
                        M3 = ParseTime("09:32", date33),
                        M4 = ParseTime("13:29", date33),
                        StartOfDay = date33.Date,
                        EndOfDay = date33.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(8 * 60 + ParseMinutesFromTime("0:01"))),
                        ExtraHoursOriginalValue = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(ParseMinutesFromTime("0:01"))),
                        BackColor = "White",
                        TextColor = "Black",
                        Observations = "Horas Extra",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto()
                    {
                        IdHoursPackageResume = Guid.Parse("555d66d0-cd23-46a8-8b41-671b9756c8c8"),
                        IdEmployee = idEmployeeDemo2,
                        Date = date33,
                        Day = date33.Day,
                        Month = date33.Month,
                        Year = date33.Year,
                        Total = (float)ParseMinutesFromTime("0:00"),
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false,
                    },
                    Number = 1001,
                    Name = "Nuno Rocha",
                    DepartmentName = "Departamento Desenvolvimento Software",
                });

                // 7 * 60 + 55 = 475 effective minutes, five short of the eight hours, which
                // matches "00:05" in the text.
                var date34 = DateTime.Parse("2021-02-10");

                // 04:59 to 09:15 (256 minutes) plus 09:51 to 13:30 (219) make 475. No
                // ExtraHoursOriginalValue is set, so it keeps the DTO default, and the absence
                // colours replace the white worked-day colours.
                portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto()
                    {
                        IdWorkResume = Guid.Parse("f7e4c298-3fd7-4276-b75a-c82c2755826f"),
                        IdEmployee = idEmployeeDemo2,
                        Date = date34,
                        Day = date34.Day,
                        Month = date34.Month,
                        Year = date34.Year,
                        M1 = ParseTime("04:59", date34),
                        M2 = ParseTime("09:15", date34),
                        M3 = ParseTime("09:51", date34),
                        M4 = ParseTime("13:30", date34),
                        StartOfDay = date34.Date,
                        EndOfDay = date34.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(7 * 60 + ParseMinutesFromTime("0:55"))),
                        BackColor = "#FF0000",
                        TextColor = "#000000",
                        Observations = "Falta Injustificada - 00:05",
                        AbsenceDescription = "Falta Injustificada - 00:05",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto()
                    {
                        IdHoursPackageResume = Guid.Parse("0d8daae5-9a0b-42bf-b569-81033ae5c39d"),
                        IdEmployee = idEmployeeDemo2,
                        Date = date34,
                        Day = date34.Day,
                        Month = date34.Month,
                        Year = date34.Year,
                        Total = 0,
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false,
                    },
                    Number = 1001,
                    Name = "Nuno Rocha",
                    DepartmentName = "Departamento Desenvolvimento Software",
                });

                // 5 * 60 + 8 = 308 effective minutes, and 2 * 60 + 58 = 178 minutes of late time.
                var date35 = DateTime.Parse("2021-02-11");

                // Four punches: 08:58 to 09:35 (37 minutes) and 13:29 to 18:00 (271) make 308, the
                // effective figure. LateTime (178 minutes) and the text are written as separate
                // literals and are not derived from the punches.
                portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto()
                    {
                        IdWorkResume = Guid.Parse("b85543e7-416e-418e-9889-6f773c98a24e"),
                        IdEmployee = idEmployeeDemo2,
                        Date = date35,
                        Day = date35.Day,
                        Month = date35.Month,
                        Year = date35.Year,
                        M1 = ParseTime("08:58", date35),
                        M2 = ParseTime("09:35", date35),
                        M3 = ParseTime("13:29", date35),
                        M4 = ParseTime("18:00", date35),
                        StartOfDay = date35.Date,
                        EndOfDay = date35.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(5 * 60 + ParseMinutesFromTime("0:08"))),
                        LateTime = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(2 * 60 + ParseMinutesFromTime("0:58"))),
                        BackColor = "#FF0000",
                        TextColor = "#000000",
                        Observations = "Falta Injustificada - 02:52",
                        AbsenceDescription = "Falta Injustificada - 02:52",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto()
                    {
                        IdHoursPackageResume = Guid.Parse("ae2514d9-92c9-4ac9-926d-41698823dd8a"),
                        IdEmployee = idEmployeeDemo2,
                        Date = date35,
                        Day = date35.Day,
                        Month = date35.Month,
                        Year = date35.Year,
                        Total = 0,
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false,
                    },
                    Number = 1001,
                    Name = "Nuno Rocha",
                    DepartmentName = "Departamento Desenvolvimento Software",
                });

                // A worked day for Number 1001 just before the weekend.
                var date36 = DateTime.Parse("2021-02-12");

                // 05:00 to 13:30 spans 510 minutes, 480 plus the 30 from "0:30". The extra value
                // and the package Total are both 30.
                portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto()
                    {
                        IdWorkResume = Guid.Parse("eefe4e0a-5347-4186-ae6c-64ebb8dbaebc"),
                        IdEmployee = idEmployeeDemo2,
                        Date = date36,
                        Day = date36.Day,
                        Month = date36.Month,
                        Year = date36.Year,
                        M1 = ParseTime("05:00", date36),
                        M2 = ParseTime("13:30", date36),
                        StartOfDay = date36.Date,
                        EndOfDay = date36.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(8 * 60 + ParseMinutesFromTime("0:30"))),
                        ExtraHoursOriginalValue = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(ParseMinutesFromTime("0:30"))),
                        BackColor = "White",
                        TextColor = "Black",
                        Observations = "Horas Extra",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto()
                    {
                        IdHoursPackageResume = Guid.Parse("b52672fd-0d10-4bc2-999d-670c8c29a973"),
                        IdEmployee = idEmployeeDemo2,
                        Date = date36,
                        Day = date36.Day,
                        Month = date36.Month,
                        Year = date36.Year,
                        Total = (float)ParseMinutesFromTime("0:30"),
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false,
                    },
                    Number = 1001,
                    Name = "Nuno Rocha",
                    DepartmentName = "Departamento Desenvolvimento Software",
                });

                // Weekend placeholders for Number 1001 on the same days as the first employee's.
                for (int i = 13; i <= 14; i++)
                {
                    // Padded day text for 13 and 14.
                    var date37 = DateTime.Parse("2021-02-" + i.ToString("D2"));
                    // Only the date differs between the two rows built here.
                    portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                    {
                        WorkResume = new WorkResumeDto()
                        {
                            IdWorkResume = Guid.Empty,
                            IdEmployee = idEmployeeDemo2,
                            Date = date37,
                            Day = date37.Day,
                            Month = date37.Month,
                            Year = date37.Year,
                            BackColor = "DarkGray",
                            TextColor = "Black",
                            IsNew = true,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                        },
                        HourPackageResume = new HourPackageResumeDto()
                        {
                            IdEmployee = idEmployeeDemo2,
                            Date = date37,
                            Day = date37.Day,
                            Month = date37.Month,
                            Year = date37.Year,
                            Approved = true,
                            IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = true,
                        },
                        Number = 1001,
                        Name = "Nuno Rocha",
                        DepartmentName = "Departamento Desenvolvimento Software",
                    });
                }

                // Vacation day for Number 1001.
                var date38 = DateTime.Parse("2021-02-15");

                // Same layout as the first employee's vacation row: stored ids, IsNew false, no
                // times and a package Total of 0.
                portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto()
                    {
                        IdWorkResume = Guid.Parse("13b53c08-1352-47e1-9ea4-ad69a2c21bc9"),
                        IdEmployee = idEmployeeDemo2,
                        Date = date38,
                        Day = date38.Day,
                        Month = date38.Month,
                        Year = date38.Year,
                        BackColor = "#FF8000",
                        TextColor = "#000000",
                        Observations = "Férias",
                        AbsenceDescription = "Férias",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto()
                    {
                        IdHoursPackageResume = Guid.Parse("e853640f-6e10-4f2d-bc2c-e74a96cca2e9"),
                        IdEmployee = idEmployeeDemo2,
                        Date = date38,
                        Day = date38.Day,
                        Month = date38.Month,
                        Year = date38.Year,
                        Total = 0,
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false,
                    },
                    Number = 1001,
                    Name = "Nuno Rocha",
                    DepartmentName = "Departamento Desenvolvimento Software",
                });

                // Holiday for Number 1001.
                var date39 = DateTime.Parse("2021-02-16");// Feriado

                // Holiday placeholder with the same hex colours and text as the other holiday
                // rows, IsNew true and no ids.
                portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto()
                    {
                        IdWorkResume = Guid.Empty,
                        IdEmployee = idEmployeeDemo2,
                        Date = date39,
                        Day = date39.Day,
                        Month = date39.Month,
                        Year = date39.Year,
                        BackColor = "#FF00FF",
                        TextColor = "#000080",
                        Observations = "- Feriado",
                        IsNew = true,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto()
                    {
                        IdEmployee = idEmployeeDemo2,
                        Date = date39,
                        Day = date39.Day,
                        Month = date39.Month,
                        Year = date39.Year,
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = true,
                    },
                    Number = 1001,
                    Name = "Nuno Rocha",
                    DepartmentName = "Departamento Desenvolvimento Software",
                });

                // A day that is missing LunchEnd or Exit leaves M3 or M4 unset. Its Absent text
                // can hold two parts separated by " | ".
                var dateslist = new[]
                {
                    new { Date = "2021-02-17", Summary = Guid.Parse("5630513e-e66f-41c0-b658-e2f09be03c20"), Detail = Guid.Parse("377c3115-77b0-4e32-ad15-2238ee98b289"), Entry = "04:59", LunchStart = "09:50", LunchEnd = "", Exit = "", Absent = "Falta Injustificada - 00:10 | Falta Injustificada - 02:59", Effective = 291 },
                    new { Date = "2021-02-18", Summary = Guid.Parse("df3f81db-e0ce-4aaa-bb0d-34fa60214021"), Detail = Guid.Parse("d9c12537-fe2b-46bc-9e3a-665ee4db35f4"), Entry = "04:58", LunchStart = "09:19", LunchEnd = "09:52", Exit = "13:29", Absent = "Falta Injustificada - 00:02", Effective = 478 },
                    new { Date = "2021-02-19", Summary = Guid.Parse("62fb99e3-c44f-499c-b8ae-aa4403bd9910"), Detail = Guid.Parse("307a5faf-040c-4188-9c56-94939dbb0255"), Entry = "04:59", LunchStart = "09:17", LunchEnd = "09:53", Exit = "13:30", Absent = "Falta Injustificada - 00:05", Effective = 475 },
                    new { Date = "2021-02-20", Summary = Guid.Empty, Detail = Guid.Empty, Entry = "", LunchStart = "", LunchEnd = "", Exit = "", Absent = "", Effective = 0 },
                    new { Date = "2021-02-21", Summary = Guid.Empty, Detail = Guid.Empty, Entry = "", LunchStart = "", LunchEnd = "", Exit = "", Absent = "", Effective = 0 },
                    new { Date = "2021-02-22", Summary = Guid.Parse("7a477826-3452-4670-96ed-548dba1c220c"), Detail = Guid.Parse("37293d95-be34-4e57-903f-db1765645d62"), Entry = "04:57", LunchStart = "09:15", LunchEnd = "09:53", Exit = "13:31", Absent = "Falta Injustificada - 00:04", Effective = 476 },
                    new { Date = "2021-02-23", Summary = Guid.Parse("a9e9f822-70f8-4277-8373-586b7f79f672"), Detail = Guid.Parse("38270b33-280e-4e77-9f1c-23ba9c886790"), Entry = "04:59", LunchStart = "09:11", LunchEnd = "09:45", Exit = "13:30", Absent = "Falta Injustificada - 00:03", Effective = 477 },
                    new { Date = "2021-02-24", Summary = Guid.Parse("64d37b62-4ba9-4f46-92e4-cd4874d6e34d"), Detail = Guid.Parse("6394e288-4c8b-419d-bc71-2fbc4c6baa6d"), Entry = "04:58", LunchStart = "09:23", LunchEnd = "09:59", Exit = "", Absent = "Falta Injustificada - 00:37", Effective = 265 },
                    new { Date = "2021-02-25", Summary = Guid.Parse("58553b5a-f17d-44be-a978-a18d7723d027"), Detail = Guid.Parse("a2bfbd90-05c3-4886-8d5b-3d555c8562bf"), Entry = "04:58", LunchStart = "09:18", LunchEnd = "13:30", Exit = "", Absent = "Falta Injustificada - 00:42 | Falta Injustificada - 02:58", Effective = 260 },
                    new { Date = "2021-02-26", Summary = Guid.Parse("188b562e-a932-47b2-97a6-0875945e0a72"), Detail = Guid.Parse("5a7e6ebe-6060-4350-94bb-e9110f3fd4d8"), Entry = "04:59", LunchStart = "09:33", LunchEnd = "10:10", Exit = "13:29", Absent = "Falta Injustificada - 00:07", Effective = 473 },
                };

                // Runs the same steps as the first employee's list, but here some items leave out
                // later punches. The first item has neither LunchEnd nor Exit, so only M1 and M2
                // are set; 04:59 to 09:50 is 291 minutes, its Effective. The item with Effective
                // 265 has LunchEnd but no Exit, so M3 is set and M4 is not; 04:58 to 09:23 is
                // likewise 265 minutes.
                foreach (var item in dateslist)
                {
                    // Same placeholder rule as the first employee's list.
                    if (item.Summary == Guid.Empty && string.IsNullOrEmpty(item.Entry))
                    {
                        // Placeholder for Number 1001, built only from the date text.
                        portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel
                        {
                            WorkResume = new WorkResumeDto()
                            {
                                IdWorkResume = Guid.Empty,
                                IdEmployee = idEmployeeDemo2,
                                Date = DateTime.Parse(item.Date),
                                Day = DateTime.Parse(item.Date).Day,
                                Month = DateTime.Parse(item.Date).Month,
                                Year = DateTime.Parse(item.Date).Year,
                                BackColor = "DarkGray",
                                TextColor = "Black",
                                IsNew = true,
                                ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                            },
                            HourPackageResume = new HourPackageResumeDto()
                            {
                                IdEmployee = idEmployeeDemo2,
                                Date = DateTime.Parse(item.Date),
                                Day = DateTime.Parse(item.Date).Day,
                                Month = DateTime.Parse(item.Date).Month,
                                Year = DateTime.Parse(item.Date).Year,
                                Approved = true,
                                IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                                JustificationByEmployee = true,
                                IsNew = true,
                            },
                            Number = 1001,
                            Name = "Nuno Rocha",
                            DepartmentName = "Departamento Desenvolvimento Software"
                        });
                    }
                    else
                    {
                        // Build the WorkResumeDto first
                        var workResumeDto = new WorkResumeDto()
                        {
                            IdWorkResume = item.Summary,
                            IdEmployee = idEmployeeDemo2,
                            Date = DateTime.Parse(item.Date),
                            Day = DateTime.Parse(item.Date).Day,
                            Month = DateTime.Parse(item.Date).Month,
                            Year = DateTime.Parse(item.Date).Year,
                            M1 = ParseTime(item.Entry, DateTime.Parse(item.Date)),
                            M2 = ParseTime(item.LunchStart, DateTime.Parse(item.Date)),
                            StartOfDay = DateTime.Parse(item.Date).Date,
                            EndOfDay = DateTime.Parse(item.Date).Date.AddDays(1).AddSeconds(-1),
                            MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                            EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(item.Effective)),
                            BackColor = "#FF0000",
                            TextColor = "#000000",
                            Observations = item.Absent,
                            AbsenceDescription = item.Absent,
                            IsNew = false,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                        };

                        // Conditionally set M3 and M4 only if the values are not empty
                        if (!string.IsNullOrEmpty(item.LunchEnd))
                        {
                            // Set only for items that name a LunchEnd. Items without one keep the
                            // DTO default for M3.
                            workResumeDto.M3 = ParseTime(item.LunchEnd, DateTime.Parse(item.Date));
                        }

                        // Three worked items in this list have an empty Exit, so their rows get no
                        // M4.
                        if (!string.IsNullOrEmpty(item.Exit))
                        {
                            // The same day-based parse as the other punches.
                            workResumeDto.M4 = ParseTime(item.Exit, DateTime.Parse(item.Date));
                        }

                        // Now create the view model with the properly constructed WorkResumeDto
                        portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel
                        {
                            WorkResume = workResumeDto,
                            HourPackageResume = new HourPackageResumeDto()
                            {
                                IdHoursPackageResume = item.Detail,
                                IdEmployee = idEmployeeDemo2,
                                Date = DateTime.Parse(item.Date),
                                Day = DateTime.Parse(item.Date).Day,
                                Month = DateTime.Parse(item.Date).Month,
                                Year = DateTime.Parse(item.Date).Year,
                                Total = 0,
                                Approved = true,
                                IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                                JustificationByEmployee = true,
                                IsNew = false,
                            },
                            Number = 1001,
                            Name = "Nuno Rocha",
                            DepartmentName = "Departamento Desenvolvimento Software"
                        });
                    }
                }

                // Saturday placeholder for Number 1001.
                var date47 = DateTime.Parse("2021-02-27");// Sabado

                // Gray colours, IsNew true and no ids on both parts.
                portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto()
                    {
                        IdWorkResume = Guid.Empty,
                        IdEmployee = idEmployeeDemo2,
                        Date = date47,
                        Day = date47.Day,
                        Month = date47.Month,
                        Year = date47.Year,
                        BackColor = "DarkGray",
                        TextColor = "Black",
                        IsNew = true,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto()
                    {
                        IdEmployee = idEmployeeDemo2,
                        Date = date47,
                        Day = date47.Day,
                        Month = date47.Month,
                        Year = date47.Year,
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = true,
                    },
                    Number = 1001,
                    Name = "Nuno Rocha",
                    DepartmentName = "Departamento Desenvolvimento Software",
                });

                // Final sample day for Number 1001.
                var date48 = DateTime.Parse("2021-02-28"); // Domingo

                // Sunday placeholder. After this row the demo list is complete and goes on to the
                // merge and the sort.
                portalDemoEmployeeTreatmentViewModel.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto()
                    {
                        IdWorkResume = Guid.Empty,
                        IdEmployee = idEmployeeDemo2,
                        Date = date48,
                        Day = date48.Day,
                        Month = date48.Month,
                        Year = date48.Year,
                        BackColor = "DarkGray",
                        TextColor = "Black",
                        IsNew = true,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto()
                    {
                        IdEmployee = idEmployeeDemo2,
                        Date = date48,
                        Day = date48.Day,
                        Month = date48.Month,
                        Year = date48.Year,
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = true,
                    },
                    Number = 1001,
                    Name = "Nuno Rocha",
                    DepartmentName = "Departamento Desenvolvimento Software",
                });

                // Display info is merged into the demo rows too, so names and numbers can come
                // from the session's employee list.
                EmployeeInfoMerger.MergeEmployeeDisplayInfo(portalDemoEmployeeTreatmentViewModel, pLogic.EmployeeDetails.EmployeeList);
                // The demo rows are added out of date order, for example later blocks go back to
                // earlier days. This sort is what puts them in order.
                workResumeDtoList = portalDemoEmployeeTreatmentViewModel.OrderBy(x => x.Number).ThenBy(x => x.Date).ToList();
                // Returning here skips the database load, the filler pass and the second merge
                // further down.
                return workResumeDtoList;
            }

            // Stored summaries for the requested employees and dates. Any extra days are only
            // added below.
            workResumeDtoList = pLogic.Database.GetWorkResumeEmployeeTreatmentViewModel(idEmployeeList, startDate, endDate);

            // Only when this parameter is set are days with no stored record filled in. Otherwise
            // the report shows stored days only.
            if (pLogic.Parameters.ParametersDto.AllDaysInReports)
            {
                // Retrieves the possible dates that are missing from the view model list and adds them.
                var existingDatesList = workResumeDtoList.Select(x => (x.IdEmployee, x.Date.Date)).ToHashSet();
                // A duplicate id in the list does no harm: its dates are already in the set after
                // the first pass, so no day is added twice.
                foreach (var idEmployee in idEmployeeList)
                {
                    // An employee id with no match in the auxiliary table gets no filler days.
                    var employee = pLogic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
                    // The parameter lookup needs the employee entity, so this check guards the
                    // parameter call as well as the date loop.
                    if (employee != null)
                    {
                        // These are the employee's own parameters, used for the package approval
                        // and justification flags of filler days.
                        var employeeParameters = pLogic.Core.GetEmployeeParametersDto(employee);
                        // Both ends of the range are included. If startDate is after endDate
                        // nothing is added. Only the date part of each day is compared, but the
                        // stored Date keeps startDate's time of day.
                        for (var date = startDate; date <= endDate; date = date.AddDays(1))
                        {
                            // Uses date.Date so the key takes the same form as the set's keys,
                            // which come from the date part of stored rows. Without it, a
                            // startDate that carries a time of day would never match a stored day.
                            var currentDatePair = (idEmployee, date.Date);
                            // The key is (employee, date part), so a stored row on a day with any
                            // time of day blocks a filler for that day.
                            if (!existingDatesList.Contains(currentDatePair))
                            {
                                // A fresh row for a day with no stored summary. Number, Name and
                                // DepartmentName are not set here and stay at their defaults until
                                // the merge after the loop.
                                var newEmployeeTreatmentViewModel = new EmployeeTreatmentViewModel();
                                // No IdWorkResume, times, MinWorkHours or colours are set. They
                                // keep the DTO defaults unless the holiday or weekend branch below
                                // sets the colours. IsNew true is the same flag the demo
                                // placeholders carry for days without a record.
                                newEmployeeTreatmentViewModel.WorkResume = new WorkResumeDto()
                                {
                                    IdEmployee = idEmployee,
                                    Date = date,
                                    Day = date.Day,
                                    Month = date.Month,
                                    Year = date.Year,

                                    ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                                    IsNew = true
                                };
                                // Filler packages take their approval and justification flags from
                                // the employee's parameters, not the fixed values used in demo
                                // mode.
                                newEmployeeTreatmentViewModel.HourPackageResume = new HourPackageResumeDto()
                                {
                                    IdEmployee = idEmployee,
                                    Date = date,
                                    Day = date.Day,
                                    Month = date.Month,
                                    Year = date.Year,
                                    Approved = employeeParameters.HoursPackageAutomaticallyApproved,
                                    IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                                    JustificationByEmployee = !employeeParameters.HourPackageNeedEmployeeJustification,
                                    IsNew = true,
                                };
                                // Every filler day gets the parameter text. On holidays " - " and
                                // the holiday resource are appended, e.g. "X" becomes "X - " plus
                                // the holiday name.
                                newEmployeeTreatmentViewModel.WorkResume.Observations = pLogic.Parameters.ParametersDto.DescriptionToAppearInDaysWithoutSchedule;
                                // The holiday check comes first, so a holiday that falls on a
                                // weekend gets the holiday colors and text. Weekdays that are not
                                // holidays keep the default colors.
                                if (pLogic.Core.VerifyHolidays(date, idEmployee))
                                {
                                    // Holiday background colour from the parameters. The holiday
                                    // test takes the employee id as well as the date.
                                    newEmployeeTreatmentViewModel.WorkResume.BackColor = pLogic.Parameters.ParametersDto.HolidaysBackColor;
                                    // Holiday text colour, also taken from the parameters.
                                    newEmployeeTreatmentViewModel.WorkResume.TextColor = pLogic.Parameters.ParametersDto.HolidaysTextColor;
                                    // If the parameter text is null, C# string concatenation
                                    // treats it as empty, so the text becomes " - " followed by
                                    // the holiday resource.
                                    newEmployeeTreatmentViewModel.WorkResume.Observations += " - " + Resx.Holiday;
                                }
                                else if (Utils.IsWeekend(date))
                                {
                                    // Weekend colours apply only when the holiday test has failed.
                                    // The day keeps the parameter text with no suffix.
                                    newEmployeeTreatmentViewModel.WorkResume.BackColor = pLogic.Parameters.ParametersDto.WeekendsBackColor;
                                    // Weekend text colour from the parameters.
                                    newEmployeeTreatmentViewModel.WorkResume.TextColor = pLogic.Parameters.ParametersDto.WeekendsTextColor;
                                }
                                // A filler day is left out only when the role's flag and the
                                // parameter are both set.
                                if (!pLogic.EmployeeDetails.Role.OnlyIsDataBool || !pLogic.Parameters.ParametersDto.OnlyShowToRolesOnlyIsDataDaysWithErrors)
                                {
                                    // Appended after the stored rows. Its place in the result
                                    // comes only from the sort that follows.
                                    workResumeDtoList.Add(newEmployeeTreatmentViewModel);  // Add only if not present in DB
                                }
                                // The pair is recorded even when the row was left out, so later
                                // passes over the same employee skip it too.
                                existingDatesList.Add(currentDatePair);
                            }
                        }
                    }
                }
            }

            // Merge before sorting, because the sort reads Number, which this merge may fill in.
            EmployeeInfoMerger.MergeEmployeeDisplayInfo(workResumeDtoList, pLogic.EmployeeDetails.EmployeeList);
            // OrderBy is stable, so rows with the same Number and Date keep the order they were
            // added in.
            workResumeDtoList = workResumeDtoList.OrderBy(x => x.Number).ThenBy(x => x.Date).ToList();
            // Returns the sorted copy made on the line above, not the list that was filled in
            // place.
            return workResumeDtoList;

            // Turns an "hh:mm" string into that time on the given day, e.g. "13:30" with any time
            // on the base day gives that day at 13:30, because the base is cut to midnight first.
            // An empty or unparseable string gives the shared minimum date, the same value used
            // for an unset time.
            DateTime ParseTime(string timeStr, DateTime baseDate)
            {
                // On worked demo rows, M1 and M2 always go straight through this helper. The list
                // loops call it for LunchEnd and Exit only when they are not empty, so those
                // fields do not reach this fallback.
                if (string.IsNullOrEmpty(timeStr))
                {
                    // Returns the shared minimum date, the same base the demo adds hours and
                    // minutes to for MinWorkHours and EfectiveWorkHours.
                    return SharedUtils.GetMinimunDate(); // fallback value
                }

                // TimeSpan.TryParse reads "hh:mm" as hours and minutes, so "04:51" gives 4 h 51
                // min. A bare number such as "5" is read as days, which would put the time five
                // days after the base day.
                if (TimeSpan.TryParse(timeStr, out TimeSpan timeValue))
                {
                    // Date drops the base's time of day before the add, so a base at 10:00 and
                    // "13:30" still give that day at 13:30, not 23:30.
                    return baseDate.Date.Add(timeValue);
                }

                // fallback to minimum date if parsing fails
                return SharedUtils.GetMinimunDate();
            }

            // Turns an "h:mm" string into whole minutes, e.g. "4:39" gives 279 and "01:30" gives
            // 90. An empty string, "00:00" or an unparseable string gives 0. A bare number parses
            // as days under TimeSpan rules, so "2" would give 2880.
            int ParseMinutesFromTime(string timeStr)
            {
                // The literal check matches only the exact text "00:00". Other zero forms such as
                // "0:00" go on to the parse, which also gives 0.
                if (string.IsNullOrEmpty(timeStr) || timeStr == "00:00")
                {
                    // Zero minutes, so a caller that adds this to 480 gets exactly the eight-hour
                    // minimum.
                    return 0;
                }

                // Accepts one- or two-digit hours: "3:23" gives 3 h 23 min, which is 203 minutes.
                if (TimeSpan.TryParse(timeStr, out TimeSpan timeSpan))
                {
                    // The cast drops any seconds, so "0:01:59" gives 1.
                    return (int)timeSpan.TotalMinutes;
                }

                // A string such as "4;39" fails the parse and ends here with 0, so a row built
                // from it would show exactly 480 effective minutes and no extra time.
                return 0;
            }
        }
    }
}
