/*
 * Has the same shape as the completed-scenario settings without the delivery-sticker pair: an
 * always-written active flag, a name, and an optional service-cheque flag, all plain stored values
 * that XmlSerializer maps to child elements.
 */
namespace OrderCheck {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class rCookingScenarioServedSettings {
        
        private bool isActiveField;
        
        private string nameField;
        
        private bool needPrintServiceChequeField;
        
        private bool needPrintServiceChequeFieldSpecified;
        
        public bool isActive {
            get {
                return this.isActiveField;
            }
            set {
                this.isActiveField = value;
            }
        }
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public bool needPrintServiceCheque {
            get {
                return this.needPrintServiceChequeField;
            }
            set {
                this.needPrintServiceChequeField = value;
            }
        }
        
        /// <summary>
        /// Guards needPrintServiceCheque: false here means the element is neither written nor was
        /// read, so a default false cheque flag cannot be told apart from one that was never given.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool needPrintServiceChequeSpecified {
            get {
                return this.needPrintServiceChequeFieldSpecified;
            }
            set {
                this.needPrintServiceChequeFieldSpecified = value;
            }
        }
    }
}
