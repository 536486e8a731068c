/*
 * Holds one boolean setting, partersSettingsEnable, as a plain get-set property with no logic.
 */
using System.Data.SqlTypes;
using System.Drawing.Imaging;
using System.Windows.Controls;
using static OrderCheck.MainWindow;
using OrderCheck.Methods.mainPageMethods;
using System.Windows;
using OrderCheck.Methods;

namespace OrderCheck
{
    public class argsSettings
    {
        public bool partersSettingsEnable { get; set; }
    }
}
