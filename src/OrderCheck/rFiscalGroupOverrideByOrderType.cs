/*
 * Represents a map from order-type keys to fiscal group overrides as one flat array of k string
 * elements and v rFiscalGroupOverrideByOrderTypeV elements.
 */
namespace OrderCheck {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class rFiscalGroupOverrideByOrderType {
        
        private object[] itemsField;
        
        /// <summary>
        /// The element name comes from each item's runtime type, so an item of any other type
        /// cannot be written; k and v counts are not checked against each other.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("k", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("v", typeof(rFiscalGroupOverrideByOrderTypeV))]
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
