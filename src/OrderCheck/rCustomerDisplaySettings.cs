/*
 * Holds customer display options that XmlSerializer maps to child elements: an on/off flag, the
 * text shown while idle, and the display size in characters and rows.
 */
namespace OrderCheck {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class rCustomerDisplaySettings {
        
        private bool isEnabledField;
        
        /// <summary>
        /// idleText is left out of the output while it is null; nothing here checks its length
        /// against chars or rows.
        /// </summary>
        private string idleTextField;
        
        /// <summary>
        /// chars and rows are bytes, so each is limited to 0–255; a larger number in the XML fails
        /// to deserialize instead of being clamped.
        /// </summary>
        private byte charsField;
        
        private byte rowsField;
        
        public bool isEnabled {
            get {
                return this.isEnabledField;
            }
            set {
                this.isEnabledField = value;
            }
        }
        
        public string idleText {
            get {
                return this.idleTextField;
            }
            set {
                this.idleTextField = value;
            }
        }
        
        public byte chars {
            get {
                return this.charsField;
            }
            set {
                this.charsField = value;
            }
        }
        
        public byte rows {
            get {
                return this.rowsField;
            }
            set {
                this.rowsField = value;
            }
        }
    }
}
