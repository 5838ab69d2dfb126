/*
 * Provides a fixed list of four sport access zone types. Each has an integer Id from 1 to 4 and a
 * display name. GetData builds a new list on every call, so callers can change their copy without
 * touching anyone else's.
 */
using System.Collections.Generic;

namespace track.application.Dtos.Helpers
{


public class SportAccessZoneTypeDto
{

    public int Id { get; set; }
    public string Name { get; set; }

    public static List<SportAccessZoneTypeDto> GetData()
    {
        return new List<SportAccessZoneTypeDto>
        {
            new SportAccessZoneTypeDto
            {
                // The Ids are set in code, so any value stored by Id depends on these numbers
                // staying the same.
                Id = 1,
                Name = "Turmas"
            },
            new SportAccessZoneTypeDto
            {
                Id = 2,
                Name = "Aulas"
            },
            new SportAccessZoneTypeDto
            {
                Id = 3,
                Name = "Preço"
            },
            new SportAccessZoneTypeDto
            {
                Id = 4,
                Name = "Entradas"
            }
        };
    }
}
}
