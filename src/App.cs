/*
 * Hosts TheConfig as a .NET Remoting singleton on a TCP channel whose port the system picks, then
 * reads one vertical-bar separated command-line argument into a new TheConfig held in
 * MiscMod.gTheConfig. Three setup calls follow. Each returns an empty string on success or error
 * text otherwise, and each runs only if the one before it succeeded, ending in StartCfgCycle. On
 * success the process pumps Windows messages forever. On failure the error text, including any
 * caught exception, is written to a log file.
 */
using AOLConfigDLL;
using AOLUtils;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace APOConfig
{
    internal class App
    {
        [STAThread]
        public static void Main()
        {
            // An empty string means success throughout, and every step stores its error text here.
            string ret = "";
            try
            {
                TcpChannel @in;
                BinaryServerFormatterSinkProvider serverprov = new BinaryServerFormatterSinkProvider();
                serverprov.TypeFilterLevel = TypeFilterLevel.Low;
                // Don’t lose time debugging this:
                // * RemotingException "String is not valid Base-64" indicates a problem deserializing a dataset.
                // * TypeFilterLevel Full is required where CfgObj object of type tConfigContents _ is received (the AOL service), not here
                BinaryClientFormatterSinkProvider clientprov = new BinaryClientFormatterSinkProvider();
                IDictionary idict = new Hashtable();
                idict["port"] = 0;    // let next free port assigned 
                @in = new TcpChannel(idict, clientprov, serverprov);        // "in" is SHARED(!) object that defines cfg service port number 
                ChannelServices.RegisterChannel(@in, false);
                RemotingConfiguration.RegisterWellKnownServiceType(Type.GetType("AOLConfigDLL.TheConfig,AOLConfigDLL"), FileNames.APOConfigNNN, WellKnownObjectMode.Singleton);

                int nDivPos;
                string sProjPswd;
                string sProjName;
                string sProjPath;
                long xConfigInfoID = 0;
                string[] ssParts;
                string[] ssCmd = System.Environment.GetCommandLineArgs();
                // Index 0 holds the executable path, so the single expected argument is at index
                // 1; if it is missing, the exception is caught below and logged.
                string sCmdArg = ssCmd[1];

                // external entities (us) arguments checkup and preparations
                //
                ssParts = sCmdArg.Split(AOLConstants.CharArrayVerticalBar);
                // For example, "pswd|owner|path|name|1|42" splits into six parts, while any other
                // count stops here with a message.
                if (ssParts.Length != 6)  // ATP to ensure the arg format
                {
                    ret = string.Format("There must be exactly 6 arguments ({0}).", sCmdArg);
                }
                else
                {
                    sProjPswd = ssParts[0];
                    string sOwner = ssParts[1];
                    sProjPath = ssParts[2];
                    sProjName = ssParts[3];
                    // A non-numeric service type or ID makes these conversions throw, which ends
                    // in the catch block.
                    short pConfSvcTyp = Conversions.ToShort(ssParts[4]);
                    xConfigInfoID = Conversions.ToLong(ssParts[5]);
                    AppContentBase.AOLServiceType = (AOLServiceRunnerEnum)pConfSvcTyp;

                    MiscMod.gTheConfig = new TheConfig();
                    var aCfg = MiscMod.gTheConfig;
                    aCfg.ProjectPassword = sProjPswd;
                    aCfg.ProjectPath = sProjPath;
                    aCfg.ProjectName = sProjName;
                    aCfg.CurrentOwner = sOwner;
                    aCfg.ExeAgent = new CfgExeAgent();

                    // special precautions may be preferred in case P/C port number(5002+) is used by some other app.
                    string sUrl = @in.GetUrlsForUri("")[0];
                    sUrl = Strings.Left(sUrl, Strings.Len(sUrl) - 1);
                    nDivPos = Strings.InStrRev(sUrl, ":");
                    int nPort = Conversions.ToInteger(Strings.Mid(sUrl, nDivPos + 1));
                    ret = RunInfoDBUtils.InitializeRunInfoCN();

                    if (ret == "")
                    {
                        ret = MiscMod.gTheConfig.SendCfgObjToSvc(xConfigInfoID, ref MiscMod.gTheConfig);

                        if (ret == "")
                        {
                            ret = RunInfoDBUtils.SetRunInfoDBAttachedFlag();

                            if (ret == "")
                            {
                                MiscMod.gTheConfig.StartCfgCycle();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The stack trace is kept with the message so the log shows where the failure
                // happened.
                ret = ex.Message + "\r\n" + ex.StackTrace;
            }

            if (ret == "")
            {
                // This loop never exits on success. Sleeping 5 ms between DoEvents calls keeps the
                // process and its remoting channel alive without spinning the CPU at full speed.
                while (true)
                {
                    System.Threading.Thread.Sleep(5);
                    Application.DoEvents();
                }
            }
            if (ret != "")
            {
                // WriteAllText replaces any earlier log, so only the latest failure text is kept.
                File.WriteAllText(
                    Path.Combine(AppContentBase.AOLSysWorkDir, FileNames.APOConfigNNN_EXE + ".log"), ret);
            }
        }
    }
}
