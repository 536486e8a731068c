/*
 * Turns the cells selected in a DataGrid into text for copying, either their values or their
 * column headers. Both methods find the grid from the clicked MenuItem through its ContextMenu's
 * PlacementTarget. They then walk SelectedCells in the order it enumerates them, joining entries
 * with ";" inside a row and "\r\n" between rows. On any exception the message is logged and
 * returned in place of the text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace OrderCheck.Windows.Search.ClassicSearch
{
    public class SearchHelpers
    {
        /// <summary>
        /// Returns null when no cells are selected, since text starts as null and nothing is
        /// appended.
        /// </summary>
        public static string Copy(object sender, RoutedEventArgs e)
        {
            try
            {
                // Throws, and so falls into the catch, if the sender is not a MenuItem inside a
                // ContextMenu attached to a DataGrid.
                var DataGrid = (DataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
                IList<DataGridCellInfo> selectedCells = DataGrid.SelectedCells;
                string text = null;
                int i = 0;
                int firstEle = 0;
                foreach (DataGridCellInfo itemInfo in selectedCells)
                {

                    // Reads the value by the column's position in Columns, not by DisplayIndex,
                    // from the row's DataRowView; an item of another type makes the cast throw.
                    string currentCell = ((DataRowView)itemInfo.Item)[DataGrid.Columns.IndexOf(itemInfo.Column)].ToString();

                    if (i == 0)
                    {
                        // The first cell's display column marks where each row begins, because a
                        // later cell in that same column starts a new line.
                        firstEle = itemInfo.Column.DisplayIndex;
                    }

                    if(selectedCells.Count == 1 && i == 0)
                    {

                        // A lone selected cell is passed through MainWindow.FormatXml instead of
                        // being copied raw.
                        string buffer = MainWindow.FormatXml(currentCell);
                        text = text + buffer;
                        i++;
                        continue;
                    }

                    if (itemInfo.Column.DisplayIndex == firstEle && i == 0)
                    {
                        text = text + currentCell;
                        i++;
                        continue;
                    }
                    
                    // For example, cells A0, A1, B0, B1 from display columns 0, 1, 0, 1 yield
                    // "A0;A1\r\nB0;B1".
                    if (itemInfo.Column.DisplayIndex == firstEle && i >= 1)
                    {
                        text = text + "\r\n" + currentCell;
                        i++;
                        continue;
                    }
                    else if (itemInfo.Column.DisplayIndex != firstEle) 
                    {
                        text = text + ";" + currentCell;
                        i++;
                    }
                    else
                    {
                        text = text + ";" + currentCell;
                        i++;
                    }
                }
                return text;
            }
            catch (Exception ex)
            {
                logs.Write(ex.Message);
                return ex.Message;
            }
        }

        public static string CopyHeader(object sender, RoutedEventArgs e)
        {
            try
            {
                var DataGrid = (DataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
                IList<DataGridCellInfo> selectedCells = DataGrid.SelectedCells;
                List<DataGridCellInfo> selectedCell = selectedCells.ToList();
                string text = null;
                int i = 0;
                int displayIndex = 0;
                bool need0 = true;

                foreach (DataGridCellInfo itemInfo in selectedCell)
                {

                    displayIndex = itemInfo.Column.DisplayIndex;
                    // need0 is cleared the first time a cell in display column 0 is seen. Meeting
                    // column 0 again means the next row has begun, so the loop stops and only one
                    // row of headers is produced. If column 0 is not selected, headers repeat for
                    // every selected row.
                    if (displayIndex == 0 && need0 != false)
                    {
                        need0 = false;
                    }
                    else if (displayIndex == 0 && need0 == false)
                    {
                        break;
                    }

                    string currentCell = itemInfo.Column.Header.ToString();

                    // The first header is added without a separator, and each later one is
                    // prefixed with ";", giving e.g. "Id;Name;Qty".
                    if (selectedCell.Count == 1 || i == 0)
                    {

                        string buffer = currentCell;
                        text = text + buffer;
                        i++;
                    }
                    else
                    {
                        text = text + ";" + currentCell;
                        i++;
                    }
                }
                return text;
            }
            catch (Exception ex)
            {
                logs.Write(ex.Message);
                return ex.Message;
            }
        }


    }
}
