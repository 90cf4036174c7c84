/*
 * Process-wide settings fixed at type initialization; AOLSysWorkDir is whatever the current
 * directory was then, and AOLServiceUrl is null when the key is missing.
 */
using System;
using System.Configuration;

namespace AOLUtils
{
    public static class AppContentBase
    {
        public static AOLServiceRunnerEnum AOLServiceType;
        public static string AOLSysWorkDir = Environment.CurrentDirectory;
        public static string AOLServiceUrl = ConfigurationManager.AppSettings["AOLServiceUrl"];
    }
}
