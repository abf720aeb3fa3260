using System;

namespace CustomerTradingSystem.Version
{
    public class VersionValues
    {
        // Store the CustomerTradingSystem Version for the application
        public static readonly string Version = "1.37.0.0";

        /// <summary>
        /// Same value as Version; readonly, not const, so other assemblies read it at run time.
        /// </summary>
        public static string GetVersion()
        {
            return Version;
        }
    }
}
