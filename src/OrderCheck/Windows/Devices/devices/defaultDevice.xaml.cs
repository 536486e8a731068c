/*
 * Shows a device's XML, passed to the constructor, in a text box beside a localized not-added
 * message taken from the shared language strings.
 */
using System.Windows.Controls;

namespace OrderCheck.Windows.Devices.devices
{
    /// <summary>
    /// Логика взаимодействия для defaultDevice.xaml
    /// </summary>
    public partial class defaultDevice : Page
    {
        public defaultDevice(string xml)
        {
            InitializeComponent();
            xmlBox.Text = xml;
            ApplyLocalization();
        }

        private void ApplyLocalization()
        {
            txtDeviceNotAdded.Text = VM._dataContext.lang.dev_DeviceNotAdded;
        }
    }
}
