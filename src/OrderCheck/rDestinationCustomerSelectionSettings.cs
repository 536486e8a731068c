/*
 * Describes how a customer is chosen: a selection mode string, a list of predefined customers, and
 * a cls attribute.
 */
namespace OrderCheck {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class rDestinationCustomerSelectionSettings {
        
        /// <summary>
        /// selectionMode is free text; nothing here checks it against a fixed set of values or
        /// against predefinedCustomers.
        /// </summary>
        private string selectionModeField;
        
        private rDestinationCustomerSelectionSettingsI[] predefinedCustomersField;
        
        private string clsField;
        
        public string selectionMode {
            get {
                return this.selectionModeField;
            }
            set {
                this.selectionModeField = value;
            }
        }
        
        /// <summary>
        /// Written as a predefinedCustomers element with one i child per entry; null entries
        /// produce no element, and a null array is omitted.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("i", IsNullable=false)]
        public rDestinationCustomerSelectionSettingsI[] predefinedCustomers {
            get {
                return this.predefinedCustomersField;
            }
            set {
                this.predefinedCustomersField = value;
            }
        }
        
        /// <summary>
        /// cls goes out as an XML attribute on this element rather than as a child element, and it
        /// is omitted while null.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string cls {
            get {
                return this.clsField;
            }
            set {
                this.clsField = value;
            }
        }
    }
}
