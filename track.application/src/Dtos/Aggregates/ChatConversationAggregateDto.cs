/*
 * Gathers a conversation, its last message and the employees involved, and adds a display name and
 * photo. These two are marked NotMapped so that data-annotation mapping ignores them.
 */
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Entities;

namespace track.application.Dtos.Aggregates;

public class ChatConversationAggregateDto
{
    public EmployeeDto EmployeeWhoCreated { get; set; }
    public EmployeeDto EmployeeWhoSendLastMessage { get; set; }
    public EmployeeDto EmployeeOther { get; set; }

    public ChatConversationDto ChatConversation { get; set; }
    public ChatMessageDto LastChatMessage { get; set; }

    [NotMapped] public string ChatPhotoUrl { get; set; }
    [NotMapped] public string ChatName { get; set; }
}
