/*
 * Partial class exposing one settable list of namesInfo entries.
 */
using System.Collections.Generic;

namespace OrderCheck.Res
{
  public partial class ru_RU
  {
    /// <summary>
    /// Static with no initializer, so it is null until assigned and shared by all instances.
    /// </summary>
    public static List<namesInfo> list { get; set; }

    public ru_RU()
    {
    }
  }
}
