/*
 * Serves as the remotable configuration object: SendCfgObjToSvc passes it to the service at
 * AOLServiceUrl, and StartCfgCycle then polls each second through ExeAgent, which must already
 * hold a CfgExeAgent or each tick throws.
 */
using AOLUtils;
using System;
using System.Windows.Forms;

namespace AOLConfigDLL
{
    public class TheConfig : MarshalByRefObject, IAOLConfig
    {
        public string ProjectPassword { get; set; }
        public string ProjectPath { get; set; }
        public string ProjectName { get; set; }
        public string CurrentOwner { get; set; }
        public object ExeAgent { get; set; }
        private Timer tmrCycle;

        public override object InitializeLifetimeService()
        {
            // A null lease never expires, so the service's remote reference stays usable for the
            // life of the process.
            return null;
        }

        public string SendCfgObjToSvc(long xConfigInfoID, ref IAOLConfig aCfg)
        {
            try
            {
                // GetObject only builds a proxy; connection failures surface at the call below and
                // come back as the message.
                IAOLService aSvc = (IAOLService)Activator.GetObject(typeof(IAOLService), AppContentBase.AOLServiceUrl);
                return aSvc.AttachCfgObj(xConfigInfoID, aCfg);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public void StartCfgCycle()
        {
            tmrCycle = new Timer { Interval = 1000 };
            tmrCycle.Tick += (sender, e) => ((CfgExeAgent)ExeAgent).RunCfgCycle();
            tmrCycle.Start();
        }
    }
}
