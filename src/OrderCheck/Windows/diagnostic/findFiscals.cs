/*
 * Works out which cafe session an order should belong to, and returns its id in lower case or
 * null. run reads the order's restaurant section, first cooking place type, order type and
 * terminal ids from the order xml. It finds the matching group entity and loads that group's
 * points of sale together with their cash registers. The terminal's agent narrows those points of
 * sale to the cash registers tied to it, and the group's allowFiscalGroupOverride value decides
 * whether an override map or the default point of sale makes the choice. Each path ends by looking
 * up the CafeSession row whose xml mentions the chosen cash register, and getOpenedCafeSessionId
 * is the last fallback when nothing is found.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace OrderCheck.Windows.diagnostic
{
    class findFiscals
    {
        /// <summary>
        /// Every lookup goes through MainWindow.SQLConnectionClass. A field read from orderXML is
        /// null when its tag is missing or the xml does not parse; a null value adds nothing to a
        /// LIKE pattern, so that condition then matches any xml.
        /// </summary>
        public static string run(string orderXML)
        {
            string orderType = fixCafeSession.GetOrderType(orderXML);
            string cookingPlace = fixCafeSession.GetFirstCookingPlaceType(orderXML);
            string restaurantSection = fixCafeSession.GetRestaurantSection(orderXML); 
            string ownerTerminalId = fixCafeSession.GetOwnerTerminalId(orderXML); 
            string lastChangedTerminalId = fixCafeSession.GetLastChangedTerminalId(orderXML);

            // The group is found by substring match: its xml must contain both the restaurant
            // section id and the cooking place type value, and only Group entities are considered.
            string GroupXML = SQLUsage.getText("SELECT xml FROM Entities WHERE xml LIKE '%" 
                + fixCafeSession.EscapeSql(restaurantSection) + "%' AND xml LIKE '%" 
                + fixCafeSession.EscapeSql(cookingPlace) + "%' AND Type = 'Resto.CashServer.Data.Group'", MainWindow.SQLConnectionClass);

            // Read from the group's root element. When it is null or any value other than the
            // three named cases, the switch below falls to its default branch.
            string allowFiscalGroupOverride = fixCafeSession.GetRootItem(GroupXML, "allowFiscalGroupOverride");

            // GetPointsOfSaleIds lists the ids under the group's pointsOfSale element, and
            // GenerateSql turns them into one IN query over PointOfSale entities.
            ObservableCollection<OrdersDB> pointsOfSalesIds = SQLUsage.GetDatabase(
                fixCafeSession.GenerateSql(
                    fixCafeSession.GetPointsOfSaleIds(GroupXML)
                ), MainWindow.SQLConnectionClass);

            List<cashReg> pointsOfSale = new List<cashReg>();
            foreach (var item in pointsOfSalesIds)
            {
                string cashRegister = fixCafeSession.GetRootItem(item.xml, "cashRegister");
                // bool.Parse throws when isDefault is missing or is not true/false, and that
                // exception leaves run to its caller.
                string isDefault = fixCafeSession.GetRootItem(item.xml, "isDefault");
                pointsOfSale.Add(new cashReg
                {
                    pointOfSale = item.id,
                    cashRegister = cashRegister,
                    isDefault = bool.Parse(isDefault)
                });
            }

            // getting agent id
            string agentId = getAgentId(ownerTerminalId, lastChangedTerminalId);

            // try to get one point of sale
            string sessionId = "";
            // agentId is null when the terminal row or its agentId tag is not found. In that case
            // the narrowing by agent is skipped, and the default choice is made from all of the
            // group's points of sale.
            if (agentId != null)
            {
                // Keeps only the points of sale whose cash register is among the CashRegister
                // entities mentioning this agent. The list may be empty, and getDefaultSessionId
                // then returns null.
                List<cashReg> pointsOfSaleFull = getPointOfSale(pointsOfSale, agentId);

                switch (allowFiscalGroupOverride)
                {
                    case "UNSPECIFIED":
                        sessionId = getDefaultSessionId(pointsOfSaleFull);
                        logs.Write("UNSPECIFIED, sessionId = " + sessionId, "");
                        break;
                    case "COOKING_PLACE_TYPE":
                        // GetFiscalGroupOverride looks the key up in the cooking-place-type map
                        // first and then in the order-type map, and returns the PointOfSale ids
                        // listed for it.
                        List<string> cookingPlaceTypes = fixCafeSession.GetFiscalGroupOverride(GroupXML, cookingPlace);
                        if (cookingPlaceTypes != null)
                        {
                            // Only the first listed point of sale is used.
                            sessionId = getSessionIdFromPos(cookingPlaceTypes.First());
                            logs.Write("COOKING_PLACE_TYPE != null, sessionId = " + sessionId, "");
                        }
                        else
                        {
                            sessionId = getDefaultSessionId(pointsOfSaleFull);
                            logs.Write("COOKING_PLACE_TYPE == null, sessionId = " + sessionId, "");
                        }
                        break;
                    case "ORDER_TYPE":
                        // Same lookup as the branch above but keyed by the order type; the
                        // fallback to the default point of sale mirrors the cooking place branch.
                        List<string> orderTypeIds = fixCafeSession.GetFiscalGroupOverride(GroupXML, orderType);
                        if (orderTypeIds != null)
                        {
                            sessionId = getSessionIdFromPos(orderTypeIds.First());
                            logs.Write("ORDER_TYPE != null, sessionId = " + sessionId, "");
                        }
                        else
                        {
                            sessionId = getDefaultSessionId(pointsOfSaleFull);
                            logs.Write("ORDER_TYPE == null, sessionId = " + sessionId, "");
                        }
                        break;
                    default:
                        sessionId = getDefaultSessionId(pointsOfSaleFull);
                        logs.Write("DEFAULT, sessionId = " + sessionId, "");
                        break;
                }
            }
            else
            {
                sessionId = getDefaultSessionId(pointsOfSale);
            }

            // Reached with an empty id when the chosen cash register has no CafeSession row, so
            // any open session is tried instead.
            if (string.IsNullOrEmpty(sessionId))
            {
                sessionId = getOpenedCafeSessionId();
            }

            // Lower-cased so callers store and compare one form; null stays null.
            return sessionId?.ToLower();
        }

        /// <summary>
        /// Two lookups: the PointOfSale entity whose id contains pos gives its cashRegister, and
        /// the CafeSession whose xml contains that cash register id gives the result.
        /// </summary>
        public static string getSessionIdFromPos(string pos)
        {
            string cashRegister = fixCafeSession.GetRootItem(SQLUsage.getText("SELECT xml FROM Entities WHERE id LIKE '%" + fixCafeSession.EscapeSql(pos) + "%' AND type = 'Resto.CashServer.Data.PointOfSale';", MainWindow.SQLConnectionClass), "cashRegister");
            return SQLUsage.getText("SELECT id FROM FrontEntities WHERE xml LIKE '%" + fixCafeSession.EscapeSql(cashRegister) + "%' AND type = 'Resto.CashServer.Data.CafeSession'", MainWindow.SQLConnectionClass);
        }

        /// <summary>
        /// Walks every CafeSession row and returns the first whose cash register has a non-deleted
        /// default point of sale. If none qualifies, it returns the first row's id. It returns null
        /// when there are no rows or when any step throws before the first id is stored, since the
        /// catch is empty.
        /// </summary>
        public static string getOpenedCafeSessionId()
        {
            string returnable = null;
            try
            {
                ObservableCollection<OrdersDB> cashSessions = SQLUsage.GetDatabase("SELECT * FROM FrontEntities WHERE type = 'Resto.CashServer.Data.CafeSession'", MainWindow.SQLConnectionClass);
                if (cashSessions != null)
                {
                    if (cashSessions.Count > 0)
                    {
                        int i = 0; 
                        foreach (OrdersDB item in cashSessions)
                        {
                            string cashRegister = fixCafeSession.GetRootItem(item.xml, "cashRegister");
                            // Remembers the first session as the fallback result before any point
                            // of sale check runs.
                            if (i == 0)
                            {
                                returnable = item.id;
                                i++;
                            }
                            // A deleted point of sale (xml holding <deleted>true) is excluded.
                            string checkPoint = SQLUsage.getText(
                                "SELECT * FROM Entities WHERE xml LIKE '%" + fixCafeSession.EscapeSql(cashRegister) + "%' AND type = 'Resto.CashServer.Data.PointOfSale' AND xml NOT LIKE '%<deleted>true%' AND xml LIKE '%<isDefault>true%'",
                                MainWindow.SQLConnectionClass);
                            if (!string.IsNullOrEmpty(checkPoint))
                            {
                                return item.id;
                            }
                        }
                    }
                }
            }
            catch
            { }
            return returnable;
        }
        
        /// <summary>
        /// Chooses one cash register and returns the id of the CafeSession whose xml contains it.
        /// One entry is used as is; with more entries the first marked default wins, else the first
        /// entry; with none the result is null. Example: [A not default, B default] picks B; [A, C
        /// both not default] picks A.
        /// </summary>
        public static string getDefaultSessionId(List<cashReg> list)
        {
            cashReg cashReg = null;
            if (list.Count == 1)
            {
                cashReg = list.First();
            }
            else
            if (list.Count > 1)
            {
                // get default
                cashReg = list.FirstOrDefault(x => x.isDefault);
                if (cashReg == null)
                {
                    cashReg = list.FirstOrDefault(x => !x.isDefault);
                }
            }
            else
            {
                return null;
            }
            return SQLUsage.getText("SELECT id FROM FrontEntities WHERE xml LIKE '%" + fixCafeSession.EscapeSql(cashReg.cashRegister) + "%' AND type = 'Resto.CashServer.Data.CafeSession'", MainWindow.SQLConnectionClass);
        }

        /// <summary>
        /// The owner terminal wins over the last-changed terminal. The chosen id is matched by
        /// substring against Terminal entity ids, and the agentId tag of that entity's root is
        /// returned, or null.
        /// </summary>
        public static string getAgentId(string ownerTerminalId, string lastChangeTerminalId)
        {
            string id = null;
            if (!string.IsNullOrEmpty(ownerTerminalId))
            {
                id = ownerTerminalId;
            }
            else
            if (!string.IsNullOrEmpty(lastChangeTerminalId))
            {
                id = lastChangeTerminalId;
            }
            return fixCafeSession.GetRootItem(SQLUsage.getText("SELECT xml FROM Entities WHERE id LIKE '%" + fixCafeSession.EscapeSql(id) + "%' AND type = 'Resto.CashServer.Data.Terminal';", MainWindow.SQLConnectionClass), "agentId");
        }

        /// <summary>
        /// Pairs each point of sale with the CashRegister entities whose xml mentions agentId,
        /// comparing cash register ids case-insensitively. Points of sale without a cash register
        /// are skipped. Any exception is logged, and whatever was collected up to then is returned.
        /// </summary>
        public static List<cashReg> getPointOfSale(List<cashReg> cashRegisterIds, string agentId)
        {
            List<cashReg> returnable = new List<cashReg>();
            try
            { 
                ObservableCollection<OrdersDB> cashRegisters = SQLUsage.GetDatabase("SELECT * FROM Entities WHERE xml LIKE '%" + fixCafeSession.EscapeSql(agentId) + "%' AND type = 'Resto.CashServer.Data.CashRegister';",
                    MainWindow.SQLConnectionClass);
                foreach (var cashRegisterId in cashRegisterIds)
                {
                    foreach(var cashRegisterDB in cashRegisters)
                    {
                        // Both sides are lower-cased, so ids that differ only in letter case still
                        // match.
                        if (cashRegisterId.cashRegister != null && cashRegisterId.cashRegister.ToLower() == cashRegisterDB.id.ToLower())
                        {
                            cashReg add = new cashReg
                            {
                                agentId = agentId,
                                cashRegister = cashRegisterId.cashRegister,
                                pointOfSale = cashRegisterId.pointOfSale,
                                isDefault = cashRegisterId.isDefault
                            };
                            returnable.Add(add);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                logs.Write("getPointOfSale: " + ex.Message + "\r" + ex.StackTrace, "");
            }
            return returnable;
        }

        /// <summary>
        /// Carries one point of sale through the selection; agentId is filled only by
        /// getPointOfSale.
        /// </summary>
        public class cashReg
        {
            public string agentId { get; set; }
            public string pointOfSale { get; set; }
            public string cashRegister { get; set; }
            public bool isDefault { get; set; }

        }
    }
}
