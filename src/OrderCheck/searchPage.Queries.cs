/*
 * Runs SQL typed in an AvalonEdit editor and shows the outcome as tabs: a messages tab first, then
 * one read-only, virtualized DataGrid tab for each returned data set. ExecuteQuery takes the
 * selection or the whole text and drops GO lines. It then either splits the text into statements
 * and runs them one by one, or sends it as a single query. Database errors are marked in the
 * editor through the shared SqlErrorColorizer. While the user types, a 500 ms debounce timer
 * starts a background syntax check through the same colorizer. Each result grid has a context menu
 * for copying cells and headers and for exporting its DataView to CSV or INSERT files.
 */
using CLEAR.CleverConnectionPool;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using ICSharpCode.AvalonEdit.Rendering;
using ICSharpCode.AvalonEdit.Document;
using System.Windows.Threading;
using System.Linq;

namespace OrderCheck
{
    public partial class searchPage : Page
    {
        /// <summary>
        /// Static, so each new searchPage replaces the instance that every page sees through
        /// searchPage.vM.
        /// </summary>
        public static searchVM vM { get; set; }

        /// <summary>
        /// Holds the error ranges drawn in red. Both the typing validator and HighlightError write
        /// into it, and the hover tooltip reads from it.
        /// </summary>
        private SqlErrorColorizer errorColorizer;
        /// <summary>
        /// Debounce timer: it is restarted on every text change, so it ticks only after 500 ms
        /// without edits.
        /// </summary>
        private DispatcherTimer typingTimer;
        private ToolTip errorToolTip;
        private ClassicSearch _parent;

        /// <summary>
        /// searchText seeds the editor. parent may be null, in which case F5 runs nothing.
        /// </summary>
        public searchPage(string searchText = "", ClassicSearch parent = null)
        {
            InitializeComponent();
            _parent = parent;
            vM = new searchVM();
            DataContext = vM;
            // Assigned before TextChanged is subscribed, so the initial text does not start the
            // debounce timer and gets no syntax check until the first edit.
            sqlEditor.Text = searchText;

            // Инициализация красного подсвечивания
            errorColorizer = new SqlErrorColorizer();
            // As a line transformer, the colorizer is consulted on each redraw, which is why every
            // change to its errors is followed by TextView.Redraw().
            sqlEditor.TextArea.TextView.LineTransformers.Add(errorColorizer);

            // Триггер синтаксиса и таймер с задержкой 500мс
            sqlEditor.TextChanged += SqlEditor_TextChanged;
            // One shared tooltip, placed at the mouse pointer; the hover handlers open and close
            // it.
            errorToolTip = new ToolTip { Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint };
            sqlEditor.TextArea.TextView.MouseHover += TextView_MouseHover;
            sqlEditor.TextArea.TextView.MouseHoverStopped += TextView_MouseHoverStopped;

            sqlEditor.PreviewKeyDown += SqlEditor_PreviewKeyDown;

            typingTimer = new DispatcherTimer();
            typingTimer.Interval = TimeSpan.FromMilliseconds(500);
            typingTimer.Tick += TypingTimer_Tick;
        }

        public string GetEditorText() => sqlEditor.Text;
        public void SetEditorText(string text) => sqlEditor.Text = text;

        private void SqlEditor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // F5 is caught in the preview phase, before the editor handles the key, and e.Handled
            // is set even when there is no parent.
            if (e.Key == Key.F5)
            {
                _parent?.RunActiveTab(false);
                e.Handled = true; // Предотвращает пищание или добавление пустой строки
            }
        }

        /// <summary>
        /// With rawSQL true the text is always sent as one query; with false it is split into
        /// statements when it contains a semicolon. reportGrid is visible from the start until all
        /// results are built, and is hidden again on empty input and at the end.
        /// </summary>
        public async void ExecuteQuery(bool rawSQL)
        {
            TabControl tab = tabResults;
            tab.Items.Clear();
            reportGrid.Visibility = Visibility.Visible;

            ClearErrors(); // Сброс прошлых ошибок

            // A non-empty selection wins over the full text, so only the highlighted part runs.
            string inputTxt = sqlEditor.SelectionLength > 0 ? sqlEditor.SelectedText.Trim() : sqlEditor.Text.Trim();

            if (string.IsNullOrWhiteSpace(inputTxt))
            {
                reportGrid.Visibility = Visibility.Hidden;
                return;
            }

            // Удаляем строки с командой GO
            inputTxt = Regex.Replace(inputTxt, @"(?im)^\s*GO\s*$", "");

            // --- Подготовка интерфейса DataGrid ---
            System.Windows.Controls.TabItem messageTab = new System.Windows.Controls.TabItem { Header = VM._dataContext.lang.message };
            System.Windows.Controls.Grid mGrid = new System.Windows.Controls.Grid { Margin = new System.Windows.Thickness(0, 0, -1, 0) };
            System.Windows.Controls.TextBox responseBlock = new System.Windows.Controls.TextBox { IsReadOnly = true, FontSize = 12, TextWrapping = TextWrapping.Wrap };

            var tabs = new List<System.Windows.Controls.TabItem>();
            string endMsgResult = "";
            bool toResult = false;
            bool hasErrors = false;

            // Script mode needs both !rawSQL and at least one ';'. Text without a semicolon takes
            // the single-query path even when rawSQL is false.
            if (!rawSQL && inputTxt.Contains(';')) // Скрипт Селект-запросов
            {
                try
                {
                    int tabnum = 1;
                    // Splitting on ';' skips semicolons inside string literals, quoted
                    // identifiers and comments, and each piece runs as its own query.
                    var queries = SqlSyntaxValidator.SplitSqlStatements(inputTxt);

                    foreach (string querytxt in queries)
                    {
                        string s = querytxt.Trim();
                        // Empty pieces are skipped without using a tab number.
                        if (string.IsNullOrEmpty(s)) continue;

                        // Lower-casing and removing spaces and tabs (line breaks stay) gives a
                        // compact form for the keyword and length test.
                        string sqlFirstPart = s.ToLower().Replace(" ", "").Replace("\t", "");

                        // Every keyword tested has at least five characters, so the test amounts
                        // to Length >= 5. Pieces shorter than that after stripping are neither run
                        // nor numbered. For example, "x" is skipped, while "exec p" (5 characters
                        // as "execp") runs.
                        if (sqlFirstPart.StartsWith("delete") || sqlFirstPart.StartsWith("update") || sqlFirstPart.StartsWith("select") || sqlFirstPart.Length >= 5)
                        {
                            var reslt = await SearchPageHelper.StartSearchAsync(s, true, tabnum); // Prepare, получаем DataView динамически
                            if (reslt.DataView != null) // Если есть набор данных
                            {
                                tabs.Add(createResultTab(reslt, false, tabnum));
                            }
                            // tabnum counts executed statements, not grids, so headers follow
                            // statement order: an UPDATE followed by a SELECT yields one result
                            // tab, numbered 2.
                            tabnum++;
                            // Every statement's response is appended, one per line, to the
                            // messages tab.
                            endMsgResult += reslt.response + "\r\n";

                            if (reslt.IsError)
                            {
                                hasErrors = true;
                                // The error position is resolved against the whole input text.
                                // Each call replaces the colorizer's error set, so after several
                                // failures only the last one stays marked.
                                HighlightError(reslt.response, inputTxt);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception from splitting or from a run stops the loop, and the statements
                    // after it are not executed. Grids already built are still shown.
                    endMsgResult += ex.Message + "\r\n";
                    hasErrors = true;
                    HighlightError(ex.Message, inputTxt);
                }
            }
            else // Обычный один запрос
            {
                var result = await SearchPageHelper.StartSearchAsync(inputTxt, false); // Prepare, получаем DataView динамически

                endMsgResult += result.response + "\r\n";

                if (result.DataView != null) // Если есть набор данных
                {
                    // toResult makes the data tab, at index 1 after the messages tab, the selected
                    // one.
                    toResult = true;
                    tabs.Add(createResultTab(result, true));
                }

                if (result.IsError)
                {
                    hasErrors = true;
                    HighlightError(result.response, inputTxt);
                }
            }

            // При ошибках выделяем текст сообщений красным
            if (hasErrors)
            {
                // The whole messages text turns red when any statement failed, not only the
                // failing lines.
                responseBlock.Foreground = Brushes.Red;
            }

            responseBlock.Text = endMsgResult;
            mGrid.Children.Add(responseBlock);

            messageTab.Content = mGrid;
            // The messages tab is always added first, so result tabs start at index 1.
            tab.Items.Add(messageTab);

            foreach (System.Windows.Controls.TabItem item in tabs)
            {
                tab.Items.Add(item);
            }

            // Only a single query that returned data opens on its result tab; script runs always
            // open on the messages tab.
            tabResults.SelectedIndex = toResult ? 1 : 0;
            reportGrid.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// alone picks the plain header. Otherwise the header gets the statement number; for
        /// example, tabNumber 3 gives "&lt;result&gt; (3)".
        /// </summary>
        private System.Windows.Controls.TabItem createResultTab(resultSearch item, bool alone, int tabNumber = 0)
        {
            string headerName = alone ? VM._dataContext.lang.result : String.Format("{0} ({1})", VM._dataContext.lang.result, tabNumber);
            System.Windows.Controls.TabItem tabItem = new System.Windows.Controls.TabItem { Header = headerName };

            var converter = new BrushConverter();
            SolidColorBrush backColor = converter.ConvertFromString("#FFE5E5E5") as SolidColorBrush;

            System.Windows.Controls.DockPanel panel = new System.Windows.Controls.DockPanel { Background = backColor };
            panel.SetValue(VirtualizingPanel.IsVirtualizingProperty, true);

            // --- Создаем DataGrid ---
            System.Windows.Controls.DataGrid dGrid = new System.Windows.Controls.DataGrid
            {
                RowHeight = 20,
                SelectionUnit = System.Windows.Controls.DataGridSelectionUnit.CellOrRowHeader,
                CanUserDeleteRows = false,
                CanUserAddRows = false,
                CanUserResizeRows = false,
                IsReadOnly = true,
                ColumnWidth = DataGridLength.Auto,
                EnableRowVirtualization = true,
                EnableColumnVirtualization = true
            };

            // Row and column virtualization with recycling and pixel scrolling keep large result
            // sets responsive, since only visible rows get containers.
            dGrid.SetValue(VirtualizingPanel.IsVirtualizingProperty, true);
            dGrid.SetValue(VirtualizingPanel.VirtualizationModeProperty, VirtualizationMode.Recycling);
            dGrid.SetValue(VirtualizingPanel.ScrollUnitProperty, ScrollUnit.Pixel);

            dGrid.ContextMenu = new System.Windows.Controls.ContextMenu();
            // The grid is bound to the DataView itself. The export handlers rely on ItemsSource
            // being a DataView to reach its Table.
            dGrid.ItemsSource = item.DataView;

            // Контекстное меню
            var vMlang = VM._dataContext.lang;
            var _copy = new System.Windows.Controls.MenuItem { Header = vMlang.copyToClipbord };
            _copy.Click += copyDataToClipboard;
            var _copyHeader = new System.Windows.Controls.MenuItem { Header = vMlang.copyHeader };
            _copyHeader.Click += copyHeaderToClipboard;
            var _copyWithH = new System.Windows.Controls.MenuItem { Header = vMlang.copySelectedWithHeader };
            _copyWithH.Click += copyWithHeaderToClipboard;
            var _export = new System.Windows.Controls.MenuItem { Header = vMlang.exportResults };
            var _exportCSV = new System.Windows.Controls.MenuItem { Header = vMlang.exportToCSV };
            _exportCSV.Click += ExportGridToCsv_Click;
            var _exportIns = new System.Windows.Controls.MenuItem { Header = vMlang.exportToInsert };
            _exportIns.Click += ExportGridToInsert_Click;

            // The export items sit one level down in a submenu. The export handlers climb exactly
            // MenuItem, then MenuItem, then ContextMenu to find the grid, so moving these items to
            // the top level would make them do nothing.
            _export.Items.Add(_exportCSV);
            _export.Items.Add(_exportIns);

            dGrid.ContextMenu.Items.Add(_copy);
            dGrid.ContextMenu.Items.Add(_copyHeader);
            dGrid.ContextMenu.Items.Add(_copyWithH);
            dGrid.ContextMenu.Items.Add(new System.Windows.Controls.Separator());
            dGrid.ContextMenu.Items.Add(_export);

            panel.Children.Add(dGrid);
            tabItem.Content = panel;

            return tabItem;
        }

        // --- Методы копирования и экспорта ---

        private void copyDataToClipboard(object sender, RoutedEventArgs e)
        {
            // SearchHelpers.Copy works out the grid from the sender. Clipboard failures are
            // written to the log instead of propagating.
            string str = OrderCheck.Windows.Search.ClassicSearch.SearchHelpers.Copy(sender, e);
            try { Clipboard.SetDataObject(str); } catch (Exception ex) { logs.Write(ex.Message, ""); }
        }

        private void copyHeaderToClipboard(object sender, RoutedEventArgs e)
        {
            string str = OrderCheck.Windows.Search.ClassicSearch.SearchHelpers.CopyHeader(sender, e);
            try { Clipboard.SetDataObject(str); } catch (Exception ex) { logs.Write(ex.Message, ""); }
        }

        private void copyWithHeaderToClipboard(object sender, RoutedEventArgs e)
        {
            string headerString = OrderCheck.Windows.Search.ClassicSearch.SearchHelpers.CopyHeader(sender, e);
            string dataString = OrderCheck.Windows.Search.ClassicSearch.SearchHelpers.Copy(sender, e);
            // The header line comes first, then CRLF, then the selected data.
            try { Clipboard.SetDataObject(headerString + "\r\n" + dataString); } catch (Exception ex) { logs.Write(ex.Message, ""); }
        }

        private void ExportGridToCsv_Click(object sender, RoutedEventArgs e)
        {
            var menuItem = sender as System.Windows.Controls.MenuItem;
            var parentMenu = menuItem?.Parent as System.Windows.Controls.MenuItem;
            var contextMenu = parentMenu?.Parent as System.Windows.Controls.ContextMenu;
            // PlacementTarget is the grid the menu was opened on. Any null link along the chain
            // ends the handler without a message.
            var targetGrid = contextMenu?.PlacementTarget as System.Windows.Controls.DataGrid;

            if (targetGrid?.ItemsSource is System.Data.DataView dv)
            {
                // The timestamp is day, month, two-digit year, hour and minute with no separators,
                // so two exports in the same minute propose the same file name.
                string dateStr = DateTime.Now.ToString("ddMMyyHHmm");
                Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog
                {
                    Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*",
                    FileName = "Export_" + dateStr + ".csv"
                };

                // ShowDialog returns bool?, and only an explicit true proceeds; cancelling returns
                // quietly.
                if (saveFileDialog.ShowDialog() == true)
                {
                    try
                    {
                        // Exports the DataView's whole underlying table, not only the selected
                        // cells.
                        ClassicSearch.WriteToCsvFile(dv.Table, saveFileDialog.FileName);
                        MainWindow.msgBox(VM._dataContext.lang.exportSuccess, VM._dataContext.lang.done, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                    catch (Exception ex)
                    {
                        MainWindow.msgBox(VM._dataContext.lang.exportError + ex.Message, VM._dataContext.lang.errorMsg, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
        }

        private void ExportGridToInsert_Click(object sender, RoutedEventArgs e)
        {
            var menuItem = sender as System.Windows.Controls.MenuItem;
            var parentMenu = menuItem?.Parent as System.Windows.Controls.MenuItem;
            var contextMenu = parentMenu?.Parent as System.Windows.Controls.ContextMenu;
            var targetGrid = contextMenu?.PlacementTarget as System.Windows.Controls.DataGrid;

            if (targetGrid?.ItemsSource is System.Data.DataView dv)
            {
                OrderCheck.Windows.Search.ClassicSearch.ShowDialogWindow winValue = new OrderCheck.Windows.Search.ClassicSearch.ShowDialogWindow();
                // Asks for the target table name first. A cancelled dialog or a blank name ends
                // the export before any file dialog appears.
                if (winValue.ShowDialog() == true)
                {
                    if (!string.IsNullOrWhiteSpace(winValue.ResponseText))
                    {
                        string tableName = winValue.ResponseText.Trim();
                        string dateStr = DateTime.Now.ToString("ddMMyyHHmm");
                        // The proposed name combines the trimmed table name and the timestamp, for
                        // example Orders_<stamp>_insert.sql.
                        Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog
                        {
                            Filter = "SQL files (*.sql)|*.sql|All files (*.*)|*.*",
                            FileName = tableName + "_" + dateStr + "_insert.sql"
                        };

                        if (saveFileDialog.ShowDialog() == true)
                        {
                            try
                            {
                                ClassicSearch.WriteToInsertFile(dv.Table, tableName, saveFileDialog.FileName);
                                MainWindow.msgBox(VM._dataContext.lang.exportSuccess, VM._dataContext.lang.done, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            }
                            catch (Exception ex)
                            {
                                MainWindow.msgBox(VM._dataContext.lang.exportError + ex.Message, VM._dataContext.lang.errorMsg, MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                        }
                    }
                }
            }
        }
        private void SqlEditor_TextChanged(object sender, EventArgs e)
        {
            // Stop then Start resets the interval, so the tick fires 500 ms after the last edit
            // rather than every 500 ms while typing.
            typingTimer.Stop();
            typingTimer.Start();
        }

        private async void TypingTimer_Tick(object sender, EventArgs e)
        {
            // Stopped first so that one pause produces exactly one validation.
            typingTimer.Stop();
            // Validates the whole editor text, not the selection, using the main window's
            // connection and SQLCe setting.
            var errors = await SqlSyntaxValidator.ValidateAsync(sqlEditor.Text, MainWindow.SQLConnectionClass.dbConnection, MainWindow.SQLCe);

            // A clean result clears all marks, including any left by a failed execution.
            if (errors.Count > 0)
            {
                errorColorizer.SetErrors(errors);
            }
            else
            {
                errorColorizer.ClearErrors();
            }
            // Redraw re-runs the colorizer over the visible lines; without it the new marks would
            // not show until the next redraw.
            sqlEditor.TextArea.TextView.Redraw();
        }
    }
}
