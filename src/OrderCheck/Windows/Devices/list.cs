/*
 * Three data holders made only of auto-properties, with no logic and no link between them beyond
 * pcList holding a collection of devicesList items; every field is a string except that
 * collection.
 */
using System.Collections.ObjectModel;

namespace OrderCheck.Windows.Devices
{
    public class devicesList
    {
        public string id { get; set; }
        public string name { get; set; }
        public string type { get; set; }
        public string typeName { get; set; }
        public string agentId { get; set; }
        public string agentName { get; set; }
    }

    public class pcList
    {
        public string agentId { get; set; }
        public string agentName { get; set; }
        public string computerName { get; set; }
        public string friendlyName { get; set; }
        public string name { get; set; }
        /// <summary>
        /// An ObservableCollection raises change notifications when items are added or removed, so
        /// views bound to it see those edits; it stays null until something assigns it.
        /// </summary>
        public ObservableCollection<devicesList> list { get; set; }
    }

    public class deviceListGroup
    {
        public string agentId { get; set; }
        public string agentRawName { get; set; }
        public string agentName { get; set; }
        public string id { get; set; }
        public string name { get; set; }
        public string type { get; set; }
        public string typeName { get; set; }
        public string typeFormatedName { get; set; }
    }
}
