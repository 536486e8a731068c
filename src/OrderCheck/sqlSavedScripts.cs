/*
 * Plain record of a saved SQL script's name, text and id.
 */
using static OrderCheck.MainWindow;

namespace OrderCheck
{
    public class sqlSavedScripts
    {
        public string name { get; set; }
        public string script { get; set; }
        public string id { get; set; }
    }
}
