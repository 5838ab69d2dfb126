using System.ComponentModel.DataAnnotations;
using static track.resources.Resources.Localization.Resx;

namespace track.application.Dtos.Helpers
{

    /// <summary>
    /// It is a semi-fixed class that represents the types of devices involved in the authentication path.
    /// </summary>
    public class AuthenticationPathDeviceTypeDto
    {
        /// <summary>
        /// Gets or sets the ID.
        /// Represents the ID to be stored in the database
        /// </summary>
        [Key]
        public int Id { get; set; } = 1; // auth type = 1 or 0

        /// <summary>
        /// Gets or sets the name.
        /// Represents the name to be presented in the combobox of device choice
        /// </summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Ids 0 and 1 are what gets stored, so their meaning must not change; the names are fixed
        /// Portuguese text, not resource strings.
        /// </summary>
        public static List<AuthenticationPathDeviceTypeDto> GetData()
        {
            return
            [
                // 0 - devices of type Control
                new AuthenticationPathDeviceTypeDto { Id = 0, Name = "Terminal de controlo" },
                // 1 - devices of type Movements
                new AuthenticationPathDeviceTypeDto { Id = 1, Name = "Terminal de movimentos" }
            ];
        }
    }
}
