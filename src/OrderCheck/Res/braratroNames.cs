/*
 * Builds a table of display names from two XML resource strings, then uses it to swap a key for
 * its mapped text. getName() must run first. It turns each root-level data element of
 * ru_RU.delivery and ru_RU.rms into a namesInfo pair and stores them all in ru_RU.list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace OrderCheck.Res
{
    public class namesInfo
    {
        public string name { get; set; }
        public string value { get; set; }
    }
    public class braratroNames
    {
        public static void getName()
        {
            var rms = XDocument.Parse(ru_RU.rms);
            var delivery = XDocument.Parse(ru_RU.delivery);
            // Delivery entries come first and lookups take the first match, so a name found in
            // both resources resolves to its delivery value.
            ru_RU.list = getList(delivery).Concat(getList(rms)).ToList();
        }
        private static List<namesInfo> getList(XDocument items)
        {
            List<namesInfo> items_list = new List<namesInfo>();
            foreach (var item in items.Root.Elements("data"))
            {
                try
                {
                    namesInfo info = new namesInfo();
                    info.name = item.Attribute("name").Value;
                    info.value = item.Elements("value").FirstOrDefault().Value;
                    items_list.Add(info);
                }
                catch (Exception)
                {
                }
            }
            return items_list;
        }

        public static string getName(string name)
        {
            var value = name;
            try
            {
                // When nothing matches, FirstOrDefault yields null and reading value throws; the
                // catch then returns the key unchanged, as it also does for an empty value.
                var item = ru_RU.list.Where(x => x.name == name).FirstOrDefault().value;
                if (!string.IsNullOrEmpty(item))
                {
                    value = item;
                }
            }
            catch (Exception)
            {
            }
            if (name != value)
            {
                Console.WriteLine("Name changed, old: " + name + " new: " + value );
            }
            return value;

        }
    }
}
