/*
 * Stores a flag for using the POS together with two byte values, braratroNetId and password, each
 * mapped by XmlSerializer to a child element.
 */
namespace OrderCheck {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class rDepartmentSpecificV {
        
        private bool shouldUsePosField;
        
        private byte braratroNetIdField;
        
        /// <summary>
        /// password is a byte, so only the numbers 0–255 can be held. None of the three properties
        /// has a Specified partner, so all are always written, as 0 or false when never set.
        /// </summary>
        private byte passwordField;
        
        public bool shouldUsePos {
            get {
                return this.shouldUsePosField;
            }
            set {
                this.shouldUsePosField = value;
            }
        }
        
        public byte braratroNetId {
            get {
                return this.braratroNetIdField;
            }
            set {
                this.braratroNetIdField = value;
            }
        }
        
        public byte password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
    }
}
