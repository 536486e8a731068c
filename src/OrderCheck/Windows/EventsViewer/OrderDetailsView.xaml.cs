/*
 * Builds and shows one order's receipt from several local SQLite-style databases through ADO.NET
 * interfaces, and lets the user copy it as plain text. GetOrderVisualization reads the order
 * header, pay-in/out rows and sold items from the events connection. It resolves product, user,
 * order-type and cash-register names from the optional entities connection, and finds transactions
 * by scanning candidate transaction files through the log manager. The result is an
 * OrderFullDetails that the view uses as its DataContext. ApplyLocalization and the Loaded handler
 * swap label texts and binding format strings from the shared language object, and
 * CopyReceipt_Click renders the bound details with those same formats.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using OrderCheck.Windows.EventsViewer;

namespace OrderCheck.Windows.EventsViewer
{
    public partial class OrderDetailsView : UserControl
    {
        public OrderDetailsView()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the named elements exist; it can also be called
            // again later to re-apply a changed language.
            ApplyLocalization(); 
        }

        public void ApplyLocalization()
        {
            // A null language object leaves every label and format exactly as declared in the
            // XAML.
            var lang = OrderCheck.VM._dataContext.lang;
            if (lang == null) return;

            this.Name_OrderDetailsView_TextBlock_108.Text = lang.od_ReceiptTitle;
            this.Name_OrderDetailsView_TextBlock_114.Text = lang.od_DishName;
            this.HeaderAmount.Text = lang.od_Amount;
            this.HeaderSum.Text = lang.od_Sum;

            // These blocks show bound values, so their text comes from the binding's StringFormat
            // rather than from a plain Text assignment.
            UpdateBindingFormat(this.Name_OrderDetailsView_TextBlock_109, lang.od_OrderNumFormat);
            UpdateBindingFormat(this.Name_OrderDetailsView_TextBlock_110, lang.od_WaiterFormat);
            UpdateBindingFormat(this.Name_OrderDetailsView_TextBlock_111, lang.od_CashierFormat);

            this.Name_OrderDetailsView_TextBlock_116.Text = lang.od_DiscountTotal;
            this.Name_OrderDetailsView_TextBlock_118.Text = lang.od_TotalToPay;
            
            UpdateBindingFormat(this.TbOpenTime, lang.od_OpenTimeFormat);
            UpdateBindingFormat(this.TbBillTime, lang.od_BillTimeFormat);
            UpdateBindingFormat(this.TbCloseTime, lang.od_CloseTimeFormat);
            
            UpdateBindingFormat(this.Name_OrderDetailsView_TextBlock_122, lang.od_FiscalReceiptFormat);
            UpdateBindingFormat(this.Name_OrderDetailsView_TextBlock_123, lang.od_GuestFormat);
            UpdateBindingFormat(this.Name_OrderDetailsView_TextBlock_124, lang.od_PhoneFormat);
            
            this.Name_OrderDetailsView_Button_126.Content = lang.od_CopyReceiptBtn;
        }

        /// <summary>
        /// Elements inside a data template have no generated field, so they are matched by Name as
        /// each generated instance loads. Every list row therefore gets its own call.
        /// </summary>
        private void DataTemplateTextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            var tb = sender as TextBlock;
            if (tb != null)
            {
                var lang = OrderCheck.VM._dataContext.lang;
                if (lang != null)
                {
                    // Only this template block takes a localized format; any other TextBlock wired
                    // to this handler is left untouched.
                    if (tb.Name == "Name_OrderDetailsView_TextBlock_115")
                    {
                        UpdateBindingFormat(tb, lang.od_DiscountItemFormat);
                    }
                }
            }
        }

        /// <summary>
        /// A WPF Binding cannot be modified once it is in use, so the format is changed by building
        /// a new Binding and replacing the old one. If the block has no binding on Text, nothing
        /// happens.
        /// </summary>
        private void UpdateBindingFormat(TextBlock textBlock, string newFormat)
        {
            var expr = System.Windows.Data.BindingOperations.GetBindingExpression(textBlock, TextBlock.TextProperty);
            if (expr != null)
            {
                var oldBinding = expr.ParentBinding;
                // Only the path string, mode, update trigger, converter settings and one source
                // kind carry over to the new binding; any other setting on the old binding is not
                // copied.
                var newBinding = new System.Windows.Data.Binding(oldBinding.Path.Path)
                {
                    Mode = oldBinding.Mode,
                    UpdateSourceTrigger = oldBinding.UpdateSourceTrigger,
                    StringFormat = newFormat,
                    Converter = oldBinding.Converter,
                    ConverterParameter = oldBinding.ConverterParameter,
                    ConverterCulture = oldBinding.ConverterCulture
                };

                // WPF allows only one of ElementName, RelativeSource and Source on a binding, so
                // the first one set wins. If none is set, the new binding resolves against the
                // DataContext like the old one.
                if (oldBinding.ElementName != null) newBinding.ElementName = oldBinding.ElementName;
                else if (oldBinding.RelativeSource != null) newBinding.RelativeSource = oldBinding.RelativeSource;
                else if (oldBinding.Source != null) newBinding.Source = oldBinding.Source;

                // Setting the new binding replaces the old expression, and the text updates with
                // the new format.
                System.Windows.Data.BindingOperations.SetBinding(textBlock, TextBlock.TextProperty, newBinding);
            }
        }

        /// <summary>
        /// Returns 0 when the column is missing, when its value is DB null, or when the value
        /// cannot be converted to decimal. This lets callers treat absent sums as zero.
        /// </summary>
        private decimal GetSafeDecimal(IDataReader reader, string columnName)
        {
            try
            {
                int ordinal = reader.GetOrdinal(columnName);
                if (reader.IsDBNull(ordinal)) return 0m;
                return Convert.ToDecimal(reader[ordinal]);
            }
            catch { return 0m; }
        }

        /// <summary>
        /// Fills details in a fixed order: header, pay-in/out rows, product names, name lookups,
        /// transactions, sold items, and finally the recomputed discount total. eventsConn must
        /// already be open. entitiesConn, origEventsPath and liveTransFile are optional and only
        /// enrich the result.
        /// </summary>
        public OrderFullDetails GetOrderVisualization(
            string orderId, 
            IDbConnection eventsConn, 
            List<DbFileSource> potentialTransFiles, 
            OrderCheck.Windows.EventsViewer.LogViewerApp.LogManager manager, 
            IDbConnection entitiesConn = null, 
            string origEventsPath = null, 
            DbFileSource liveTransFile = null)
        {
            var lang = OrderCheck.VM._dataContext.lang;
            var details = new OrderFullDetails { OrderId = orderId };
            // Each localized text falls back to a built-in text when the language object or its
            // entry is null.
            details.NotFoundText = lang?.oi_NotFound ?? "НЕ НАЙДЕН";
            
            details.EventsSourcePath = origEventsPath ?? lang?.oi_UnknownLiveFile ?? "Неизвестно / Живой файл";
            details.OriginalEventsArchive = origEventsPath;
            
            // This stays the not-found text unless a transaction file later yields a matching row.
            details.TransactionsSourcePath = details.NotFoundText;

            using (var cmd = eventsConn.CreateCommand())
            {
                cmd.CommandText = "SELECT * FROM OrderPaymentEvents WHERE OrderId = @id";
                var pId = cmd.CreateParameter(); pId.ParameterName = "@id"; pId.Value = orderId;
                cmd.Parameters.Add(pId);

                // Only the first matching row is read. If no row exists, the header fields keep
                // their defaults and the later queries still run.
                using (var reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        details.OrderNum = reader["OrderNum"]?.ToString();
                        details.OpenTime = Convert.ToDateTime(reader["OpenTime"]);
                        details.CloseTime = Convert.ToDateTime(reader["CloseTime"]);
                        details.CashRegisterId = reader["CashRegister"]?.ToString();
                        details.SessionId = reader["SessionId"]?.ToString();
                        // IsDeleted equal to 1 marks the order as deleted; any other value shows
                        // it as closed.
                        details.OrderStatus = Convert.ToInt32(reader["IsDeleted"]) == 1 ? (lang?.oi_Deleted ?? "УДАЛЕН") : (lang?.oi_Closed ?? "ЗАКРЫТ");
                        
                        details.OrderType = reader["OrderTypeId"]?.ToString();
                        // The raw type id doubles as the display name until the entities lookup
                        // below replaces it.
                        details.OrderTypeName = details.OrderType; 
                        string discountXml = reader["DiscountString"]?.ToString();

                        // Each optional column is read in its own try, so a missing column or a
                        // failed conversion leaves only that field unset. BillTime, for example,
                        // then stays without a value and is skipped when copying.
                        try { details.WaiterName = reader["Waiter"]?.ToString(); } catch { }
                        try { details.CashierName = reader["Cashier"]?.ToString(); } catch { }
                        try { details.BillTime = Convert.ToDateTime(reader["PrintBillTime"]); } catch { }
                        try { details.Comment = reader["Comment"]?.ToString(); } catch { }
                        try { details.GuestName = reader["CustomerName"]?.ToString(); } catch { }
                        try { details.GuestPhone = reader["CustomerPhone"]?.ToString(); } catch { }
                        
                        // If the flag cannot be read, the text defaults to the localized "no".
                        try { 
                            details.IsDelivery = Convert.ToInt32(reader["IsDelivery"]) == 1; 
                            details.IsDeliveryText = details.IsDelivery ? (lang?.oi_Yes ?? "Да") : (lang?.oi_No ?? "Нет");
                        } catch {
                            details.IsDeliveryText = lang?.oi_No ?? "Нет";
                        }

                        try
                        {
                            string fcXml = reader["FiscalChequeNumbersString"]?.ToString();
                            if (!string.IsNullOrEmpty(fcXml))
                            {
                                // The stored string is HTML-encoded markup. After decoding, the
                                // first i element's text, trimmed, becomes the fiscal receipt
                                // number.
                                var decodedFc = WebUtility.HtmlDecode(fcXml);
                                var fcMatch = Regex.Match(decodedFc, @"<i>(.*?)</i>");
                                if (fcMatch.Success) details.FiscalReceiptNumber = fcMatch.Groups[1].Value.Trim();
                            }
                        }
                        catch { }

                        if (!string.IsNullOrEmpty(discountXml))
                        {
                            try
                            {
                                var decodedXml = System.Net.WebUtility.HtmlDecode(discountXml); 
                                // Each i element that carries a cls attribute is treated as one
                                // discount. Singleline lets an element span line breaks, and the
                                // lazy match stops at the first closing tag.
                                var discMatches = Regex.Matches(decodedXml, @"<i\s+cls=.*?</i>", RegexOptions.Singleline);
                                
                                foreach (Match match in discMatches)
                                {
                                    var disc = new AppliedDiscount();
                                    var nameMatch = Regex.Match(match.Value, @"<name>(.*?)</name>");
                                    // The name falls back to the localized auto-discount text when
                                    // no name element exists.
                                    disc.Name = nameMatch.Success ? nameMatch.Value.Replace("<name>", "").Replace("</name>", "").Trim() : (lang?.oi_AutoDiscount ?? "Авто-скидка");
                                    
                                    var idMatch = Regex.Match(match.Value, @"<id>(.*?)</id>");
                                    disc.CampaignId = idMatch.Success ? idMatch.Groups[1].Value : "";
                                    
                                    var typeMatch = Regex.Match(match.Value, @"<type>(.*?)</type>");
                                    disc.TypeId = typeMatch.Success ? typeMatch.Groups[1].Value : "";
                                    
                                    // Entries with neither a campaign id nor a type id are
                                    // dropped, so a bare name alone does not make a discount.
                                    if (!string.IsNullOrEmpty(disc.CampaignId) || !string.IsNullOrEmpty(disc.TypeId))
                                    {
                                        details.AppliedDiscounts.Add(disc);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // A parsing failure keeps any discounts already added and only
                                // writes a console message.
                                Console.WriteLine("Ошибка парсинга скидок: " + ex.Message);
                            }
                        }

                        // TotalSum is the after-discount order sum. DiscountSum read here is
                        // replaced at the end by the sum of item discounts.
                        details.TotalSum = GetSafeDecimal(reader, "OrderSumAfterDiscount");
                        details.PrepaySum = GetSafeDecimal(reader, "SumPrepay"); 
                        details.DiscountSum = GetSafeDecimal(reader, "DiscountSum");

                        decimal cashSum = GetSafeDecimal(reader, "SumCash");
                        decimal cardSum = GetSafeDecimal(reader, "SumCard");

                        // A payment line is added only for a positive sum, so zero or missing cash
                        // or card amounts produce no entry.
                        if (cashSum > 0) details.Payments.Add(new PaymentDetail { Type = lang?.oi_Cash ?? "Наличные", Sum = cashSum});
                        if (cardSum > 0) details.Payments.Add(new PaymentDetail { Type = lang?.oi_Card ?? "Карта", Sum = cardSum});
                    }
                }
            }

            // Every pay-in/out row for the order is collected. There is no try here, so a null sum
            // or a failed conversion ends the whole call with an exception.
            using (var cmd = eventsConn.CreateCommand())
            {
                cmd.CommandText = "SELECT Id, PayInOutType, PaymentSum FROM PayInOutEvents WHERE OrderId = @id";
                cmd.Parameters.Add(CreateParam(cmd, "@id", orderId));
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        details.Prepayments.Add(new TechnicalInfo {
                            Id = reader["Id"].ToString(),
                            Name = reader["PayInOutType"].ToString(),
                            Sum = Convert.ToDecimal(reader["PaymentSum"])
                        });
                    }
                }
            }

            // Keys are lowercased so that item dish ids, which are also lowercased below, match
            // regardless of case. A duplicate id keeps the last name read.
            Dictionary<string, string> productNames = new Dictionary<string, string>();
            // A failing product query leaves the map empty, and items then show their raw ids.
            try
            {
                if (entitiesConn != null)
                {
                    using (var cmd = entitiesConn.CreateCommand())
                    {
                        cmd.CommandText = "SELECT Id, NameValue FROM Products";
                        using (var reader = cmd.ExecuteReader())
                        {
                            while (reader.Read()) { productNames[reader["Id"].ToString().ToLower()] = reader["NameValue"].ToString(); }
                        }
                    }
                }
            } catch { }

            // All lookups below run only with an entities connection and a known cash register id.
            // Without a register id, even the waiter, cashier and order-type names stay as raw
            // ids.
            if (entitiesConn != null)
            {
                if (!string.IsNullOrEmpty(details.CashRegisterId))
                {
                    if (!string.IsNullOrEmpty(details.OrderType))
                    {
                        try
                        {
                            using (var cmd = entitiesConn.CreateCommand())
                            {
                                // The entity Xml is searched for the first name or friendlyName
                                // element directly wrapping a val element. Whitespace between the
                                // two tags is allowed, and Singleline lets the value span lines.
                                cmd.CommandText = "SELECT Xml FROM Entities WHERE Id = @id";
                                var param = cmd.CreateParameter(); param.ParameterName = "@id"; param.Value = details.OrderType;
                                cmd.Parameters.Add(param);
                                var res = cmd.ExecuteScalar();
                                if (res != null)
                                {
                                    var m = Regex.Match(res.ToString(), @"<(?:name|friendlyName)>\s*<val>(.*?)</val>", RegexOptions.Singleline);
                                    if (m.Success) details.OrderTypeName = m.Groups[1].Value.Trim();
                                }
                            }
                        }
                        catch { }
                    }

                    // The Waiter column holds a user key. When the Users table has a row for it,
                    // the key is replaced by that user's name; otherwise the raw value stays.
                    try
                    {
                        if (!string.IsNullOrEmpty(details.WaiterName))
                        {
                            using (var cmd = entitiesConn.CreateCommand())
                            {
                                cmd.CommandText = "SELECT NameValue FROM Users WHERE Id = @id";
                                var param = cmd.CreateParameter(); param.ParameterName = "@id"; param.Value = details.WaiterName;
                                cmd.Parameters.Add(param);
                                var res = cmd.ExecuteScalar();
                                if (res != null) details.WaiterName = res.ToString();
                            }
                        }
                    }
                    catch { }

                    try
                    {
                        // Same lookup as for the waiter, applied to the cashier key.
                        if (!string.IsNullOrEmpty(details.CashierName))
                        {
                            using (var cmd = entitiesConn.CreateCommand())
                            {
                                cmd.CommandText = "SELECT NameValue FROM Users WHERE Id = @id";
                                var param = cmd.CreateParameter(); param.ParameterName = "@id"; param.Value = details.CashierName;
                                cmd.Parameters.Add(param);
                                var res = cmd.ExecuteScalar();
                                if (res != null) details.CashierName = res.ToString();
                            }
                        }
                    } catch { }

                    try
                    {
                        using (var cmd = entitiesConn.CreateCommand())
                        {
                            cmd.CommandText = "SELECT Xml FROM Entities WHERE Id = @id";
                            var param = cmd.CreateParameter(); param.ParameterName = "@id"; param.Value = details.CashRegisterId;
                            cmd.Parameters.Add(param);
                            var res = cmd.ExecuteScalar();
                            if (res != null)
                            {
                                // This pattern requires the val tag to follow the name tag with
                                // nothing in between and the value to stay on one line. If it does
                                // not match, CashRegisterName stays unset.
                                var m = Regex.Match(res.ToString(), @"<(?:name|friendlyName)><val>(.*?)</val>");
                                if (m.Success) details.CashRegisterName = m.Groups[1].Value;
                            }
                        }
                    } catch { }
                }
            }

            var filesToCheck = new List<DbFileSource>();
            if (potentialTransFiles != null) filesToCheck.AddRange(potentialTransFiles);
            // The live file is appended after the archive candidates, and only if no candidate has
            // the same full path.
            if (liveTransFile != null && !filesToCheck.Any(f => f.FullPath == liveTransFile.FullPath)) filesToCheck.Add(liveTransFile);

            // Files are tried in list order. The first file with any matching row supplies all
            // transaction rows, and the loop stops there.
            foreach (var fileSource in filesToCheck)
            {
                try
                {
                    // Any failure to open or query a file is swallowed, and the next file is
                    // tried.
                    using (var conn = manager.OpenConnection(fileSource))
                    {
                        // The manager may return an already open connection, so Open is called
                        // only when the state is Closed.
                        if (conn.State == ConnectionState.Closed) conn.Open();

                        using (var cmd = conn.CreateCommand())
                        {
                            // The id is compared case-insensitively against three columns, so a
                            // transaction linked through any of them is found.
                            cmd.CommandText = @"
    SELECT id, at_type, at_sum 
    FROM FrontDataTransaction 
    WHERE OrderId = @id COLLATE NOCASE 
       OR at_document_id = @id COLLATE NOCASE 
       OR opt_orderid = @id COLLATE NOCASE";
                            var pId = cmd.CreateParameter(); pId.ParameterName = "@id"; pId.Value = orderId;
                            cmd.Parameters.Add(pId);

                            using (var reader = cmd.ExecuteReader())
                            {
                                if (reader.Read())
                                {
                                    details.TransactionsSourcePath = fileSource.FullPath;
                                    details.OriginalTransactionsArchive = fileSource.FullPath; 
                                    
                                    // The first row is already consumed by the Read above, so a
                                    // do-while keeps it instead of skipping it.
                                    do
                                    {
                                        details.TransactionDetails.Add(new TechnicalInfo
                                        {
                                            Id = reader["id"].ToString(),
                                            Name = reader["at_type"].ToString(),
                                            Sum = Convert.ToDecimal(reader["at_sum"])
                                        });
                                    } while (reader.Read());
                                    break;
                                }
                            }
                        }
                    }
                }
                catch { }
            }

            using (var cmd = eventsConn.CreateCommand())
            {
                cmd.CommandText = "SELECT * FROM ItemSaleEvents WHERE OrderId = @id";
                cmd.Parameters.Add(CreateParam(cmd, "@id", orderId));
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The IsModifier flag is preferred. If it cannot be read, a non-empty
                        // ParentId marks the item as a modifier; if both fail, it is not a
                        // modifier.
                        bool isMod = false;
                        try { isMod = Convert.ToInt32(reader["IsModifier"]) == 1; }
                        catch { try { isMod = !string.IsNullOrEmpty(reader["ParentId"]?.ToString()); } catch { } }

                        string dId = reader["Dish"].ToString().ToLower();
                        
                        // Unknown products show as "ID: " plus the lowercased id, e.g. "ID: 3f2a…"
                        // when the Products map has no entry.
                        details.Items.Add(new OrderItemView {
                            Name = productNames.ContainsKey(dId) ? productNames[dId] : "ID: " + dId,
                            Amount = Convert.ToDecimal(reader["DishAmount"]),
                            Price = Convert.ToDecimal(reader["DishPrice"]),
                            Sum = Convert.ToDecimal(reader["DishSum"]),
                            Discount = Convert.ToDecimal(reader["DiscountSum"]),
                            IsModifier = isMod
                        });
                    }
                }
            }
            
            // The header's DiscountSum is overwritten by the total of per-item discounts, e.g.
            // items with discounts 10 and 5.5 give 15.5.
            try { 
                details.DiscountSum = details.Items.Sum(i => i.Discount); 
            } catch { }
            
            return details;
        }

        private IDbDataParameter CreateParam(IDbCommand cmd, string name, object value)
        {
            var p = cmd.CreateParameter();
            p.ParameterName = name;
            p.Value = value;
            return p;
        }

        /// <summary>
        /// Requires an OrderFullDetails DataContext and a loaded language. Otherwise the click does
        /// nothing and the clipboard is left unchanged.
        /// </summary>
        private void CopyReceipt_Click(object sender, RoutedEventArgs e)
        {
            var details = this.DataContext as OrderFullDetails;
            var lang = OrderCheck.VM._dataContext.lang;
            if (details == null || lang == null) return;

            StringBuilder receipt = new StringBuilder();
            receipt.AppendLine(lang.od_ReceiptTitle);
            
            // The same format strings the labels use are applied here with string.Format, so a
            // format must accept its value as argument {0}.
            receipt.AppendLine(string.Format(lang.od_OrderNumFormat, details.OrderNum));
            if (!string.IsNullOrEmpty(details.WaiterName)) receipt.AppendLine(string.Format(lang.od_WaiterFormat, details.WaiterName));
            if (!string.IsNullOrEmpty(details.CashierName)) receipt.AppendLine(string.Format(lang.od_CashierFormat, details.CashierName));
            receipt.AppendLine("----------------------------------------");

            foreach (var item in details.Items)
            {
                // Modifiers are indented under their dish with a "  - " prefix.
                string prefix = item.IsModifier ? "  - " : "";
                receipt.AppendLine($"{prefix}{item.Name}");
                // For example, Amount 1.5, Price 120 and Sum 180 print as "1.5 x 120.00 = 180.00",
                // with N2 separators following the current culture. An amount of 2.000 prints as
                // "2".
                receipt.AppendLine($"    {item.Amount:0.###} x {item.Price:N2} = {item.Sum:N2}");
                if (item.Discount > 0) receipt.AppendLine($"    {string.Format(lang.od_DiscountItemFormat, item.Discount)}");
            }
            receipt.AppendLine("----------------------------------------");
            
            // The discount total line appears only when positive and is written with a leading
            // minus sign.
            if (details.DiscountSum > 0) receipt.AppendLine($"{lang.od_DiscountTotal} -{details.DiscountSum:N2}");
            receipt.AppendLine($"{lang.od_TotalToPay} {details.TotalSum:N2}");
            
            foreach(var pm in details.Payments) receipt.AppendLine($"{pm.Type}: {pm.Sum:N2}");
            receipt.AppendLine("----------------------------------------");

            receipt.AppendLine(string.Format(lang.od_OpenTimeFormat, details.OpenTime));
            if (details.BillTime.HasValue) receipt.AppendLine(string.Format(lang.od_BillTimeFormat, details.BillTime.Value));
            receipt.AppendLine(string.Format(lang.od_CloseTimeFormat, details.CloseTime));
            if (!string.IsNullOrEmpty(details.FiscalReceiptNumber)) receipt.AppendLine(string.Format(lang.od_FiscalReceiptFormat, details.FiscalReceiptNumber));
            if (!string.IsNullOrEmpty(details.GuestName)) receipt.AppendLine(string.Format(lang.od_GuestFormat, details.GuestName));
            if (!string.IsNullOrEmpty(details.GuestPhone)) receipt.AppendLine(string.Format(lang.od_PhoneFormat, details.GuestPhone));
            // The comment line falls back to a built-in format when the language lacks one.
            if (!string.IsNullOrEmpty(details.Comment)) receipt.AppendLine(string.Format(lang.od_CommentFormat ?? "Комментарий: {0}", details.Comment));

            // The clipboard gets the whole receipt, and then a confirmation box is shown.
            Clipboard.SetText(receipt.ToString());
            MainWindow.msgBox(lang.od_ReceiptCopiedMsg, lang.od_Copying, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.None);
        }
    }
}
