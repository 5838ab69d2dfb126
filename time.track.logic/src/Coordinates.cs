/// <summary>
/// One coordinate entry of a zone, held as a single string.
/// </summary>
public class Coordinates 
{
    // Coordenadas do polígono.
    public string coordinates { get; set; }
}
