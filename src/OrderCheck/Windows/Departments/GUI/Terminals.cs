/*
 * Two plain data holders whose string and bool properties are set after construction through the
 * parameterless constructors; neither class checks or converts any value it is given.
 */
namespace OrderCheck.Windows.Departments.GUI
{
    public class terminals
    {
        public string id { get; set; }
        public string friendlyName { get; set; }
        public string computerName { get; set; }
        public terminals() { }
    }
    public class tablesInfo
    {
        public string id { get; set; }
        public string num { get; set; }
        public string name { get; set; }
        public string seatingCapacity { get; set; }
        public bool isTimePayTable { get; set; }
        public string defaultProduct { get; set; }
        public bool deleted { get; set; }
        public tablesInfo() { }
    }
}
