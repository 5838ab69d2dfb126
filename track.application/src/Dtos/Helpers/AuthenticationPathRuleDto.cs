using System.ComponentModel.DataAnnotations;
using static track.resources.Resources.Localization.Resx;

namespace track.application.Dtos.Helpers
{

    /// <summary>
    /// It is a semi-fixed class that represents the rules to choose the compliance associated with the authentication path.
    /// </summary>
    public class AuthenticationPathRuleDto
    {
        /// <summary>
        /// Gets or sets the ID.
        /// Represents the ID to be stored in the database
        /// </summary>
        [Key]
        public int Id { get; set; } = 1;

        /// <summary>
        /// Gets or sets the name.
        /// Represents the name to be presented in the combobox of rule choice
        /// </summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Fixed list of path rules; the stored Id identifies the rule, so reordering is fine but
        /// renumbering changes saved meanings.
        /// </summary>
        public static List<AuthenticationPathRuleDto> GetData()
        {
            return
            [
                // 0 - order
                new AuthenticationPathRuleDto { Id = 0, Name = "Ordem" },
                // 1 - even movements
                new AuthenticationPathRuleDto { Id = 1, Name = "Movimentos pares" },
                // 2 - exit movements
                new AuthenticationPathRuleDto { Id = 2, Name = "Movimentos de saída" }
            ];
        }
    }
}
