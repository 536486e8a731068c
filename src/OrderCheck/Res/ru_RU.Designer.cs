using System.Resources;

namespace OrderCheck.Res
{
    /// <summary>
    /// The generated half of ru_RU: the lists of names in ru_RU.resx.
    /// </summary>
    public partial class ru_RU
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("OrderCheck.Res.ru_RU", typeof(ru_RU).Assembly));

        internal static string rms => ResourceManager.GetString("rms");

        internal static string delivery => ResourceManager.GetString("delivery");
    }
}
