/*
 * The portal's pages are driven with Browser against the site started by PortalFixture, which the
 * "portal" collection shares. Each test first creates its own department, employees and punches
 * directly, through DataLayerDtos or Logic.Core. It then signs in, works a page with Get, Submit,
 * PostBack or Post, and checks both the returned HTML and the rows read back through the same
 * DataLayerDtos. Numbers come from one static counter, so one test's rows do not show up in
 * another test's results on the database that lives as long as the fixture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DataLayer;
using time.track.logic;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;
using track.resources.Resources.Localization;
using Xunit;

namespace Program.Tests
{
    /// <summary>The portal's jobs, used through the site as a user uses them.</summary>
    [Collection("portal")]
    public class PortalTests
    {
        private readonly PortalFixture _portal;
        /// <summary>
        /// Reads and writes the fixture's database directly, bypassing the site, to set up data and
        /// to check what the pages stored.
        /// </summary>
        private readonly DataLayerDtos _dtos;

        public PortalTests(PortalFixture portal)
        {
            _portal = portal;
            _dtos = new DataLayerDtos(false, "", portal.ConnectionString);
        }

        /// <summary>
        /// Static because xUnit builds a new instance for each test. With test parallelization
        /// disabled for the assembly, the pre-increment gives each call its own number, the first
        /// being 9001.
        /// </summary>
        private static int _number = 9000;

        private EmployeeDto NewEmployee(DepartmentDto department, bool enable = true)
        {
            int number = ++_number;
            // The counter value goes into the number, the name and the phone, so a page can be
            // searched for this employee's name or phone alone.
            var employee = new EmployeeDto { Number = number, Name = "Employee " + number, IdDepartment = department.IdDepartment, Enable = enable, CompanyPhoneDecrypt = "21000" + number };
            Assert.True(_dtos.AddEmployeeDto(employee));
            return employee;
        }

        private DepartmentDto NewDepartment()
        {
            // Shares the counter with NewEmployee, so a department's number never repeats an
            // employee's. Every test department hangs under AppIdentifiers.idDepartment.
            var department = new DepartmentDto { Name = "Department " + ++_number, Code = "D" + _number, IdFather = AppIdentifiers.idDepartment };
            Assert.True(_dtos.AddDepartmentDto(department));
            return department;
        }

        /// <summary>A punch as the program stores one, through the logic's Core.</summary>
        private MovementDto NewMovement(EmployeeDto employee, DateTime date, Guid type, double latitude = 0, double longitude = 0)
        {
            // A fresh Logic on the portal's database, with no parameters or user details loaded,
            // stores the punch through Core.AddMovementDto with source Device. Latitude and
            // longitude default to 0.
            var added = new Logic("", _portal.RootPath, _portal.ConnectionString, false, _portal.RootPath, "PT", DatabaseFixture.AppVersion, false).Core.AddMovementDto(date, employee.IdEmployees, MovementSource.Device, type, latitude: latitude, longitude: longitude);
            // Passing ErrorMessage as the message shows why the logic refused the punch.
            Assert.True(added.Success, added.ErrorMessage);
            return added.Data;
        }

        [Fact]
        public void A_user_signs_in_with_the_password_and_is_refused_with_a_wrong_one()
        {
            // With a wrong password the browser stays on Login.aspx and the page carries the error
            // text.
            var refused = new Browser(_portal.Url).SignIn(password: "wrong");
            Assert.EndsWith("/Login.aspx", refused.Url.AbsolutePath);
            Assert.Contains("Wrong user name or password.", refused.Html);

            var page = new Browser(_portal.Url).SignIn();
            Assert.EndsWith("/Default.aspx", page.Url.AbsolutePath);
            Assert.Contains("/Attendance/AllMovements.aspx", page.Html);
        }

        [Fact]
        public void A_page_opened_without_signing_in_goes_to_sign_in_and_back_after_it()
        {
            var browser = new Browser(_portal.Url);
            // Unsigned, a protected page ends on Login.aspx. Submitting the sign-in form there
            // must lead back to the page first asked for, not to Default.aspx.
            var page = browser.Get("/Employees/Contacts.aspx");
            Assert.Equal("/Login.aspx", page.Url.AbsolutePath);

            page = browser.Submit(page, "ButtonSignIn", new Dictionary<string, string> { { "TextBoxUser", "admin" }, { "TextBoxPassword", "admin" } });
            Assert.Equal("/Employees/Contacts.aspx", page.Url.AbsolutePath);
        }

        [Fact]
        public void AllMovements_lists_the_punches_of_the_chosen_employees_between_two_dates_and_deleting_one_marks_it_ignored()
        {
            var department = NewDepartment();
            var chosen = NewEmployee(department);
            var other = NewEmployee(department);
            // Only the entry carries coordinates, close to the fixture's one geocode place, so
            // only it gets a street from reverse geocoding.
            var entry = NewMovement(chosen, new DateTime(2024, 3, 4, 8, 58, 0), AppIdentifiers.idMovimentsTypeEntryWork, 38.7101, -9.1371);
            var exit = NewMovement(chosen, new DateTime(2024, 3, 5, 17, 2, 0), AppIdentifiers.idMovimentsTypeExitWork);
            // This punch falls on the day after the end date, and the next one belongs to an
            // employee who is not chosen, so neither may be listed.
            NewMovement(chosen, new DateTime(2024, 3, 6, 9, 0, 0), AppIdentifiers.idMovimentsTypeEntryWork);
            NewMovement(other, new DateTime(2024, 3, 4, 9, 0, 0), AppIdentifiers.idMovimentsTypeEntryWork);
            var browser = new Browser(_portal.Url);
            browser.SignIn();

            // The tree field is given the employee's id, not a department's, which picks that one
            // employee. The two dates bound the range to the entry's and the exit's days.
            var page = browser.Submit(browser.Get("/Attendance/AllMovements.aspx"), "ASPxButtonConsult", new Dictionary<string, string>
            {
                { "SelectionTree$TreeDeps", chosen.IdEmployees.ToString() },
                { "ASPxDateEditStartDate", "2024-03-04" },
                { "ASPxDateEditEndDate", "2024-03-05" }
            });
            // Rows keeps page order, so the grid must list the entry before the exit.
            Assert.Equal(new[] { entry.IdMoviments, exit.IdMoviments }, Rows(page));
            Assert.Contains(PortalFixture.Street, page.Html);
            // The street must also be stored on the movement, not only shown on the page.
            Assert.Equal(PortalFixture.Street, _dtos.GetMovementDto(entry.IdMoviments).StreetName);

            // The grid's delete callback, keyed by the movement id, keeps the row but sets
            // Ignored, and the reloaded grid no longer lists it.
            page = browser.PostBack(page, "ASPxGridView1", "Delete|" + exit.IdMoviments);
            Assert.Equal(new[] { entry.IdMoviments }, Rows(page));
            Assert.True(_dtos.GetMovementDto(exit.IdMoviments).Ignored);
            Assert.False(_dtos.GetMovementDto(entry.IdMoviments).Ignored);
        }

        [Fact]
        public void Contacts_lists_the_enabled_employees_of_a_department()
        {
            var department = NewDepartment();
            var enabled = NewEmployee(department);
            var disabled = NewEmployee(department, enable: false);
            var elsewhere = NewEmployee(NewDepartment());
            var browser = new Browser(_portal.Url);
            browser.SignIn();

            var page = browser.Submit(browser.Get("/Employees/Contacts.aspx"), "ASPxButtonConsult", new Dictionary<string, string>
            {
                { "SelectionTree$TreeDeps", department.IdDepartment.ToString() }
            });
            Assert.Contains("<td>" + enabled.Name + "</td>", page.Html);
            Assert.Contains("<td>" + enabled.CompanyPhoneDecrypt + "</td>", page.Html);
            // Only the HTML from the first table onward is searched, so names elsewhere on the
            // page, outside the listing, do not count.
            Assert.DoesNotContain(disabled.Name, page.Html.Substring(page.Html.IndexOf("<table")));
            Assert.DoesNotContain(elsewhere.Name, page.Html.Substring(page.Html.IndexOf("<table")));
        }

        [Fact]
        public void PanelEditMoviments_shows_a_days_punches_with_their_types_saves_them_recalculating_the_day_saves_a_changed_new_one_and_deletes_one()
        {
            CoreTests.SetParameter(_dtos, "AutomaticRecalcData", true);
            var employee = NewEmployee(NewDepartment());
            var day = new DateTime(2024, 4, 8);
            var types = new[] { AppIdentifiers.idMovimentsTypeEntryWork, AppIdentifiers.idMovimentsTypeExitForBreak, AppIdentifiers.idMovimentsTypeEntryAfterBreak, AppIdentifiers.idMovimentsTypeExitWork };
            var times = new[] { "08:58", "13:00", "14:00", "18:00" };
            // Work from 08:58 to 13:00 is 4:02 and from 14:00 to 18:00 is 4:00, which gives the
            // 8:02 checked after saving.
            var punches = types.Select((type, i) => NewMovement(employee, day.Add(TimeSpan.Parse(times[i])), type)).ToList();
            var browser = new Browser(_portal.Url);
            browser.SignIn();

            var page = browser.Get($"/Employees/PanelEditMoviments.aspx?idEmployee={employee.IdEmployees}&date=2024-04-08");
            var fields = page.FormFields();
            for (int slot = 1; slot <= 4; slot++)
            {
                // Slots are numbered from 1 in time order. Each slot shows its punch's time, and
                // its type combo holds the type's Guid.
                Assert.Contains($"value=\"{times[slot - 1]}\" name=\"ASPxTimeEdit{slot}\"", page.Html);
                Assert.Equal(types[slot - 1].ToString(), fields["ASPxComboBoxType" + slot]);
            }
            // The panel draws one slot per punch, so with four punches there is no fifth.
            Assert.DoesNotContain("ASPxTimeEdit5", page.Html);
            // No work resume exists for the day before the save. The save must create it.
            Assert.Empty(_dtos.GetWorkResumeListDto(new List<Guid> { employee.IdEmployees }, day, day.GetEndDay()));

            page = browser.Submit(page, "ButtonSave");
            // The save answers with a success alert that carries the localized saved-moves text.
            Assert.Contains("alert(\"Success: " + Resx.MovesSavedSuccessfully, page.Html);
            Assert.Equal(types, punches.Select(punch => _dtos.GetMovementDto(punch.IdMoviments).MovimentType));
            var resume = Assert.Single(_dtos.GetWorkResumeListDto(new List<Guid> { employee.IdEmployees }, day, day.GetEndDay()));
            Assert.Equal(new TimeSpan(8, 2, 0), resume.FullEfectiveWorkHoursTimeSpan);

            // A punch added to the day (the New button's form belongs to the page that opens the panel) is shown and saved with the others.
            var added = NewMovement(employee, day.AddHours(19), AppIdentifiers.idMovimentsTypeEntryWork);
            // Consult reloads the day, so the 19:00 punch, the latest, comes in as slot 5.
            page = browser.Submit(page, "ASPxButtonConsult");
            Assert.Contains("value=\"19:00\" name=\"ASPxTimeEdit5\"", page.Html);
            // Only slot 5's type is changed in the form. The save must store that change and leave
            // the first four types as they were.
            page = browser.Submit(page, "ButtonSave", new Dictionary<string, string> { { "ASPxComboBoxType5", AppIdentifiers.idMovimentsTypeExitWork.ToString() } });
            Assert.Equal(AppIdentifiers.idMovimentsTypeExitWork, _dtos.GetMovementDto(added.IdMoviments).MovimentType);
            Assert.Equal(types, punches.Select(punch => _dtos.GetMovementDto(punch.IdMoviments).MovimentType));

            // Deleting slot 1 marks the 08:58 punch ignored, and the reloaded panel moves 13:00 up
            // into slot 1.
            page = browser.Submit(page, "ASPxButtonDelete1");
            Assert.True(_dtos.GetMovementDto(punches[0].IdMoviments).Ignored);
            Assert.Contains("value=\"13:00\" name=\"ASPxTimeEdit1\"", page.Html);
        }

        [Theory]
        [InlineData("/ServiceScales/ScaleServiceDetails.aspx", "ButtonSave")]
        [InlineData("/ImportExport/dynamicexport.aspx", "ButtonCreate")]
        [InlineData("/ImportExport/GerhupPresences.aspx", "ButtonCreate")]
        public void A_page_of_a_licence_module_refuses_a_signed_in_user_on_premises_and_runs_none_of_its_handlers(string path, string button)
        {
            var browser = new Browser(_portal.Url);
            browser.SignIn();
            // Counts taken before the requests, so any audit or scale service that a refused
            // request adds shows up as a difference afterwards.
            int audits = _dtos.GetAllSystemAuditDto().Count, services = _dtos.GetAllScaleServiceDto().Count;

            // Both a plain GET and a POST that imitates a click on the page's button must be
            // refused. The POST has an empty __EVENTTARGET and the button's name set.
            foreach (var page in new[]
            {
                browser.Get(path),
                browser.Post(path, new Dictionary<string, string> { { "__EVENTTARGET", "" }, { button, "x" }, { "ASPxTextBoxName", "Refused" } })
            })
            {
                // A 403 with the not-allowed text and no form means nothing on the page can be
                // posted back.
                Assert.Equal(403, page.Status);
                Assert.Contains(Resx.YouAreNotAllowedToAccessThisPage, page.Html);
                Assert.DoesNotContain("<form", page.Html);
            }
            Assert.Equal(audits, _dtos.GetAllSystemAuditDto().Count);
            Assert.Equal(services, _dtos.GetAllScaleServiceDto().Count);
            // An empty Downloads folder in the served site shows that no export file was produced.
            Assert.Empty(System.IO.Directory.GetFiles(System.IO.Path.Combine(_portal.SitePath, "Downloads")));
        }

        /// <summary>The movements a grid lists, by the keys of its delete links.</summary>
        private static List<Guid> Rows(Page page)
        {
            // Each match is "Delete|" followed by a 36-character Guid. Matches keep page order,
            // and duplicates are kept.
            return Regex.Matches(page.Html, "Delete\\|([0-9a-f-]{36})").Cast<Match>()
                .Select(m => Guid.Parse(m.Groups[1].Value)).ToList();
        }
    }
}
