/*
 * Shows the network addresses of one selected agent as rows in a grid. The constructor turns each
 * address into a row object and binds the list to the grid.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace OrderCheck.SyncDiag
{
    /// <summary>
    /// Логика взаимодействия для AgentFrame.xaml
    /// </summary>
    public partial class AgentFrame : Page
    {
        public AgentFrame(r agentInfo)
        {
            InitializeComponent();
            // Reading .Result blocks until the task is done. Since startCheck contains no await,
            // it has already finished when it returns, so this does not wait.
            checkResults.ItemsSource = startCheck(agentInfo).Result;
            
        }

        async Task<ObservableCollection<agentVM>> startCheck(r agentInfo)
        {
            ObservableCollection<agentVM> list_agent = new ObservableCollection<agentVM>();
            
            // This throws NullReferenceException if agentInfo is null or if its addresses were
            // missing from the XML. The caller catches that exception.
            foreach(string address in agentInfo.addresses)
            {
                Console.WriteLine(address);
                agentVM agent = new agentVM();
                agent.ip = address;
                list_agent.Add(agent);
            }
            return list_agent;
        }
    }

    /// <summary>One address of the chosen agent: a row of the address grid.</summary>
    public class agentVM
    {
        public string ip { get; set; }
    }
}
