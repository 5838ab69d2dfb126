/*
 * Turns an edition name and requested limits into a read-only description of the edition: display
 * name, VersionType, and device, user and movement limits. The constructor passes everything to
 * LoadVersion, which presets DEMO and then lets a switch on the edition name set the name and
 * type. A limit passed as -1 is replaced by that edition's default, while any other value is kept.
 * Nothing changes after construction, since the properties have no setters.
 */
using System;

namespace time.track.logic
{
	/// <summary>
	/// Summary description for Version.
	/// </summary>
	public class Version
	{
        private String _version;
		private VersionType _versionType;
		private Int32 _quantDevicesLimit;
		private Int32 _quantUsersLimit;
        /// <summary>
        /// Stays 10000 for every edition except TIME_DEMO, which lowers it to 10; it is never taken
        /// from the caller.
        /// </summary>
        private Int32 _quantMovsLimit = 10000;

        public VersionType AppVersionType
        {
            get { return _versionType; }
        }
        public String AppVersionName
        {
            get { return _version; }
        }
        public Int32 QuantUsersLimit
        {
            get { return _quantUsersLimit; }
        }
        public Int32 QuantDevicesLimit
        {
            get { return _quantDevicesLimit;}
        }
        public Int32 QuantMovsLimit
        {
            get { return _quantMovsLimit; }
        }
        public Version(string versionName, int devicesLimit, int usersLimit, String appName)
        {
            
            LoadVersion(versionName, devicesLimit, usersLimit, appName);
            
        }

        private void LoadVersion(String versionName, Int32 devicesLimit, Int32 usersLimit, String appName)
        {
            try
            {
                _quantDevicesLimit = devicesLimit;
                _quantUsersLimit = usersLimit;
                _versionType = VersionType.DEMO;
                global::track.infrastructure.logging.AppLog.Log.Debug("versionName: " + versionName);
                // Example: TIME_LITE with devicesLimit -1 and usersLimit 50 gives appName + "
                // Lite", 2 devices and 50 users. Matching is exact and case-sensitive.
                switch (versionName)
                {
                    case "TIME_EXPRESS":
                        {
                            _version = appName + " Express";
                            _versionType = VersionType.EXPRESS;
                            if (_quantDevicesLimit == -1) _quantDevicesLimit = 1;
                            if (_quantUsersLimit == -1) _quantUsersLimit = 15;
                            break;
                        }
                    case "TIME_DEMO":
                        {
                            _version = appName + " Demo";
                            _versionType = VersionType.DEMO;
                            if (_quantDevicesLimit == -1) _quantDevicesLimit = 0;
                            if (_quantUsersLimit == -1) _quantUsersLimit = 5;
                            _quantMovsLimit = 10;
                            break;
                        }
                    case "TIME_LITE":
                        {
                            _version = appName + " Lite";
                            _versionType = VersionType.LITE;
                            if (_quantDevicesLimit == -1) _quantDevicesLimit = 2;
                            if (_quantUsersLimit == -1) _quantUsersLimit = 20;
                            break;
                        }
                    case "TIME_PROFESSIONAL":
                        {
                            _version = appName + " Professional";
                            _versionType = VersionType.PROFESSIONAL;
                            if (_quantDevicesLimit == -1) _quantDevicesLimit = 5;
                            if (_quantUsersLimit == -1) _quantUsersLimit = 150;
                            break;
                        }
                    case "TIME_ENTERPRISE":
                        {
                            _version = appName + " Enterprise";
                            _versionType = VersionType.ENTERPRISE;
                            if (_quantDevicesLimit == -1) _quantDevicesLimit = 20;
                            if (_quantUsersLimit == -1) _quantUsersLimit = 500;
                            break;
                        }
                    case "TIME_CORPORATE":
                        {
                            _version = appName + " Corporate";
                            _versionType = VersionType.CORPORATE;
                            // A -1 here becomes Int32.MaxValue for both limits, as it also does in
                            // TIME_PARTNER.
                            if (_quantDevicesLimit == -1) _quantDevicesLimit = Int32.MaxValue;
                            if (_quantUsersLimit == -1) _quantUsersLimit = Int32.MaxValue;
                            break;
                        }
                    // This is the only switch case that ignores the given limits: both are forced
                    // to 0.
                    case "TIME_BLOCK":
                        {
                            _version = appName + " BLOCK";
                            _versionType = VersionType.BLOCK;
                            _quantDevicesLimit = 0;
                            _quantUsersLimit = 0;
                            break;
                        }
                    case "TIME_PARTNER":
                        {
                            _version = appName + " Partner";
                            _versionType = VersionType.PARTNER;
                            if (_quantDevicesLimit == -1) _quantDevicesLimit = Int32.MaxValue;
                            if (_quantUsersLimit == -1) _quantUsersLimit = Int32.MaxValue;
                            break;
                        }
                    // An unknown or null name is reported as Demo but takes defaults of 1 device
                    // and 15 users and keeps the 10000 movement limit, unlike TIME_DEMO's 0, 5 and
                    // 10.
                    default:
                        {
                            _version = appName + " Demo";
                            _versionType = VersionType.DEMO;
                            if (_quantDevicesLimit == -1) _quantDevicesLimit = 1;
                            if (_quantUsersLimit == -1) _quantUsersLimit = 15;
                            break;
                        }
                }
            }
            catch (Exception exc)
            {
                // If anything in the try throws, the result falls back to Demo with fixed limits
                // of 1 and 15, overriding whatever the caller passed; the movement limit is left
                // as it was.
                _version = appName + " Demo";
                _versionType = VersionType.DEMO;
                _quantDevicesLimit = 1;
                _quantUsersLimit = 15;
                global::track.infrastructure.logging.AppLog.Log.Error("Error Geting version!", exc);
            }

        }

        /// <summary>
        /// The numbers are explicit and not contiguous, so any int cast to or from this enum must
        /// use exactly these values; reordering the members does not change them.
        /// </summary>
        public enum VersionType
        {
            EXPRESS = 1,
            PROFESSIONAL = 2,
            ENTERPRISE = 3,
            CORPORATE = 4,
			BLOCK = 25,
			PARTNER = 31,
            DEMO = 33,
            LITE = 34
        }
    }
}
