// Stand-in for the AOL service, which is outside this program: it takes a config object and prints what it reads back from it.
using AOLUtils;
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;

namespace AOLService
{
    public class AOLService : MarshalByRefObject, IAOLService
    {
        public string AttachCfgObj(long xConfigInfoID, IAOLConfig aCfg)
        {
            Console.WriteLine("{0} {1}", xConfigInfoID, aCfg.ProjectName);
            return "";
        }

        public static void Main()
        {
            BinaryServerFormatterSinkProvider serverprov = new BinaryServerFormatterSinkProvider();
            serverprov.TypeFilterLevel = TypeFilterLevel.Full;
            IDictionary idict = new Hashtable();
            idict["port"] = 5001;
            ChannelServices.RegisterChannel(new TcpChannel(idict, new BinaryClientFormatterSinkProvider(), serverprov), false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(AOLService), "AOLService", WellKnownObjectMode.Singleton);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
