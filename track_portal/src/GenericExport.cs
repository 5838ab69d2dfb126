using System.Web.UI;

/// <summary>
/// The export button of the pages' grids. The pages declare it (btnExport) but never use it, and
/// their markup here leaves it out.
/// </summary>
public class GenericExport : UserControl
{
}
