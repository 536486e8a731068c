/*
 * Shows every table of the current database with its row count, largest first, in infoGrid. The
 * constructor runs this once after InitializeComponent. startingSerach picks the table-list query
 * by MainWindow.SQLCe: information_schema without views for SQL CE, sqlite_master otherwise.
 * checkDatabase then runs a SELECT * per table and takes the count from SQLUsage.
 */
using OrderCheck.language;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Media;

namespace OrderCheck.Windows.GetInfoRows
{
    /// <summary>
    /// Page containing info rows
    /// </summary>
    public partial class getInfoDatabase
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public getInfoDatabase()
        {
            InitializeComponent();
            checkDatabase();
        }

        void checkDatabase()
        {
            var s1 = startingSerach();
            string queryTemplate = "SELECT * FROM {0};";
            var items = new List<items>();
            foreach(var search in s1)
            {
                var item = new items();
                // The table name is wrapped in square brackets with each "]" doubled, so "my]tab"
                // becomes "[my]]tab]" and names with spaces or brackets still form one identifier.
                var q = string.Format(queryTemplate, "[" + (search.name ?? string.Empty).Replace("]", "]]") + "]");
                var size = SQLUsage.GetDatabaseItemsCount(q, MainWindow.SQLConnectionClass);
                item.Count = size.count;
                item.Name = search.name;
                items.Add(item);
            }

            // The sorted sequence is bound as it is, so it is evaluated lazily by the grid.
            var sortedDesc = items.OrderByDescending(x => x.Count);
            infoGrid.ItemsSource = sortedDesc;
            
        }

        class items
        {
            public string Name { get; set; }
            public int Count { get; set; }
        }
        private static ObservableCollection<tableItems> startingSerach()
        {

            string query = null; string query1 = "select table_name from information_schema.tables where TABLE_TYPE <> 'VIEW'";
            // Without wildcards, LIKE matches only the type "table", ignoring case.
            string query2 = "SELECT name from sqlite_master WHERE type like 'table';";

            if (MainWindow.SQLCe)
            {
                query = query1;
            }
            else
            {
                query = query2;
            }
            var dataList = SQLUsage.GetDataTables(query, MainWindow.SQLConnectionClass);
            var sList = new System.Collections.ObjectModel.ObservableCollection<tableItems>();

            foreach (var item in dataList)
            {

                sList.Add(new tableItems { name = item });
            }


            return sList;
        }

    }
}
