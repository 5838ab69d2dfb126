using System;
using System.Collections.Generic;

/// <summary>
/// Zone shape record. The type value decides which fields matter: radius for a circle, coordinates
/// for a polygon or a point.
/// </summary>
public class Polygons
{
    // Id do polígono.
    public Guid idPolygons { get; set; }

    // Nome do polígono.
    public string zoneName { get; set; }

    // Id da zona.
    public Guid idZones { get; set; }

    // Tipo (Polygons: poliginal, Circle: raio, Point: ponto).
    public string type { get; set; }

    // Raio
    public string radius { get; set; }

    // Lista de coordenadas.
    public List<Coordinates> coordinates { get; set; }
}
