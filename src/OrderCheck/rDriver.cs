/*
 * Holds one device driver's configuration as XmlSerializer reads and writes it: identity strings
 * such as productId, deviceId, name, agentModel, description and driverType, a code page, a pulse
 * port, a nested printingDevice, a group of capability and emulation flags, and a cls attribute.
 * Every value-type property here has a Specified partner. The serializer uses that partner to
 * decide whether to write the value and sets it when it reads one, so an element left out of the
 * XML stays distinct from a false or 0 value. String and object properties need no partner because
 * null ones are left out. The properties only store values, and nothing here checks that the flags
 * agree with each other.
 */
namespace OrderCheck {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class rDriver {
        
        /// <summary>
        /// productId, codePage, deviceId, name, agentModel, description and driverType are plain
        /// strings with no format checks, and each is omitted from the output while null.
        /// </summary>
        private string productIdField;
        
        /// <summary>
        /// pulsePort is a byte, 0–255; a larger number in the XML fails to deserialize.
        /// </summary>
        private byte pulsePortField;
        
        /// <summary>
        /// Must be set to true along with pulsePort for the port to be written. After reading,
        /// false here means the XML had no pulsePort element and pulsePort holds 0.
        /// </summary>
        private bool pulsePortFieldSpecified;
        
        /// <summary>
        /// codePage is held as text, not as a number or an encoding object, so nothing here checks
        /// that it names a real code page.
        /// </summary>
        private string codePageField;
        
        private string deviceIdField;
        
        /// <summary>
        /// Like every bool below it, isCashServer is paired with a Specified field, so reading the
        /// property alone cannot tell an explicit false from a missing element.
        /// </summary>
        private bool isCashServerField;
        
        private bool isCashServerFieldSpecified;
        
        private string nameField;
        
        private string agentModelField;
        
        private string descriptionField;
        
        private string driverTypeField;
        
        private bool isObsoleteField;
        
        private bool isObsoleteFieldSpecified;
        
        /// <summary>
        /// printingDevice is a nested element; null leaves it out of the output, and it needs no
        /// Specified flag because null already marks it as absent.
        /// </summary>
        private rDriverPrintingDevice printingDeviceField;
        
        /// <summary>
        /// canPrint and the barcode, QR code, logo and image flags are separate values; nothing
        /// here makes the narrower flags depend on canPrint.
        /// </summary>
        private bool canPrintField;
        
        private bool canPrintFieldSpecified;
        
        private bool canPrintBarcodeField;
        
        private bool canPrintBarcodeFieldSpecified;
        
        private bool canPrintQrCodeField;
        
        private bool canPrintQrCodeFieldSpecified;
        
        private bool canPrintLogoField;
        
        private bool canPrintLogoFieldSpecified;
        
        private bool canPrintImageField;
        
        private bool canPrintImageFieldSpecified;
        
        /// <summary>
        /// zeroCashOnClose, like the other flags, starts as false with its Specified flag also
        /// false, so a new rDriver writes none of these flag elements.
        /// </summary>
        private bool zeroCashOnCloseField;
        
        private bool zeroCashOnCloseFieldSpecified;
        
        /// <summary>
        /// emulateDayShift, emulateFiscalReports and emulateFiscalCheques are independent flags,
        /// each with its own Specified field, so any mix of them can be written.
        /// </summary>
        private bool emulateDayShiftField;
        
        private bool emulateDayShiftFieldSpecified;
        
        private bool emulateFiscalReportsField;
        
        private bool emulateFiscalReportsFieldSpecified;
        
        private bool emulateFiscalChequesField;
        
        private bool emulateFiscalChequesFieldSpecified;
        
        private string clsField;
        
        public string productId {
            get {
                return this.productIdField;
            }
            set {
                this.productIdField = value;
            }
        }
        
        public byte pulsePort {
            get {
                return this.pulsePortField;
            }
            set {
                this.pulsePortField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps this flag out of the XML, but the serializer still finds it by its name,
        /// pulsePort plus Specified, so renaming either property breaks the pairing.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool pulsePortSpecified {
            get {
                return this.pulsePortFieldSpecified;
            }
            set {
                this.pulsePortFieldSpecified = value;
            }
        }
        
        public string codePage {
            get {
                return this.codePageField;
            }
            set {
                this.codePageField = value;
            }
        }
        
        public string deviceId {
            get {
                return this.deviceIdField;
            }
            set {
                this.deviceIdField = value;
            }
        }
        
        public bool isCashServer {
            get {
                return this.isCashServerField;
            }
            set {
                this.isCashServerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isCashServerSpecified {
            get {
                return this.isCashServerFieldSpecified;
            }
            set {
                this.isCashServerFieldSpecified = value;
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
        
        public string agentModel {
            get {
                return this.agentModelField;
            }
            set {
                this.agentModelField = value;
            }
        }
        
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public string driverType {
            get {
                return this.driverTypeField;
            }
            set {
                this.driverTypeField = value;
            }
        }
        
        /// <summary>
        /// isObsolete is only stored; this class does not hide or skip drivers marked obsolete.
        /// </summary>
        public bool isObsolete {
            get {
                return this.isObsoleteField;
            }
            set {
                this.isObsoleteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isObsoleteSpecified {
            get {
                return this.isObsoleteFieldSpecified;
            }
            set {
                this.isObsoleteFieldSpecified = value;
            }
        }
        
        public rDriverPrintingDevice printingDevice {
            get {
                return this.printingDeviceField;
            }
            set {
                this.printingDeviceField = value;
            }
        }
        
        public bool canPrint {
            get {
                return this.canPrintField;
            }
            set {
                this.canPrintField = value;
            }
        }
        
        /// <summary>
        /// Example: canPrint = true with canPrintSpecified left false writes no canPrint element;
        /// setting both writes the element as true.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool canPrintSpecified {
            get {
                return this.canPrintFieldSpecified;
            }
            set {
                this.canPrintFieldSpecified = value;
            }
        }
        
        public bool canPrintBarcode {
            get {
                return this.canPrintBarcodeField;
            }
            set {
                this.canPrintBarcodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool canPrintBarcodeSpecified {
            get {
                return this.canPrintBarcodeFieldSpecified;
            }
            set {
                this.canPrintBarcodeFieldSpecified = value;
            }
        }
        
        public bool canPrintQrCode {
            get {
                return this.canPrintQrCodeField;
            }
            set {
                this.canPrintQrCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool canPrintQrCodeSpecified {
            get {
                return this.canPrintQrCodeFieldSpecified;
            }
            set {
                this.canPrintQrCodeFieldSpecified = value;
            }
        }
        
        public bool canPrintLogo {
            get {
                return this.canPrintLogoField;
            }
            set {
                this.canPrintLogoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool canPrintLogoSpecified {
            get {
                return this.canPrintLogoFieldSpecified;
            }
            set {
                this.canPrintLogoFieldSpecified = value;
            }
        }
        
        public bool canPrintImage {
            get {
                return this.canPrintImageField;
            }
            set {
                this.canPrintImageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool canPrintImageSpecified {
            get {
                return this.canPrintImageFieldSpecified;
            }
            set {
                this.canPrintImageFieldSpecified = value;
            }
        }
        
        public bool zeroCashOnClose {
            get {
                return this.zeroCashOnCloseField;
            }
            set {
                this.zeroCashOnCloseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool zeroCashOnCloseSpecified {
            get {
                return this.zeroCashOnCloseFieldSpecified;
            }
            set {
                this.zeroCashOnCloseFieldSpecified = value;
            }
        }
        
        public bool emulateDayShift {
            get {
                return this.emulateDayShiftField;
            }
            set {
                this.emulateDayShiftField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool emulateDayShiftSpecified {
            get {
                return this.emulateDayShiftFieldSpecified;
            }
            set {
                this.emulateDayShiftFieldSpecified = value;
            }
        }
        
        public bool emulateFiscalReports {
            get {
                return this.emulateFiscalReportsField;
            }
            set {
                this.emulateFiscalReportsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool emulateFiscalReportsSpecified {
            get {
                return this.emulateFiscalReportsFieldSpecified;
            }
            set {
                this.emulateFiscalReportsFieldSpecified = value;
            }
        }
        
        public bool emulateFiscalCheques {
            get {
                return this.emulateFiscalChequesField;
            }
            set {
                this.emulateFiscalChequesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool emulateFiscalChequesSpecified {
            get {
                return this.emulateFiscalChequesFieldSpecified;
            }
            set {
                this.emulateFiscalChequesFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// cls is written as an attribute of the driver element and is omitted while null.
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
