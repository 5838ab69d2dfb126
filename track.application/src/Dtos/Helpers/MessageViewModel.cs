/*
 * One chat message for display: id, sender id, name and photo link, content, send time and read
 * flag.
 */
using System;

namespace track.application.Dtos.Helpers
{
    public class  MessageViewModel
    {
    public string? Id { get; set; }
    public string? IdEmployeeWhoSent { get; set; }
    public string? SenderName { get; set; }
    public string? Content { get; set; }
    public DateTime SendDate { get; set; }
    public bool WasRead { get; set; }
    public string? SenderPhotoUrl { get; set; }
  }
}
