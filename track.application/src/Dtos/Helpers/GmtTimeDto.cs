/*
 * Fixed list of selectable time zones. Each entry pairs a zone-name string, used as the key, with
 * a display label that starts with its offset from GMT. GetData builds the whole list on every
 * call, in ascending order of that offset, from -12:00 for the first entry to +13:00 for the last.
 * Zero offset is shown as plain (GMT). No conversion and no lookup against the system's time-zone
 * data happens here; the offsets are fixed text.
 */
using System.ComponentModel.DataAnnotations;

namespace track.application.Dtos.Helpers
{
    /// <summary>
    /// One selectable option; only Id carries the key attribute, and Name holds the human-readable
    /// label with its offset.
    /// </summary>
    public class GmtTimeDto
    {
    /// <summary>
    /// Id values are all distinct, as a key requires, including near pairs such as Mexico Standard
    /// Time and Mexico Standard Time 2, or Arab, Arabic and Arabian Standard Time. A new entry must
    /// not reuse an existing Id.
    /// </summary>
    [Key]
    public string Id { get; set; } = string.Empty;
    /// <summary>
    /// The offset in Name is written as text and never parsed here, so it does not change with
    /// daylight saving. Half- and quarter-hour zones appear as written: (GMT-03:30) Newfoundland
    /// and Labrador, (GMT+05:30) Chennai and (GMT+05:45) Kathmandu.
    /// </summary>
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// Returns a new list of 75 entries on each call, so a caller may sort or trim its copy without
    /// changing what later calls get. Callers that show the list as it is rely on its order. An
    /// ordinal sort by Name would lose offset order, because ')' and '+' come before '-': (GMT)
    /// would come first, then all positive offsets, then (GMT-01:00) ahead of (GMT-12:00).
    /// </summary>
    public static List<GmtTimeDto> GetData()
    {
      // Entries with the same offset keep their listed order, for example the four -06:00 zones
      // from Central Time to Central America. A new zone must go among the entries of its own
      // offset so the ascending order holds.
      return
      [
        new GmtTimeDto { Id = "Dateline Standard Time", Name = "(GMT-12:00) International Date Line West" },
        new GmtTimeDto { Id = "Samoa Standard Time", Name = "(GMT-11:00) Midway Island, Samoa" },
        new GmtTimeDto { Id = "Hawaiian Standard Time", Name = "(GMT-10:00) Hawaii" },
        new GmtTimeDto { Id = "Alaskan Standard Time", Name = "(GMT-09:00) Alaska" },
        new GmtTimeDto { Id = "Pacific Standard Time", Name = "(GMT-08:00) Pacific Time (US and Canada); Tijuana" },
        new GmtTimeDto { Id = "Mountain Standard Time", Name = "(GMT-07:00) Mountain Time (US and Canada)" },
        new GmtTimeDto { Id = "Mexico Standard Time 2", Name = "(GMT-07:00) Chihuahua, La Paz, Mazatlan" },
        new GmtTimeDto { Id = "U.S. Mountain Standard Time", Name = "(GMT-07:00) Arizona" },
        new GmtTimeDto { Id = "Central Standard Time", Name = "(GMT-06:00) Central Time (US and Canada" },
        new GmtTimeDto { Id = "Canada Central Standard Time", Name = "(GMT-06:00) Saskatchewan" },
        new GmtTimeDto { Id = "Mexico Standard Time", Name = "(GMT-06:00) Guadalajara, Mexico City, Monterrey" },
        new GmtTimeDto { Id = "Central America Standard Time", Name = "(GMT-06:00) Central America" },
        new GmtTimeDto { Id = "Eastern Standard Time", Name = "(GMT-05:00) Eastern Time (US and Canada)" },
        new GmtTimeDto { Id = "U.S. Eastern Standard Time", Name = "(GMT-05:00) Indiana (East)" },
        new GmtTimeDto { Id = "S.A. Pacific Standard Time", Name = "(GMT-05:00) Bogota, Lima, Quito" },
        new GmtTimeDto { Id = "Atlantic Standard Time", Name = "(GMT-04:00) Atlantic Time (Canada)" },
        new GmtTimeDto { Id = "S.A. Western Standard Time", Name = "(GMT-04:00) Caracas, La Paz" },
        new GmtTimeDto { Id = "Pacific S.A. Standard Time", Name = "(GMT-04:00) Santiago" },
        new GmtTimeDto { Id = "Newfoundland and Labrador Standard Time", Name = "(GMT-03:30) Newfoundland and Labrador" },
        new GmtTimeDto { Id = "E. South America Standard Time", Name = "(GMT-03:00) Brasilia" },
        new GmtTimeDto { Id = "S.A. Eastern Standard Time", Name = "(GMT-03:00) Buenos Aires, Georgetown" },
        new GmtTimeDto { Id = "Greenland Standard Time", Name = "(GMT-03:00) Greenland" },
        new GmtTimeDto { Id = "Mid-Atlantic Standard Time", Name = "(GMT-02:00) Mid-Atlantic" },
        new GmtTimeDto { Id = "Azores Standard Time", Name = "(GMT-01:00) Azores" },
        new GmtTimeDto { Id = "Cape Verde Standard Time", Name = "(GMT-01:00) Cape Verde Islands" },
        new GmtTimeDto { Id = "GMT Standard Time", Name = "(GMT) Greenwich Mean Time: Dublin, Edinburgh, Lisbon, London" },
        new GmtTimeDto { Id = "Greenwich Standard Time", Name = "(GMT) Casablanca, Monrovia" },
        new GmtTimeDto { Id = "Central Europe Standard Time", Name = "(GMT+01:00) Belgrade, Bratislava, Budapest, Ljubljana, Prague" },
        new GmtTimeDto { Id = "Central European Standard Time", Name = "(GMT+01:00) Sarajevo, Skopje, Warsaw, Zagreb" },
        new GmtTimeDto { Id = "Romance Standard Time", Name = "(GMT+01:00) Brussels, Copenhagen, Madrid, Paris" },
        new GmtTimeDto { Id = "W. Europe Standard Time", Name = "(GMT+01:00) Amsterdam, Berlin, Bern, Rome, Stockholm, Vienna" },
        new GmtTimeDto { Id = "W. Central Africa Standard Time", Name = "(GMT+01:00) West Central Africa" },
        new GmtTimeDto { Id = "E. Europe Standard Time", Name = "(GMT+02:00) Bucharest" },
        new GmtTimeDto { Id = "Egypt Standard Time", Name = "(GMT+02:00) Cairo" },
        new GmtTimeDto { Id = "FLE Standard Time", Name = "(GMT+02:00) Helsinki, Kiev, Riga, Sofia, Tallinn, Vilnius" },
        new GmtTimeDto { Id = "GTB Standard Time", Name = "(GMT+02:00) Athens, Istanbul, Minsk" },
        new GmtTimeDto { Id = "Israel Standard Time", Name = "(GMT+02:00) Jerusalem" },
        new GmtTimeDto { Id = "South Africa Standard Time", Name = "(GMT+02:00) Harare, Pretoria" },
        new GmtTimeDto { Id = "Russian Standard Time", Name = "(GMT+03:00) Moscow, St. Petersburg, Volgograd" },
        new GmtTimeDto { Id = "Arab Standard Time", Name = "(GMT+03:00) Kuwait, Riyadh" },
        new GmtTimeDto { Id = "E. Africa Standard Time", Name = "(GMT+03:00) Nairobi" },
        new GmtTimeDto { Id = "Arabic Standard Time", Name = "(GMT+03:00) Baghdad" },
        new GmtTimeDto { Id = "Iran Standard Time", Name = "(GMT+03:30) Tehran" },
        new GmtTimeDto { Id = "Arabian Standard Time", Name = "(GMT+04:00) Abu Dhabi, Muscat" },
        new GmtTimeDto { Id = "Caucasus Standard Time", Name = "(GMT+04:00) Baku, Tbilisi, Yerevan" },
        new GmtTimeDto { Id = "Transitional Islamic State of Afghanistan Standard Time", Name = "(GMT+04:30) Kabul" },
        new GmtTimeDto { Id = "Ekaterinburg Standard Time", Name = "(GMT+05:00) Ekaterinburg" },
        new GmtTimeDto { Id = "West Asia Standard Time", Name = "(GMT+05:00) Islamabad, Karachi, Tashkent" },
        new GmtTimeDto { Id = "India Standard Time", Name = "(GMT+05:30) Chennai, Kolkata, Mumbai, New Delhi" },
        new GmtTimeDto { Id = "Nepal Standard Time", Name = "(GMT+05:45) Kathmandu" },
        new GmtTimeDto { Id = "Central Asia Standard Time", Name = "(GMT+06:00) Astana, Dhaka" },
        new GmtTimeDto { Id = "Sri Lanka Standard Time", Name = "(GMT+06:00) Sri Jayawardenepura" },
        new GmtTimeDto { Id = "N. Central Asia Standard Time", Name = "(GMT+06:00) Almaty, Novosibirsk" },
        new GmtTimeDto { Id = "Myanmar Standard Time", Name = "(GMT+06:30) Yangon Rangoon" },
        new GmtTimeDto { Id = "S.E. Asia Standard Time", Name = "(GMT+07:00) Bangkok, Hanoi, Jakarta" },
        new GmtTimeDto { Id = "North Asia Standard Time", Name = "(GMT+07:00) Krasnoyarsk" },
        new GmtTimeDto { Id = "China Standard Time", Name = "(GMT+08:00) Beijing, Chongqing, Hong Kong SAR, Urumqi" },
        new GmtTimeDto { Id = "Singapore Standard Time", Name = "(GMT+08:00) Kuala Lumpur, Singapore" },
        new GmtTimeDto { Id = "Taipei Standard Time", Name = "(GMT+08:00) Taipei" },
        new GmtTimeDto { Id = "W. Australia Standard Time", Name = "(GMT+08:00) Perth" },
        new GmtTimeDto { Id = "North Asia East Standard Time", Name = "(GMT+08:00) Irkutsk, Ulaanbaatar" },
        new GmtTimeDto { Id = "Korea Standard Time", Name = "(GMT+09:00) Seoul" },
        new GmtTimeDto { Id = "Tokyo Standard Time", Name = "(GMT+09:00) Osaka, Sapporo, Tokyo" },
        new GmtTimeDto { Id = "Yakutsk Standard Time", Name = "(GMT+09:00) Yakutsk" },
        new GmtTimeDto { Id = "A.U.S. Central Standard Time", Name = "(GMT+09:30) Darwin" },
        new GmtTimeDto { Id = "Cen. Australia Standard Time", Name = "(GMT+09:30) Adelaide" },
        new GmtTimeDto { Id = "A.U.S. Eastern Standard Time", Name = "(GMT+10:00) Canberra, Melbourne, Sydney" },
        new GmtTimeDto { Id = "E. Australia Standard Time", Name = "(GMT+10:00) Brisbane" },
        new GmtTimeDto { Id = "Tasmania Standard Time", Name = "(GMT+10:00) Hobart" },
        new GmtTimeDto { Id = "Vladivostok Standard Time", Name = "(GMT+10:00) Vladivostok" },
        new GmtTimeDto { Id = "West Pacific Standard Time", Name = "(GMT+10:00) Guam, Port Moresby" },
        new GmtTimeDto { Id = "Central Pacific Standard Time", Name = "(GMT+11:00) Magadan, Solomon Islands, New Caledonia" },
        new GmtTimeDto { Id = "Fiji Islands Standard Time", Name = "(GMT+12:00) Fiji Islands, Kamchatka, Marshall Islands" },
        new GmtTimeDto { Id = "New Zealand Standard Time", Name = "(GMT+12:00) Auckland, Wellington" },
        new GmtTimeDto { Id = "Tonga Standard Time", Name = "(GMT+13:00) Nuku'alofa" }
      ];
    }
  }
}
