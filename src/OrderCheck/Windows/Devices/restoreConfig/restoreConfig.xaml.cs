/*
 * Lists cash terminals from the Entities table and writes a config XML file for the one picked in
 * a grid. methods.getInfoAndTerminals queries terminals and groups through SQLUsage, keeps
 * terminals that some group's XML mentions, and fills each terminals item from the terminal's own
 * XML. The restoreConfig page shows that result and keeps a copy in bufferlist so a text filter
 * can be undone. On each selection it copies the agent and launcher ids into backing fields and
 * makes a new emulator GUID. The generate button formats one of two configxml templates with those
 * fields and saves the file, backing up any file it replaces.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace OrderCheck.Windows.Devices.restoreConfig
{
    class methods
    {
        static public string sqlTerminals = "SELECT * FROM Entities WHERE Type = 'Resto.CashServer.Data.Terminal'";
        /// <summary>
        /// The {0} slot takes a terminal id, and a group matches when its xml holds a mainTerminal
        /// element of exactly that id, so the query finds groups where this terminal is the main
        /// one.
        /// </summary>
        static public string sqlMainCash = "SELECT * FROM Entities WHERE Type = 'Resto.CashServer.Data.Group' AND xml like '%<mainTerminal cls=\"Resto.CashServer.Data.Terminal\">{0}</mainTerminal>%'";
        static public string sqlGroups = "SELECT * FROM Entities WHERE (Type = 'Resto.CashServer.Data.Group' OR Type = 'Resto.CashServer.Data.RestaurantSection')";
        static public string sqlTerminalInGroup = "SELECT * FROM Entities WHERE (Type = 'Resto.CashServer.Data.Group' OR Type = 'Resto.CashServer.Data.RestaurantSection') AND xml like '%{0}%'";

        /// <summary>
        /// Returns one item per terminal that belongs to a group. Any exception in the queries or
        /// the loop is swallowed and the items gathered so far are returned, so a failure yields a
        /// partial or empty list rather than an error.
        /// </summary>
        static public ObservableCollection<terminals> getInfoAndTerminals()
        {
            ObservableCollection<terminals> returndata = new ObservableCollection<terminals>();
            try
            {
                var terminals = SQLUsage.GetDatabase(sqlTerminals, MainWindow.SQLConnectionClass);
                var groups = SQLUsage.GetDatabase(sqlGroups, MainWindow.SQLConnectionClass);
                foreach (var Terminal in terminals)
                {
                    // Membership is a case-insensitive substring test of the terminal id against
                    // each group's whole xml; terminals found in no group are skipped entirely.
                    var group = groups.Where(x => x.xml.ToUpper().Contains(Terminal.id.ToUpper())).FirstOrDefault();
                    if (group != null)
                    {
                        var item = new terminals();

                        item.id = Terminal.id;
                        item.xml = Terminal.xml;

                        // Single quotes in the id are doubled so it stays inside the SQL string
                        // literal, e.g. an id a'b becomes a''b.
                        var maincash = SQLUsage.GetDatabase(String.Format(sqlMainCash, Terminal.id.Replace("'", "''")), MainWindow.SQLConnectionClass);

                        // One matching group or more marks the terminal as main cash.
                        if (maincash != null && maincash.Count >= 1)
                        {
                            item.isMainCash = true;
                        }
                        else
                        {
                            item.isMainCash = false;
                        }

                        // If the xml fails to parse, the item is still added with only id, xml and
                        // isMainCash set.
                        try
                        {
                            XDocument document = XDocument.Parse(Terminal.xml);
                            try
                            {
                                // Each field is read in its own try: First throws when the element
                                // is absent, which leaves just that property null while the other
                                // fields are still read.
                                string agentId = document.Root.Elements("agentId").First().Value.ToString();
                                item.agentId = agentId;
                            }
                            catch { }


                            try
                            {
                                string computerName = document.Root.Elements("computerName").First().Value.ToString();
                                item.computerName = computerName;
                            }
                            catch { }



                            try
                            {
                                string friendlyName = document.Root.Elements("friendlyName").First().Value.ToString();
                                item.friendlyName = friendlyName;
                            }
                            catch { }


                            try
                            {
                                // The launcherId element supplies terminalId, which later fills
                                // the first template placeholder.
                                string TerminalID = document.Root.Elements("launcherId").First().Value.ToString();
                                item.terminalId = TerminalID;
                            }
                            catch
                            {

                            }

                            try
                            {
                                // Null parts concatenate as empty text, so friendlyName Bar with
                                // no computerName gives Bar ().
                                item.name = item.friendlyName + " (" + item.computerName + ")";
                            }
                            catch { }
                        }
                        catch (Exception fs)
                        {
                            Console.WriteLine(fs);
                        }


                        returndata.Add(item);
                    }

                }
            }
            catch (Exception)
            {

            }

            return returndata;
        }
    }
}
namespace OrderCheck.Windows.Devices.restoreConfig
{
    /// <summary>
    /// Логика взаимодействия для restoreConfig.xaml
    /// </summary>
    public partial class restoreConfig : Page
    {
        /// <summary>
        /// list is what the grid shows unfiltered; bufferlist is a separate collection holding the
        /// same items, used to rebuild list when the search text gets short again.
        /// </summary>
        ObservableCollection<terminals> list { get; set; }
        ObservableCollection<terminals> bufferlist { get; set; }
        bool search { get; set; }
        public restoreConfig()
        {
            InitializeComponent();
            // Any failure while loading leaves the page with an empty grid and no message.
            try
            {
                list = methods.getInfoAndTerminals();
                bufferlist = new ObservableCollection<terminals>(list.ToList());
                terminalsGrid.ItemsSource = list;
                // Preselects the first terminal so the id boxes can be filled without a click; on
                // an empty list this is null.
                terminalsGrid.SelectedItem = list.FirstOrDefault();
                search = false;
                DataContext = VM._dataContext;






            }
            catch { }

        }

        private void generatecfgBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the dialog in the cash server's folder under the roaming application data
                // directory when it exists, otherwise in the process's current directory.
                string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\braratro\\CashServer\\";
                string window = "";
                if (Directory.Exists(folderPath))
                {
                    window = folderPath;
                }
                else
                {
                    window = Directory.GetCurrentDirectory();
                }


                // CheckFileExists is false so the user can type a new file name to create, while
                // the folder of the path must still exist.
                Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog()
                {
                    Filter = "Config (*.xml)|*.xml|All files (*.*)|*.*",
                    InitialDirectory = window,
                    CheckFileExists = false,
                    CheckPathExists = true,
                    Multiselect = false,
                    Title = VM._dataContext.lang.databaseChooseFile
                };

                if (dialog.ShowDialog() == true)
                {

                    if (File.Exists(dialog.FileName))
                    {
                        // Backs up an existing file before it is overwritten, named as the full
                        // path plus "_" and a 24-hour timestamp with milliseconds, e.g.
                        // "config.xml_15150225025032024.bak" for 15:15:02.250 on 25.03.2024.
                        File.Copy(dialog.FileName, dialog.FileName + "_" + DateTime.Now.ToString("HHmmssfffddMMyyyy.bak"));
                    }


                    string xml = "";
                    // The full-config checkbox picks the larger template. Both get terminalId,
                    // emulator id and agentId as placeholders 0, 1 and 2. The fields hold the last
                    // terminal selected, and are null, formatting as empty text, if none was ever
                    // selected.
                    if (fullcfg.IsChecked == true)
                    {
                        xml = String.Format(configxml.textFULL, _terminalId, _cashRegisterEmulatorId, _agentId);
                    }
                    else
                    {
                        xml = String.Format(configxml.text, _terminalId, _cashRegisterEmulatorId, _agentId);
                    }
                    // Overwrites the chosen file, or creates it, with the formatted text.
                    File.WriteAllText(dialog.FileName,
                        xml
                        );

                    MainWindow.msgBox(VM._dataContext.lang.rest_SuccessMsg);
                }
            }
            catch (Exception exp)
            {
                // Dialog, backup or write errors are shown with their message, and nothing is
                // rethrown.
                MainWindow.msgBox(VM._dataContext.lang.error + exp.Message);
            }
        }

        private void searchBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Filtering starts only at four or more characters. Any property still null on a
                // terminal is matched as empty text.
                if (searchBox.Text.Length > 3)
                {
                    // The filtered result is a new List given only to the grid, while list itself
                    // stays unfiltered, so each keystroke filters the full set again. For example,
                    // typing KASS filters, and deleting back to KAS restores everything.
                    terminalsGrid.ItemsSource = list.Where(x => (x.agentId ?? "").ToUpper().Contains(searchBox.Text.ToUpper()) ||
                    (x.computerName ?? "").ToUpper().Contains(searchBox.Text.ToUpper()) ||
                        (x.friendlyName ?? "").ToUpper().Contains(searchBox.Text.ToUpper()) ||
                        (x.name ?? "").ToUpper().Contains(searchBox.Text.ToUpper()) ||
                         (x.terminalId ?? "").ToUpper().Contains(searchBox.Text.ToUpper()) ||
                           (x.computerName ?? "").ToUpper().Contains(searchBox.Text.ToUpper())).ToList();
                    search = true;
                }
                else if (searchBox.Text.Length <= 3)
                {
                    // Replaces list with a fresh copy of bufferlist and shows it, so the grid
                    // again holds every loaded terminal.
                    terminalsGrid.ItemsSource = list = new ObservableCollection<terminals>(bufferlist);
                    search = false;
                }
            }
            catch { }
        }

        /// <summary>
        /// These backing fields are read by the generate button and change only when a terminal is
        /// selected.
        /// </summary>
        bool isActive { get; set; }
        string _agentId { get; set; }
        string _terminalId { get; set; }
        string _cashRegisterEmulatorId { get; set; }
        private void terminalsGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var terminal = terminalsGrid.SelectedItem as terminals;
                if (terminal != null)
                {
                    isActive = true;
                    _agentId = terminal.agentId;
                    agentIdBox.Text = terminal.agentId;
                    _terminalId = terminal.terminalId;
                    terminalIdBox.Text = terminal.terminalId;
                    // A new GUID is made on every selection change, so reselecting the same
                    // terminal gives a different emulator id, and the generated file uses
                    // whichever one was shown last.
                    cashRegisterEmulatorIdBox.Text = Guid.NewGuid().ToString();
                    _cashRegisterEmulatorId = cashRegisterEmulatorIdBox.Text;
                }
                else
                {
                    // With no selection the boxes show NULL, but the backing fields keep the
                    // previous terminal's ids.
                    isActive = false;
                    agentIdBox.Text = "NULL";
                    terminalIdBox.Text = "NULL";
                    cashRegisterEmulatorIdBox.Text = "NULL";
                }
            }
            catch
            {
                // Any error while reading the selection resets the display the same way as an
                // empty selection.
                isActive = false;
                agentIdBox.Text = "NULL";
                terminalIdBox.Text = "NULL";
                cashRegisterEmulatorIdBox.Text = "NULL";
            }
           
        }
    }
}
