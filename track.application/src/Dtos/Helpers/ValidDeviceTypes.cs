/*
 * Lists the device type ids that count as valid. Callers can test membership against the set
 * instead of scanning a list.
 */
using System;
using System.Collections.Generic;
using track.domain;

namespace track.application.Dtos.Helpers;

public class ValidDeviceTypes
{
    /// <summary>
    /// The set is filled once when the type is first used, from constants in AppIdentifiers.
    /// SupremaBioEntry appears twice, but it is stored once, because the collection initializer
    /// calls HashSet.Add, which ignores a value already present. Lookups with Contains are
    /// hash-based. The field is readonly, but that only stops the reference from being replaced.
    /// The set's contents can still change.
    /// </summary>
    public static readonly HashSet<Guid> ValidTypes = new HashSet<Guid>
    {
        AppIdentifiers.idDevicesTypeZKRFID,
        AppIdentifiers.idDevicesTypeZKBio,
        AppIdentifiers.idDevicesTypeZKBioRFID,
        AppIdentifiers.idDevicesTypeZKiClock,
        AppIdentifiers.idDevicesTypeZKiClockWorkCode,
        AppIdentifiers.idDevicesTypeAnviz,
        AppIdentifiers.idDevicesTypeAnvizT50,
        
        AppIdentifiers.idDevicesTypeSupremaBioEntry,
        AppIdentifiers.idDevicesTypeSupremaBiolite,
        AppIdentifiers.idDevicesTypeSuprema2,
        AppIdentifiers.idDevicesTypeZKWorkCode,
                
        AppIdentifiers.idDevicesTypeT58,
        AppIdentifiers.idDevicesTypeZKiFace,
                
        AppIdentifiers.idDevicesTypeSupremaBioEntry,
        AppIdentifiers.idDevicesTypeSupremaXPass,
        AppIdentifiers.idDevicesTypeMobile,
        AppIdentifiers.idDevicesTypeSupremaBioEntryW,
        AppIdentifiers.idDevicesTypeSupremaXPassSlim,
        AppIdentifiers.idDevicesTypeSupremaBiostation,
        AppIdentifiers.idDevicesTypeSupremaBiostation2,
        AppIdentifiers.idDevicesTypeZKInbio,
        AppIdentifiers.idDevicesTypeZKC3,
        AppIdentifiers.idDevicesTypeZkUniversal,
        AppIdentifiers.idDevicesTypeSupremaFacestation,
        AppIdentifiers.idDevicesTypeT53,
        AppIdentifiers.idDevicesTypeSupremaXStation,
        AppIdentifiers.idDevicesTypeTA50,
        AppIdentifiers.idDevicesTypeSupremaDStation,
        AppIdentifiers.idDevicesTypeVirdi
    };
}
