/*
 * Holds a settings value of type object, a markKeepDays count held as a byte, and a cls attribute.
 */
namespace OrderCheck {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class rEgaisSettings {
        
        /// <summary>
        /// Typed as object, so XmlSerializer gives it no shape. Content that it cannot match to a
        /// known type comes back as an array of XML nodes, and code using this value must check its
        /// runtime type.
        /// </summary>
        private object settingsField;
        
        /// <summary>
        /// A byte, so the count ranges from 0 to 255 days.
        /// </summary>
        private byte markKeepDaysField;
        
        private string clsField;
        
        public object settings {
            get {
                return this.settingsField;
            }
            set {
                this.settingsField = value;
            }
        }
        
        public byte markKeepDays {
            get {
                return this.markKeepDaysField;
            }
            set {
                this.markKeepDaysField = value;
            }
        }
        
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
