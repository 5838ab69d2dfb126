using System;

namespace track.domain.Logic
{
    /// <summary>Rules about the kinds of devices.</summary>
    public static class DomainLogic
    {
        /// <summary>Whether a device type is an InBio access controller, whose doors are chosen one by one.</summary>
        public static bool IsInbio(Guid deviceType)
        {
            return deviceType == AppIdentifiers.idDevicesTypeZKInbio;
        }
    }
}
