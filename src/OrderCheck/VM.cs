/*
 * Holds the main window view model in one static property that the pages read.
 */
namespace OrderCheck
{
    internal class VM
    {
        public static MainWindowVM _dataContext { get; set; }
    }
}
