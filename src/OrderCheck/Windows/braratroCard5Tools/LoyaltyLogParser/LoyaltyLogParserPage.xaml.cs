/*
 * Lets a user pick a full log and a loyalty trace log, then finds the CorrelationId, loyalty trace
 * line and order GUID for a phone number, order number or order GUID, and fills three result tabs.
 * Both file paths must be set before a search, and choosing either file clears earlier results. A
 * search reads both files whole and runs the regex matching inside Task.Run, then writes to the
 * controls after each await. When an order GUID is found, the timestamps of its last GetPayments
 * and Close lines in the full log select the trace entries shown on the payment and close tabs.
 * The trace texts last found are kept in fields so the copy buttons can put them on the clipboard.
 */
using Microsoft.Win32;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace OrderCheck.Windows.braratroCard5Tools.LoyaltyLogParser
{
    public partial class LoyaltyLogParserPage : Page
    {
        /// <summary>
        /// Set only by the file dialogs; BtnSearch_Click refuses to search until both paths are
        /// non-empty.
        /// </summary>
        private string _fullLogPath;
        private string _loyaltyTraceLogPath;

        /// <summary>
        /// Results of the latest search, reset to null by ClearResults; a null trace field makes
        /// the matching copy button show a warning instead of copying.
        /// </summary>
        private string _lastCorrelationId;
        private string _lastLoyaltyTrace;
        private string _lastPaymentTrace;
        private string _lastCloseTrace;

        public LoyaltyLogParserPage()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it writes to the named controls that the XAML
            // creates.
            ApplyLocalization();
        }

        private void ApplyLocalization()
        {
            var lang = VM._dataContext?.lang;
            // With no language object nothing is set, so the controls keep their XAML text;
            // otherwise each fallback below applies only when that one string is null.
            if (lang == null) return;

            Title = lang.llp_Title ?? "Анализ лояльности";

            if (labelText != null && labelText is Label lblFooter)
                lblFooter.Content = lang.llp_Title ?? "© elvafen";

            GbLogFiles.Header = lang.llp_LogFilesGroupBox ?? "Выбор файлов логов braratroCard5";
            FullLogLabel.Text = lang.llp_FullLogNotSelected ?? "Файл full.log не выбран";
            BtnSelectFullLog.Content = lang.llp_SelectFullLogBtn ?? "Выбрать full.log";
            TraceLogLabel.Text = lang.llp_TraceLogNotSelected ?? "Файл loyaltyTrace.log не выбран";
            BtnSelectTraceLog.Content = lang.llp_SelectTraceLogBtn ?? "Выбрать loyaltyTrace.log";

            GbSearch.Header = lang.search ?? "Поиск";
            RbSearchPhone.Content = lang.llp_SearchTypePhone ?? "По номеру телефона";
            RbSearchOrder.Content = lang.llp_SearchTypeOrder ?? "По номеру заказа";
            LblSearch.Content = lang.llp_PhoneNumberLabel ?? "Номер телефона:";
            BtnSearch.Content = lang.search ?? "Найти";
            SearchInput.ToolTip = lang.llp_PhoneInputTooltip ?? "Введите номер (10 или 11 цифр)";

            GbResults.Header = lang.llp_ResultsGroupBox ?? "Результаты поиска";
            // These three headers and the two waiting texts below are set without a language
            // lookup.
            TabMain.Header = "Основной (CorrelationId)";
            TabPayment.Header = "Оплата (GetPayments)";
            TabClose.Header = "Закрытие (Close)";

            // Тексты по умолчанию в подвкладках
            PaymentInfoBox.Text = "Ожидание поиска...";
            CloseInfoBox.Text = "Ожидание поиска...";

            BtnCopyTrace.Content = lang.llp_CopyLoyaltyTraceBtn ?? "Копировать LoyaltyTrace";
            BtnCopyPayment.Content = lang.copyToClipbord ?? "Копировать";
            BtnCopyClose.Content = lang.copyToClipbord ?? "Копировать";
        }

        private void SearchType_Changed(object sender, RoutedEventArgs e)
        {
            if (LblSearch == null || SearchInput == null) return; // Защита от вызова до инициализации UI

            var lang = VM._dataContext?.lang;
            // Only the label and tooltip change; the entered text is kept and is interpreted by
            // the chosen mode only when searching.
            if (RbSearchPhone.IsChecked == true)
            {
                LblSearch.Content = lang?.llp_PhoneNumberLabel ?? "Номер телефона:";
                SearchInput.ToolTip = lang?.llp_PhoneInputTooltip ?? "Введите номер (10 или 11 цифр)";
            }
            else
            {
                LblSearch.Content = lang?.llp_OrderNumberLabel ?? "Номер заказа:";
                SearchInput.ToolTip = lang?.llp_OrderInputTooltip ?? "Введите номер заказа (или GUID)";
            }
        }

        // --- Обработчики выбора файлов ---

        private void SelectFullLog_Click(object sender, RoutedEventArgs e)
        {
            var openFileDialog = new OpenFileDialog { Title = "Выберите full.log", Filter = "Логи (*.log)|*.log|Все файлы (*.*)|*.*" };
            if (openFileDialog.ShowDialog() == true)
            {
                // A new file makes earlier results stale, so they are cleared, while the other
                // file's path is kept.
                _fullLogPath = openFileDialog.FileName;
                FullLogLabel.Text = $"Выбран: {_fullLogPath}";
                ClearResults();
            }
        }

        private void SelectTraceLog_Click(object sender, RoutedEventArgs e)
        {
            var openFileDialog = new OpenFileDialog { Title = "Выберите loyaltyTrace.log", Filter = "Логи (*.log)|*.log|Все файлы (*.*)|*.*" };
            if (openFileDialog.ShowDialog() == true)
            {
                _loyaltyTraceLogPath = openFileDialog.FileName;
                TraceLogLabel.Text = $"Выбран: {_loyaltyTraceLogPath}";
                ClearResults();
            }
        }

        // --- Логика поиска ---

        private async void BtnSearch_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(_fullLogPath) || string.IsNullOrEmpty(_loyaltyTraceLogPath))
            {
                MessageBox.Show("Сначала выберите оба файла логов", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // Order input is used as trimmed text; only phone input is reduced to digits below.
            string rawInput = SearchInput.Text.Trim();
            if (string.IsNullOrEmpty(rawInput))
            {
                MessageBox.Show("Введите данные для поиска", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            bool isPhoneSearch = RbSearchPhone.IsChecked == true;
            string searchTarget = rawInput;

            // 1. Валидация и нормализация (Применяем только для телефонов)
            if (isPhoneSearch)
            {
                // Non-digits are dropped and the number is brought to 11 digits starting with 7.
                // Example: "8 (900) 111-22-33" gives 89001112233, 11 digits starting with 8, so
                // the target is 79001112233; "900 111 22 33" gives 10 digits and also becomes
                // 79001112233; other 11-digit strings are kept, other lengths are refused.
                string digitsOnly = Regex.Replace(rawInput, @"\D", "");
                if (digitsOnly.Length == 11 && digitsOnly.StartsWith("8"))
                    searchTarget = "7" + digitsOnly.Substring(1);
                else if (digitsOnly.Length == 10)
                    searchTarget = "7" + digitsOnly;
                else if (digitsOnly.Length == 11)
                    searchTarget = digitsOnly;
                else
                {
                    MessageBox.Show("Введите корректный номер телефона (10 или 11 цифр)", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }

            // Clearing first means fields that this search leaves unfilled do not show values from
            // an earlier search.
            ClearResults();
            SearchProgressBar.Value = 10;

            // Errors are caught inside ExecuteUnifiedSearchAsync, which matters because this
            // handler is async void.
            await ExecuteUnifiedSearchAsync(searchTarget, isPhoneSearch);
        }

        /// <summary>
        /// Reads both logs, finds the CorrelationId and order GUID, shows the main result, then
        /// passes the GUID to ProcessTimeBasedTracesAsync. Matching runs in Task.Run while control
        /// updates happen after the awaits, back in the handler's context. Any exception, such as a
        /// failed file read, shows a message and resets the progress bar, but results already
        /// written stay on screen.
        /// </summary>
        private async Task ExecuteUnifiedSearchAsync(string searchTarget, bool isPhoneSearch)
        {
            try
            {
                string correlationId = null;
                string orderGuid = null;

                // Асинхронное чтение файлов
                string fullLogContent = await Task.Run(() => File.ReadAllText(_fullLogPath));
                string traceLogContent = await Task.Run(() => File.ReadAllText(_loyaltyTraceLogPath));

                SearchProgressBar.Value = 30;

                // This block assigns only the two locals and touches no control.
                await Task.Run(() =>
                {
                    // ЛОГИКА ПОИСКА В FULL.LOG (Текстовый)
                    if (isPhoneSearch)
                    {
                        // 1. Поиск CorrelationId по телефону (с учетом нескольких строк с одним телефоном - берем последний)
                        string phonePattern = Regex.Escape(searchTarget) + @".*?CorrelationId:\s*([a-f0-9\-]+)";
                        var correlationMatches = Regex.Matches(fullLogContent, phonePattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                        if (correlationMatches.Count > 0)
                        {
                            // Выбираем последнее совпадение
                            correlationId = correlationMatches[correlationMatches.Count - 1].Groups[1].Value;
                        }

                        // 2. Поиск Order GUID по телефону
                        // Ищем в строке с телефоном GUID заказа в формате order [номер] ([GUID]) перед телефоном (RightToLeft чтобы захватить свежее)
                        string phoneGuidPattern = @"order\s+(?:\d+\s*)?\(([a-f0-9\-]{36})\)[^\r\n]*?" + Regex.Escape(searchTarget);
                        var phoneGuidMatch = Regex.Match(fullLogContent, phoneGuidPattern, RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
                        if (phoneGuidMatch.Success)
                        {
                            orderGuid = phoneGuidMatch.Groups[1].Value;
                        }
                    }
                    else
                    {
                        // ЛОГИКА ПОИСКА ПО НОМЕРУ ЗАКАЗА ИЛИ GUID
                        bool isGuid = Regex.IsMatch(searchTarget, @"^[a-fA-F0-9\-]{36}$");
                        if (isGuid)
                        {
                            orderGuid = searchTarget.ToLower();
                            // Unlike the order-number branch, this takes the first match in the
                            // trace log, not the last. No other CorrelationId may stand between
                            // the id and the order, so the id is that of the entry naming the order.
                            var correlationMatch = Regex.Match(traceLogContent, @"CorrelationId:\s*([a-f0-9\-]+)(?:(?!CorrelationId:).)*?order\s+" + Regex.Escape(orderGuid), RegexOptions.IgnoreCase | RegexOptions.Singleline);
                            if (correlationMatch.Success) correlationId = correlationMatch.Groups[1].Value;
                        }
                        else
                        {
                            // (?!\d) stops a search for 12 from matching "Order 123"; "Order 12"
                            // followed by a later CorrelationId matches, and as in the phone
                            // branch the last match wins.
                            var correlationMatches = Regex.Matches(fullLogContent, @"Order\s+" + Regex.Escape(searchTarget) + @"(?!\d).*?CorrelationId:\s*([a-f0-9\-]+)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                            if (correlationMatches.Count > 0) correlationId = correlationMatches[correlationMatches.Count - 1].Groups[1].Value;

                            // The GUID comes only from a Close or GetPayments line naming this
                            // order number, the one nearest the end of the file.
                            var guidMatch = Regex.Match(fullLogContent, @"(?:Close|GetPayments) for order\s+" + Regex.Escape(searchTarget) + @"\s*\(([a-f0-9\-]{36})\)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
                            if (guidMatch.Success) orderGuid = guidMatch.Groups[1].Value;
                        }
                    }

                    // Фолбек: пытаемся достать Guid заказа из loyaltyTrace.log по найденному CorrelationId
                    if (!string.IsNullOrEmpty(correlationId) && string.IsNullOrEmpty(orderGuid))
                    {
                        var traceMatch = Regex.Match(traceLogContent, @"CorrelationId:\s*" + Regex.Escape(correlationId) + @".*?order\s+([a-f0-9\-]{36})", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                        if (traceMatch.Success) orderGuid = traceMatch.Groups[1].Value;
                    }
                });

                SearchProgressBar.Value = 50;

                // ВЫВОД РЕЗУЛЬТАТА ОСНОВНОГО ПОИСКА
                if (!string.IsNullOrEmpty(correlationId))
                {
                    _lastCorrelationId = correlationId;
                    CorrelationResultBox.Text = correlationId;

                    // Splitting on the marker yields the text after each "LoyaltyTrace:"; the last
                    // piece containing the id is chosen and only its first line is shown.
                    var traceEntry = traceLogContent.Split(new[] { "LoyaltyTrace:" }, StringSplitOptions.None).LastOrDefault(t => t.Contains(correlationId));
                    if (traceEntry != null)
                    {
                        // Splitting on '\n' and trimming also removes a trailing '\r' from Windows
                        // line ends.
                        _lastLoyaltyTrace = traceEntry.Split('\n')[0].Trim();
                        TraceResultBox.Text = _lastLoyaltyTrace;
                    }
                    else
                    {
                        TraceResultBox.Text = "Не найдено";
                    }
                }
                else
                {
                    CorrelationResultBox.Text = "Не найден";
                    TraceResultBox.Text = "";
                }

                SearchProgressBar.Value = 70;

                // ПОИСК ОПЛАТЫ И ЗАКРЫТИЯ
                if (!string.IsNullOrEmpty(orderGuid))
                {
                    await ProcessTimeBasedTracesAsync(fullLogContent, traceLogContent, orderGuid);
                }
                else
                {
                    string errorMsg = "Order GUID (id заказа) не найден. Поиск оплаты и закрытия невозможен.";
                    PaymentInfoBox.Text = errorMsg;
                    CloseInfoBox.Text = errorMsg;
                }

                SearchProgressBar.Value = 100;
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка поиска: {ex.Message}", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
                SearchProgressBar.Value = 0;
            }
        }

        /// <summary>
        /// Finds the last Close and last GetPayments lines in the full log naming the GUID in
        /// parentheses, parses their timestamps, and for each found time shows the first trace
        /// entry near it. A line whose timestamp does not parse counts as not found.
        /// </summary>
        private async Task ProcessTimeBasedTracesAsync(string fullLogContent, string traceLogContent, string orderGuid)
        {
            DateTime? closeTime = null;
            DateTime? paymentTime = null;

            // 1. Поиск события Close и GetPayments в full.log
            await Task.Run(() =>
            {
                 // Ищем Close: Формат строки: 2026-03-18 16:04:35,024 [21] INFO OrderCheckServer.Services.Orders ... Close for order ... (Guid)
                string closePattern = @"^(\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2},\d{3}).*?Close for order.*?\(" + Regex.Escape(orderGuid) + @"\)";
                var closeMatch = Regex.Match(fullLogContent, closePattern, RegexOptions.Multiline | RegexOptions.RightToLeft);
                if (closeMatch.Success && DateTime.TryParseExact(closeMatch.Groups[1].Value, "yyyy-MM-dd HH:mm:ss,fff", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime cTime))
                {
                    closeTime = cTime;
                }

                // Ищем GetPayments
                string paymentPattern = @"^(\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2},\d{3}).*?GetPayments for order.*?\(" + Regex.Escape(orderGuid) + @"\)";
                var paymentMatch = Regex.Match(fullLogContent, paymentPattern, RegexOptions.Multiline | RegexOptions.RightToLeft);
                if (paymentMatch.Success && DateTime.TryParseExact(paymentMatch.Groups[1].Value, "yyyy-MM-dd HH:mm:ss,fff", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime pTime))
                {
                    paymentTime = pTime;
                }
            });

            // 2. Обработка результатов для ОПЛАТЫ
            if (paymentTime.HasValue)
            {
                // The shown time drops milliseconds; the window search uses the full parsed value.
                PaymentInfoBox.Text = $"Найдено событие GetPayments: {paymentTime.Value:yyyy-MM-dd HH:mm:ss}";
                // Looks for a trace entry from two seconds before to ten seconds after the event.
                var pResult = await GetTraceInTimeWindowAsync(traceLogContent, paymentTime.Value, 10);
                PaymentCorrelationBox.Text = pResult.CorrelationId ?? "Не найдено";
                PaymentTraceBox.Text = pResult.LoyaltyTrace ?? $"Трейс в окне +10 секунд не найден.";
                // Stored even when null, so the copy button then warns instead of copying.
                _lastPaymentTrace = pResult.LoyaltyTrace;
            }
            else
            {
                PaymentInfoBox.Text = "Событие GetPayments не найдено в full.log.";
            }

            // 3. Обработка результатов для ЗАКРЫТИЯ
            if (closeTime.HasValue)
            {
                CloseInfoBox.Text = $"Найдено событие Close: {closeTime.Value:yyyy-MM-dd HH:mm:ss}";
                // Same window as for payment, applied to the Close time.
                var cResult = await GetTraceInTimeWindowAsync(traceLogContent, closeTime.Value, 10);
                CloseCorrelationBox.Text = cResult.CorrelationId ?? "Не найдено";
                CloseTraceBox.Text = cResult.LoyaltyTrace ?? $"Трейс в окне +10 секунд не найден.";
                _lastCloseTrace = cResult.LoyaltyTrace;
            }
            else
            {
                CloseInfoBox.Text = "Событие Close не найдено в full.log.";
            }
        }

        /// <summary>
        /// Ищет в трейс-логе LoyaltyTrace с таймстампом начала в интервале [targetTime - 2 сек, targetTime + windowSeconds]
        /// </summary>
        private async Task<(string CorrelationId, string LoyaltyTrace)> GetTraceInTimeWindowAsync(string traceContent, DateTime targetTime, int windowSeconds)
        {
            return await Task.Run(() =>
            {
                // Деление на блоки по таймстампам
                var logEntries = Regex.Matches(traceContent, @"^(\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2},\d{3})(.*?)(?=(?:^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2},\d{3})|\z)", RegexOptions.Multiline | RegexOptions.Singleline);

                foreach (Match match in logEntries)
                {
                    string timestampStr = match.Groups[1].Value;
                    string content = match.Groups[2].Value;

                    // Entries whose timestamp fails to parse are skipped.
                    if (DateTime.TryParseExact(timestampStr, "yyyy-MM-dd HH:mm:ss,fff", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime logTime))
                    {
                        // ГИБКОЕ ОКНО: лог попадает, если произошел от (targetTime минус 2 сек) до (targetTime + windowSeconds)
                        if (logTime >= targetTime.AddSeconds(-2) && logTime <= targetTime.AddSeconds(windowSeconds))
                        {
                            if (content.Contains("LoyaltyTrace:"))
                            {
                                string correlationId = null;
                                // Only the first CorrelationId in the entry is taken, and it stays
                                // null if the entry has none.
                                var corrMatch = Regex.Match(content, @"CorrelationId:\s*([a-f0-9\-]+)", RegexOptions.IgnoreCase);
                                if (corrMatch.Success) correlationId = corrMatch.Groups[1].Value;

                                // Keeps the text after the last marker in the entry and cuts it to
                                // its first line.
                                string trace = content.Split(new[] { "LoyaltyTrace:" }, StringSplitOptions.None).LastOrDefault();
                                trace = trace?.Split('\n')[0].Trim();

                                return (correlationId, trace);
                            }
                        }
                    }
                }

                return (null, null);
            });
        }

        // --- Копирование ---

        private void CopyResults_Click(object sender, RoutedEventArgs e)
        {
            CopyToClipboard(_lastLoyaltyTrace, "Основной LoyaltyTrace");
        }

        private void CopyPaymentTrace_Click(object sender, RoutedEventArgs e)
        {
            CopyToClipboard(_lastPaymentTrace, "Трейс оплаты");
        }

        private void CopyCloseTrace_Click(object sender, RoutedEventArgs e)
        {
            CopyToClipboard(_lastCloseTrace, "Трейс закрытия");
        }

        /// <summary>
        /// Null or empty text only shows a warning; otherwise the trimmed text replaces the
        /// clipboard contents.
        /// </summary>
        private void CopyToClipboard(string text, string sourceName)
        {
            if (!string.IsNullOrEmpty(text))
            {
                Clipboard.SetText(text.Trim());
                MessageBox.Show($"{sourceName} скопирован в буфер обмена", "Информация", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                MessageBox.Show($"Нет данных для копирования ({sourceName})", "Внимание", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Resets the stored results, empties every result box, restores the waiting texts and
        /// progress, and returns to the first tab; called when a file is chosen and before a
        /// validated search runs.
        /// </summary>
        private void ClearResults()
        {
            _lastCorrelationId = null;
            _lastLoyaltyTrace = null;
            _lastPaymentTrace = null;
            _lastCloseTrace = null;

            // Основная вкладка
            CorrelationResultBox.Clear();
            TraceResultBox.Clear();

            // Подвкладки
            PaymentCorrelationBox.Clear();
            PaymentTraceBox.Clear();
            
            CloseCorrelationBox.Clear();
            CloseTraceBox.Clear();

            PaymentInfoBox.Text = "Ожидание поиска...";
            CloseInfoBox.Text = "Ожидание поиска...";

            SearchProgressBar.Value = 0;
            ResultsTabControl.SelectedIndex = 0;
        }
    }
}
