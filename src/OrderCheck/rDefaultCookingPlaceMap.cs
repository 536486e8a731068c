/*
 * Represents a map as one flat array in which string items serialize as k elements and
 * rDefaultCookingPlaceMapV items as v elements.
 */
namespace OrderCheck {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class rDefaultCookingPlaceMap {
        
        private object[] itemsField;
        
        /// <summary>
        /// The serializer picks each element name from the item's runtime type, so an item of any
        /// other type cannot be written; nothing here checks that k and v alternate or come in
        /// equal numbers.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("k", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("v", typeof(rDefaultCookingPlaceMapV))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
}
