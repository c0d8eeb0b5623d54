/*
 * Holds a table of service ports keyed by port and protocol and answers name lookups from it. The
 * constructor used picks one of two modes. In store mode a NetFlow data store's ServicePortsDAL
 * fills the table and receives it back on Save. In file mode an XML file is read at construction
 * and rewritten on Save.
 */
using System;
using System.IO;
using ValteMex.Logging;
using ValteMex.NetFlow.Core;
using static ValteMex.NetFlow.Core.NetFlowProcessing.NetFlowDS;

namespace ValteMex.NetFlowRealtime.UI
{
    public class ServiceRegistry : IServiceRegistry
    {
        private static readonly Log _log = new Log();
        private ServicePortsTable _servicePorts;
        private INetFlowDataStore _netflowStore;
        private readonly string _filePath;

        public ServicePortsTable Data
        {
            get
            {
                return _servicePorts;
            }
        }

        public ServiceRegistry(INetFlowDataStore dataStore)
        {
            // _filePath stays null here. Save branches on _netflowStore, so this instance never
            // touches a file.
            _netflowStore = dataStore;
            _servicePorts = dataStore.ServicePortsDAL.GetServices();
        }

        public ServiceRegistry(string filePath)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException("filePath");
            }

            // An empty path also fails here, because File.Exists returns false for it.
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException("Port list file not found", filePath);
            }

            _servicePorts = new ServicePortsTable();
            _filePath = filePath;
            Load();
        }

        public bool ContainsPort(ushort port, Protocol protocol)
        {
            // The table's lookup takes the protocol as an int, hence the cast.
            return _servicePorts.FindByPortProtocol(port, (int)protocol) != null;
        }

        public string GetName(ushort port, Protocol protocol)
        {
            string name = null;
            // A null row means no entry exists for this port and protocol pair, and null is
            // returned.
            ServicePortsInfo row = _servicePorts.FindByPortProtocol(port, (int)protocol);
            if (row != null)
            {
                name = row.ServiceName;
            }
            return name;
        }

        private void Load()
        {
            _servicePorts.ReadXml(_filePath);
            // Marks the loaded rows as unchanged, so only later edits count as changes.
            _servicePorts.AcceptChanges();
            _log.InfoFormat("Loaded {0} entries into port registry", _servicePorts.Count);
        }

        public void Save()
        {
            if (_netflowStore != null)
            {
                _netflowStore.ServicePortsDAL.AddServices(_servicePorts);
                _servicePorts.AcceptChanges();
            }
            else
            {
                _servicePorts.WriteXml(_filePath);
            }
        }
    }
}
