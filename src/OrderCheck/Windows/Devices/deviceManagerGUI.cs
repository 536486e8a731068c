/*
 * Lists printers, cash registers and scale devices from the Entities table, grouped by the agent
 * they are assigned to. GetFiscals deserializes each row's xml and reads the name, deleted flag,
 * agentId and model or driver from it. It drops deleted rows and collects the rest into one pcList
 * per agentId. fillGrid flattens those groups into deviceListGroup rows and groups the grid's view
 * by a display agent name. Double-click and the device menu item open CashRegisterGUI for the
 * selected device's id; the PC menu item opens it for the agent's id.
 */
using OrderCheck.language;
using OrderCheck.Res;
using OrderCheck.Windows.Departments.GUI;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml.Serialization;
using static OrderCheck.Res.braratroNames;
using Kitchen;
using OrderCheck.Model;

namespace OrderCheck.Windows.Devices {
    /// <summary>
    /// Логика взаимодействия для deviceManagerGUI.xaml
    /// </summary>
    public partial class deviceManagerGUI : Page {
        /// <summary>
        /// Any exception while loading, filling or localizing is swallowed. A failure in GetFiscals
        /// or fillGrid leaves the grid empty and also skips ApplyLocalization, because that call
        /// comes last.
        /// </summary>
        public deviceManagerGUI() {
            InitializeComponent();

            try {
                ObservableCollection<pcList> xmlParse = GetFiscals();
                fillGrid(xmlParse);
                ApplyLocalization();
            } catch (Exception) {

            }
        }
        private void ApplyLocalization() {
            langModel lang = VM._dataContext.lang;
            this.Name_deviceManagerGUI_MenuItem_55.Header = lang.dev_DeviceSettings;
            this.Name_deviceManagerGUI_MenuItem_56.Header = lang.dev_PCSettings;
            this.colDeviceType.Header = lang.dev_DeviceType;
            this.colName.Header = lang.dev_Name;
        }
        /// <summary>
        /// Turns each agent's device list into flat rows that carry the agent fields. For example,
        /// agentName "Bar" with agentId "42" gives the group key "Bar (42)". agentRawName keeps
        /// "Bar" alone so the PC settings dialog can use it as its title.
        /// </summary>
        private void fillGrid(ObservableCollection<pcList> devices) {
            ObservableCollection<deviceListGroup> fast = new ObservableCollection<deviceListGroup>();

            foreach(pcList x in devices) {
                foreach(devicesList s in x.list) {
                    deviceListGroup dlg = new deviceListGroup() {
                        agentId = x.agentId,
                        agentRawName = x.agentName,
                        agentName = x.agentName + " (" + x.agentId + ")",

                        id = s.id,
                        name = OrderCheck.Res.braratroNames.getName(s.name),
                        type = s.type, typeName = s.typeName,
                        typeFormatedName = OrderCheck.Res.braratroNames.getName(s.typeName)
                    };

                    fast.Add(dlg);
                }

            }

            this.devicesList.ItemsSource = fast;

            // Grouping is set on the default view of the new collection, then that view becomes
            // the ItemsSource. The key is the composite agentName, so two agents with the same
            // name but different ids stay in separate groups.
            var itemsSourceView = (CollectionView) System.Windows.Data.CollectionViewSource.GetDefaultView(devicesList.ItemsSource);
            var groupDescription = new PropertyGroupDescription("agentName");
            itemsSourceView.GroupDescriptions.Add(groupDescription);
            devicesList.ItemsSource = itemsSourceView;
        }
        /// <summary>
        /// Returns one pcList per distinct agentId, in the order each agent is first seen. A row
        /// whose xml fails to deserialize is logged to the console by the outer catch and skipped.
        /// </summary>
        private ObservableCollection<pcList> GetFiscals() {
            var unText = SQLUsage.GetDatabase("SELECT * FROM Entities WHERE Type in ('Resto.CashServer.Data.Printer','Resto.CashServer.Data.CashRegister','Resto.CashServer.Data.ScaleDevice')", MainWindow.SQLConnectionClass);
            ObservableCollection<pcList> storage = new ObservableCollection<pcList>();

            foreach(var rows in unText) {
                // A fresh pcList is built for every row, but it is stored only when this row's
                // agentId is new. Otherwise the row's device joins the existing group and this
                // object is dropped.
                var uiElement = new pcList();
                var xUI = new devicesList();
                xUI.id = rows.id;
                xUI.type = rows.type;
                try {
                    XmlSerializer serializer = new XmlSerializer(typeof(r));
                    r result;
                    using(TextReader reader = new StringReader(rows.xml)) {
                        result = (r) serializer.Deserialize(reader);
                    }

                    try {
                        // friendlyName takes priority over name, and within either, val takes
                        // priority over resId. If both are empty the name stays unset. If neither
                        // element exists, the cast value is null and the exception is swallowed,
                        // again leaving the name unset.
                        var name = findIndex(result, ItemsChoiceType1.friendlyName);
                        if(name == null) {
                            var pName = findIndex(result, ItemsChoiceType1.name) as rName;

                            if(!string.IsNullOrEmpty(pName.val)) {
                                xUI.name = pName.val;
                            } else if(!string.IsNullOrEmpty(pName.resId)) {
                                xUI.name = pName.resId;
                            }
                        } else {
                            var pName = name as rFriendlyName;

                            if(!string.IsNullOrEmpty(pName.val)) {
                                xUI.name = pName.val;
                            } else if(!string.IsNullOrEmpty(pName.resId)) {
                                xUI.name = pName.resId;
                            }
                        }
                    } catch(Exception) {

                    }

                    // A missing deleted element makes findIndex return null, so ToString throws
                    // and deleted stays false. Rows without the flag are therefore listed.
                    bool deleted = false;
                    try {
                        deleted = bool.Parse(findIndex(result, ItemsChoiceType1.deleted).ToString());
                    } catch(Exception) {

                    }

                    if(!deleted) {
                        try {
                            // A device with no agentId element falls back to "DEFAULT". All such
                            // devices then share one group.
                            xUI.agentId = findIndex(result, ItemsChoiceType1.agentId).ToString();
                        } catch(Exception) {
                            xUI.agentId = "DEFAULT";
                        }
                        try {
                            var agentModel = findIndex(result, ItemsChoiceType1.agentModel) as string;
                            // When agentModel is empty or "PortWriterDriver", the driver's class
                            // name is used as the type instead. The three stub class names are
                            // then replaced with the localized virtual cash register label. A
                            // missing driver element throws here and leaves typeName unset.
                            if(string.IsNullOrEmpty(agentModel) || agentModel == "PortWriterDriver") {
                                xUI.typeName = (findIndex(result, ItemsChoiceType1.driver) as rDriver).cls;
                            } else {
                                xUI.typeName = agentModel;
                            }
                            if(xUI.typeName == "Resto.CashServer.Data.Entities.CashServerEntities.CashServerDriverSub, Resto.CashServer" || xUI.typeName == "Resto.CashServer.Data.Entities.CashServerEntities.CashServerDriverSub, Resto.CashServer.Data" || xUI.typeName == "ChequePrinterStub") {
                                xUI.typeName = VM._dataContext.lang.dev_VirtualCashRegister;
                            }
                        } catch(Exception) {
                        }

                        try {
                            // Builds the agent's display name from whichever lookups return text.
                            // For example, friendlyName "Front", computerName "PC1" and agentName
                            // "Agent" give "Front (PC1 Agent)". With only computerName, the result
                            // is "Agent (PC1)".
                            if(xUI.agentId == "DEFAULT") {
                                xUI.agentName = "DEFAULT";
                                uiElement.agentName = xUI.agentName;
                                uiElement.computerName = "";
                                uiElement.computerName = "";
                            } else {
                                xUI.agentName = scripts.printerHelper("name", xUI.agentId);
                                uiElement.agentName = xUI.agentName;
                                uiElement.computerName = scripts.printerHelper("computerName", xUI.agentId);
                                uiElement.friendlyName = scripts.printerHelper("friendlyName", xUI.agentId);
                                if(!string.IsNullOrEmpty(uiElement.computerName) && !string.IsNullOrEmpty(uiElement.friendlyName)) {
                                    uiElement.name = uiElement.friendlyName + " (" + uiElement.computerName + " " + uiElement.agentName + ")";
                                } else if(!string.IsNullOrEmpty(uiElement.computerName)) {
                                    uiElement.name = uiElement.agentName + " (" + uiElement.computerName + ")";
                                } else if(!string.IsNullOrEmpty(uiElement.friendlyName)) {
                                    uiElement.name = uiElement.friendlyName + " (" + uiElement.agentName + ")";
                                } else {
                                    uiElement.name = uiElement.agentName;
                                }
                            }
                        } catch(Exception) {

                        }

                        // Groups are matched on agentId. The first device for an agent creates the
                        // group, and later devices are appended only when their agentId is
                        // non-empty.
                        pcList curP = null;
                        try {
                            curP = storage.FirstOrDefault(x => x.agentId == xUI.agentId);
                        } catch {

                        }

                        if(curP == null) {
                            uiElement.agentId = xUI.agentId;
                            uiElement.list = new ObservableCollection<devicesList>();
                            uiElement.list.Add(xUI);
                            storage.Add(uiElement);
                        } else {
                            if(!string.IsNullOrEmpty(xUI.agentId))
                                curP.list.Add(xUI);
                        }
                    }
                } catch(Exception e) {
                    Console.WriteLine("GetFiscals: " + e.Message + "\r" + e.StackTrace + "\r" + rows.id + " " + rows.type);
                }
            }

            return storage;
        }
        /// <summary>
        /// ItemsElementName and Items are read as parallel arrays: the position of the wanted
        /// element kind indexes the value. An absent kind gives index -1, so the indexer throws and
        /// null is returned. A null array also ends in null.
        /// </summary>
        private object findIndex(r result, ItemsChoiceType1 type) {
            try {
                return result.Items[Array.FindIndex(result.ItemsElementName, row => row == type)];
            } catch {
                return null;
            }
        }
        /// <summary>
        /// Same lookup for rSettings, keyed by ItemsChoiceType instead of ItemsChoiceType1.
        /// </summary>
        private object findIndex(rSettings result, ItemsChoiceType type) {
            try {
                return result.Items[Array.FindIndex(result.ItemsElementName, row => row == type)];
            } catch {
                return null;
            }
        }
        /// <summary>
        /// The selected row is read from the event source. If the source is not a DataGrid, the
        /// cast yields null and the resulting exception is logged. The dialog is opened modally.
        /// </summary>
        private void devicesList_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            try {
                var curRow = (e.Source as DataGrid).SelectedItem as deviceListGroup;
                if(curRow != null) {
                    var id = curRow.id;
                    if(id != null) {
                        CashRegisterGUI crUI = new CashRegisterGUI(id, curRow.name);
                        crUI.ShowDialog();
                    }
                }
            } catch(Exception x) {
                logs.Write(x.Message, x.StackTrace);
            }
        }

        /// <summary>
        /// Opens the same dialog as double-click, for the grid's current selection. The catch
        /// covers CashRegisterGUI throwing when no entity row matches the id, so the user sees the
        /// not-found message.
        /// </summary>
        private void DeviceSettingsClick(object sender, RoutedEventArgs e) {
            try {
                var curRow = this.devicesList.SelectedItem as deviceListGroup;
                if(curRow != null) {
                    var id = curRow.id;
                    if(id != null) {
                        CashRegisterGUI crUI = new CashRegisterGUI(id, curRow.name);
                        crUI.ShowDialog();
                    }
                }
            } catch(Exception x) {
                MainWindow.msgBox(VM._dataContext.lang.dev_DeviceNotFound);
                logs.Write(x.Message, x.StackTrace);
            }
        }
        /// <summary>
        /// Passes the agent's id rather than the device id, so CashRegisterGUI searches Entities
        /// for a row whose id contains the agentId. The title is the bare agent name, without the
        /// id suffix.
        /// </summary>
        private void pcSettingsClick(object sender, RoutedEventArgs e) {
            try {
                var curRow = this.devicesList.SelectedItem as deviceListGroup;
                if(curRow != null) {
                    var id = curRow.agentId;
                    if(id != null) {
                        CashRegisterGUI crUI = new CashRegisterGUI(id, curRow.agentRawName);
                        crUI.ShowDialog();
                    }
                }
            } catch(Exception x) {
                MainWindow.msgBox(VM._dataContext.lang.dev_DeviceNotFound);
                logs.Write(x.Message, x.StackTrace);
            }
        }
    }
}
