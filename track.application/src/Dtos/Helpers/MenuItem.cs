/*
 * Menu tree node holding text, icons, link and a roles string. Children nest through SubItems,
 * which starts as an empty list, so items can be added to it without a null check.
 */
using System.Collections.Generic;

namespace track.application.Dtos.Helpers
{
    public class MenuItem
    {
        public string Id { get;  set; } = string.Empty;
        public string Text { get;  set; } = string.Empty;
        public string Icon { get;  set; } = string.Empty;
        public string IconSelected { get;  set; } = string.Empty;
        public string Url { get;  set; } = string.Empty;
        public string Roles { get;  set; } = string.Empty;
        public bool IsSeparator { get;  set; } = false;
        public List<MenuItem> SubItems { get;  set; } = [];
    }
}
