/*
 * Carries a participant's id, display name and admin flag, with no behaviour.
 */
namespace track.application.Dtos.Helpers
{
    public class ParticipantViewModel
    {
        public string? Id { get; set; }
        public string? Name { get; set; }
        public bool IsAdmin { get; set; }
    }
}
