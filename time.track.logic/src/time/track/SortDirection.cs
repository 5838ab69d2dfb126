/*
 * Defines the two sort orders, ascending and descending, as an enum.
 */
namespace time.track
{

    public enum SortDirection
    {
        Asc,

        Desc
    }

}
