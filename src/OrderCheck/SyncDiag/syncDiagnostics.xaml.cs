/*
 * Lists the agents stored in the entities table and shows the details of whichever one the user
 * selects. getAgents reads the agent rows and passes each XML body to DeserializeObject, which
 * maps it onto the r class. Rows that cannot be parsed, or that are marked deleted, are dropped.
 * Choosing a row in the grid builds a new AgentFrame for that agent and places it in the frame on
 * the right.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml;
using System.Xml.Serialization;

namespace OrderCheck.SyncDiag
{
    /// <summary>
    /// Логика взаимодействия для syncDiagnostics.xaml
    /// </summary>
    public partial class syncDiagnostics : Page
    {
        public syncDiagnostics()
        {
            InitializeComponent();
            // The agent list is loaded once, when the page is built. Agents added to the database
            // later appear only after the page is created again.
            agentsGrid.ItemsSource = getAgents();

        }


        /// <summary>
        /// Builds the list of live agents. A row is skipped if its XML does not parse, or if it is
        /// marked deleted = true. A row whose deleted element is absent, so the value is null, is
        /// kept.
        /// </summary>
        public static List<r> getAgents()
        {
            // The pattern has no wildcard characters, so LIKE matches only rows whose type equals
            // this text.
            string selectCommand = "select * from entities where type like 'Resto.CashServer.Data.Agent'";

            // Each result row carries the stored entity's XML in its xml field, and that XML is
            // parsed below.
            ObservableCollection<OrdersDB> allAgents = SQLUsage.GetDatabase(selectCommand, MainWindow.SQLConnectionClass);
            List<r> agentList = new List<r>();

            foreach (OrdersDB list in allAgents)
            {
                try
                {
                    r agent = DeserializeObject(list.xml);
                    // DeserializeObject returns null instead of throwing on bad XML, so this null
                    // check is what drops unparseable rows.
                    if (agent != null && (agent.deleted == null || agent.deleted == false))
                    {
                        agentList.Add(agent);
                    }

                }
                catch (Exception e)
                {
                    // The error is logged and the loop carries on with the next row, so one bad
                    // row does not hide the other agents.
                    logs.Write(e.Message, e.StackTrace);
                }
            }
            return agentList;
        }

        /// <summary>
        /// Parses one agent's XML into r. The root element must be named "r" with no namespace. On
        /// any failure, such as a wrong root, a revision that is not a number, or null input, the
        /// error is logged and null is returned.
        /// </summary>
        public static r DeserializeObject(string xml)
        {
            try
            {
                // A new serializer is created on every call, once for each agent row.
                XmlSerializer serializer = new XmlSerializer(typeof(r));
                r agent_local;
                using (TextReader reader = new StringReader(xml))
                {
                    agent_local = (r)serializer.Deserialize(reader);
                    // A successful parse writes the agent's name object and id to the console. The
                    // name object is printed through its ToString, not through its val.
                    Console.WriteLine(string.Format("Agent name: {0}  id: {1}", agent_local.name, agent_local.id));

                }
                return agent_local;
            }
            catch (Exception e)
            {
                logs.Write(e.Message, e.StackTrace);
                return null;
            }
        }

        private void agentsGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DataGrid dataGrid = (DataGrid)sender;

            if (dataGrid != null)
            {
                object selectedClient = dataGrid.SelectedItem;

                try
                {
                    if (selectedClient != null)
                    {
                        // The "as" cast gives null if the selected item is not an r. AgentFrame
                        // then throws, and the catch below writes that error to the console.
                        AgentFrame sellectedFrame = new AgentFrame(selectedClient as r);
                        // Each new selection replaces the frame content with a freshly built page,
                        // so nothing from the last agent's view is kept.
                        agentFrame.Content = sellectedFrame;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
                }
            }
        }
    }

    /// <summary>
    /// Mirrors the agent XML. The root is an r element with an eid attribute, and it holds name,
    /// revision, deleted, id and addresses child elements.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class r
    {

        private rName nameField;

        /// <summary>
        /// Because this field is unsigned, a negative or non-numeric revision makes the whole parse
        /// fail.
        /// </summary>
        private uint revisionField;

        /// <summary>
        /// This field is nullable, so an absent deleted element reads as null rather than false.
        /// getAgents treats null as not deleted.
        /// </summary>
        private bool? deletedField;

        private string idField;

        private string[] addressesField;

        private string eidField;

        public rName name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public uint revision
        {
            get
            {

                return this.revisionField;
            }
            set
            {
                this.revisionField = value;
            }
        }

        public bool? deleted
        {
            get
            {
                return this.deletedField;
            }
            set
            {
                this.deletedField = value;
            }
        }

        public string id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        /// <summary>
        /// Each address is read from an i element nested inside addresses. If the addresses element
        /// is missing, this property stays null.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("i", IsNullable = false)]
        public string[] addresses
        {
            get
            {
                return this.addressesField;
            }
            set
            {
                this.addressesField = value;
            }
        }

        /// <summary>
        /// Read from an attribute on the root element rather than from a child element.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string eid
        {
            get
            {
                return this.eidField;
            }
            set
            {
                this.eidField = value;
            }
        }
    }

    /// <summary>
    /// Maps the name element, whose text is held in a nested val child.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class rName
    {

        private string valField;

        public string val
        {
            get
            {
                return this.valField;
            }
            set
            {
                this.valField = value;
            }
        }
    }
}
