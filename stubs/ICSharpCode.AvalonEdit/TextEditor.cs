// Stand-in for AvalonEdit's text editor (ICSharpCode.AvalonEdit), which no registry serves for WPF
// here. A plain WPF TextBox that edits text and does not colour it: line transformers are kept but
// not applied, and line numbers are not shown. Only the members that OrderCheck calls are here.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Rendering;

[assembly: XmlnsDefinition("http://icsharpcode.net/sharpdevelop/avalonedit", "ICSharpCode.AvalonEdit")]

namespace ICSharpCode.AvalonEdit
{
    /// <summary>The editor: a text box inside the text view, with its text, selection and changes.</summary>
    public class TextEditor : ContentControl
    {
        private readonly TextBox box = new TextBox
        {
            AcceptsReturn = true,
            AcceptsTab = true,
            HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto
        };

        public TextEditor()
        {
            Focusable = false;
            TextArea = new TextArea(new TextView(box));
            Document = new TextDocument(box);
            Content = TextArea.TextView;
            box.TextChanged += (s, e) => TextChanged?.Invoke(this, e);
        }

        public event EventHandler TextChanged;

        public TextArea TextArea { get; }
        public TextDocument Document { get; }
        public bool ShowLineNumbers { get; set; }
        public string Text { get => box.Text; set => box.Text = value; }
        public string SelectedText => box.SelectedText;
        public int SelectionLength => box.SelectionLength;
    }

    /// <summary>A place in the text view.</summary>
    public struct TextViewPosition
    {
        public TextViewPosition(TextLocation location) { Location = location; }

        public TextLocation Location { get; }
    }
}

namespace ICSharpCode.AvalonEdit.Editing
{
    public class TextArea
    {
        public TextArea(TextView textView) { TextView = textView; }

        public TextView TextView { get; }
    }
}

namespace ICSharpCode.AvalonEdit.Document
{
    /// <summary>A line and column, both counted from 1.</summary>
    public struct TextLocation
    {
        public TextLocation(int line, int column) { Line = line; Column = column; }

        public int Line { get; }
        public int Column { get; }
    }

    /// <summary>The editor's text, as offsets.</summary>
    public class TextDocument
    {
        private readonly TextBox box;

        public TextDocument(TextBox box) { this.box = box; }

        public int GetOffset(TextLocation location) => box.GetCharacterIndexFromLineIndex(location.Line - 1) + location.Column - 1;
    }
}

namespace ICSharpCode.AvalonEdit.Rendering
{
    public interface IVisualLineTransformer
    {
    }

    /// <summary>A transformer that would colour parts of lines; the stand-in keeps it and paints nothing.</summary>
    public abstract class DocumentColorizingTransformer : IVisualLineTransformer
    {
    }

    /// <summary>
    /// Shows the text box. Raises MouseHover when the mouse rests on it for the system's hover time
    /// and MouseHoverStopped when it moves on or leaves.
    /// </summary>
    public class TextView : Decorator
    {
        private readonly TextBox box;
        private readonly DispatcherTimer hoverTimer = new DispatcherTimer { Interval = SystemParameters.MouseHoverTime };
        private bool hovering;

        public TextView(TextBox box)
        {
            Child = this.box = box;
            hoverTimer.Tick += (s, e) =>
            {
                hoverTimer.Stop();
                hovering = true;
                MouseHover?.Invoke(this, new MouseEventArgs(Mouse.PrimaryDevice, Environment.TickCount));
            };
            MouseMove += (s, e) => { StopHover(e); hoverTimer.Start(); };
            MouseLeave += (s, e) => StopHover(e);
        }

        public event MouseEventHandler MouseHover;
        public event MouseEventHandler MouseHoverStopped;

        public IList<IVisualLineTransformer> LineTransformers { get; } = new List<IVisualLineTransformer>();

        /// <summary>How far the text is scrolled.</summary>
        public Vector ScrollOffset => new Vector(box.HorizontalOffset, box.VerticalOffset);

        /// <summary>The character under a point of the scrolled text, or null when there is none.</summary>
        public TextViewPosition? GetPositionFloor(Point visualPosition)
        {
            int offset = box.GetCharacterIndexFromPoint(TranslatePoint(visualPosition - ScrollOffset, box), true);
            if (offset < 0)
            {
                return null;
            }
            int line = box.GetLineIndexFromCharacterIndex(offset);
            return new TextViewPosition(new TextLocation(line + 1, offset - box.GetCharacterIndexFromLineIndex(line) + 1));
        }

        public void Redraw() => box.InvalidateVisual();

        private void StopHover(MouseEventArgs e)
        {
            hoverTimer.Stop();
            if (hovering)
            {
                hovering = false;
                MouseHoverStopped?.Invoke(this, e);
            }
        }
    }
}
