/*
 * Builds the lists and DataTables that describe cooking places, order types, points of sale and
 * tax settings, reading entity rows through SQLUsage.GetDatabase and parsing each row's xml. The
 * Get… loaders turn entity rows into pointOfSale, orderType and cookingPlaceType lists, and the
 * mapping helpers turn k/v xml pairs into dictionaries or taxSettings lists. The getData… methods
 * then join these by id, compared upper-cased, into DataTables. GetSectionName is shared by the
 * mapping and table code to turn an entity id into a display name. Nearly every lookup sits in its
 * own try block that logs to the console, so one bad value blanks a cell or skips an item instead
 * of stopping the whole build.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace OrderCheck.Windows.Departments.GUI
{
    /// <summary>
    /// Holds no state: every member is static and reads the database through
    /// MainWindow.SQLConnectionClass, so the methods can be called in any order.
    /// </summary>
    public class scripts
    {
        /// <summary>
        /// WPF clipboard calls must run on an STA thread, such as the UI thread, or SetDataObject
        /// throws.
        /// </summary>
        public static void copyToClipboard(string text)
        {
            Clipboard.SetDataObject(text);
        }

        /// <summary>
        /// Reads one text value from the xml of the row whose id matches in table `from`. With the
        /// default secondFilter "val" it returns the first nameFilter/val element's text; with
        /// secondFilter "" it returns the first nameFilter element's own text, including any nested
        /// text.
        /// </summary>
        public static string printerHelper(string nameFilter, string id, string secondFilter = "val", string from = "Entities")
        {
            // Stays "" unless every step succeeds; a missing row, a missing element or an xml
            // parse error is logged and "" is returned.
            string result = "";

            try
            {
                // Single quotes in the id are doubled so it stays inside the SQL literal. Only the
                // first returned row is used, and when there is none, reading .xml from the null
                // row throws into the catch.
                var xml = XDocument.Parse(SQLUsage.GetDatabase(@"SELECT * FROM " + from + " where id like '" + id.Replace("'", "''") + @"'", MainWindow.SQLConnectionClass).FirstOrDefault().xml).Root;
                if (secondFilter == "")
                {
                    result = xml.Elements(nameFilter).FirstOrDefault().Value.ToString();

                }
                else
                {
                    result = xml.Elements(nameFilter).Elements(secondFilter).FirstOrDefault().Value.ToString();
                }

            }
            catch (Exception c)
            {
                Console.WriteLine(c.Message + "\r" + c.StackTrace);
            }

            return result;
        }

        /// <summary>
        /// Maps each key of a k/v xml map to a comma-separated list of section names built from the
        /// value's additionalCookingPlaces/i ids. Example: k=A with a v holding i=X and i=Y gives A
        /// -&gt; "NameX, NameY". The result is empty when no v holds any such id, or when a step
        /// outside the inner catches throws.
        /// </summary>
        public static Dictionary<string, string> GetAdditionalCookingMapping(XElement xml)
        {
            Dictionary<string, string> cpMapAdditional = new Dictionary<string, string>();

            try
            {
                // Does no work unless at least one v element across the whole map has an
                // additionalCookingPlaces/i child.
                if (xml.Elements("v").Elements("additionalCookingPlaces").Elements("i").Count() > 0)
                {


                    // Pairs the k and v children in document order, and Zip stops at the shorter
                    // list. A repeated k value makes ToDictionary throw into the outer catch
                    // before any entry is added, so the returned map is empty.
                    foreach (var item in xml.Elements("k").Zip(xml.Elements("v"), (k, s) => new
                    {
                        xml1 = k,
                        xml2 = s
                    }).ToDictionary(x => x.xml1.Value, x => x.xml2))
                    {
                        XElement xmlMapping = item.Value;

                        try
                        {
                            // Each additionalCookingPlaces element adds an entry under the same
                            // key. A second one therefore makes Add throw; the catch below logs it
                            // and the first entry is kept.
                            foreach (var itr in xmlMapping.Elements("additionalCookingPlaces"))
                            {
                                if (itr.Value != null)
                                {
                                    string placeName = "";

                                    try
                                    {
                                        foreach (var itr3 in itr.Elements("i"))
                                        {
                                            // Each name is followed by ", ", and the trailing
                                            // separator is cut off below. GetSectionName throws
                                            // when an id has no entity row.
                                            placeName += GetSectionName(itr3.Value) + ", ";
                                        }

                                        // Drops the last two characters, the final ", ". With no i
                                        // children placeName is "", so the index is -2 and Remove
                                        // throws; the catch logs it and the key is still added
                                        // with "".
                                        int count1 = placeName.Length - 2;

                                        placeName = placeName.Remove(count1);
                                    }
                                    catch (Exception l)
                                    {
                                        Console.WriteLine(l.Message + "\r" + l.StackTrace);
                                    }

                                    cpMapAdditional.Add(item.Key.ToString(), placeName);
                                }
                            }
                        }
                        catch (Exception c)
                        {
                            Console.WriteLine(c.Message + "\r" + c.StackTrace);
                        }
                    }
                }
            }
            catch
            {
            }

            return cpMapAdditional;
        }

        /// <summary>
        /// Resolves an entity id to its display name through Res.braratroNames. A null or empty id
        /// returns "" without querying the database.
        /// </summary>
        public static string GetSectionName(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return "";
            }
            else
            {
                // Takes the first row whose id contains the given id, reads its root name element
                // and passes that text through Res.braratroNames.getName. A missing row or name
                // element throws to the caller, so each caller wraps this call in its own try.
                return Res.braratroNames.getName(XDocument.Parse(SQLUsage.GetDatabase(@"SELECT * FROM Entities WHERE id like '%" + id.Replace("'", "''") + "%';", MainWindow.SQLConnectionClass).FirstOrDefault().xml).Root.Elements("name").FirstOrDefault().Value.ToString());

            }
        }

        /// <summary>
        /// Builds one row per entry in cp, in cp order. Each of the three maps is searched by the
        /// type's id, with both sides upper-cased, so keys that differ only in case still match.
        /// </summary>
        public static DataTable getDataWithoutFisqal(List<pointOfSale> pos, List<cookingPlaceType> cp, Dictionary<string, string> fiscalSectionMap, Dictionary<string, string> cpMap, Dictionary<string, string> cpMapAdditional)
        {
            DataTable dtb = new DataTable();
            dtb.Columns.Add("Типы места приготовления блюд");
            dtb.Columns.Add("Время");
            dtb.Columns.Add("Время пик");
            dtb.Columns.Add("Где готовить");
            dtb.Columns.Add("Дополнительное отделение");
            dtb.Columns.Add("Секция фискального регистратора");
            dtb.Columns.Add("Комитент");

            foreach (var item in cp)
            {
                KeyValuePair<string, string> hash = new KeyValuePair<string, string>();

                try
                {
                    // FirstOrDefault returns a default pair with a null Value when no key matches.
                    // GetSectionName returns "" for that null, so an unmapped type gets an empty
                    // cooking place cell.
                    hash = cpMap.FirstOrDefault(x => x.Key.ToString().ToUpper() == item.id.ToUpper());
                }
                catch (Exception d)
                {
                    Console.WriteLine(d.Message + "\r" + d.StackTrace);
                }

                string hashadditional = "";

                try
                {
                    // With no match the default pair's Value is null and the cell ends up empty.
                    // The catch fires only when item.id or a key is null.
                    hashadditional = cpMapAdditional.FirstOrDefault(x => x.Key.ToString().ToUpper() == item.id.ToUpper()).Value;
                }
                catch (Exception f)
                {
                    Console.WriteLine(f.Message + "\r" + f.StackTrace);
                }

                KeyValuePair<string, string> fisqal = new KeyValuePair<string, string>();

                try
                {
                    // The fiscal section is written exactly as stored in the map, with no name
                    // lookup.
                    fisqal = fiscalSectionMap.FirstOrDefault(x => x.Key.ToString().ToUpper() == item.id.ToUpper());
                }
                catch (Exception g)
                {
                    Console.WriteLine(g.Message + "\r" + g.StackTrace);
                }

                try
                {

                    DataRow dr = dtb.NewRow();
                    dr["Типы места приготовления блюд"] = item.name;
                    dr["Время"] = item.normal;
                    dr["Время пик"] = item.peak;

                    // If the section lookup throws, the error is logged and the cell is left
                    // empty, so the row is still added.
                    try
                    {
                        dr["Где готовить"] = GetSectionName(hash.Value);
                    }
                    catch (Exception s)
                    {
                        Console.WriteLine(s.Message + "\r" + s.StackTrace);
                    }
                    dr["Дополнительное отделение"] = hashadditional;

                    dr["Секция фискального регистратора"] = fisqal.Value;
                    dr["Комитент"] = item.committent;


                    dtb.Rows.Add(dr);
                }
                catch (Exception h)
                {
                    Console.WriteLine(h.Message + "\r" + h.StackTrace);
                }

            }

            return dtb;
        }

        /// <summary>
        /// Works like getDataWithoutFisqal but has only the five time and section columns. A failed
        /// section lookup writes "По умолчанию" into the cell instead of leaving it empty.
        /// </summary>
        public static DataTable getDataForSection(List<pointOfSale> pos, List<cookingPlaceType> cp, Dictionary<string, string> cpMap, Dictionary<string, string> cpMapAdditional)
        {
            DataTable dtb = new DataTable();
            dtb.Columns.Add("Типы места приготовления блюд");
            dtb.Columns.Add("Время");
            dtb.Columns.Add("Время пик");
            dtb.Columns.Add("Где готовить");
            dtb.Columns.Add("Дополнительное отделение");

            foreach (var item in cp)
            {
                KeyValuePair<string, string> hash = new KeyValuePair<string, string>();

                try
                {
                    hash = cpMap.FirstOrDefault(x => x.Key.ToString().ToUpper() == item.id.ToUpper());
                }
                catch (Exception g)
                {
                    Console.WriteLine(g.Message + "\r" + g.StackTrace);
                }

                string hashadditional = "";

                try
                {
                    hashadditional = cpMapAdditional.FirstOrDefault(x => x.Key.ToString().ToUpper() == item.id.ToUpper()).Value;
                }
                catch (Exception g)
                {
                    Console.WriteLine(g.Message + "\r" + g.StackTrace);
                }

                try
                {
                    DataRow dr = dtb.NewRow();
                    dr["Типы места приготовления блюд"] = item.name;
                    dr["Время"] = item.normal;
                    dr["Время пик"] = item.peak;

                    try
                    {
                        dr["Где готовить"] = GetSectionName(hash.Value);

                    }
                    catch
                    {
                        dr["Где готовить"] = "По умолчанию";

                    }
                    try
                    {
                        dr["Дополнительное отделение"] = hashadditional;
                    }
                    catch
                    {

                    }



                    dtb.Rows.Add(dr);
                }
                catch (Exception g)
                {
                    Console.WriteLine(g.Message + "\r" + g.StackTrace);
                }

            }

            return dtb;
        }

        /// <summary>
        /// Builds a table with an order type column plus one column per distinct cash register
        /// agent, headed "agentName (agentId)", and writes each order type's point of sale name
        /// under its agent's column. Example: T1 mapped to point P1 whose agent is A with id 1, and
        /// T2 to P2 with agent B id 2, gives columns order type, "A (1)", "B (2)". Row T1 then has
        /// P1's name under "A (1)" and an empty "B (2)".
        /// </summary>
        public static DataTable getDataWithByOrderType(List<pointOfSale> pos, List<orderType> ot, Dictionary<string, string> fiscalSectionMap,
            Dictionary<string, string> cpMap, Dictionary<string, string> cpMapAdditional, IEnumerable<XElement> fiscalGroupOverrideByOrderTypeXML
            )
        {
            Dictionary<string, string> fisqalOverride = new Dictionary<string, string>();

            foreach (var itru in fiscalGroupOverrideByOrderTypeXML)
            {
                // Pairs each k with the i children of the v elements, in document order, giving
                // order type id -> point of sale id.
                fisqalOverride = itru.Elements("k").Zip(itru.Elements("v").Elements("i"), (k, s) => new
                {
                    xml1 = k,
                    xml2 = s
                }).ToDictionary(x => x.xml1.Value, x => x.xml2.Value);
            }

            DataTable dtb = new DataTable();


            dtb.Columns.Add("Тип заказа");

            foreach (var item in ot)
            {
                KeyValuePair<string, string> fisqalItem = new KeyValuePair<string, string>();

                try
                {
                    fisqalItem = fisqalOverride.FirstOrDefault(x => x.Key.ToString().ToUpper() == item.id.ToUpper());
                }
                catch (Exception i)
                {
                    Console.WriteLine(i.Message + "\r" + i.StackTrace);
                }

                pointOfSale Fisqal = new pointOfSale();

                try
                {
                    // A type with no override keeps the default pair, so Value.ToString() throws
                    // and Fisqal stays the new empty pointOfSale. A point id that matches nothing
                    // in pos sets Fisqal to null. In either case the agent steps below can fail,
                    // and their catches leave a row holding only the order type name.
                    Fisqal = pos.FirstOrDefault(x => x.id.ToString().ToUpper() == fisqalItem.Value.ToString().ToUpper());
                }
                catch (Exception k)
                {
                    Console.WriteLine(k.Message + "\r" + k.StackTrace);
                }

                try
                {
                    // Columns are added while rows are being built, so rows added earlier get
                    // empty cells in an agent column that appears later. The Contains check keeps
                    // a single column for each agent text.
                    if (!dtb.Columns.Contains(Fisqal.cashRegister.agentName + " (" + Fisqal.cashRegister.agentId + ")"))
                    {
                        dtb.Columns.Add(Fisqal.cashRegister.agentName + " (" + Fisqal.cashRegister.agentId + ")");
                    }
                }
                catch (Exception k)
                {
                    Console.WriteLine(k.Message + "\r" + k.StackTrace);
                }


                try
                {
                    DataRow dr = dtb.NewRow();
                    dr["Тип заказа"] = Res.braratroNames.getName(item.name);
                    try
                    {
                        // IndexOf returns -1 when the column was never added. Writing at index -1
                        // throws into the catch, so the row is still added without an agent cell.
                        int index = dtb.Columns.IndexOf(Fisqal.cashRegister.agentName + " (" + Fisqal.cashRegister.agentId + ")");

                        dr[index] = Fisqal.name;

                    }
                    catch (Exception j)
                    {
                        Console.WriteLine(j.Message + "\r" + j.StackTrace);
                    }

                    dtb.Rows.Add(dr);
                }
                catch (Exception l)
                {
                    Console.WriteLine(l.Message + "\r" + l.StackTrace);
                }


            }

            return dtb;
        }

        /// <summary>
        /// Combines the seven columns of getDataWithoutFisqal with the agent columns of
        /// getDataWithByOrderType. Each cooking place type row also carries its overriding point of
        /// sale name under that point's "agentName (agentId)" column.
        /// </summary>
        public static DataTable getDataWithFisqal(List<pointOfSale> pos, List<cookingPlaceType> cp, Dictionary<string, string> fiscalSectionMap,
            Dictionary<string, string> cpMap, Dictionary<string, string> cpMapAdditional, IEnumerable<XElement> fiscalGroupOverrideByCookingPlaceTypeXML)
        {
            Dictionary<string, string> fisqalOverride = new Dictionary<string, string>();

            foreach (var itru in fiscalGroupOverrideByCookingPlaceTypeXML)
            {
                // Gives cooking place type id -> point of sale id, pairing each k with the v/i
                // elements in document order.
                fisqalOverride = itru.Elements("k").Zip(itru.Elements("v").Elements("i"), (k, s) => new
                {
                    xml1 = k,
                    xml2 = s
                }).ToDictionary(x => x.xml1.Value, x => x.xml2.Value);
            }

            DataTable dtb = new DataTable();


            dtb.Columns.Add("Типы места приготовления блюд");
            dtb.Columns.Add("Время");
            dtb.Columns.Add("Время пик");
            dtb.Columns.Add("Где готовить");
            dtb.Columns.Add("Дополнительное отделение");
            dtb.Columns.Add("Секция фискального регистратора");
            dtb.Columns.Add("Комитент");

            foreach (var item in cp)
            {
                KeyValuePair<string, string> fisqalItem = new KeyValuePair<string, string>();

                try
                {
                    fisqalItem = fisqalOverride.FirstOrDefault(x => x.Key.ToString().ToUpper() == item.id.ToUpper());
                }
                catch (Exception m)
                {
                    Console.WriteLine(m.Message + "\r" + m.StackTrace);
                }

                KeyValuePair<string, string> hash = new KeyValuePair<string, string>();

                try
                {
                    hash = cpMap.FirstOrDefault(x => x.Key.ToString().ToUpper() == item.id.ToUpper());
                }
                catch (Exception n)
                {
                    Console.WriteLine(n.Message + "\r" + n.StackTrace);
                }

                string hashadditional = "";

                try
                {
                    hashadditional = cpMapAdditional.FirstOrDefault(x => x.Key.ToString().ToUpper() == item.id.ToUpper()).Value;
                }
                catch (Exception l)
                {
                    Console.WriteLine(l.Message + "\r" + l.StackTrace);
                }

                pointOfSale Fisqal = new pointOfSale();

                try
                {
                    // Resolves the override to a point of sale as in getDataWithByOrderType.
                    // Without a match the agent column and cell steps fail and are logged, and
                    // only the agent cell stays empty.
                    Fisqal = pos.FirstOrDefault(x => x.id.ToString().ToUpper() == fisqalItem.Value.ToString().ToUpper());
                }
                catch (Exception k)
                {
                    Console.WriteLine(k.Message + "\r" + k.StackTrace);
                }


                KeyValuePair<string, string> fisqal = new KeyValuePair<string, string>();

                try
                {
                    fisqal = fiscalSectionMap.FirstOrDefault(x => x.Key.ToString().ToUpper() == item.id.ToUpper());
                }
                catch (Exception g)
                {
                    Console.WriteLine(g.Message + "\r" + g.StackTrace);
                }

                try
                {
                    if (!dtb.Columns.Contains(Fisqal.cashRegister.agentName + " (" + Fisqal.cashRegister.agentId + ")"))
                    {
                        dtb.Columns.Add(Fisqal.cashRegister.agentName + " (" + Fisqal.cashRegister.agentId + ")");
                    }
                }
                catch (Exception k)
                {
                    Console.WriteLine(k.Message + "\r" + k.StackTrace);
                }


                try
                {
                    DataRow dr = dtb.NewRow();
                    dr["Типы места приготовления блюд"] = item.name;
                    dr["Время"] = item.normal;
                    dr["Время пик"] = item.peak;

                    // If the section lookup throws, the error is logged and the cell is left
                    // empty, so the row is still added with its agent cell.
                    try
                    {
                        dr["Где готовить"] = GetSectionName(hash.Value);
                    }
                    catch (Exception s)
                    {
                        Console.WriteLine(s.Message + "\r" + s.StackTrace);
                    }
                    dr["Дополнительное отделение"] = hashadditional;


                    dr["Секция фискального регистратора"] = fisqal.Value;
                    dr["Комитент"] = item.committent;
                    try
                    {
                        int index = dtb.Columns.IndexOf(Fisqal.cashRegister.agentName + " (" + Fisqal.cashRegister.agentId + ")");

                        dr[index] = Fisqal.name;

                    }
                    catch (Exception j)
                    {
                        Console.WriteLine(j.Message + "\r" + j.StackTrace);
                    }

                    dtb.Rows.Add(dr);
                }
                catch (Exception j)
                {
                    Console.WriteLine(j.Message + "\r" + j.StackTrace);
                }

            }

            return dtb;
        }

        /// <summary>
        /// Parses the given xml, reads the ids under pointsOfSale/i and loads each point of sale
        /// entity, then its cash register entity, then the register's agent entity. That makes up
        /// to three lookups per point. Missing fields fall back: the name to "null", isDefault to
        /// false, and the printer and conception to "".
        /// </summary>
        public static List<pointOfSale> GetFisqalsWithPointOfSale(string xml)
        {
            XDocument xmlProperties = XDocument.Parse(xml);
            List<pointOfSale> pos = new List<pointOfSale>();

            var orderSource = xmlProperties.Root.Elements("pointsOfSale").Elements("i");

            foreach (XElement source in orderSource)
            {
                pointOfSale pofs = new pointOfSale();

                // The element's full text is used as the point of sale id.
                string idCash = source.Value.ToString();

                // A point of sale with no entity row, or with xml that does not parse, is
                // skipped so the others still load.
                OrdersDB cash2;
                XElement xmldoc;
                try
                {
                    cash2 = SQLUsage.GetDatabase(@"SELECT * FROM Entities WHERE id like '%" + idCash.Replace("'", "''") + "%';", MainWindow.SQLConnectionClass).FirstOrDefault();
                    xmldoc = XDocument.Parse(cash2.xml).Root;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("GetFisqalsWithPointOfSale:" + ex.Message + "\r" + ex.StackTrace);
                    continue;
                }

                // The id is taken from the row that was found, not from the list entry.
                pofs.id = cash2.id;

                try
                {
                    pofs.name = xmldoc.Elements("name").Elements("val").FirstOrDefault().Value.ToString();
                }
                catch
                {
                    pofs.name = "null";
                }

                try
                {
                    // bool.Parse accepts only "True" or "False", in any case and with surrounding
                    // spaces allowed. Any other text, or a missing element, gives false.
                    pofs.isDefault = bool.Parse(xmldoc.Elements("isDefault").FirstOrDefault().Value.ToString());
                }
                catch
                {
                    pofs.isDefault = false;
                }

                try
                {
                    pofs.receiptPrinter = xmldoc.Elements("receiptPrinter").FirstOrDefault().Value.ToString();
                }
                catch
                {
                    pofs.receiptPrinter = "";
                }

                try
                {
                    pofs.conception = xmldoc.Elements("conception").FirstOrDefault().Value.ToString();
                }
                catch
                {
                    pofs.conception = "";
                }

                // If the register id is missing, or its row or xml is bad, the whole block is
                // logged and pofs.cashRegister is never assigned. The point is still added below.
                try
                {
                    cashRegister cf = new cashRegister();

                    string idActualCashReg = xmldoc.Elements("cashRegister").FirstOrDefault().Value.ToString();
                    var xmlCashReg = SQLUsage.GetDatabase(@"SELECT * FROM Entities WHERE id like '%" + idActualCashReg.Replace("'", "''") + "%';", MainWindow.SQLConnectionClass).FirstOrDefault();
                    var realCashReg = XDocument.Parse(xmlCashReg.xml).Root;

                    cf.id = xmlCashReg.id;

                    try
                    {
                        cf.name = realCashReg.Elements("name").Elements("val").FirstOrDefault().Value.ToString();
                    }
                    catch (Exception k)
                    {
                        Console.WriteLine(k.Message + "\r" + k.StackTrace);
                    }

                    try
                    {
                        cf.number = realCashReg.Elements("number").FirstOrDefault().Value.ToString();
                    }
                    catch (Exception k)
                    {
                        Console.WriteLine(k.Message + "\r" + k.StackTrace);
                    }

                    // agentId is set before the agent row is read, so a failed agent lookup keeps
                    // the id but leaves agentName unset. The getData… methods build the agent
                    // column header from these two fields.
                    try
                    {
                        cf.agentId = realCashReg.Elements("agentId").FirstOrDefault().Value.ToString();

                        string agentname = SQLUsage.GetDatabase(@"SELECT * FROM Entities WHERE id like '%" + cf.agentId.Replace("'", "''") + "%';", MainWindow.SQLConnectionClass).FirstOrDefault().xml;

                        XDocument agnd = XDocument.Parse(agentname);

                        cf.agentName = agnd.Root.Elements("name").Elements("val").FirstOrDefault().Value.ToString();
                    }
                    catch (Exception k)
                    {
                        Console.WriteLine(k.Message + "\r" + k.StackTrace);
                    }

                    pofs.cashRegister = cf;


                }
                catch (Exception k)
                {
                    Console.WriteLine(k.Message + "\r" + k.StackTrace);
                }

                pos.Add(pofs);


            }

            return pos;
        }

        /// <summary>
        /// Loads every order type entity as an id and a name mapped through getName. The catch sits
        /// outside the loop, so the first row that fails to parse or lacks a name ends the load,
        /// and only the types read before it are returned.
        /// </summary>
        public static List<orderType> GetOrderType()
        {
            List<orderType> otl = new List<orderType>();

            try
            {
                string sql = @"SELECT * FROM Entities WHERE Type = 'Resto.CashServer.Data.Entities.CashServerEntities.OrderType';";

                var response = SQLUsage.GetDatabase(sql, MainWindow.SQLConnectionClass);
                foreach (var item in response)
                {
                    XDocument x = XDocument.Parse(item.xml);

                    string name = x.Root.Elements("name").FirstOrDefault().Value.ToString();


                    orderType ot = new orderType() { id = item.id, name = Res.braratroNames.getName(name) };
                    otl.Add(ot);
                }
            }
            catch
            {
            }

            return otl;
        }

        /// <summary>
        /// Loads every cooking place type with normal and peak times and the committent name. A
        /// type without cookingTime, or without one of its times, gets "" for that time.
        /// </summary>
        public static List<cookingPlaceType> GetCookingPlaces()
        {
            List<cookingPlaceType> otl = new List<cookingPlaceType>();

            // As in GetOrderType, one failing row stops the loop, and the list holds only the
            // types read before it.
            try
            {
                string sql = @"SELECT * FROM Entities WHERE Type = 'Resto.CashServer.Data.CookingPlaceType';";

                var response = SQLUsage.GetDatabase(sql, MainWindow.SQLConnectionClass);

                foreach (var item in response)
                {
                    XDocument x = XDocument.Parse(item.xml);

                    string name = Res.braratroNames.getName(x.Root.Elements("name").FirstOrDefault().Value.ToString());
                    XElement cookingTimeXML = x.Root.Element("cookingTime");
                    string normal = (string)cookingTimeXML?.Element("normal") ?? "";
                    string peak = (string)cookingTimeXML?.Element("peak") ?? "";

                    string committentId = "";
                    string committent = "";


                    // A missing committent element throws before the query, leaving both
                    // committent fields ""; the type is still added.
                    try
                    {
                        committentId = x.Root.Elements("committent").FirstOrDefault().Value.ToString();
                        committent = SQLUsage.RunAndReturn(@"SELECT NameValue FROM Users WHERE id like '%" + committentId.Replace("'", "''") + "%';", MainWindow.SQLConnectionClass);
                    }
                    catch (Exception m)
                    {
                        Console.WriteLine(m.Message + "\r" + m.StackTrace);
                    }


                    cookingPlaceType cpt = new cookingPlaceType()
                    {
                        id = item.id,
                        name = name,
                        peak = peak,
                        committent = committent,
                        committentId = committentId,
                        normal = normal
                    };

                    otl.Add(cpt);
                }

            }
            catch
            {
            }

            return otl;
        }

        /// <summary>
        /// Reads a two-level k/v map. Outer keys are cooking place type ids, and each outer v holds
        /// an inner k/v map of order type id to tax system; one taxSettings is added per inner
        /// pair. Example: outer k=C with a v holding k=O and v=S gives CookingPlaceType C,
        /// OrderType O and taxSystem S.
        /// </summary>
        public static List<taxSettings> taxSettingsCookingPlaceAndOrderType(IEnumerable<XElement> xml)
        {
            List<taxSettings> list = new List<taxSettings>();

            try
            {
             
                foreach (var itr in xml)
                {
                    // A repeated key at either level makes ToDictionary throw. The outer catch
                    // then returns the settings added up to that point.
                    foreach (var itr2 in itr.Elements("k").Zip(itr.Elements("v"), (k, s) => new
                    {
                        xml1 = k,
                        xml2 = s
                    }).ToDictionary(x => x.xml1.Value, x => x.xml2))
                    {
                        foreach (var itr1 in itr2.Value.Elements("k").Zip(itr2.Value.Elements("v"), (k, s) => new
                        {
                            xml1 = k,
                            xml2 = s
                        }).ToDictionary(x => x.xml1.Value, x => x.xml2.Value))
                        {
                            taxSettings ts = new taxSettings();
                            ts.CookingPlaceType = itr2.Key;
                            ts.OrderType = itr1.Key;
                            ts.taxSystem = itr1.Value;
                            list.Add(ts);
                        }

                    }

                }
            }
            catch
            {

            }

            return list;
        }

        /// <summary>
        /// Each k/v pair becomes a taxSettings with CookingPlaceType from k and taxSystem from v's
        /// text, and OrderType left unset. A repeated k stops the parse and returns what was added
        /// before it.
        /// </summary>
        public static List<taxSettings> taxSettingsCookingPlace(IEnumerable<XElement> xml)
        {
            List<taxSettings> list = new List<taxSettings>();

            try
            {
            
                foreach (var itr in xml)
                {
                    foreach (var itr2 in itr.Elements("k").Zip(itr.Elements("v"), (k, s) => new
                    {
                        xml1 = k,
                        xml2 = s
                    }).ToDictionary(x => x.xml1.Value, x => x.xml2.Value))
                    {
                        taxSettings ts = new taxSettings();
                        ts.CookingPlaceType = itr2.Key;
                        ts.taxSystem = itr2.Value;
                        list.Add(ts);
                    }

                }
            }
            catch
            {
            }


            return list;
        }

        /// <summary>
        /// Works like taxSettingsCookingPlace, except the key fills OrderType and CookingPlaceType
        /// is left unset.
        /// </summary>
        public static List<taxSettings> taxSettingsOrderType(IEnumerable<XElement> xml)
        {
            List<taxSettings> list = new List<taxSettings>();

            try
            {
            
                foreach (var itr in xml)
                {
                    foreach (var itr2 in itr.Elements("k").Zip(itr.Elements("v"), (k, s) => new
                    {
                        xml1 = k,
                        xml2 = s
                    }).ToDictionary(x => x.xml1.Value, x => x.xml2.Value))
                    {
                        taxSettings ts = new taxSettings();
                        ts.OrderType = itr2.Key;
                        ts.taxSystem = itr2.Value;
                        list.Add(ts);
                    }

                }
            }
            catch
            {
            }


            return list;
        }
    }
}
