/*
 * Lists the department's regular users in a grid, loading them from the database as soon as the
 * page is constructed.
 */
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace OrderCheck
{
    /// <summary>
    /// Логика взаимодействия для usersInfo.xaml
    /// </summary>
    public partial class usersInfo : Page
    {
        public usersInfo()
        {
            InitializeComponent();

            getUsersTable();
        }

        public void getUsersTable() {
            // Only users assigned to the current department who are not system users, have Type 1
            // and are not deleted are returned.
            ObservableCollection<UserDB> userBD = SQLUsage.GetUsers("SELECT * FROM Users WHERE AssignedToCurrentDepartment = 1 and IsSystem = 0 and Type = 1 and deleted = 0;", MainWindow.SQLConnectionClass);

            usersGrid.ItemsSource = userBD;
        }
    }
}
