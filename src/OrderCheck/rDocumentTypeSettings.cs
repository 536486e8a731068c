/*
 * Holds account settings for a document type: a nested accountTo value, a revenue account string,
 * and a cls attribute.
 */
namespace OrderCheck {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class rDocumentTypeSettings {
        
        /// <summary>
        /// accountTo is a nested element; like revenueAccount, it is left out of the output while
        /// it is null.
        /// </summary>
        private rDocumentTypeSettingsAccountTo accountToField;
        
        private string revenueAccountField;
        
        private string clsField;
        
        public rDocumentTypeSettingsAccountTo accountTo {
            get {
                return this.accountToField;
            }
            set {
                this.accountToField = value;
            }
        }
        
        public string revenueAccount {
            get {
                return this.revenueAccountField;
            }
            set {
                this.revenueAccountField = value;
            }
        }
        
        /// <summary>
        /// cls is written as an attribute of this element, not as a child element, and is omitted
        /// while null.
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
