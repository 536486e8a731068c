using System.ComponentModel;
using System.Data;

namespace OrderCheck
{
    /// <summary>One table in which the ultimate search found the text: its matched rows and their number.</summary>
    public class searchResult
    {
        public string tableName { get; set; }
        public int tableCount { get; set; }
        public DataTable dataTable { get; set; }
    }
}

namespace OrderCheck.Windows.Search
{
    /// <summary>The find and replace page's log.</summary>
    public class findAndChangeVM : INotifyPropertyChanged
    {
        private string logs;

        public event PropertyChangedEventHandler PropertyChanged;

        public string uLogs
        {
            get => logs;
            set
            {
                logs = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(uLogs)));
            }
        }
    }
}
