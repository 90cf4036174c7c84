/*
 * Holds the shared configuration instance that App.Main creates and starts.
 */
using AOLUtils;

namespace APOConfig
{
    static class MiscMod
    {
        public static IAOLConfig gTheConfig;
    }
}
