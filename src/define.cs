/*
 * Holds compile-time constants for the client: version file names, login and registration
 * endpoints, resource and notice URLs on one host, and the platform the build targets.
 */
using UnityEngine;

public class define
{
    public const string MajorVerFile = "MajorVer.json";
    public const string MinorVerFile = "MinorVer.json";

    /// <summary>
    /// The three auth endpoints below use the same host and port 8089 as this base address.
    /// </summary>
    public const string _LOGIN_SVR_ = "http://www.game-portal.example:8089";
    public const string _LOGIN_HTTPS_LOGIN_ = "https://www.game-portal.example:8089/api/auth/user/login/";
    public const string _LOGIN_HTTPS_QUERYLOGIN_ = "https://www.game-portal.example:8089/api/auth/user/quicklogin/";
    public const string _LOGIN_HTTPS_REGISTER_ = "https://www.game-portal.example:8089/api/auth/user/create/";
    public const string _SERVER_URL = "http://www.game-portal.example/game_res/";
    public const string _AREA_INFO_ = "http://www.game-portal.example/game_res/area.txt";
    public const string _NOTICE_ = "http://www.game-portal.example/game_res/notice.txt";    // 游戏公告点击之后的显示 后台显示控制
    public const string _DONW_APP_ADDRESS_ = "http://www.game-portal.example";
    /// <summary>
    /// 平台识别标识
    /// </summary>
    public enum PLATFORM
    {
        /// <summary>
        /// NONE is 0, so a default PLATFORM value means no platform.
        /// </summary>
        NONE = 0x00,
        WEB = 0x01,
        IOS = 0x02,
        AND = 0X03,
        AND_IOS = 0x04
    }
    /// <summary>
    /// 平台编译标识
    /// </summary>
    public const PLATFORM _PLATFORM = PLATFORM.AND;
    /// <summary>
    /// The bundle path names the android folder, matching _PLATFORM being AND above.
    /// </summary>
    public const string ServerDir = "http://www.game-portal.example/game_res/bundle/android/";
    public const int _SKU = 1201;
}
