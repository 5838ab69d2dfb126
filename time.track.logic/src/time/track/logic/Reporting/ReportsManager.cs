/*
 * Creates one instance each of the absence, employee, schedule, task management and work resume
 * reports when constructed. All of them receive the same Logic object and are exposed as read-only
 * properties.
 */
namespace time.track.logic.Reporting;

/// <summary>
/// Gerenciador central de relatórios que inicializa todas as classes de relatório
/// </summary>
public class ReportsManager
{
    private readonly Logic _logic;

    public AbsenceReport Absence { get; }
    public EmployeeReport Employee { get; }
    public ScheduleReport Schedule { get; }
    public TaskManagementReport TaskManagement { get; }
    public WorkResumeReport WorkResume { get; }

    public ReportsManager(Logic logic)
    {
        _logic = logic;
        Absence = new AbsenceReport(_logic);
        Employee = new EmployeeReport(_logic);
        Schedule = new ScheduleReport(_logic);
        TaskManagement = new TaskManagementReport(_logic);
        WorkResume = new WorkResumeReport(_logic);
    }
}
