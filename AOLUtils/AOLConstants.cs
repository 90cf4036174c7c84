/*
 * Shared file names and separators; APOConfigNNN_EXE is built from APOConfigNNN, giving
 * "APOConfigNNN.exe", so both names change together.
 */
namespace AOLUtils
{
    public static class FileNames
    {
        public const string APOConfigNNN = "APOConfigNNN";
        public const string APOConfigNNN_EXE = APOConfigNNN + ".exe";
        public const string RunInfoDB = "RunInfo.db";
    }

    public static class AOLConstants
    {
        public static readonly char[] CharArrayVerticalBar = { '|' };
    }

    public enum AOLServiceRunnerEnum
    {
    }
}
