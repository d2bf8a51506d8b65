/*
 * Maps a license edition name to an edition type, a display name built from the application name,
 * and limits on devices, users and movements. The constructor resolves everything once through
 * LoadVersion, and the properties only expose the results. A limit of -1 means the edition's own
 * default applies, while any other value is kept as given. Unrecognised names, and any exception
 * during loading, fall back to the demo edition.
 */
using track.infrastructure.logging;

namespace track.application.Logic;
public class Version
{
    public enum VersionType
    {
        EXPRESS = 1,
        PROFESSIONAL = 2,
        ENTERPRISE = 3,
        CORPORATE = 4,
        BLOCK = 25,
        PARTNER = 31,
        DEMO = 33,
        LITE = 34,
        /// <summary>
        /// Members without explicit values continue counting from LITE, so Expired is 35,
        /// TimeTrackLoginExpired 36, Timeprogress 37 and CONFIG 38.
        /// </summary>
        Expired,
        TimeTrackLoginExpired,
        Timeprogress,
        CONFIG
    }

    private string _version;
    private VersionType _versionType;
    private int _quantDevicesLimit;
    private int _quantUsersLimit;

    public VersionType AppVersionType => _versionType;
    public string AppVersionName => _version;
    public int QuantUsersLimit => _quantUsersLimit;
    public int QuantDevicesLimit => _quantDevicesLimit;
    public int QuantMovsLimit => _quantMovsLimit;
    /// <summary>
    /// The initializer runs before the constructor body, so LoadVersion can still lower this limit;
    /// only the explicit demo case does, setting it to 10.
    /// </summary>
    private int _quantMovsLimit = 10000;
        

    public Version(string versionName, int devicesLimit, int usersLimit,string appName)
    {
        LoadVersion(versionName,devicesLimit, usersLimit, appName);
    }

    private void LoadVersion(string versionName, int devicesLimit, int usersLimit, string appName)
    {
        try
        {
            _quantDevicesLimit = devicesLimit;
            _quantUsersLimit = usersLimit;
            // Demo is preset so the type already has a value before the switch runs.
            _versionType = VersionType.DEMO;
            AppLog.Log.Debug("LoadVersion: " + versionName);
            switch (versionName)
            {
                case "TIME_EXPRESS":
                    _version = appName + " Express";
                    _versionType = VersionType.EXPRESS;
                    _quantDevicesLimit = (_quantDevicesLimit == -1) ? 1 : _quantDevicesLimit;
                    // Example: devicesLimit -1 and usersLimit 30 give 1 device and 30 users for
                    // Express.
                    _quantUsersLimit = (_quantUsersLimit == -1) ? 15 : usersLimit;
                    
                    break;
                case "TIME_DEMO":
                    _version = appName + " Demo";
                    _versionType = VersionType.DEMO;
                    _quantDevicesLimit = (_quantDevicesLimit == -1) ? 0 : _quantDevicesLimit;
                    _quantUsersLimit = (_quantUsersLimit == -1) ? 5: usersLimit;
                    _quantMovsLimit = 10;
                    break;
                case "TIME_LITE":
                    _version = appName + " Lite";
                    _versionType = VersionType.LITE;
                    _quantDevicesLimit = (_quantDevicesLimit == -1) ? 2 : _quantDevicesLimit;
                    _quantUsersLimit = (_quantUsersLimit == -1) ? 20 : usersLimit;
                    break;
                case "TIME_PROFESSIONAL":
                    _version = appName + " Professional";
                    _versionType = VersionType.PROFESSIONAL;
                    _quantDevicesLimit = (_quantDevicesLimit == -1) ? 5 : _quantDevicesLimit;
                    _quantUsersLimit = (_quantUsersLimit == -1) ? 150 : usersLimit;
                    break;
                case "TIME_ENTERPRISE":
                    _version = appName + " Enterprise";
                    _versionType = VersionType.ENTERPRISE;
                    _quantDevicesLimit = (_quantDevicesLimit == -1) ? 20 : _quantDevicesLimit;
                    _quantUsersLimit = (_quantUsersLimit == -1) ? 500 : usersLimit;
                    break;
                case "TIME_CORPORATE":
                    _version = appName + " Corporate";
                    _versionType = VersionType.CORPORATE;
                    _quantDevicesLimit = (_quantDevicesLimit == -1) ? Int32.MaxValue : _quantDevicesLimit;
                    _quantUsersLimit = (_quantUsersLimit == -1) ? Int32.MaxValue : usersLimit;
                    break;
                case "TIME_BLOCK":
                    _version = appName + " BLOCK";
                    _versionType = VersionType.BLOCK;
                    // The blocked edition ignores the passed limits and allows no devices or
                    // users.
                    _quantDevicesLimit = 0;
                    _quantUsersLimit = 0;
                    break;
                case "TIME_PARTNER":
                    _version = appName + " Partner";
                    _versionType = VersionType.PARTNER;
                    _quantDevicesLimit = (_quantDevicesLimit == -1) ? Int32.MaxValue : _quantDevicesLimit;
                    _quantUsersLimit = (_quantUsersLimit == -1) ? Int32.MaxValue : usersLimit;
                    break;
                
                // An unknown name gets the demo type and name but defaults of 1 device and 15
                // users, and it keeps the 10000 movement limit. The explicit demo case instead
                // defaults to 0 devices and 5 users and sets 10 movements.
                default:
                    _version = appName+" Demo";
                    _versionType = VersionType.DEMO;
                    _quantDevicesLimit = (_quantDevicesLimit == -1) ? 1 : _quantDevicesLimit;
                    _quantUsersLimit = (_quantUsersLimit == -1) ? 15 : _quantUsersLimit;
                    break;
            }
        }
        catch (Exception e)
        {
            // The fallback uses fixed limits of 1 device and 15 users, whatever values were passed
            // in.
            AppLog.Log.Error("",e);
            _version = appName+" Demo";
            _versionType = VersionType.DEMO;
            _quantDevicesLimit = 1;
            _quantUsersLimit = 15;
        }
        
        
    }
}
