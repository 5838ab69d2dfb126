/*
 * Holds a name and its count of distinct entries for each zone.
 */
namespace track.application.ViewModels
{
    public class TotalDistinctEntriesByZonesViewModel
    {
        public string Name { get; set; } = string.Empty;
        public int Total { get; set; } = 0;
    }
}
