/*
 * Plain data holders that the rest of the program fills and reads. One describes a repair method
 * as shown in the interface, and the others pair order and item ids, carry a queue row, and tie an
 * item to its product group.
 */
using System;
namespace OrderCheck.Entity
{
    class EntityMethod
    {
        private int NumberMethod;
        private int IndexTabFix;
        private string Name;
        private string DiscriptionError;
        private string DiscriptionFix;
        private string UrlMethod;
        private Boolean Backup;

        /// <summary>
        /// The parameters are all set in one pass, so their order matters. Passing two strings in
        /// swapped places, such as the two descriptions, compiles fine and shows the wrong text.
        /// </summary>
        public EntityMethod(int NumberMethod, int IndexTabFix, String Name, string DiscriptionError, string DiscriptionFix, string UrlMethod, bool Backup)
        {
            this.NumberMethod = NumberMethod;
            this.IndexTabFix = IndexTabFix;
            this.Name = Name;
            this.DiscriptionError = DiscriptionError;
            this.DiscriptionFix = DiscriptionFix;
            this.UrlMethod = UrlMethod;
            this.Backup = Backup;
        }
        /// <summary>
        /// With this constructor every field keeps its default. The numbers are zero, the strings
        /// are null and Backup is false, so the getters return exactly those values.
        /// </summary>
        public EntityMethod()
        {

        }
        public string getName()
        {
            return Name;
        }
        public int getNumberMethod()
        {
            return NumberMethod;
        }
        public string getDiscriptionError()
        {
            return DiscriptionError;
        }
        public string getDiscriptionFix()
        {
            return DiscriptionFix;
        }
        public string getUrlMethod()
        {
            return UrlMethod;
        }

        public Boolean getBackup()
        {
            return Backup;
        }
        public int getIndexTabFix()
        {
            return IndexTabFix;
        }
    }

    /// <summary>
    /// Links one item id to the order that contains it. Both fields are public and can be changed
    /// after construction.
    /// </summary>
    class EntityOrderAndItem
    {
        public string Orderid;
        public string Itemid;

        public EntityOrderAndItem(string orderid, string itemid)
        {
            Orderid = orderid;
            Itemid = itemid;
        }
    }
    /// <summary>
    /// Every column is kept as a string, including Index and Check. Any sorting or comparison of
    /// these values is done as text, not as numbers.
    /// </summary>
    class EntityUploadQueue
    {
        public string Index;
        public string Id;
        public string Xml;
        public string Check;
        
        public EntityUploadQueue(string index, string id, string xml, string check)
        {
            Index = index;
            Id = id;
            Xml = xml;
            Check = check;
        }
    }
    /// <summary>
    /// Ties one item id to the product group it belongs to.
    /// </summary>
    class GroupModifity
    {
        public string itemid;
        public string productGroup;

        public GroupModifity(string itemid, string productGroup)
        {
            this.itemid = itemid;
            this.productGroup = productGroup;
        }
    }
}
