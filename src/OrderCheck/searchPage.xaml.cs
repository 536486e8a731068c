/*
 * Links the SQL editor's error marks to the user: hovering shows the first matching error message
 * in a tooltip, and database error messages become a single highlighted range. Each change to the
 * colorizer's error set is followed by a redraw so the marks appear at once.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ICSharpCode.AvalonEdit.Rendering;
using ICSharpCode.AvalonEdit.Document;
using Microsoft.Win32;
using OrderCheck.Windows.Search.ClassicSearch;

namespace OrderCheck
{
    public partial class searchPage : Page
    {
        private void TextView_MouseHover(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // GetPosition is relative to the visible area, so ScrollOffset is added to get the
            // visual coordinates GetPositionFloor expects. A point past the text yields no
            // position.
            var pos = sqlEditor.TextArea.TextView.GetPositionFloor(e.GetPosition(sqlEditor.TextArea.TextView) + sqlEditor.TextArea.TextView.ScrollOffset);
            if (pos.HasValue)
            {
                int offset = sqlEditor.Document.GetOffset(pos.Value.Location);
                var errors = errorColorizer.GetErrors();
                foreach (var err in errors)
                {
                    // The end is inclusive: an error at offset 10 with length 4 matches offsets 10
                    // through 14. The first matching error wins.
                    if (offset >= err.StartOffset && offset <= (err.StartOffset + err.Length))
                    {
                        errorToolTip.Content = err.Message;
                        errorToolTip.IsOpen = true;
                        e.Handled = true;
                        return;
                    }
                }
            }
        }

        private void TextView_MouseHoverStopped(object sender, System.Windows.Input.MouseEventArgs e)
        {
            errorToolTip.IsOpen = false;
        }

        private void HighlightError(string errorMessage, string queryText)
        {
            var err = SqlSyntaxValidator.ParseDatabaseError(errorMessage, queryText);
            // Replaces, rather than adds to, any errors left by typing validation.
            errorColorizer.SetErrors(new List<SqlSyntaxError> { err });
            sqlEditor.TextArea.TextView.Redraw();
        }

        private void ClearErrors()
        {
            errorColorizer.ClearErrors();
            sqlEditor.TextArea.TextView.Redraw();
        }
    }
}
