/*
 * Offers three maintenance operations on the plugin's OpenForBottling table, one per button, each
 * gated by makeBackUp. makeBackUp asks for confirmation and makes one backup, remembered in
 * AlcoholPage.backUpCreated until a new AlcoholPage resets it. The first operation deletes rows
 * whose Total equals Volume. The second deletes rows by comparing excise stamps with
 * EgaisMarksInfo in a front database the user picks. The third copies product capacities from that
 * database onto matching stamps. Database work runs in Task.Run and reports through logs.Write and
 * a closing MainWindow.msgBox.
 */
using Microsoft.Win32;
using OrderCheck.Methods;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using mainPageMethods = OrderCheck.Methods.mainPageMethods;

namespace OrderCheck.Windows.Alcohol
{
    /// <summary>
    /// Interaction logic for clearMarksInDatabaseWindow.xaml
    /// </summary>
    public partial class clearMarksInDatabaseWindow : Page
    {
        public clearMarksInDatabaseWindow()
        {
            InitializeComponent();
            textBlock.Text = @"1. Очистки уже вскрытых марок из БД плагина, которые имеют общий объем вскрытия равный объему самой марки." +
            "\r2. Очистка марок со сравнением с БД фронта. Более сложная, но при этом удаляет из БД плагина марки, которых уже нет на остатке." +
            "\r3. Исправление объема марок исходя из БД фронта." +
            "\r\rУтилита в любом случае делает бекап БД фронта, и можно откатить, в случае ошибки.";
            DataContext = VM._dataContext;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted literal in the
        /// concatenated SQL below: "O'Neil" becomes "O''Neil". Null returns null, which
        /// concatenation turns into the empty literal ''.
        /// </summary>
        private static string sqlValue(object value)
        {
            return value == null ? null : value.ToString().Replace("'", "''");
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Runs as log text is appended, keeping the newest line in view.
            logsBox.ScrollToEnd();
        }

        private void firstType_Click(object sender, RoutedEventArgs e)
        {
            // first is true only when the user answered Yes and a backup already exists or was
            // just made.
            var first = makeBackUp("Внимание!" +
            "\r\rДанное действие удалит все марки из БД которые были списаны на 100%." +
            "\r\rПри заведении задачи в партнерскую поддержку, необходимо прикладывать бекапы до удаления (утилита создает автоматически)." +
            "\r\rПродолжить?");
            // Both checks are needed: the shared flag can still be true from an earlier run while
            // the user has now answered No.
            if (AlcoholPage.backUpCreated)
            {

                if (first == true)
                {
                    logs.Write("Start clearing sold marks.");
                    var allAlcoholInDatabase = SQLUsage.GetAlcohol("SELECT * FROM OpenForBottling;", MainWindow.SQLConnectionClass);
                    // A row is fully used when Total equals Volume: Volume 0.5 with Total 0.5 is
                    // deleted, Total 0.3 is kept. This filter runs on the UI thread before the
                    // task starts.
                    var itemsFilter = allAlcoholInDatabase.Where(x => x.Total == x.Volume).ToList();
                    logs.Write("Delete items count: " + itemsFilter.Count().ToString());
                    // Each row is deleted by its own statement in the background; a failing row
                    // only raises errors and the loop continues.
                    Task.Run(() =>
                    {
                        int errors = 0;
                        int success = 0;
                        foreach (var item in itemsFilter)
                        {
                            try
                            {
                                string sql_query = "DELETE FROM OpenForBottling WHERE Id like '" + sqlValue(item.Id) + "';";
                                logs.Write("Delete mark: " + item.ExciseStamp + " Reason: Fully sold");
                                SQLUsage.RunRawAndReturn(sql_query, MainWindow.SQLConnectionClass);
                                success++;
                            }
                            catch
                            {
                                errors++;
                            }
                        }
                        // Each iteration raises exactly one counter, so success plus errors equals
                        // the count logged before the task.
                        MainWindow.msgBox("Успешно удалено " + success + " записей из БД. Ошибок - " + errors, "");
                    });
                }
            }
        }

        private void secondType_Click(object sender, RoutedEventArgs e)
        {
            var first = makeBackUp("Внимание!" +
            "\r\rДанное действие удалит все марки из БД которые были списаны на основе БД braratroFront." +
            "\r\rПри заведении задачи в партнерскую поддержку, необходимо прикладывать бекапы до удаления (утилита создает автоматически)." +
            "\r\rДальше необходимо указать БД braratroFront.\r\rПродолжить?");
            if (AlcoholPage.backUpCreated)
            {
                if (first == true)
                {
                    // The file is chosen after confirmation; cancelling the dialog ends the
                    // operation with the backup already made.
                    var openFileDialog = new OpenFileDialog();
                    openFileDialog.Filter = "SQLite (*.db)|*.db| SQLCe (*.sdf)|*.sdf";
                    openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    if (openFileDialog.ShowDialog() == true)
                    {
                        logs.Write("Start clearing marks with Front database.");
                        var selectedFilePath = openFileDialog.FileName;
                        // type is true for a .db file and false for .sdf, matching the dialog's
                        // SQLite and SQLCe entries. It is passed with the connection to every
                        // GetDataTables call on the front file. Any other extension, typed by
                        // hand, stops here.
                        bool type = false;
                        if (selectedFilePath.ToLower().EndsWith(".sdf"))
                        {
                            type = false;
                        }
                        else if (selectedFilePath.ToLower().EndsWith(".db"))
                        {
                            type = true;
                        }
                        else
                        {
                            MainWindow.msgBox("БД не поддерживается!");
                            return;
                        }
                        Task.Run(() =>
                        {
                            // Both stamp lists and all plugin rows are read once before the loop;
                            // each row is then matched in memory.
                            var frontDatabase = mainPageMethods.helpers.CheckConnectionNew(selectedFilePath);
                            // MarkCount 0 puts a stamp in soldMarks, any other count in
                            // inWorkMarks.
                            var soldMarks = SQLUsage.GetDataTables("SELECT MarkSigned FROM EgaisMarksInfo WHERE MarkCount = 0;", frontDatabase, type);
                            var inWorkMarks = SQLUsage.GetDataTables("SELECT MarkSigned FROM EgaisMarksInfo WHERE MarkCount != 0;", frontDatabase, type);
                            var allAlcoholInDatabase = SQLUsage.GetAlcohol("SELECT * FROM OpenForBottling;", MainWindow.SQLConnectionClass);
                            int errors = 0;
                            int success = 0;
                            int alcGood = 0;
                            foreach (var item in allAlcoholInDatabase)
                            {
                                try
                                {
                                    // The stamps are matched ignoring case.
                                    var isSold = soldMarks.FirstOrDefault(x => x.ToUpper() == item.ExciseStamp.ToUpper());
                                    var test = inWorkMarks.FirstOrDefault(x => x.ToUpper() == item.ExciseStamp.ToUpper());
                                    // The sold check comes first, so a stamp found in both lists
                                    // is deleted, not kept.
                                    if (isSold != null)
                                    {
                                        logs.Write("Delete mark: " + item.ExciseStamp + " Reason: Sold");
                                        SQLUsage.RunRawAndReturn("DELETE FROM OpenForBottling WHERE Id = '" + sqlValue(item.Id) + "';", MainWindow.SQLConnectionClass);
                                        success++;
                                    }
                                    else if (test != null)
                                    {
                                        // A stamp still in stock in the front database keeps its
                                        // row and counts as good.
                                        alcGood++;
                                        continue;
                                    }
                                    else
                                    {
                                        // A stamp unknown to the front database is deleted only if
                                        // the row's ProductId appears, by LIKE '%...%' substring
                                        // match, among the front Products ids.
                                        var exist = SQLUsage.GetDataTables("SELECT id FROM Products WHERE id like '%" + sqlValue(item.ProductId) + "%'", frontDatabase, type);
                                        if (exist.Count() == 0)
                                        {
                                            logs.Write("Error: " + item.Name + " Reason: Front database missmatch.");
                                            MainWindow.msgBox("ERROR!\rПозиции " + item.Name + " нет в БД фронта!\rПроверьте БД фронта и начните заново!");
                                            // return leaves the whole task: later rows are not
                                            // examined, rows already deleted stay deleted and no
                                            // summary is shown.
                                            return;
                                        }
                                        SQLUsage.RunRawAndReturn("DELETE FROM OpenForBottling WHERE Id = '" + sqlValue(item.Id) + "';", MainWindow.SQLConnectionClass);
                                        logs.Write("Delete mark: " + item.ExciseStamp + " Reason: Not have in front database.");
                                        success++;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failure on one row, such as a null ExciseStamp reaching
                                    // ToUpper, is logged and counted, and the loop goes on.
                                    logs.Write(ex.Message, ex.StackTrace);
                                    errors++;
                                }
                            }
                            // Example: 10 rows with 6 sold, 3 in stock and 1 failing report 6
                            // deleted, 3 good and 1 error.
                            MainWindow.msgBox("Общее количество записей: " + allAlcoholInDatabase.Count() + "\rУспешно удалено " + success + " записей из БД.\rОшибок: " + errors + "\rХороших марок: " + alcGood);
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when the user answers No. On Yes it returns true at once if
        /// AlcoholPage.backUpCreated is already set, so later operations share one backup.
        /// Otherwise it calls helper.makeBackup. The string "ERROR" means failure: it shows a
        /// message, clears the flag and returns false. Any other result sets the flag and returns
        /// true. An exception during the backup returns false without a message.
        /// </summary>
        public static bool makeBackUp(string text)
        {
            var executeScript = false;
            var res = MainWindow.msgBox(text, "Внимание!", MessageBoxButton.YesNo);

            if (res == MessageBoxResult.Yes)
            {
                executeScript = true;
            }
            else
            {
                return false;
            }
            if (executeScript)
            {
                try
                {
                    if (AlcoholPage.backUpCreated)
                        return true;
                    if (helper.makeBackup() == "ERROR")
                    {
                        MainWindow.msgBox("Ошибка при создании бекапа, операция остановлена");
                        AlcoholPage.backUpCreated = false;
                        return false;
                    }
                    AlcoholPage.backUpCreated = true;
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            return false;
        }

        private void thirdType_Click(object sender, RoutedEventArgs e)
        {
            var first = makeBackUp("Внимание!" +
            "\r\rДанное действие изменит объем всех в БД плагина на основе БД braratroFront." +
            "\r\rПри заведении задачи в партнерскую поддержку, необходимо прикладывать бекапы до удаления (утилита создает автоматически)." +
            "\r\rДальше необходимо указать БД braratroFront.\r\rПродолжить?");
            if (AlcoholPage.backUpCreated)
            {

                if (first == true)
                {
                    var openFileDialog = new OpenFileDialog();
                    openFileDialog.Filter = "SQLite (*.db)|*.db| SQLCe (*.sdf)|*.sdf";
                    openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    if (openFileDialog.ShowDialog() == true)
                    {
                        logs.Write("Start clearing marks with Front database.");
                        var selectedFilePath = openFileDialog.FileName;
                        bool type = false;
                        // Same extension-to-type choice as in secondType_Click.
                        if (selectedFilePath.ToLower().EndsWith(".sdf"))
                        {
                            type = false;
                        }
                        else if (selectedFilePath.ToLower().EndsWith(".db"))
                        {
                            type = true;
                        }
                        else
                        {
                            MainWindow.msgBox("БД не поддерживается!");
                            return;
                        }
                        // The work has two phases: collect every front stamp with its product
                        // capacity, then update each stamp found in the plugin table. One outer
                        // try covers both, so an exception in the first phase skips all updates.
                        // The summary still shows the counts reached.
                        Task.Run(() =>
                        {
                            int success = 0;
                            int count = 0;
                            int errors = 0;
                            int notFound = 0;
                            try
                            {
                                var frontDatabase = mainPageMethods.helpers.CheckConnectionNew(selectedFilePath);
                                // Each result row arrives as one string with AlcCode and Capacity
                                // joined by ';', which the Split below relies on.
                                var marksInFront = SQLUsage.GetDataTables("SELECT AlcCode, Capacity FROM EgaisProductsInfo WHERE Capacity IS NOT NULL;", frontDatabase, type);
                                var itemsAsMarks = new List<marksInfoSizes>();
                                if (marksInFront != null && marksInFront.Count() > 0)
                                {
                                    foreach (var item in marksInFront)
                                    {
                                        var array = item.Split(';');
                                        var alcCode = array[0];
                                        var capacity = array[1];
                                        // One query per AlcCode fetches all its stamps, and every
                                        // stamp gets that product's capacity.
                                        var marks = SQLUsage.GetDataTables("SELECT MarkSigned FROM EgaisMarksInfo WHERE AlcCode = '" + sqlValue(alcCode) + "';", frontDatabase, type);
                                        if (marks != null && marks.Count() > 0)
                                        {
                                            foreach (var mark in marks)
                                            {
                                                var add = new marksInfoSizes();
                                                // double.Parse reads the capacity with the current
                                                // culture's number format; a parse failure goes to
                                                // the outer catch.
                                                add.Capacity = double.Parse(capacity);
                                                add.AlcCode = alcCode;
                                                add.MarkSigned = mark;
                                                itemsAsMarks.Add(add);
                                                // count counts collected front stamps and is
                                                // reported as the total, not the number of plugin
                                                // rows.
                                                count++;
                                            }
                                        }
                                    }
                                }
                                // The plugin stamps are read once and matched in memory, ignoring
                                // case, against each collected stamp.
                                var markInAddin = SQLUsage.GetDataTables("SELECT ExciseStamp FROM OpenForBottling", MainWindow.SQLConnectionClass);
                                foreach (var item in itemsAsMarks)
                                {
                                    bool isUpdate = false;
                                    try
                                    {
                                        var isFoundMark = markInAddin.FirstOrDefault(x => x.ToUpper() == item.MarkSigned.ToUpper());
                                        if (isFoundMark != null)
                                        {
                                            isUpdate = true;
                                        }
                                        else
                                        {
                                            // A front stamp with no plugin row is only logged and
                                            // counted in notFound; nothing is inserted.
                                            logs.Write("Марка " + item.MarkSigned + " не найдена в БД.");
                                            isUpdate = false;
                                            notFound++;
                                        }
                                    }
                                    catch
                                    {
                                        // A lookup exception, such as a null MarkSigned, counts
                                        // both as not found and as an error.
                                        logs.Write("Ошибка: Марка " + item.MarkSigned + " не найдена в БД.");
                                        notFound++;
                                        errors++;
                                        isUpdate = false;
                                    }
                                    if (isUpdate)
                                    {
                                        try
                                        {
                                            // UpdateVolume reports success as a bool; a false
                                            // result and an exception are both counted as errors.
                                            if (SQLUsage.UpdateVolume(item.MarkSigned, item.Capacity, MainWindow.SQLConnectionClass))
                                            {
                                                logs.Write($"Готово - Изменение размера ({item.Capacity}) в марке {item.MarkSigned}");
                                                success++;
                                            }
                                            else
                                            {
                                                logs.Write($"Ошибка - Изменение размера ({item.Capacity}) в марке {item.MarkSigned}");
                                                errors++;
                                            }
                                        }
                                        catch
                                        {
                                            logs.Write($"Ошибка - Изменение размера ({item.Capacity}) в марке {item.MarkSigned}");
                                            errors++;
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                logs.Write(ex.Message, ex.StackTrace);
                            }
                            // Example: 120 collected stamps with 100 updated, 2 failed and 18
                            // missing report total 120 with those counts. A stamp whose lookup
                            // throws adds to both errors and missing.
                            string text = "Общее количество записей: " + count.ToString() + "\rУспешно исправлено " + success.ToString() + " записей из БД.\rОшибок: " + errors.ToString() + " Марок которых нет в БД: " + notFound.ToString();
                            logs.Write(text);
                            MainWindow.msgBox(text, "");
                        });
                    }
                }
            }
        }

        /// <summary>
        /// One front stamp with its product code and capacity, built in the first phase of
        /// thirdType_Click.
        /// </summary>
        class marksInfoSizes
        {
            public string AlcCode { get; set; }
            public double Capacity { get; set; }
            public string MarkSigned { get; set; }
        }
    }
}
