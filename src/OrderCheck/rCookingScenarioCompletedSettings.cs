/*
 * Holds settings that XmlSerializer reads from and writes to an XML element: an active flag, a
 * name, and two optional print flags. Each print flag is paired with a Specified flag. The
 * serializer writes a print flag only when its Specified flag is true, and it sets that flag to
 * true when it reads the element, so a false value and a missing one stay distinct. The properties
 * only store and return their backing fields and do no checks.
 */
namespace OrderCheck {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class rCookingScenarioCompletedSettings {
        
        private bool isActiveField;
        
        private string nameField;
        
        private bool needPrintServiceChequeField;
        
        private bool needPrintServiceChequeFieldSpecified;
        
        private bool needPrintDeliveryStickerField;
        
        private bool needPrintDeliveryStickerFieldSpecified;
        
        /// <summary>
        /// isActive has no Specified partner, so it is always written, as false when it was never
        /// set; name is left out of the output while it is null.
        /// </summary>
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
        /// XmlIgnore keeps this flag out of the XML. Setting needPrintServiceCheque alone does not
        /// make it appear in the output; this must also be set to true.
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
        
        public bool needPrintDeliverySticker {
            get {
                return this.needPrintDeliveryStickerField;
            }
            set {
                this.needPrintDeliveryStickerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool needPrintDeliveryStickerSpecified {
            get {
                return this.needPrintDeliveryStickerFieldSpecified;
            }
            set {
                this.needPrintDeliveryStickerFieldSpecified = value;
            }
        }
    }
}
