namespace time.track.logic.Reporting;

/// <summary>
/// Classe base para todos os relatórios
/// </summary>
public abstract class ReportBase
{
    /// <summary>
    /// Shared Logic instance for subclasses, assigned once by the constructor.
    /// </summary>
    protected readonly Logic pLogic;

    protected ReportBase(Logic logic)
    {
        pLogic = logic;
    }
}
