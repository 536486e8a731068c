using System.Collections.ObjectModel;

namespace OrderCheck.Windows.Alcohol
{
    /// <summary>The opened-bottles page's products, one per Name and ProductId.</summary>
    public class alcoholVM
    {
        public ObservableCollection<OpenForBottling> itemsList { get; set; }
    }
}
