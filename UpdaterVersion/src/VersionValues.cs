/*
 * Holds one fixed version string, readable directly or through a static getter.
 */
using System;

namespace CustomerTradingSystem.UpdaterVersion {
    public class VersionValues {
        public readonly static String Version = "1.27.0.0";
        public static String GetVersion()
        {
            return Version;
        }
    }
}
