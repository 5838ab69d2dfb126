/*
 * Display data for one conversation: id, name, group flag and participant names joined in one
 * string.
 */
namespace track.application.Dtos.Helpers
{
    public class ConversationDetailsViewModel
    {
    public string? Id { get; set; }
    public string? Name { get; set; }
    public bool IsGroup { get; set; }
    public string? ParticipantsNames { get; set; }
  }
}
