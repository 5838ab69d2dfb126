/*
 * Pairs a color value with a display name, and both default to null.
 */
using static track.resources.Resources.Localization.Resx;

namespace track.application.Dtos.Helpers
{
    public class ColorDto
    {
        public string? Value { get; set; }
        public string? Name { get; set; }
    }
}
