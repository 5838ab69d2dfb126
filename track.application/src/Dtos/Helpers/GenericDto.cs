/*
 * Id, number and name triple; Id gets a new random Guid on each construction.
 */
using System;

namespace track.application.Dtos.Helpers
{
  public class GenericDto
  {
    public Guid Id { get; set; } = Guid.NewGuid();
    public int Number { get; set; } = 0;
    public string Name { get; set; } = string.Empty;
  }
}
