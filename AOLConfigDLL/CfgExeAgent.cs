using AOLUtils;
using System;

namespace AOLConfigDLL
{
    public class CfgExeAgent
    {
        // the AOL service ends a config process by clearing its attached flag
        public void RunCfgCycle()
        {
            if (RunInfoDBUtils.GetRunInfoDBAttachedFlag() == 0)
            {
                Environment.Exit(0);
            }
        }
    }
}
