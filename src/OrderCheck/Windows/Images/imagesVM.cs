using System.Collections.Generic;
using System.ComponentModel;

namespace OrderCheck.Windows.Images
{
    /// <summary>
    /// The images page's view model: the images found, which its grid binds to.
    /// </summary>
    public class imagesVM : INotifyPropertyChanged
    {
        private IEnumerable<imageData> _resultSearch;

        public event PropertyChangedEventHandler PropertyChanged;

        public IEnumerable<imageData> resultSearch
        {
            get => _resultSearch;
            set
            {
                _resultSearch = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(resultSearch)));
            }
        }
    }
}
