/*
 * Describes one node in a tree: its id, optional parent id and parent name, number, name,
 * RhNumber, and the kind of child it is.
 */
using System;
using track.domain.Enums;

namespace track.application.Dtos.Helpers;

public class TreeDto
{
    public Guid Id { get; set; }
    /// <summary>
    /// Nullable, so a node without a parent can be represented.
    /// </summary>
    public Guid? FatherId { get; set; }
    public string Number { get; set; }
    public string Name { get; set; }
    public string RhNumber { get; set; } = string.Empty;
    public string FatherName { get; set; } = string.Empty;
    public TreeChildType Type { get; set; }
}
