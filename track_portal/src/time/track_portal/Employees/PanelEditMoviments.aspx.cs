/*
 * Shows one employee's movements for a chosen day in up to twelve slots, lets the user change each
 * movement's type, zone and flags, and saves them or marks them ignored. On the first GET,
 * Page_Load checks permissions, binds the type and zone combos in loadInitialData and then fills
 * the slots in RefreshData from a query over the day's schedule window. The list RefreshData loads
 * is kept in session state. Its index is the slot number: ButtonSave_Click reads that slot's
 * controls for each index, and each delete button passes its index to DeleteMoviment. Every
 * handler that changes data ends by calling RefreshData, so the session list and the visible slots
 * match storage again. Labels and the visibility of the delete buttons are set on every request
 * that passes the access check, in LoadLanguageResources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using track.application.Models;
using track.domain;
using track.domain.Entities;

namespace time.track_portal.Employees
{
    public partial class PanelEditMoviments : BasePageExtended
    {
        /// <summary>
        /// Holds, in session state, the movements currently shown, in slot order. It is the source
        /// of truth for Save and Delete on later postbacks, so RefreshData must run after any
        /// change that should be reflected there.
        /// </summary>
        public List<MovementDto> PanelEditMovimentsList
        {
            // Getter and setter share one session key, so the list RefreshData stores is the one
            // Save and DeleteMoviment read on a later postback. Renaming the key on one side only
            // would break that link.
            get => GetSessionValue<List<MovementDto>>("PanelEditMovimentsList");
            // Each assignment replaces the stored value as a whole. The two Where filters in
            // RefreshData build a new list with ToList and store it here rather than editing the
            // previous one.
            set => SetSessionValue("PanelEditMovimentsList", value);
        }

        /// <summary>
        /// The access check runs on every request, including callbacks and postbacks. Labels are
        /// reloaded each time, while data binding happens only on the first GET.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // When ValidateUserAccess returns false the method stops here, so that request gets no
            // localized labels, no permission-based disabling and no data.
            if (!ValidateUserAccess()) return;

            // Labels are set outside the first-load branch, so postbacks that skip loadInitialData
            // and RefreshData still render localized text and the current visibility of the delete
            // buttons.
            LoadLanguageResources();

            // The combos are bound and the list is filled only once. Later postbacks rely on
            // control state and the session list rather than rebinding, so rebinding here would
            // discard user edits before Save reads them.
            if (!IsCallback && !IsPostBack)
            {
                //Verificar se o utilizador tem permissão para alterar parâmetros
                if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalMovimentsUpdateEditMovimentChangeParameters))
                {
                    //Retirar edição
                    ASPxCheckBoxIsTimeMoviment1.Enabled = false;
                    // Each slot has three parameter checkboxes to lock. With the telework ones
                    // further down, that makes four per slot and forty-eight across the twelve
                    // slots.
                    ASPxCheckBoxIsAccessMoviment1.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime1.Enabled = false;

                    // Every one of the twelve slots has to be listed. A slot left out would stay
                    // editable in the browser, although ButtonSave_Click would still put back the
                    // stored flags for a user without the function.
                    ASPxCheckBoxIsTimeMoviment2.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment2.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime2.Enabled = false;

                    // Slot 3 gets the same three flags in the same order. Keeping the order
                    // identical across slots makes a missing line easy to spot.
                    ASPxCheckBoxIsTimeMoviment3.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment3.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime3.Enabled = false;

                    ASPxCheckBoxIsTimeMoviment4.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment4.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime4.Enabled = false;

                    ASPxCheckBoxIsTimeMoviment5.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment5.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime5.Enabled = false;

                    ASPxCheckBoxIsTimeMoviment6.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment6.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime6.Enabled = false;

                    ASPxCheckBoxIsTimeMoviment7.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment7.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime7.Enabled = false;

                    // Slot 8. A new parameter checkbox added to the slots would need its own line
                    // in every group here, or it would stay editable for users without the
                    // function.
                    ASPxCheckBoxIsTimeMoviment8.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment8.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime8.Enabled = false;

                    ASPxCheckBoxIsTimeMoviment9.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment9.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime9.Enabled = false;

                    ASPxCheckBoxIsTimeMoviment10.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment10.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime10.Enabled = false;

                    ASPxCheckBoxIsTimeMoviment11.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment11.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime11.Enabled = false;

                    ASPxCheckBoxIsTimeMoviment12.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment12.Enabled = false;
                    // This is the twelfth and last slot that RefreshData fills, so the per-slot
                    // locking ends here.
                    ASPxCheckBoxIgnoreToBreakTime12.Enabled = false;

                    // Telework is treated as one of the parameters guarded by the same function.
                    ASPxCheckBoxIsTelework1.Enabled = false;
                    ASPxCheckBoxIsTelework2.Enabled = false;
                    ASPxCheckBoxIsTelework3.Enabled = false;
                    ASPxCheckBoxIsTelework4.Enabled = false;
                    ASPxCheckBoxIsTelework5.Enabled = false;
                    ASPxCheckBoxIsTelework6.Enabled = false;
                    ASPxCheckBoxIsTelework7.Enabled = false;
                    ASPxCheckBoxIsTelework8.Enabled = false;
                    ASPxCheckBoxIsTelework9.Enabled = false;
                    ASPxCheckBoxIsTelework10.Enabled = false;
                    ASPxCheckBoxIsTelework11.Enabled = false;
                    // Disabling runs only on the first GET. ButtonSave_Click checks the same
                    // function again on its own, so saving does not depend on these controls
                    // staying disabled.
                    ASPxCheckBoxIsTelework12.Enabled = false;
                }

                // loadInitialData must run before RefreshData because it binds the type list that
                // the selected indices point into, and it resets the session list.
                loadInitialData();

                // Later reloads come from the date picker, Consult, Save and Delete handlers, each
                // of which calls RefreshData directly.
                RefreshData();
            }
        }
        /// <summary>
        /// Reads EditTask, the access-movements checkbox and the panel's employee and date at call
        /// time. Whatever those hold when a handler calls it decides the query, the filter and
        /// which slots appear.
        /// </summary>
        private void RefreshData()
        {
            // Every slot is hidden first so that a shorter list after a delete or a date change
            // leaves no stale rows visible. Only slots that receive a movement are shown again.
            divMov1.Visible = false;
            // The loop below sets Visible to true but never back to false, so all twelve must be
            // reset here. For example, with five movements before a delete and four after, divMov5
            // would otherwise keep showing the removed row.
            divMov2.Visible = false;
            divMov3.Visible = false;
            divMov4.Visible = false;
            divMov5.Visible = false;
            divMov6.Visible = false;
            divMov7.Visible = false;
            divMov8.Visible = false;
            divMov9.Visible = false;
            divMov10.Visible = false;
            divMov11.Visible = false;
            divMov12.Visible = false;

            // With no employee selected the panel stays empty and the session list is left as it
            // was.
            if (IdEmployeeToPanel != Guid.Empty)
            {
                // The date part is taken first because the schedule lookup may replace both
                // bounds. If no schedule is found, these two values are the only window used.
                DateTime startDate = DateMovimentToPanel.Date; //devido ao SharedUtils.GetEndDay em algumas situações de horários trabalha de fds
                // Example: a panel value of 14:30 on some day gives startDate as 00:00 of that
                // day, and endDate is whatever GetEndDay returns for that midnight.
                DateTime endDate = SharedUtils.GetEndDay(startDate);

                // The lookup uses the full DateMovimentToPanel value, not the truncated startDate.
                // A null result keeps the calendar-day window.
                var findSchedule = Core.GetScheduleFromDate(IdEmployeeToPanel, DateMovimentToPanel);
                // Both bounds come from the schedule together, so the window is never half
                // schedule and half calendar day.
                if(findSchedule != null)
                {
                    // From here on the window is whatever the schedule reports. Movements outside
                    // the panel's calendar day can therefore appear when the schedule's bounds
                    // reach past it.
                    startDate = findSchedule.StartOfDay;
                    endDate = findSchedule.EndOfDay;
                }

                // The query window is the schedule's day when one exists, otherwise the calendar
                // date up to SharedUtils.GetEndDay, so a shift that crosses midnight keeps its
                // late entries on the day it started. Only time movements are listed unless the
                // access-movements checkbox is ticked.
                PanelEditMovimentsList = Database.GetMovementListDto(new List<Guid> { IdEmployeeToPanel }, startDate, endDate, onlyTimeMovements: !ASPxCheckBoxAccessMovements.Checked);
              
                // Task mode keeps only work-code movements and normal mode drops them, so one
                // panel never mixes the two kinds. The session list is replaced, so Save and
                // Delete later act on this filtered list.
                if (EditTask) PanelEditMovimentsList = PanelEditMovimentsList.Where(m => SharedUtils.IsWorkCodeMovement(m.WorkCode)).ToList();
                else PanelEditMovimentsList = PanelEditMovimentsList.Where(m => !SharedUtils.IsWorkCodeMovement(m.WorkCode)).ToList();

                // The list index is the slot number: item 0 fills divMov1 and item 11 fills
                // divMov12. Items past the twelfth have no slot and are never shown. Save and
                // Delete rely on this same index-to-slot mapping, so the list order must not
                // change between this fill and a later click.
                for (int i = 0; i < PanelEditMovimentsList.Count; i++)
                {
                    // The item is read once per pass, and every control in the matching branch
                    // takes its values from this one object.
                    MovementDto movementDto = PanelEditMovimentsList[i];
                    // Example: with three movements the branches for i = 0, 1 and 2 run. divMov1
                    // to divMov3 become visible and the other nine slots stay hidden from the
                    // reset above.
                    if (i == 0)
                    {
                        divMov1.Visible = true;

                        // The time edit receives the movement's full DateTime. A movement that
                        // falls after midnight inside a schedule window therefore still shows its
                        // own clock time.
                        ASPxTimeEdit1.DateTime = movementDto.Date;
                        // The justification is shown as stored. It is not read back on Save, so
                        // clearing or editing it in the browser changes nothing in storage.
                        ASPxTextBoxJustification1.Text = movementDto.Justification;

                        // Time and justification are shown read-only; Save never reads them back,
                        // so only the type, zone and flags can be changed here.
                        ASPxTimeEdit1.Enabled = false;
                        ASPxTextBoxJustification1.Enabled = false;

                        // Access-granted and access-denied movements skip the type mapping, so
                        // their combo keeps whatever index it already held.
                        if (movementDto.MovimentType != AppIdentifiers.idMovimentsTypeAccessDenied && movementDto.MovimentType != AppIdentifiers.idMovimentsTypeAccessGranted)
                        {
                            // The indices are positions in the bound type list, not type
                            // identifiers. Entry types go to 0, exit-for-break to 1,
                            // entry-after-break to 2 and exit types to 3. Task-start and
                            // exterior-work exit map to 0, and task-stop and the return from
                            // exterior work map to 1, which matches the two-item list bound in
                            // task mode. Reordering the bound list changes which type each index
                            // picks.
                            if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryWork || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeNotClassified) ASPxComboBoxType1.SelectedIndex = 0;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitWork || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours) ASPxComboBoxType1.SelectedIndex = 3;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak) ASPxComboBoxType1.SelectedIndex = 2;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak) ASPxComboBoxType1.SelectedIndex = 1;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork) ASPxComboBoxType1.SelectedIndex = 0;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeTaskStop || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork) ASPxComboBoxType1.SelectedIndex = 1;
                        }

                        ASPxCheckBoxManualyClassified1.Checked = movementDto.ManualyClassified;
                        // These four flags are the values ButtonSave_Click reads back from this
                        // slot. It restores the stored ones when the user lacks the parameter
                        // function.
                        ASPxCheckBoxIsTimeMoviment1.Checked = movementDto.IsTimeMoviment;
                        ASPxCheckBoxIsAccessMoviment1.Checked = movementDto.IsAccessMoviment;
                        ASPxCheckBoxIgnoreToBreakTime1.Checked = movementDto.IgnoreToBreakTime;
                        ASPxCheckBoxIsTelework1.Checked = movementDto.IsTelework;
                        // The zone combo takes the stored zone identifier as its value.
                        ASPxComboBoxZones1.Value = movementDto.IdZones;
                    }
                    else if (i == 1)
                    {
                        // Second slot, filled from list index 1. It follows slot 1 line for line,
                        // so a change to one slot's fill has to be repeated in all twelve
                        // branches.
                        divMov2.Visible = true;

                        ASPxTimeEdit2.DateTime = movementDto.Date;
                        ASPxTextBoxJustification2.Text = movementDto.Justification;

                        ASPxTimeEdit2.Enabled = false;
                        ASPxTextBoxJustification2.Enabled = false;

                        if (movementDto.MovimentType != AppIdentifiers.idMovimentsTypeAccessDenied && movementDto.MovimentType != AppIdentifiers.idMovimentsTypeAccessGranted)
                        {
                            // Example: an ExitForBreak movement here selects index 1, and an
                            // ExitWork or ExitExtraHours movement selects index 3.
                            if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryWork || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeNotClassified) ASPxComboBoxType2.SelectedIndex = 0;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitWork || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours) ASPxComboBoxType2.SelectedIndex = 3;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak) ASPxComboBoxType2.SelectedIndex = 2;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak) ASPxComboBoxType2.SelectedIndex = 1;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork) ASPxComboBoxType2.SelectedIndex = 0;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeTaskStop || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork) ASPxComboBoxType2.SelectedIndex = 1;
                        }

                        ASPxCheckBoxManualyClassified2.Checked = movementDto.ManualyClassified;
                        ASPxCheckBoxIsTimeMoviment2.Checked = movementDto.IsTimeMoviment;
                        ASPxCheckBoxIsAccessMoviment2.Checked = movementDto.IsAccessMoviment;
                        ASPxCheckBoxIgnoreToBreakTime2.Checked = movementDto.IgnoreToBreakTime;
                        ASPxCheckBoxIsTelework2.Checked = movementDto.IsTelework;
                        ASPxComboBoxZones2.Value = movementDto.IdZones;
                    }
                    else if (i == 2)
                    {
                        // Third slot, list index 2. If the list has two items, the loop ends
                        // before this branch and divMov3 stays hidden.
                        divMov3.Visible = true;

                        ASPxTimeEdit3.DateTime = movementDto.Date;
                        ASPxTextBoxJustification3.Text = movementDto.Justification;

                        ASPxTimeEdit3.Enabled = false;
                        ASPxTextBoxJustification3.Enabled = false;

                        if (movementDto.MovimentType != AppIdentifiers.idMovimentsTypeAccessDenied && movementDto.MovimentType != AppIdentifiers.idMovimentsTypeAccessGranted)
                        {
                            // An EntryAfterBreak movement selects index 2. A type that matches
                            // none of the tests leaves the combo at the index it already held, for
                            // example 0 right after loadInitialData, or whatever the slot showed
                            // before a reload.
                            if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryWork || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeNotClassified) ASPxComboBoxType3.SelectedIndex = 0;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitWork || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours) ASPxComboBoxType3.SelectedIndex = 3;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak) ASPxComboBoxType3.SelectedIndex = 2;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak) ASPxComboBoxType3.SelectedIndex = 1;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork) ASPxComboBoxType3.SelectedIndex = 0;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeTaskStop || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork) ASPxComboBoxType3.SelectedIndex = 1;
                        }

                        ASPxCheckBoxManualyClassified3.Checked = movementDto.ManualyClassified;
                        ASPxCheckBoxIsTimeMoviment3.Checked = movementDto.IsTimeMoviment;
                        ASPxCheckBoxIsAccessMoviment3.Checked = movementDto.IsAccessMoviment;
                        ASPxCheckBoxIgnoreToBreakTime3.Checked = movementDto.IgnoreToBreakTime;
                        ASPxCheckBoxIsTelework3.Checked = movementDto.IsTelework;
                        ASPxComboBoxZones3.Value = movementDto.IdZones;
                    }
                    else if (i == 3)
                    {
                        // Fourth slot, list index 3. This is the same index that ASPxButtonDelete4
                        // passes to DeleteMoviment.
                        divMov4.Visible = true;

                        ASPxTimeEdit4.DateTime = movementDto.Date;
                        ASPxTextBoxJustification4.Text = movementDto.Justification;

                        ASPxTimeEdit4.Enabled = false;
                        ASPxTextBoxJustification4.Enabled = false;

                        if (movementDto.MovimentType != AppIdentifiers.idMovimentsTypeAccessDenied && movementDto.MovimentType != AppIdentifiers.idMovimentsTypeAccessGranted)
                        {
                            // Task-start and exit-to-exterior-work both pick index 0 here, the
                            // same index as the entry types. The combo alone therefore does not
                            // tell which of these types was stored.
                            if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryWork || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeNotClassified) ASPxComboBoxType4.SelectedIndex = 0;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitWork || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours) ASPxComboBoxType4.SelectedIndex = 3;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak) ASPxComboBoxType4.SelectedIndex = 2;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak) ASPxComboBoxType4.SelectedIndex = 1;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork) ASPxComboBoxType4.SelectedIndex = 0;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeTaskStop || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork) ASPxComboBoxType4.SelectedIndex = 1;
                        }

                        ASPxCheckBoxManualyClassified4.Checked = movementDto.ManualyClassified;
                        ASPxCheckBoxIsTimeMoviment4.Checked = movementDto.IsTimeMoviment;
                        ASPxCheckBoxIsAccessMoviment4.Checked = movementDto.IsAccessMoviment;
                        ASPxCheckBoxIgnoreToBreakTime4.Checked = movementDto.IgnoreToBreakTime;
                        ASPxCheckBoxIsTelework4.Checked = movementDto.IsTelework;
                        ASPxComboBoxZones4.Value = movementDto.IdZones;
                    }
                    else if (i == 4)
                    {
                        // Fifth slot, list index 4. ButtonSave_Click reads ASPxComboBoxType5 and
                        // the fifth checkbox set for this same index.
                        divMov5.Visible = true;

                        ASPxTimeEdit5.DateTime = movementDto.Date;
                        ASPxTextBoxJustification5.Text = movementDto.Justification;

                        ASPxTimeEdit5.Enabled = false;
                        ASPxTextBoxJustification5.Enabled = false;

                        if (movementDto.MovimentType != AppIdentifiers.idMovimentsTypeAccessDenied && movementDto.MovimentType != AppIdentifiers.idMovimentsTypeAccessGranted)
                        {
                            // Task-stop and entry-after-exterior-work pick index 1, the same index
                            // as exit-for-break.
                            if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryWork || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeNotClassified) ASPxComboBoxType5.SelectedIndex = 0;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitWork || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours) ASPxComboBoxType5.SelectedIndex = 3;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak) ASPxComboBoxType5.SelectedIndex = 2;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak) ASPxComboBoxType5.SelectedIndex = 1;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork) ASPxComboBoxType5.SelectedIndex = 0;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeTaskStop || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork) ASPxComboBoxType5.SelectedIndex = 1;
                        }

                        ASPxCheckBoxManualyClassified5.Checked = movementDto.ManualyClassified;
                        ASPxCheckBoxIsTimeMoviment5.Checked = movementDto.IsTimeMoviment;
                        ASPxCheckBoxIsAccessMoviment5.Checked = movementDto.IsAccessMoviment;
                        ASPxCheckBoxIgnoreToBreakTime5.Checked = movementDto.IgnoreToBreakTime;
                        ASPxCheckBoxIsTelework5.Checked = movementDto.IsTelework;
                        ASPxComboBoxZones5.Value = movementDto.IdZones;
                    }
                    else if (i == 5)
                    {
                        // Sixth slot, list index 5. Its controls keep the same read-only time and
                        // justification and the same type mapping as every other slot.
                        divMov6.Visible = true;

                        ASPxTimeEdit6.DateTime = movementDto.Date;
                        ASPxTextBoxJustification6.Text = movementDto.Justification;

                        ASPxTimeEdit6.Enabled = false;
                        ASPxTextBoxJustification6.Enabled = false;

                        if (movementDto.MovimentType != AppIdentifiers.idMovimentsTypeAccessDenied && movementDto.MovimentType != AppIdentifiers.idMovimentsTypeAccessGranted)
                        {
                            if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryWork || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeNotClassified) ASPxComboBoxType6.SelectedIndex = 0;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitWork || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours) ASPxComboBoxType6.SelectedIndex = 3;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak) ASPxComboBoxType6.SelectedIndex = 2;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak) ASPxComboBoxType6.SelectedIndex = 1;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork) ASPxComboBoxType6.SelectedIndex = 0;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeTaskStop || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork) ASPxComboBoxType6.SelectedIndex = 1;
                        }

                        ASPxCheckBoxManualyClassified6.Checked = movementDto.ManualyClassified;
                        ASPxCheckBoxIsTimeMoviment6.Checked = movementDto.IsTimeMoviment;
                        ASPxCheckBoxIsAccessMoviment6.Checked = movementDto.IsAccessMoviment;
                        ASPxCheckBoxIgnoreToBreakTime6.Checked = movementDto.IgnoreToBreakTime;
                        ASPxCheckBoxIsTelework6.Checked = movementDto.IsTelework;
                        ASPxComboBoxZones6.Value = movementDto.IdZones;
                    }
                    else if (i == 6)
                    {
                        // Seventh slot, list index 6. A list of at least seven items is needed to
                        // reach this branch.
                        divMov7.Visible = true;

                        ASPxTimeEdit7.DateTime = movementDto.Date;
                        ASPxTextBoxJustification7.Text = movementDto.Justification;

                        ASPxTimeEdit7.Enabled = false;
                        ASPxTextBoxJustification7.Enabled = false;

                        if (movementDto.MovimentType != AppIdentifiers.idMovimentsTypeAccessDenied && movementDto.MovimentType != AppIdentifiers.idMovimentsTypeAccessGranted)
                        {
                            if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryWork || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeNotClassified) ASPxComboBoxType7.SelectedIndex = 0;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitWork || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours) ASPxComboBoxType7.SelectedIndex = 3;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak) ASPxComboBoxType7.SelectedIndex = 2;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak) ASPxComboBoxType7.SelectedIndex = 1;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork) ASPxComboBoxType7.SelectedIndex = 0;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeTaskStop || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork) ASPxComboBoxType7.SelectedIndex = 1;
                        }

                        ASPxCheckBoxManualyClassified7.Checked = movementDto.ManualyClassified;
                        ASPxCheckBoxIsTimeMoviment7.Checked = movementDto.IsTimeMoviment;
                        ASPxCheckBoxIsAccessMoviment7.Checked = movementDto.IsAccessMoviment;
                        ASPxCheckBoxIgnoreToBreakTime7.Checked = movementDto.IgnoreToBreakTime;
                        ASPxCheckBoxIsTelework7.Checked = movementDto.IsTelework;
                        ASPxComboBoxZones7.Value = movementDto.IdZones;
                    }
                    else if (i == 7)
                    {
                        // Eighth slot, list index 7. ButtonSave_Click reads it through its i == 7
                        // branch, so both branches must use the controls numbered 8.
                        divMov8.Visible = true;

                        ASPxTimeEdit8.DateTime = movementDto.Date;
                        ASPxTextBoxJustification8.Text = movementDto.Justification;

                        ASPxTimeEdit8.Enabled = false;
                        ASPxTextBoxJustification8.Enabled = false;

                        if (movementDto.MovimentType != AppIdentifiers.idMovimentsTypeAccessDenied && movementDto.MovimentType != AppIdentifiers.idMovimentsTypeAccessGranted)
                        {
                            if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryWork || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeNotClassified) ASPxComboBoxType8.SelectedIndex = 0;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitWork || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours) ASPxComboBoxType8.SelectedIndex = 3;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak) ASPxComboBoxType8.SelectedIndex = 2;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak) ASPxComboBoxType8.SelectedIndex = 1;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork) ASPxComboBoxType8.SelectedIndex = 0;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeTaskStop || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork) ASPxComboBoxType8.SelectedIndex = 1;
                        }

                        ASPxCheckBoxManualyClassified8.Checked = movementDto.ManualyClassified;
                        ASPxCheckBoxIsTimeMoviment8.Checked = movementDto.IsTimeMoviment;
                        ASPxCheckBoxIsAccessMoviment8.Checked = movementDto.IsAccessMoviment;
                        ASPxCheckBoxIgnoreToBreakTime8.Checked = movementDto.IgnoreToBreakTime;
                        ASPxCheckBoxIsTelework8.Checked = movementDto.IsTelework;
                        ASPxComboBoxZones8.Value = movementDto.IdZones;
                    }
                    else if (i == 8)
                    {
                        // Ninth slot, list index 8. It is filled from the same kind of item as
                        // every other slot, with no special handling for later positions.
                        divMov9.Visible = true;

                        ASPxTimeEdit9.DateTime = movementDto.Date;
                        ASPxTextBoxJustification9.Text = movementDto.Justification;

                        ASPxTimeEdit9.Enabled = false;
                        ASPxTextBoxJustification9.Enabled = false;

                        if (movementDto.MovimentType != AppIdentifiers.idMovimentsTypeAccessDenied && movementDto.MovimentType != AppIdentifiers.idMovimentsTypeAccessGranted)
                        {
                            if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryWork || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeNotClassified) ASPxComboBoxType9.SelectedIndex = 0;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitWork || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours) ASPxComboBoxType9.SelectedIndex = 3;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak) ASPxComboBoxType9.SelectedIndex = 2;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak) ASPxComboBoxType9.SelectedIndex = 1;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork) ASPxComboBoxType9.SelectedIndex = 0;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeTaskStop || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork) ASPxComboBoxType9.SelectedIndex = 1;
                        }

                        ASPxCheckBoxManualyClassified9.Checked = movementDto.ManualyClassified;
                        ASPxCheckBoxIsTimeMoviment9.Checked = movementDto.IsTimeMoviment;
                        ASPxCheckBoxIsAccessMoviment9.Checked = movementDto.IsAccessMoviment;
                        ASPxCheckBoxIgnoreToBreakTime9.Checked = movementDto.IgnoreToBreakTime;
                        ASPxCheckBoxIsTelework9.Checked = movementDto.IsTelework;
                        ASPxComboBoxZones9.Value = movementDto.IdZones;
                    }
                    else if (i == 9)
                    {
                        // Tenth slot, list index 9. Its delete button, ASPxButtonDelete10, passes
                        // 9 to DeleteMoviment.
                        divMov10.Visible = true;

                        ASPxTimeEdit10.DateTime = movementDto.Date;
                        ASPxTextBoxJustification10.Text = movementDto.Justification;

                        ASPxTimeEdit10.Enabled = false;
                        ASPxTextBoxJustification10.Enabled = false;

                        if (movementDto.MovimentType != AppIdentifiers.idMovimentsTypeAccessDenied && movementDto.MovimentType != AppIdentifiers.idMovimentsTypeAccessGranted)
                        {
                            if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryWork || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeNotClassified) ASPxComboBoxType10.SelectedIndex = 0;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitWork || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours) ASPxComboBoxType10.SelectedIndex = 3;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak) ASPxComboBoxType10.SelectedIndex = 2;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak) ASPxComboBoxType10.SelectedIndex = 1;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork) ASPxComboBoxType10.SelectedIndex = 0;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeTaskStop || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork) ASPxComboBoxType10.SelectedIndex = 1;
                        }

                        ASPxCheckBoxManualyClassified10.Checked = movementDto.ManualyClassified;
                        ASPxCheckBoxIsTimeMoviment10.Checked = movementDto.IsTimeMoviment;
                        ASPxCheckBoxIsAccessMoviment10.Checked = movementDto.IsAccessMoviment;
                        ASPxCheckBoxIgnoreToBreakTime10.Checked = movementDto.IgnoreToBreakTime;
                        ASPxCheckBoxIsTelework10.Checked = movementDto.IsTelework;
                        ASPxComboBoxZones10.Value = movementDto.IdZones;
                    }
                    else if (i == 10)
                    {
                        // Eleventh slot, list index 10. It is reached when the list holds eleven
                        // or more items.
                        divMov11.Visible = true;

                        ASPxTimeEdit11.DateTime = movementDto.Date;
                        ASPxTextBoxJustification11.Text = movementDto.Justification;

                        ASPxTimeEdit11.Enabled = false;
                        ASPxTextBoxJustification11.Enabled = false;

                        if (movementDto.MovimentType != AppIdentifiers.idMovimentsTypeAccessDenied && movementDto.MovimentType != AppIdentifiers.idMovimentsTypeAccessGranted)
                        {
                            if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryWork || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeNotClassified) ASPxComboBoxType11.SelectedIndex = 0;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitWork || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours) ASPxComboBoxType11.SelectedIndex = 3;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak) ASPxComboBoxType11.SelectedIndex = 2;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak) ASPxComboBoxType11.SelectedIndex = 1;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork) ASPxComboBoxType11.SelectedIndex = 0;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeTaskStop || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork) ASPxComboBoxType11.SelectedIndex = 1;
                        }

                        ASPxCheckBoxManualyClassified11.Checked = movementDto.ManualyClassified;
                        ASPxCheckBoxIsTimeMoviment11.Checked = movementDto.IsTimeMoviment;
                        ASPxCheckBoxIsAccessMoviment11.Checked = movementDto.IsAccessMoviment;
                        ASPxCheckBoxIgnoreToBreakTime11.Checked = movementDto.IgnoreToBreakTime;
                        ASPxCheckBoxIsTelework11.Checked = movementDto.IsTelework;
                        ASPxComboBoxZones11.Value = movementDto.IdZones;
                    }
                    else if (i == 11)
                    {
                        // Twelfth and last slot, list index 11. A thirteenth item, at index 12,
                        // matches no branch, stays in the session list and gets no controls.
                        divMov12.Visible = true;

                        ASPxTimeEdit12.DateTime = movementDto.Date;
                        ASPxTextBoxJustification12.Text = movementDto.Justification;

                        ASPxTimeEdit12.Enabled = false;
                        ASPxTextBoxJustification12.Enabled = false;

                        if (movementDto.MovimentType != AppIdentifiers.idMovimentsTypeAccessDenied && movementDto.MovimentType != AppIdentifiers.idMovimentsTypeAccessGranted)
                        {
                            if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryWork || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeNotClassified) ASPxComboBoxType12.SelectedIndex = 0;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitWork || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours) ASPxComboBoxType12.SelectedIndex = 3;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak) ASPxComboBoxType12.SelectedIndex = 2;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak) ASPxComboBoxType12.SelectedIndex = 1;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork) ASPxComboBoxType12.SelectedIndex = 0;
                            else if (movementDto.MovimentType == AppIdentifiers.idMovimentsTypeTaskStop || movementDto.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork) ASPxComboBoxType12.SelectedIndex = 1;
                        }

                        ASPxCheckBoxManualyClassified12.Checked = movementDto.ManualyClassified;
                        ASPxCheckBoxIsTimeMoviment12.Checked = movementDto.IsTimeMoviment;
                        ASPxCheckBoxIsAccessMoviment12.Checked = movementDto.IsAccessMoviment;
                        ASPxCheckBoxIgnoreToBreakTime12.Checked = movementDto.IgnoreToBreakTime;
                        ASPxCheckBoxIsTelework12.Checked = movementDto.IsTelework;
                        // This is the last assignment of the fill. After the loop the session list
                        // still holds every item the query returned after the mode filter,
                        // including any beyond the twelfth.
                        ASPxComboBoxZones12.Value = movementDto.IdZones;
                    }
                }
            }
        }

        /// <summary>
        /// Binds the type and zone combos in every slot, shows the employee header and sets the
        /// date picker. The session list is reset to empty; RefreshData fills it afterwards.
        /// </summary>
        private void loadInitialData()
        {
            // Resetting the list here means that when no employee is selected, the session holds
            // an empty list, because RefreshData then leaves the session value alone.
            PanelEditMovimentsList = new List<MovementDto>();

            //ComboBoxType
            List<Guid> offeredTypeIds = new List<Guid>();

            // Task mode offers only start and stop and hides the access checkbox, because task
            // movements are filtered by work code rather than by the access flag.
            if (EditTask)
            {
                // In task mode the combos get two entries, so only indices 0 and 1 of
                // RefreshData's mapping have entries to point at.
                offeredTypeIds.Add(AppIdentifiers.idMovimentsTypeTaskStart);
                offeredTypeIds.Add(AppIdentifiers.idMovimentsTypeTaskStop);
                // The access checkbox is hidden but still read by RefreshData. Its Checked value
                // at that point decides whether onlyTimeMovements is passed as true.
                ASPxCheckBoxAccessMovements.Visible = false;
            }
            else
            {
                // Normal mode offers four types. If the source table lists them as EntryWork,
                // ExitForBreak, EntryAfterBreak and ExitWork, they line up with indices 0 to 3 of
                // RefreshData's mapping.
                offeredTypeIds.Add(AppIdentifiers.idMovimentsTypeEntryWork);
                offeredTypeIds.Add(AppIdentifiers.idMovimentsTypeExitForBreak);
                offeredTypeIds.Add(AppIdentifiers.idMovimentsTypeEntryAfterBreak);
                offeredTypeIds.Add(AppIdentifiers.idMovimentsTypeExitWork);
            }

            // The filter keeps the order of AuxiliarTables.MovimentTypes, not the order added
            // above. The index mapping in RefreshData depends on that source order.
            List<MovimentTypeDto> objMovimentTypeList = AuxiliarTables.MovimentTypes.Where(m => offeredTypeIds.Contains(m.IdMovimentsType)).ToList();

            // All twelve type combos are bound to the same filtered list instance.
            ASPxComboBoxType1.DataSource = objMovimentTypeList;
            ASPxComboBoxType1.DataBind();
            // Index 0 is a starting default for each slot; RefreshData overwrites it for movements
            // whose type it maps.
            ASPxComboBoxType1.SelectedIndex = 0;

            // Slot 2 is bound the same way as slot 1. Each slot's starting index is 0, so a
            // movement whose type is not mapped shows the first offered type.
            ASPxComboBoxType2.DataSource = objMovimentTypeList;
            ASPxComboBoxType2.DataBind();
            ASPxComboBoxType2.SelectedIndex = 0;

            ASPxComboBoxType3.DataSource = objMovimentTypeList;
            ASPxComboBoxType3.DataBind();
            ASPxComboBoxType3.SelectedIndex = 0;

            ASPxComboBoxType4.DataSource = objMovimentTypeList;
            ASPxComboBoxType4.DataBind();
            ASPxComboBoxType4.SelectedIndex = 0;

            ASPxComboBoxType5.DataSource = objMovimentTypeList;
            ASPxComboBoxType5.DataBind();
            ASPxComboBoxType5.SelectedIndex = 0;

            ASPxComboBoxType6.DataSource = objMovimentTypeList;
            ASPxComboBoxType6.DataBind();
            ASPxComboBoxType6.SelectedIndex = 0;

            ASPxComboBoxType7.DataSource = objMovimentTypeList;
            ASPxComboBoxType7.DataBind();
            ASPxComboBoxType7.SelectedIndex = 0;

            ASPxComboBoxType8.DataSource = objMovimentTypeList;
            ASPxComboBoxType8.DataBind();
            ASPxComboBoxType8.SelectedIndex = 0;

            ASPxComboBoxType9.DataSource = objMovimentTypeList;
            ASPxComboBoxType9.DataBind();
            ASPxComboBoxType9.SelectedIndex = 0;

            ASPxComboBoxType10.DataSource = objMovimentTypeList;
            ASPxComboBoxType10.DataBind();
            ASPxComboBoxType10.SelectedIndex = 0;

            ASPxComboBoxType11.DataSource = objMovimentTypeList;
            ASPxComboBoxType11.DataBind();
            ASPxComboBoxType11.SelectedIndex = 0;

            // Binding happens only here, on the first GET. A later change to EditTask would not
            // rebind the combos until the page is loaded afresh.
            ASPxComboBoxType12.DataSource = objMovimentTypeList;
            ASPxComboBoxType12.DataBind();
            ASPxComboBoxType12.SelectedIndex = 0;


            //ComboBoxZones
            ASPxComboBoxZones1.Items.Clear();
            // Each zone combo gets the whole zone table. Unlike the type combos, no filter and no
            // starting index are applied, so the zone shown comes from RefreshData setting Value
            // from the movement's IdZones.
            ASPxComboBoxZones1.DataSource = AuxiliarTables.Zones;
            ASPxComboBoxZones1.DataBind();

            ASPxComboBoxZones2.Items.Clear();
            ASPxComboBoxZones2.DataSource = AuxiliarTables.Zones;
            ASPxComboBoxZones2.DataBind();

            ASPxComboBoxZones3.Items.Clear();
            ASPxComboBoxZones3.DataSource = AuxiliarTables.Zones;
            ASPxComboBoxZones3.DataBind();

            ASPxComboBoxZones4.Items.Clear();
            ASPxComboBoxZones4.DataSource = AuxiliarTables.Zones;
            ASPxComboBoxZones4.DataBind();

            ASPxComboBoxZones5.Items.Clear();
            ASPxComboBoxZones5.DataSource = AuxiliarTables.Zones;
            ASPxComboBoxZones5.DataBind();

            ASPxComboBoxZones6.Items.Clear();
            ASPxComboBoxZones6.DataSource = AuxiliarTables.Zones;
            ASPxComboBoxZones6.DataBind();

            ASPxComboBoxZones7.Items.Clear();
            ASPxComboBoxZones7.DataSource = AuxiliarTables.Zones;
            ASPxComboBoxZones7.DataBind();

            ASPxComboBoxZones8.Items.Clear();
            ASPxComboBoxZones8.DataSource = AuxiliarTables.Zones;
            ASPxComboBoxZones8.DataBind();

            ASPxComboBoxZones9.Items.Clear();
            ASPxComboBoxZones9.DataSource = AuxiliarTables.Zones;
            ASPxComboBoxZones9.DataBind();

            ASPxComboBoxZones10.Items.Clear();
            ASPxComboBoxZones10.DataSource = AuxiliarTables.Zones;
            ASPxComboBoxZones10.DataBind();

            ASPxComboBoxZones11.Items.Clear();
            ASPxComboBoxZones11.DataSource = AuxiliarTables.Zones;
            ASPxComboBoxZones11.DataBind();

            ASPxComboBoxZones12.Items.Clear();
            ASPxComboBoxZones12.DataSource = AuxiliarTables.Zones;
            ASPxComboBoxZones12.DataBind();


            //Dados do colaborador
            divMov1.Visible = false;
            divMov2.Visible = false;
            divMov3.Visible = false;
            divMov4.Visible = false;
            divMov5.Visible = false;
            divMov6.Visible = false;
            divMov7.Visible = false;
            divMov8.Visible = false;
            divMov9.Visible = false;
            divMov10.Visible = false;
            divMov11.Visible = false;
            divMov12.Visible = false;

            // An employee not found in the cached table leaves the name and number labels
            // unchanged.
            if (IdEmployeeToPanel != Guid.Empty)
            {
                // FirstOrDefault returns null when the identifier is not in the cached table, and
                // the next check handles that case.
                EmployeeDto objEmployeeDto = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == IdEmployeeToPanel);
                if (objEmployeeDto != null)
                {
                    ASPxLabelName.Text = objEmployeeDto.Name;
                    ASPxLabelNumber.Text = objEmployeeDto.Number.ToString();
                }
            }

            // The picker shows the panel date; ASPxDateEdit_DateChanged writes it back and
            // reloads.
            ASPxDateEdit.Date = DateMovimentToPanel;
        }

        /// <summary>
        /// Runs on every request because control text is not rebuilt from data after the first
        /// load. It also hides the delete buttons when the delete function is missing.
        /// </summary>
        private void LoadLanguageResources()
        {
            // Assigning the field here replaces its initial text on every request that passes the
            // access check.
            textMoviments = global::track.resources.Resources.Localization.Resx.Movements;

            // The header labels get a trailing colon added to the resource text. The delete
            // buttons further down use the resource text as it is.
            ASPxLabelNumberText.Text = global::track.resources.Resources.Localization.Resx.Number + ":";
            ASPxLabelNameText.Text = global::track.resources.Resources.Localization.Resx.Name + ":";
            ASPxLabelDateText.Text = global::track.resources.Resources.Localization.Resx.Date + ":";

            // Slot 1 labels. The time and justification labels name fields that are shown
            // read-only in every slot.
            ASPxLabelType1.Text = global::track.resources.Resources.Localization.Resx.Type + ":";
            ASPxLabelTime1.Text = global::track.resources.Resources.Localization.Resx.Hour + ":";
            ASPxLabelJustification1.Text = global::track.resources.Resources.Localization.Resx.Justification + ":";
            // Delete button text is set even when the button is hidden further down, so the text
            // is ready if the function is granted later.
            ASPxButtonDelete1.Text = global::track.resources.Resources.Localization.Resx.Delete;

            // Slot 2 labels, repeated per slot with the same resources. A new resource has to be
            // applied to all twelve groups.
            ASPxLabelType2.Text = global::track.resources.Resources.Localization.Resx.Type + ":";
            ASPxLabelTime2.Text = global::track.resources.Resources.Localization.Resx.Hour + ":";
            ASPxLabelJustification2.Text = global::track.resources.Resources.Localization.Resx.Justification + ":";
            ASPxButtonDelete2.Text = global::track.resources.Resources.Localization.Resx.Delete;

            ASPxLabelType3.Text = global::track.resources.Resources.Localization.Resx.Type + ":";
            ASPxLabelTime3.Text = global::track.resources.Resources.Localization.Resx.Hour + ":";
            ASPxLabelJustification3.Text = global::track.resources.Resources.Localization.Resx.Justification + ":";
            ASPxButtonDelete3.Text = global::track.resources.Resources.Localization.Resx.Delete;

            ASPxLabelType4.Text = global::track.resources.Resources.Localization.Resx.Type + ":";
            ASPxLabelTime4.Text = global::track.resources.Resources.Localization.Resx.Hour + ":";
            ASPxLabelJustification4.Text = global::track.resources.Resources.Localization.Resx.Justification + ":";
            ASPxButtonDelete4.Text = global::track.resources.Resources.Localization.Resx.Delete;

            ASPxLabelType5.Text = global::track.resources.Resources.Localization.Resx.Type + ":";
            ASPxLabelTime5.Text = global::track.resources.Resources.Localization.Resx.Hour + ":";
            ASPxLabelJustification5.Text = global::track.resources.Resources.Localization.Resx.Justification + ":";
            ASPxButtonDelete5.Text = global::track.resources.Resources.Localization.Resx.Delete;

            ASPxLabelType6.Text = global::track.resources.Resources.Localization.Resx.Type + ":";
            ASPxLabelTime6.Text = global::track.resources.Resources.Localization.Resx.Hour + ":";
            ASPxLabelJustification6.Text = global::track.resources.Resources.Localization.Resx.Justification + ":";
            ASPxButtonDelete6.Text = global::track.resources.Resources.Localization.Resx.Delete;

            ASPxLabelType7.Text = global::track.resources.Resources.Localization.Resx.Type + ":";
            ASPxLabelTime7.Text = global::track.resources.Resources.Localization.Resx.Hour + ":";
            ASPxLabelJustification7.Text = global::track.resources.Resources.Localization.Resx.Justification + ":";
            ASPxButtonDelete7.Text = global::track.resources.Resources.Localization.Resx.Delete;

            // Slot 8 labels. Every slot's labels are set on every request, whether or not
            // RefreshData shows that slot.
            ASPxLabelType8.Text = global::track.resources.Resources.Localization.Resx.Type + ":";
            ASPxLabelTime8.Text = global::track.resources.Resources.Localization.Resx.Hour + ":";
            ASPxLabelJustification8.Text = global::track.resources.Resources.Localization.Resx.Justification + ":";
            ASPxButtonDelete8.Text = global::track.resources.Resources.Localization.Resx.Delete;

            ASPxLabelType9.Text = global::track.resources.Resources.Localization.Resx.Type + ":";
            ASPxLabelTime9.Text = global::track.resources.Resources.Localization.Resx.Hour + ":";
            ASPxLabelJustification9.Text = global::track.resources.Resources.Localization.Resx.Justification + ":";
            ASPxButtonDelete9.Text = global::track.resources.Resources.Localization.Resx.Delete;

            ASPxLabelType10.Text = global::track.resources.Resources.Localization.Resx.Type + ":";
            ASPxLabelTime10.Text = global::track.resources.Resources.Localization.Resx.Hour + ":";
            ASPxLabelJustification10.Text = global::track.resources.Resources.Localization.Resx.Justification + ":";
            ASPxButtonDelete10.Text = global::track.resources.Resources.Localization.Resx.Delete;

            ASPxLabelType11.Text = global::track.resources.Resources.Localization.Resx.Type + ":";
            ASPxLabelTime11.Text = global::track.resources.Resources.Localization.Resx.Hour + ":";
            ASPxLabelJustification11.Text = global::track.resources.Resources.Localization.Resx.Justification + ":";
            ASPxButtonDelete11.Text = global::track.resources.Resources.Localization.Resx.Delete;

            ASPxLabelType12.Text = global::track.resources.Resources.Localization.Resx.Type + ":";
            ASPxLabelTime12.Text = global::track.resources.Resources.Localization.Resx.Hour + ":";
            ASPxLabelJustification12.Text = global::track.resources.Resources.Localization.Resx.Justification + ":";
            // The twelfth delete button is the last one. Its click handler passes index 11.
            ASPxButtonDelete12.Text = global::track.resources.Resources.Localization.Resx.Delete;

            // Buttons:
            ASPxButtonNew.Text = global::track.resources.Resources.Localization.Resx.New;
            ASPxButtonConsult.Text = global::track.resources.Resources.Localization.Resx.Consult;
            ButtonSave.Text = global::track.resources.Resources.Localization.Resx.Save;

            // Hiding the buttons only affects the display. DeleteMoviment repeats this check
            // before acting.
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalMovimentsUpdateDeleteMoviment))
            {
                // Hiding all twelve buttons is decided per request, so a change in the user's
                // functions takes effect on the next postback.
                ASPxButtonDelete1.Visible = false;
                ASPxButtonDelete2.Visible = false;
                ASPxButtonDelete3.Visible = false;
                ASPxButtonDelete4.Visible = false;
                ASPxButtonDelete5.Visible = false;
                ASPxButtonDelete6.Visible = false;
                ASPxButtonDelete7.Visible = false;
                ASPxButtonDelete8.Visible = false;
                ASPxButtonDelete9.Visible = false;
                ASPxButtonDelete10.Visible = false;
                ASPxButtonDelete11.Visible = false;
                ASPxButtonDelete12.Visible = false;
            }
        }
        /// <summary>
        /// Default heading text, replaced from resources in LoadLanguageResources on every request.
        /// </summary>
        protected string textMoviments = "Movimentos";

        /// <summary>
        /// Writes the type, zone and flags of each listed movement back to storage, then marks the
        /// pending exception as handled, optionally recalculates, and reloads the list.
        /// </summary>
        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // With no employee selected the click does nothing: no save, no alert and no reload.
            if (IdEmployeeToPanel != Guid.Empty)
            {
                // A locked day blocks the whole save before any movement is written, so nothing is
                // partly saved.
                if (Core.CheckIfDayIsLocked(null, IdEmployeeToPanel, DateMovimentToPanel))
                {
                    // The warning is queued and the return that follows keeps the loop, the
                    // exception handling and the recalculation from running.
                    ShowAlertBox(global::track.resources.Resources.Localization.Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                    return;
                }

                // The permission is read once, before the loop, and applies to every movement
                // saved in this request.
                bool canChangeParameters = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalMovimentsUpdateEditMovimentChangeParameters);

                // The loop walks the session list, not the visible slots, so each index reads the
                // controls of the slot that RefreshData filled from it. Items past index 11 fall
                // through every branch and are written back unchanged.
                for (int i = 0; i < PanelEditMovimentsList.Count; i++)
                {
                    // Each item is taken from the session list that the last RefreshData stored,
                    // not from a fresh query. A change made elsewhere since then is not seen here.
                    MovementDto movementDto = PanelEditMovimentsList[i];
                    // The stored flags are captured before the controls overwrite them, so they
                    // can be restored when parameters may not be changed.
                    bool currentIsTimeMoviment = movementDto.IsTimeMoviment;
                    bool currentIsAccessMoviment = movementDto.IsAccessMoviment;
                    bool currentIgnoreToBreakTime = movementDto.IgnoreToBreakTime;
                    bool currentIsTelework = movementDto.IsTelework;
                    // The stored type is captured so the access-granted and access-denied check
                    // after the branches can put it back.
                    var currentMovimentType = movementDto.MovimentType;
                    // Branch i reads the controls numbered i + 1. For example, i = 4 reads
                    // ASPxComboBoxType5 and the fifth set of checkboxes.
                    if (i == 0)
                    {
                        // An empty type combo falls back to EntryWork.
                        movementDto.MovimentType = SharedUtils.GetGuid(ASPxComboBoxType1.Value, AppIdentifiers.idMovimentsTypeEntryWork);
                        // Disabled checkboxes are still read here. The restore below decides
                        // whether their values are kept.
                        movementDto.IsTimeMoviment = ASPxCheckBoxIsTimeMoviment1.Checked;
                        movementDto.IsAccessMoviment = ASPxCheckBoxIsAccessMoviment1.Checked;
                        movementDto.IgnoreToBreakTime = ASPxCheckBoxIgnoreToBreakTime1.Checked;
                        movementDto.IsTelework = ASPxCheckBoxIsTelework1.Checked;
                        // The zone is read with no fallback value.
                        movementDto.IdZones = SharedUtils.GetGuid(ASPxComboBoxZones1.Value);
                    }
                    else if (i == 1)
                    {
                        // Index 1 reads the controls numbered 2. The type falls back to EntryWork
                        // and the zone has no fallback, as in slot 1.
                        movementDto.MovimentType = SharedUtils.GetGuid(ASPxComboBoxType2.Value, AppIdentifiers.idMovimentsTypeEntryWork);
                        movementDto.IsTimeMoviment = ASPxCheckBoxIsTimeMoviment2.Checked;
                        movementDto.IsAccessMoviment = ASPxCheckBoxIsAccessMoviment2.Checked;
                        movementDto.IgnoreToBreakTime = ASPxCheckBoxIgnoreToBreakTime2.Checked;
                        movementDto.IsTelework = ASPxCheckBoxIsTelework2.Checked;
                        movementDto.IdZones = SharedUtils.GetGuid(ASPxComboBoxZones2.Value);
                    }
                    else if (i == 2)
                    {
                        // Index 2 reads slot 3. If RefreshData showed a different movement in that
                        // slot than the one at index 2 now, its controls would be applied to the
                        // wrong item, which is why the list must not be reordered between fill and
                        // save.
                        movementDto.MovimentType = SharedUtils.GetGuid(ASPxComboBoxType3.Value, AppIdentifiers.idMovimentsTypeEntryWork);
                        movementDto.IsTimeMoviment = ASPxCheckBoxIsTimeMoviment3.Checked;
                        movementDto.IsAccessMoviment = ASPxCheckBoxIsAccessMoviment3.Checked;
                        movementDto.IgnoreToBreakTime = ASPxCheckBoxIgnoreToBreakTime3.Checked;
                        movementDto.IsTelework = ASPxCheckBoxIsTelework3.Checked;
                        movementDto.IdZones = SharedUtils.GetGuid(ASPxComboBoxZones3.Value);
                    }
                    else if (i == 3)
                    {
                        movementDto.MovimentType = SharedUtils.GetGuid(ASPxComboBoxType4.Value, AppIdentifiers.idMovimentsTypeEntryWork);
                        movementDto.IsTimeMoviment = ASPxCheckBoxIsTimeMoviment4.Checked;
                        movementDto.IsAccessMoviment = ASPxCheckBoxIsAccessMoviment4.Checked;
                        movementDto.IgnoreToBreakTime = ASPxCheckBoxIgnoreToBreakTime4.Checked;
                        movementDto.IsTelework = ASPxCheckBoxIsTelework4.Checked;
                        movementDto.IdZones = SharedUtils.GetGuid(ASPxComboBoxZones4.Value);
                    }
                    else if (i == 4)
                    {
                        movementDto.MovimentType = SharedUtils.GetGuid(ASPxComboBoxType5.Value, AppIdentifiers.idMovimentsTypeEntryWork);
                        movementDto.IsTimeMoviment = ASPxCheckBoxIsTimeMoviment5.Checked;
                        movementDto.IsAccessMoviment = ASPxCheckBoxIsAccessMoviment5.Checked;
                        movementDto.IgnoreToBreakTime = ASPxCheckBoxIgnoreToBreakTime5.Checked;
                        movementDto.IsTelework = ASPxCheckBoxIsTelework5.Checked;
                        movementDto.IdZones = SharedUtils.GetGuid(ASPxComboBoxZones5.Value);
                    }
                    else if (i == 5)
                    {
                        movementDto.MovimentType = SharedUtils.GetGuid(ASPxComboBoxType6.Value, AppIdentifiers.idMovimentsTypeEntryWork);
                        movementDto.IsTimeMoviment = ASPxCheckBoxIsTimeMoviment6.Checked;
                        movementDto.IsAccessMoviment = ASPxCheckBoxIsAccessMoviment6.Checked;
                        movementDto.IgnoreToBreakTime = ASPxCheckBoxIgnoreToBreakTime6.Checked;
                        movementDto.IsTelework = ASPxCheckBoxIsTelework6.Checked;
                        movementDto.IdZones = SharedUtils.GetGuid(ASPxComboBoxZones6.Value);
                    }
                    else if (i == 6)
                    {
                        movementDto.MovimentType = SharedUtils.GetGuid(ASPxComboBoxType7.Value, AppIdentifiers.idMovimentsTypeEntryWork);
                        movementDto.IsTimeMoviment = ASPxCheckBoxIsTimeMoviment7.Checked;
                        movementDto.IsAccessMoviment = ASPxCheckBoxIsAccessMoviment7.Checked;
                        movementDto.IgnoreToBreakTime = ASPxCheckBoxIgnoreToBreakTime7.Checked;
                        movementDto.IsTelework = ASPxCheckBoxIsTelework7.Checked;
                        movementDto.IdZones = SharedUtils.GetGuid(ASPxComboBoxZones7.Value);
                    }
                    else if (i == 7)
                    {
                        // Index 7 reads the eighth slot's controls.
                        movementDto.MovimentType = SharedUtils.GetGuid(ASPxComboBoxType8.Value, AppIdentifiers.idMovimentsTypeEntryWork);
                        movementDto.IsTimeMoviment = ASPxCheckBoxIsTimeMoviment8.Checked;
                        movementDto.IsAccessMoviment = ASPxCheckBoxIsAccessMoviment8.Checked;
                        movementDto.IgnoreToBreakTime = ASPxCheckBoxIgnoreToBreakTime8.Checked;
                        movementDto.IsTelework = ASPxCheckBoxIsTelework8.Checked;
                        movementDto.IdZones = SharedUtils.GetGuid(ASPxComboBoxZones8.Value);
                    }
                    else if (i == 8)
                    {
                        movementDto.MovimentType = SharedUtils.GetGuid(ASPxComboBoxType9.Value, AppIdentifiers.idMovimentsTypeEntryWork);
                        movementDto.IsTimeMoviment = ASPxCheckBoxIsTimeMoviment9.Checked;
                        movementDto.IsAccessMoviment = ASPxCheckBoxIsAccessMoviment9.Checked;
                        movementDto.IgnoreToBreakTime = ASPxCheckBoxIgnoreToBreakTime9.Checked;
                        movementDto.IsTelework = ASPxCheckBoxIsTelework9.Checked;
                        movementDto.IdZones = SharedUtils.GetGuid(ASPxComboBoxZones9.Value);
                    }
                    else if (i == 9)
                    {
                        movementDto.MovimentType = SharedUtils.GetGuid(ASPxComboBoxType10.Value, AppIdentifiers.idMovimentsTypeEntryWork);
                        movementDto.IsTimeMoviment = ASPxCheckBoxIsTimeMoviment10.Checked;
                        movementDto.IsAccessMoviment = ASPxCheckBoxIsAccessMoviment10.Checked;
                        movementDto.IgnoreToBreakTime = ASPxCheckBoxIgnoreToBreakTime10.Checked;
                        movementDto.IsTelework = ASPxCheckBoxIsTelework10.Checked;
                        movementDto.IdZones = SharedUtils.GetGuid(ASPxComboBoxZones10.Value);
                    }
                    else if (i == 10)
                    {
                        movementDto.MovimentType = SharedUtils.GetGuid(ASPxComboBoxType11.Value, AppIdentifiers.idMovimentsTypeEntryWork);
                        movementDto.IsTimeMoviment = ASPxCheckBoxIsTimeMoviment11.Checked;
                        movementDto.IsAccessMoviment = ASPxCheckBoxIsAccessMoviment11.Checked;
                        movementDto.IgnoreToBreakTime = ASPxCheckBoxIgnoreToBreakTime11.Checked;
                        movementDto.IsTelework = ASPxCheckBoxIsTelework11.Checked;
                        movementDto.IdZones = SharedUtils.GetGuid(ASPxComboBoxZones11.Value);
                    }
                    else if (i == 11)
                    {
                        // Index 11 is the last branch. Items at index 12 or higher keep every
                        // value they were loaded with.
                        movementDto.MovimentType = SharedUtils.GetGuid(ASPxComboBoxType12.Value, AppIdentifiers.idMovimentsTypeEntryWork);
                        movementDto.IsTimeMoviment = ASPxCheckBoxIsTimeMoviment12.Checked;
                        movementDto.IsAccessMoviment = ASPxCheckBoxIsAccessMoviment12.Checked;
                        movementDto.IgnoreToBreakTime = ASPxCheckBoxIgnoreToBreakTime12.Checked;
                        movementDto.IsTelework = ASPxCheckBoxIsTelework12.Checked;
                        movementDto.IdZones = SharedUtils.GetGuid(ASPxComboBoxZones12.Value);
                    }
                    // The restore runs after the controls are read, so a user without the function
                    // keeps the stored flags while the type and zone still come from the form.
                    if (!canChangeParameters)
                    {
                        // Example: the stored IsTelework is true and the disabled checkbox is
                        // unticked. The branch above sets it to false and this line sets it back
                        // to true.
                        movementDto.IsTimeMoviment = currentIsTimeMoviment;
                        movementDto.IsAccessMoviment = currentIsAccessMoviment;
                        movementDto.IgnoreToBreakTime = currentIgnoreToBreakTime;
                        movementDto.IsTelework = currentIsTelework;
                    }
                    // Access-granted and access-denied movements have no entry in the type combo,
                    // so their stored type is kept.
                    if (currentMovimentType == AppIdentifiers.idMovimentsTypeAccessDenied || currentMovimentType == AppIdentifiers.idMovimentsTypeAccessGranted) movementDto.MovimentType = currentMovimentType;
                    // Each movement is written on its own; a failure part-way through leaves the
                    // earlier ones already saved.
                    Database.UpdateMovementDto(movementDto);
                }

                // Caso se esteja a criar exceção:
                if (idExceptionTrated != null)
                {
                    // The exception is marked handled only after every movement has been written.
                    // The field is cleared so a second save does not mark it again.
                    TimeTrackLogic.Logic.DbMethods.setExceptionTrated(idExceptionTrated, true);
                    // Clearing the field after marking means a later Save in the same flow skips
                    // this block.
                    idExceptionTrated = null;
                }

                // The success message is queued whenever the method gets past the lock check,
                // including when the list is empty and the loop runs zero times.
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.MovesSavedSuccessfully, "Success");
                // Recalculation runs after the save message has been queued and only when the
                // global parameter asks for it.
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
                {
                    // Save recalculates for the panel's employee and date, while DeleteMoviment
                    // uses the movement's own employee and date.
                    TimeTrackLogic.Logic.Core.RecalcData(IdEmployeeToPanel, DateMovimentToPanel, true);
                }
                // Reloading rebuilds the session list from storage, so the next Save or Delete
                // acts on the saved state.
                RefreshData();
            }
        }
        /// <summary>
        /// Changing the date reloads the list for the new day; combos keep their existing bindings.
        /// </summary>
        protected void ASPxDateEdit_DateChanged(object sender, EventArgs e)
        {
            // The picker value is stored before the reload, because RefreshData reads
            // DateMovimentToPanel for both the schedule lookup and the fallback window.
            DateMovimentToPanel = ASPxDateEdit.Date;
            // Unsaved changes in the slots are replaced, since the reload writes stored values
            // into the controls for the new day.
            RefreshData();
        }

        /// <summary>
        /// An empty movement identifier tells the client-side panel to create a new movement rather
        /// than edit one.
        /// </summary>
        protected void ASPxButtonNew_Click(object sender, EventArgs e)
        {
            // Setting the identifier before the script is registered means the panel opened by
            // showPanelNew sees an empty identifier on its first request.
            IdMovimentsToPanel = Guid.Empty;
            // RegisterStartupScript makes the browser run showPanelNew after this response loads.
            // The key showPanelNew prevents a second registration of the same script in one
            // response.
            ScriptManager.RegisterStartupScript(this, GetType(), "showPanelNew", "showPanelNew();", true);
        }

        /// <summary>
        /// Reloads the list, which picks up a change of the access-movements checkbox.
        /// </summary>
        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            // Nothing typed into the slots is saved first, so unsaved edits are replaced by the
            // stored values.
            RefreshData();
        }

        /// <summary>
        /// Each delete button passes its zero-based slot index, one less than the number in its
        /// name.
        /// </summary>
        protected void ASPxButtonDelete1_Click(object sender, EventArgs e)
        {
            // ASPxButtonDelete1 removes list index 0, the movement in divMov1.
            DeleteMoviment(0);
        }
        protected void ASPxButtonDelete2_Click(object sender, EventArgs e)
        {
            // ASPxButtonDelete2 removes list index 1, the movement in divMov2.
            DeleteMoviment(1);
        }
        protected void ASPxButtonDelete3_Click(object sender, EventArgs e)
        {
            // Index 2, the third slot.
            DeleteMoviment(2);
        }
        protected void ASPxButtonDelete4_Click(object sender, EventArgs e)
        {
            // Index 3, the fourth slot.
            DeleteMoviment(3);
        }
        protected void ASPxButtonDelete5_Click(object sender, EventArgs e)
        {
            // Index 4, the fifth slot.
            DeleteMoviment(4);
        }
        protected void ASPxButtonDelete6_Click(object sender, EventArgs e)
        {
            // Index 5, the sixth slot.
            DeleteMoviment(5);
        }
        protected void ASPxButtonDelete7_Click(object sender, EventArgs e)
        {
            // Index 6, the seventh slot.
            DeleteMoviment(6);
        }
        protected void ASPxButtonDelete8_Click(object sender, EventArgs e)
        {
            // Index 7, the eighth slot.
            DeleteMoviment(7);
        }
        protected void ASPxButtonDelete9_Click(object sender, EventArgs e)
        {
            // Index 8, the ninth slot.
            DeleteMoviment(8);
        }
        protected void ASPxButtonDelete10_Click(object sender, EventArgs e)
        {
            // Index 9, the tenth slot.
            DeleteMoviment(9);
        }
        protected void ASPxButtonDelete11_Click(object sender, EventArgs e)
        {
            // Index 10, the eleventh slot.
            DeleteMoviment(10);
        }
        protected void ASPxButtonDelete12_Click(object sender, EventArgs e)
        {
            // Index 11, the twelfth and last slot.
            DeleteMoviment(11);
        }

        /// <summary>
        /// Marks the movement in the given slot as ignored instead of removing it, then refreshes
        /// tracking requests and may recalculate the day.
        /// </summary>
        private void DeleteMoviment(int movimentPos)
        {
            // The permission is checked again here because hiding the button does not stop the
            // event from being raised.
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalMovimentsUpdateDeleteMoviment)) return;

            // ElementAtOrDefault returns null for a slot index past the end of the list, so a
            // stale click after the list shrank does nothing.
            MovementDto movementDto = PanelEditMovimentsList.ElementAtOrDefault(movimentPos);
            // A null item, as from an index past the end, skips everything below, including the
            // alert and the reload.
            if (movementDto != null)
            {
                // The lock check uses the movement's own date and employee, not the panel date,
                // which matters when a schedule window reaches into the next calendar day.
                if (Core.CheckIfDayIsLocked(null, movementDto.IdEmployee, movementDto.Date))
                {
                    // The warning is queued and the return stops before Ignored is set, so the
                    // movement is left exactly as stored.
                    ShowAlertBox(global::track.resources.Resources.Localization.Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                    return;
                }

                // The delete is a flag on the same record, written through the same update call as
                // Save.
                movementDto.Ignored = true;
                // The update writes the item with Ignored set. Its type, zone and flags go out as
                // they stand in the session list, not as shown in the slot's controls, so unsaved
                // edits in that slot are not applied.
                Database.UpdateMovementDto(movementDto);

                // Atualizar os requests de tracking
                TimeTrackLogic.Logic.Core.CheckTrackingRequests(movementDto.IdMoviments, "moviments", movementDto.IdEmployee, false, true, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees);

                // The success message is queued before the optional recalculation, the same order
                // Save uses.
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.MovesDeletedSuccessfully, "Success");
                // Example: with five movements, deleting slot 3 sends index 2. After the reload
                // the former fourth movement sits in slot 3 and only four slots are shown.
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
                {
                    // The recalculation uses the movement's own employee and date.
                    Core.RecalcData(movementDto.IdEmployee, movementDto.Date, true);
                }
                // Reloading removes the ignored movement from the slots and shifts the later ones
                // up, so slot indices change after every delete.
                RefreshData();
            }
        }
    }
}
