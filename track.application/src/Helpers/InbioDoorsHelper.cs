using track.application.Dtos.Helpers;
using track.domain.Logic;

namespace track.application.Helpers
{
    /// <summary>
    /// Static class for centralized handling of device doors
    /// </summary>
    public static class InbioDoorsHelper
    {
        #region GENERATION OF DEVICE DOOR INBIO LIST FROM ADD MODAL SELECTED ROOMS

        /// <summary>
        /// Converts the door number of a device to a bit mask.
        /// </summary>
        /// <param name="doorNumber"> Represents the door numbers of the device.</param>
        /// <returns></returns>
        public static int DoorToBit(string doorNumber)
        {
            // A non-numeric door number maps to 0, so it adds no door to the mask.
            if (!int.TryParse(doorNumber, out var num)) return 0;

            // Doors 1 to 4 map to bits 1, 2, 4 and 8; any other number is ignored. Example: doors
            // 1 and 3 give 1 | 4 = 5.
            return num switch
            {
                1 => 1,
                2 => 2,
                3 => 4,
                4 => 8,
                _ => 0
            };
        }

        /// <summary>
        /// It generates a list of all the different devices to use in 'doorsInbio' and their respective doors
        /// </summary>
        /// <param name="selected"> Represents the list of selected devices</param>
        /// <returns></returns>
        public static List<DeviceDoorsSelectionDto> BuildDoorsInbioList(IEnumerable<DeviceWithInbioDto>? selected)
        {
            var AllDoorsInbio = new List<DeviceDoorsSelectionDto>();
            if (selected is null) return AllDoorsInbio;

            // Null entries are dropped, and rows are grouped so each device appears once however
            // many of its doors were selected.
            var byDevice = selected.Where(x => x is not null).GroupBy(x => x.IdDevices);

            foreach (var grupo in byDevice)
            {
                // The device type is taken from the first row; all rows of a group are assumed to
                // share it.
                var parent = grupo.First();

                // Non-Inbio devices always get 15, all four bits, whatever doors were picked.
                var doorsInBio = DomainLogic.IsInbio(parent.Type) ? 0 : 15;

                if (DomainLogic.IsInbio(parent.Type))
                {
                    foreach (var child in grupo)
                    {
                        doorsInBio |= DoorToBit(child.DoorNumber);
                    }
                }

                AllDoorsInbio.Add(new DeviceDoorsSelectionDto() { IdDevices = parent.IdDevices, DoorsInbio = doorsInBio });

            }
            // Empty or null input returns an empty list, never null.
            return AllDoorsInbio;
        }

        #endregion

        #region GENERATION OF DEVICE DOOR INBIO LIST FROM DATABASE

        /// <summary>
        /// Converts a door selection mask to a list of numeric door values to be used in queries.
        /// </summary>
        /// <param name="doorsInbio">Represents the value of the selection of doors to be converted</param>
        /// <returns></returns>
        public static string GetDoorsInbioToQuery(int doorsInbio)
        {
            // The tuple names use 16 to 128, but they correspond to door bits 1, 2, 4 and 8 of the
            // mask.
            var (bool16, bool32, bool64, bool128) = GetDoorsFromInbioDoors(doorsInbio);

            // Each list holds every mask from 1 to 15 that has that door's bit set; a stored mask
            // matches if it appears in any chosen list.
            var porta = new Dictionary<int, string[]>
            {
                [1] = new[] { "1", "3", "5", "7", "9", "11", "13", "15" },
                [2] = new[] { "2", "3", "6", "7", "10", "11", "14", "15" },
                [3] = new[] { "4", "5", "6", "7", "12", "13", "14", "15" },
                [4] = new[] { "8", "9", "10", "11", "12", "13", "14", "15" }
            };

            // The set removes masks shared by several doors. Example: doors 1 and 2 give 1, 2, 3,
            // 5, 6, 7, 9, 10, 11, 13, 14, 15.
            var result = new HashSet<string>();
            if (bool16) result.UnionWith(porta[1]);
            if (bool32) result.UnionWith(porta[2]);
            if (bool64) result.UnionWith(porta[3]);
            if (bool128) result.UnionWith(porta[4]);

            // ordena como int e devolve em formato string separado por vírgula
            return string.Join(", ", result.OrderBy(x => int.Parse(x)));
        }

        /// <summary>
        /// It returns a tuble with the doors of a device.
        /// </summary>
        /// <param name="doorsInBio">Represents the number of doors.</param>
        /// <returns></returns>
        public static (bool door16, bool door32, bool door64, bool door128) GetDoorsFromInbioDoors(int doorsInBio)
        {
            var bool16 = false;
            var bool32 = false;
            var bool64 = false;
            var bool128 = false;

            // Decodes mask bits 1, 2, 4, 8 into one flag each; values outside 1 to 15, including
            // 0, leave all flags false.
            switch (doorsInBio)
            {
                case 15:
                    bool16 = true;
                    bool32 = true;
                    bool64 = true;
                    bool128 = true;
                    break;
                case 14:
                    bool32 = true;
                    bool64 = true;
                    bool128 = true;
                    break;
                case 13:
                    bool16 = true;
                    bool64 = true;
                    bool128 = true;
                    break;
                case 12:
                    bool64 = true;
                    bool128 = true;
                    break;
                case 11:
                    bool16 = true;
                    bool32 = true;
                    bool128 = true;
                    break;
                case 10:
                    bool32 = true;
                    bool128 = true;
                    break;
                case 9:
                    bool16 = true;
                    bool128 = true;
                    break;
                case 8:
                    bool128 = true;
                    break;
                case 7:
                    bool16 = true;
                    bool32 = true;
                    bool64 = true;
                    break;
                case 6:
                    bool32 = true;
                    bool64 = true;
                    break;
                case 5:
                    bool16 = true;
                    bool64 = true;
                    break;
                case 4:
                    bool64 = true;
                    break;
                case 3:
                    bool16 = true;
                    bool32 = true;
                    break;
                case 2:
                    bool32 = true;
                    break;
                case 1:
                    bool16 = true;
                    break;
            }

            return (bool16, bool32, bool64, bool128);
        }

        #endregion

    }
}
