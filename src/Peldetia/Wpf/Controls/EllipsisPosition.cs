/*
 * Lists the three ellipsis positions: at the start, middle or end.
 */
namespace Peldetia.Wpf.Controls {

    internal enum EllipsisPosition {
        Start,
        Middle,
        End,
    }
}
