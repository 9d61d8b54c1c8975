using System;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using PhalanxAPI;

public class PluginUtils
{
    /// <summary>
    /// Result returned from Init() function for plug-ins.
    /// </summary>
    public static class InitResult
    {
        /// <summary>
        /// These are static fields rather than constants, so callers read whatever value they hold
        /// at run time.
        /// </summary>
        public static int OK = 0;
        public static int Error = 1;
    }

    /// <summary>
    /// Result returned from ShowConfigDialog() function for plug-ins.
    /// </summary>
    public static class ConfigResult
    {
        public static int OK = 0;
        public static int Error = 1;
        public static int Cancel = 2;
    }

    /// <summary>
    /// Default values for info[] strings and numbers.
    /// </summary>
    public static class DefResult
    {
        //strings have are by default null object
        public static string InvalidString = null;
        //numbers have -9223372036854775808 (Int64.MinValue)
        public static Int64 InvalidLong = Int64.MinValue;
    }

    /// <summary>
    /// Info values returned from FilterInfo() function.
    /// </summary>
    public static class Filter
    {
        /// <summary>
        /// The 2000 range keeps filter ids apart from the PlugInfo ids in the 1000 range.
        /// </summary>
        public const int RuleName = 2001;
        public const int Options = 2002;
        public const int Comment = 2003;

        public const int Score = 2004;
    }

    public static class Phalanx
    {
        public const int Version = 1;
        public const int Path = 2;
        public const int UserDataPath = 3;
        public const int Language = 4;
    }

    /// <summary>
    /// Info values returned from PlugInfo() function.
    /// </summary>
    public static class PlugInfo
    {
        public const int Name = 1001;
        public const int Version = 1002;
        public const int Description = 1003;
        public const int Author = 1004;
        public const int EMail = 1005;
        public const int Website = 1006;
    }

    /// <summary>
    /// Info values returned from PlugInfo() function.
    /// </summary>
    public static class Plugin
    {
        /// <summary>
        /// Spaced by hundreds, so none of these equals a PlugInfo or Filter id.
        /// </summary>
        public const int UniqueID = 1;
        public const int IsFilter = 101;
        public const int ConfigAvail = 201;
    }
}
