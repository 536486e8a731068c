/*
 * Shows a read-only view of department settings taken from the front database. The constructor
 * calls loadDepartments, which first stores the cafe setup entity in the static cafeSetupXML and
 * then turns each group entity into a departmentsInfo; for each group, GetFiscals and GetSections
 * resolve the referenced point-of-sale, cash-register and section entities by id through further
 * queries. The resulting collection feeds the tree, and selecting a node opens a group or section
 * view in mainFrame. The cafe setup button shows a DepartmentsGUI that is built from cafeSetupXML,
 * so it must be created only after loadDepartments has run.
 */
using OrderCheck.Windows.Departments.GUI;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml;

namespace OrderCheck
{
    /// <summary>
    /// Holds an entity's raw XML with its id and type string; loadDepartments stores the cafe setup
    /// entity in a restaurantSection instead of this class.
    /// </summary>
    public class cafeSetup
    {
        public string xml { get; set; }
        public string Id { get; set; }
        public string type { get; set; }
    }
    /// <summary>
    /// One department (group entity) in the tree; loadDepartments fills type, xml, Id, deleted,
    /// deletedD, name, fiscalSectionMap and restaurantSections from the group's XML and the
    /// entities it references.
    /// </summary>
    public class departmentsInfo
    {
        public string xml { get; set; }

        public string Id { get; set; }
        public string type { get; set; }
        public string name { get; set; }
        public string deleted { get; set; }
        /// <summary>
        /// Set to Strikethrough when deleted reads "true" in any letter case; otherwise it stays
        /// null and the name is drawn plainly.
        /// </summary>
        public TextDecorationCollection deletedD { get; set; }
        public string defaultPrinter { get; set; }
        public string standbyTerminals { get; set; }
        public string serviceMode { get; set; }
        public System.Collections.Generic.List<string> defaultCookingPlaceMap { get; set; }
        /// <summary>
        /// Child sections resolved by GetSections; a section whose XML fails to yield an id is left
        /// out.
        /// </summary>
        public ObservableCollection<restaurantSection> restaurantSections { get; set; }
        public System.Collections.Generic.List<string> pointsOfSale { get; set; }
        public string defaultTable { get; set; }
        public string defaultPaymentType { get; set; }
        public string hidePrintedDeletedProducts { get; set; }
        public string askCashierForMultiCashRegisterPayment { get; set; }
        public string allowFiscalGroupOverride { get; set; }
        public System.Collections.Generic.List<string> fiscalGroupOverrideByCookingPlaceType { get; set; }
        /// <summary>
        /// One entry per point-of-sale id listed in the group, built by GetFiscals.
        /// </summary>
        public ObservableCollection<fiscal> fiscalSectionMap { get; set; }
        public string fiscalGroupOverrideByOrderType { get; set; }
        public string exludedPaymentTypes { get; set; }
        public string useTerminalMenu { get; set; }
        public string maxCourseNumber { get; set; }
        public System.Collections.Generic.List<string> taxationSystemsSettings { get; set; }
        public string searchMode { get; set; }
    }

    /// <summary>
    /// Merges a point of sale with the cash register it references: pointOfSale is the point of
    /// sale's name, name, ffd, id and agentId come from the register, and mainTerminal comes from
    /// the owning group.
    /// </summary>
    public class fiscal
    {
        public string pointOfSale { get; set; }
        public string name { get; set; }
        public string ffd { get; set; }
        public string id { get; set; }
        public string agentId { get; set; }
        public string mainTerminal { get; set; }
    }

    /// <summary>
    /// Also holds the cafe setup entity, whose type string does not contain RestaurantSection, so
    /// departmentsTree_SelectedItemChanged would not open it as a section.
    /// </summary>
    public class restaurantSection
    {

        public string xml { get; set; }

        public string Id { get; set; }
        public string type { get; set; }
        public string name { get; set; }
        public string cookingPlaceMap { get; set; }
        public System.Collections.Generic.List<string> tables { get; set; }
        public string terminals { get; set; }
        public string deleted { get; set; }
        public TextDecorationCollection deletedD { get; set; }
        public string group { get; set; }
        public string showCourses { get; set; }
        public string store { get; set; }
        public string autoServicePrintOnPay { get; set; }
        public string orderItemsGrouping { get; set; }
        public string summaryServiceCheque { get; set; }
        public string cookingPlaceSource { get; set; }
        public string showGuestsInOrder { get; set; }
        public System.Collections.Generic.List<string> cookingScenario { get; set; }


    }
    public partial class DepartmentSettings : Page
    {
        public static System.Data.SqlServerCe.SqlCeConnection searchConnection;



        public DepartmentSettings()
        {
            InitializeComponent();

            // Must run before the DepartmentsGUI line, because loadDepartments sets the
            // cafeSetupXML that constructor receives; reversing them would pass the earlier value,
            // or null on the first load.
            ObservableCollection<departmentsInfo> department = loadDepartments();
            departmentsTree.ItemsSource = department;

            DepartmentsGUI = new DepartmentsGUI(cafeSetupXML);

            // Notice shown until a tree item or the cafe setup button is chosen; it tells the user
            // the settings come from the front database and that changes made in the UI are not
            // written back.
            InfoBox.Text = "Все настройки беруться из БД фронта. Их нельзя отредактировать. \r\nДаже если вы что то измените в UI, ничего не измениться в БД фронта.\r\n\r\nДанный функционал создан исключительно для ускорения диагностики, и решения повседневных задач. \r\nКнопка \"Cafe setup\" - Настройки торгового предприятия. \r\n\r\nПока только на русском языке. Перевод буду делать по запросу.\r\n\r\nГруппа в телеграм - https://chat.example/support-group (По любым вопросам)\r\nСкачать утилиту - https://tools.example/";
        }
        /// <summary>
        /// Static, so it keeps the last cafe setup loaded across page instances; it stays null if
        /// no cafe setup row has been loaded successfully.
        /// </summary>
        public static restaurantSection cafeSetupXML { get; set; }
        /// <summary>
        /// Replaced each time a page is constructed; cafeSetupButton_Click shows whichever instance
        /// was built last.
        /// </summary>
        public static DepartmentsGUI DepartmentsGUI { get; set; }
        /// <summary>
        /// Reads in two passes, first the cafe setup entity and then every group entity. Each row
        /// is handled in its own try, so a row that fails is logged and skipped while the rest
        /// still load. Every referenced point of sale, cash register and section costs another
        /// query, so load time grows with the number of references.
        /// </summary>
        public static System.Collections.ObjectModel.ObservableCollection<departmentsInfo> loadDepartments()
        {

            // When several cafe setup rows exist, each overwrites cafeSetupXML and the last one
            // that processes without error wins.
            foreach (var item in OrderCheck.SQLUsage.GetDatabase("SELECT * FROM Entities WHERE Type like 'Resto.CashServer.Data.CafeSetup';", MainWindow.SQLConnectionClass))
            {
                try
                {
                    string xml = Methods.mainPageMethods.helpers.ToPrettyXml(item.xml);

                    restaurantSection cafeSetup = new restaurantSection();

                    // Checks only for the root r element and stops after the first match; the
                    // values assigned come from the row, not the XML. When there is no r root, the
                    // fields stay empty but the empty object is still assigned below.
                    foreach (XmlNode node in Methods.helper.fromXML(item.xml).SelectNodes("/r"))
                    {
                        cafeSetup.xml = xml;
                        cafeSetup.Id = item.id;
                        cafeSetup.type = item.type;

                        cafeSetup.Id = item.id;

                        break;
                    }

                    cafeSetupXML = cafeSetup;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
                }
            }



            // Group entities arrive in the order the query returns them, and the result keeps that
            // order.
            System.Collections.ObjectModel.ObservableCollection<OrdersDB> fullDepartments = SQLUsage.GetDatabase("SELECT * FROM Entities WHERE Type like 'Resto.CashServer.Data.Group';", MainWindow.SQLConnectionClass);
            System.Collections.ObjectModel.ObservableCollection<departmentsInfo> myData = new ObservableCollection<departmentsInfo>();


            foreach (OrdersDB item in fullDepartments)
            {
                try
                {

                    departmentsInfo department = new departmentsInfo();
                    department.type = item.type;

                    XmlDocument doc = new XmlDocument();
                    string xml = Methods.mainPageMethods.helpers.ToPrettyXml(item.xml);

                    XmlWriterSettings settings = new XmlWriterSettings();
                    settings.Encoding = System.Text.Encoding.UTF8;
                    settings.CheckCharacters = false;

                    // If the text is not well-formed XML, Parse throws and the catch below skips
                    // this department.
                    System.Xml.Linq.XElement xNode = System.Xml.Linq.XElement.Parse(xml);
                    string formattedString = Methods.mainPageMethods.helpers.ToPrettyXml(xml);
                    department.xml = formattedString;


                    XmlDocument doc2 = Methods.mainPageMethods.helpers.xmlFormat(xml);

                    XmlElement root = doc2.DocumentElement;





                    foreach (XmlNode node in root.SelectNodes("/r"))
                    {
                        // A missing id element throws here, outside the inner try, so the whole
                        // department is dropped; a missing deleted element only leaves deleted and
                        // deletedD unset.
                        department.Id = node["id"].InnerText;
                        try
                        {
                            department.deleted = node["deleted"].InnerText;


                            // Case-insensitive: "True", "TRUE" and "true" all strike the name
                            // through.
                            if (department.deleted.ToLower() == "true")
                            {
                                department.deletedD = TextDecorations.Strikethrough;
                            }

                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
                        }


                    }


                    // Prefers the literal name under val and falls back to resId; both go through
                    // braratroNames.getName. With several nodes the last one wins, and with none
                    // the name stays null.
                    XmlNodeList xmlName = root.SelectNodes("/r/name/val");
                    if (xmlName.Count == 0)
                    {
                        xmlName = root.SelectNodes("/r/name/resId");
                    }

                    foreach (XmlNode node in xmlName)
                    {
                        department.name
                            = OrderCheck.Res.braratroNames.getName(node.InnerText);
                    }


                    // Both helpers run further queries on MainWindow.SQLConnectionClass, using ids
                    // taken from this group's XML.
                    department.fiscalSectionMap = GetFiscals(root);
                    department.restaurantSections = GetSections(root);







                    myData.Add(department);



                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
                }
            }


            // No sorting happens here; the collection is returned in query order.
            System.Collections.ObjectModel.ObservableCollection<departmentsInfo> sorted = myData;
            return sorted;

        }

        /// <summary>
        /// For each point-of-sale id in the group, loads that entity, follows its cashRegister id
        /// to the register entity, and merges values from both into one fiscal. A fiscal is added
        /// for every id even when a lookup throws, so the list length equals the number of listed
        /// ids, and any field that could not be resolved stays null.
        /// </summary>
        private static ObservableCollection<fiscal> GetFiscals (XmlElement root)
        {
            XmlNodeList fiscals = root.SelectNodes("/r/pointsOfSale/i");

            ObservableCollection<fiscal> fsList = new ObservableCollection<fiscal>();

            foreach (XmlNode fist in fiscals)
            {
                string innerText = fist.InnerText;
                fiscal fiscal = new fiscal();

                try
                {

                    // Single quotes in the id are doubled, as SQL string literals require, so O'K
                    // becomes O''K; the match uses LIKE.
                    XmlElement fiscalsNodes = Methods.helper.getXML("SELECT xml FROM Entities where id like '" + innerText.Replace("'", "''") + "';", MainWindow.SQLConnectionClass);

                    foreach (XmlNode fscl in fiscalsNodes.SelectNodes("/r"))
                    {
                        // A point of sale without a cashRegister element throws here, and the
                        // outer catch keeps the fiscal but skips its pointOfSale name and
                        // mainTerminal, which are read after this loop.
                        var cashRegisterId = fscl["cashRegister"].InnerText;




                        XmlElement cashRegister = Methods.helper.getXML("SELECT xml FROM Entities where id like '" + cashRegisterId.Replace("'", "''") + "';", MainWindow.SQLConnectionClass);




                        foreach (XmlNode reg in cashRegister.SelectNodes("/r"))
                        {
                            // Each field has its own try, so a register that lacks one element
                            // still supplies the others.
                            try { fiscal.ffd = reg["ofdProtocolVersion"].InnerText; } catch (Exception ex) { Console.WriteLine(ex.Message + "\r" + ex.StackTrace); }

                            try { fiscal.id = reg["id"].InnerText; } catch (Exception ex) { Console.WriteLine(ex.Message + "\r" + ex.StackTrace); }

                            try { fiscal.agentId = reg["agentId"].InnerText; } catch (Exception ex) { Console.WriteLine(ex.Message + "\r" + ex.StackTrace); }
                        }


                        try
                        {
                            // The register name comes only from name/val, with no resId fallback;
                            // if there are several, the last wins.
                            foreach (XmlNode reg in cashRegister.SelectNodes("/r/name/val"))
                            {
                                fiscal.name = reg.InnerText;
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
                        }



                    }




                    foreach (XmlNode reg in fiscalsNodes.SelectNodes("/r/name/val"))
                    {
                        fiscal.pointOfSale = reg.InnerText;
                    }




                    string mainTerm = null;
                    // Read from the group root rather than from the point of sale, so every fiscal
                    // in one group gets the same value, or null when the group has none.
                    foreach (XmlNode xml in root.SelectNodes("/r/mainTerminal"))
                    {
                        try { mainTerm = xml.InnerText; } catch (Exception ex) { Console.WriteLine(ex.Message + "\r" + ex.StackTrace); }
                    }


                    fiscal.mainTerminal = mainTerm;


                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
                }


                fsList.Add(fiscal);

            }

            return fsList;
        }


        /// <summary>
        /// For each section id listed in the group, fetches that entity's XML, formats it and reads
        /// its name, id and deleted flag. A failure inside the try, such as a missing id element,
        /// quietly leaves that section out, while a failure in the fetch or formatting before the
        /// try propagates and makes loadDepartments drop the whole department.
        /// </summary>
        private static ObservableCollection<restaurantSection> GetSections (XmlElement root)
        {



            XmlNodeList sections = root.SelectNodes("/r/restaurantSections/i");


            ObservableCollection<restaurantSection> sectionList = new ObservableCollection<restaurantSection>();



            foreach (XmlNode section in sections)
            {
                restaurantSection rs = new restaurantSection();
                // Set to a fixed value because departmentsTree_SelectedItemChanged opens a section
                // view only when type contains RestaurantSection.
                rs.type = "Resto.CashServer.Data.RestaurantSection";

                string fullXML = OrderCheck.SQLUsage.GetDataTable("SELECT xml FROM Entities WHERE id like '" + section.InnerText.Replace("'", "''") + "';", MainWindow.SQLConnectionClass);

                string xml = Methods.mainPageMethods.helpers.ToPrettyXml(fullXML);
                rs.xml = xml;

                XmlDocument doc2 = Methods.mainPageMethods.helpers.xmlFormat(fullXML);

                try
                {
                    XmlElement root2 = doc2.DocumentElement;



                    XmlNodeList xmlName = root2.SelectNodes("/r/name/val");
                    if (xmlName.Count == 0)
                    {
                        xmlName = root2.SelectNodes("/r/name/resId");
                    }

                    foreach (XmlNode node in xmlName)
                    {
                        rs.name
                            = OrderCheck.Res.braratroNames.getName(node.InnerText);
                    }


                    foreach (XmlNode node in root2.SelectNodes("/r"))
                    {
                        rs.Id = node["id"].InnerText;


                        try
                        {
                            rs.deleted = node["deleted"].InnerText;


                            if (rs.deleted.ToLower() == "true")
                            {
                                rs.deletedD = TextDecorations.Strikethrough;
                            }

                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
                        }


                    }


                    // Reached only when name, id and deleted parsing did not throw; otherwise the
                    // catch below skips this section without logging.
                    sectionList.Add(rs);

                }
                catch (Exception)
                {
                }

            }

            return sectionList;
        }

        /// <summary>
        /// The selected item may be a departmentsInfo or a restaurantSection. Each branch casts
        /// with as; when the item is the other type, the cast yields null, reading type throws, and
        /// the catch logs it, so only the branch that matches the runtime type replaces mainFrame's
        /// content. A null selection only hides the info box.
        /// </summary>
        private void departmentsTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            InfoBox.Visibility = Visibility.Collapsed;


            if (sender is TreeView tree)
            {
                object item = tree.SelectedItem;

                try
                {
                    // Contains("Group") matches the group entity type string copied from the
                    // Entities row.
                    if (item != null && (item as departmentsInfo).type.Contains("Group"))
                    {
                        GroupGUI gr = new GroupGUI(item as departmentsInfo);
                        mainFrame.Content = gr;
                    }
                }
                catch (Exception ex) { Console.WriteLine(ex.Message + "\r" + ex.StackTrace); }

                try
                {
                    if (item != null && (item as restaurantSection).type.Contains("RestaurantSection"))
                    {
                        SectionsGUI sect = new SectionsGUI(item as restaurantSection);
                        mainFrame.Content = sect;
                    }
                }
                catch (Exception ex) { Console.WriteLine(ex.Message + "\r" + ex.StackTrace); }





            }
        }

        /// <summary>
        /// Reuses the single DepartmentsGUI built in the constructor from cafeSetupXML, so any
        /// state in that view persists between clicks.
        /// </summary>
        private void cafeSetupButton_Click(object sender, RoutedEventArgs e)
        {
            InfoBox.Visibility = Visibility.Collapsed;
            mainFrame.Content = DepartmentsGUI;
        }
    }
}
