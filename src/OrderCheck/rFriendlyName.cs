/*
 * Holds a friendly name as a resource id and a literal value, plus an optional attribute named
 * null.
 */
namespace OrderCheck {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class rFriendlyName {
        
        private string resIdField;
        
        private string valField;
        
        private byte nullField;
        
        private bool nullFieldSpecified;
        
        public string resId {
            get {
                return this.resIdField;
            }
            set {
                this.resIdField = value;
            }
        }
        
        public string val {
            get {
                return this.valField;
            }
            set {
                this.valField = value;
            }
        }
        
        /// <summary>
        /// The @ prefix lets the C# keyword null serve as the property name, so the XML attribute
        /// is named null. It is a byte and is written only when nullSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte @null {
            get {
                return this.nullField;
            }
            set {
                this.nullField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nullSpecified {
            get {
                return this.nullFieldSpecified;
            }
            set {
                this.nullFieldSpecified = value;
            }
        }
    }
}
