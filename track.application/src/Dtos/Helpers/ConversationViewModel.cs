/*
 * Summary row for a conversation list: id, name, group flag, latest message text and time, unread
 * count and photo link.
 */
using System;

namespace track.application.Dtos.Helpers
{
    public class ConversationViewModel
    {
    public string? Id { get; set; }
    public string? Name { get; set; }
    public bool IsGroup { get; set; }
    public string? LastMessage { get; set; }
    public int UnreadCount { get; set; }
    public DateTime LastMessageAt { get; set; }
    public string? PhotoUrl { get; set; }
  }
}
