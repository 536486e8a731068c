using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace OrderCheck
{
    /// <summary>
    /// The main window's view model. Its values live in one dictionary, so the class holds no field
    /// of a WPF type.
    /// </summary>
    public class MainWindowVM : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        private T Get<T>(T initial = default, [CallerMemberName] string name = null)
        {
            return values.TryGetValue(name, out object value) ? (T)value : initial;
        }

        private void Set<T>(T value, [CallerMemberName] string name = null)
        {
            values[name] = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public language.langModel lang { get => Get<language.langModel>(); set => Set(value); }
        public string uLogs { get => Get<string>(); set => Set(value); }
        public string orderInfo { get => Get<string>(); set => Set(value); }
        public string orderNumberOrId { get => Get<string>(""); set => Set(value); }
        public Visibility orderOpened { get => Get(Visibility.Collapsed); set => Set(value); }
        public Visibility fixReserveVisiblity { get => Get(Visibility.Collapsed); set => Set(value); }
        public Visibility reportGridView { get => Get(Visibility.Collapsed); set => Set(value); }
        public int reportMax { get => Get<int>(); set => Set(value); }
        public int reportCurrent { get => Get<int>(); set => Set(value); }
        public ObservableCollection<OrdersInfo> orderList { get => Get<ObservableCollection<OrdersInfo>>(); set => Set(value); }
        public ObservableCollection<Dish> dishList { get => Get<ObservableCollection<Dish>>(); set => Set(value); }
        public ObservableCollection<CashRegister> cafeSessions { get => Get<ObservableCollection<CashRegister>>(); set => Set(value); }
        public Visibility gp { get => Get(Visibility.Collapsed); set => Set(value); }
        public List<Windows.diagnostic.getPatches.PatchInfo> lp { get => Get<List<Windows.diagnostic.getPatches.PatchInfo>>(); set => Set(value); }
    }
}
