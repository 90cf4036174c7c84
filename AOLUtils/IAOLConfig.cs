/*
 * Contracts shared by the config process and the service; a MarshalByRefObject implementation
 * passed to AttachCfgObj reaches the service as a reference back into the config process.
 */
namespace AOLUtils
{
    public interface IAOLConfig
    {
        string ProjectPassword { get; set; }
        string ProjectPath { get; set; }
        string ProjectName { get; set; }
        string CurrentOwner { get; set; }
        object ExeAgent { get; set; }
        string SendCfgObjToSvc(long xConfigInfoID, ref IAOLConfig aCfg);
        void StartCfgCycle();
    }

    public interface IAOLService
    {
        string AttachCfgObj(long xConfigInfoID, IAOLConfig aCfg);
    }
}
