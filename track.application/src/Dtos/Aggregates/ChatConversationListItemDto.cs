/*
 * Carries one row of a chat list: name, photo, last message preview and time, unread count, and
 * group, connection and selection flags.
 */
using System;

namespace track.application.Dtos.Aggregates;

public class ChatConversationListItemDto
{    
    public Guid Id { get; set; }
    public string Name { get; set; }
    public string LastMessage { get; set; }
    /// <summary>
    /// Nullable, so a row can stand for a conversation with no message time.
    /// </summary>
    public DateTime? LastMessageAt { get; set; }
    public int UnreadCount { get; set; }
    public bool IsGroup { get; set; }
    public bool IsConnected { get; set; }
    public bool IsSelected { get; set; }
    public string ChatPhotoUrl { get; set; }
}
