/*
 * Describes a discount kind with a sum, a discount flag and a percent, each made optional by a
 * Specified flag, plus a cls attribute. XmlSerializer writes each value only when its Specified
 * flag is true and sets that flag when it reads the element, so a caller must set both the value
 * and its flag for the value to appear. Nothing here ties percent to sum or to isDiscount.
 */
namespace OrderCheck {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class rDiscountKind {
        
        /// <summary>
        /// sum is an sbyte, so it holds -128 to 127; a number outside that range in the XML fails
        /// to deserialize.
        /// </summary>
        private sbyte sumField;
        
        private bool sumFieldSpecified;
        
        private bool isDiscountField;
        
        private bool isDiscountFieldSpecified;
        
        /// <summary>
        /// percent is a byte, 0–255; nothing here limits it to 100.
        /// </summary>
        private byte percentField;
        
        private bool percentFieldSpecified;
        
        private string clsField;
        
        public sbyte sum {
            get {
                return this.sumField;
            }
            set {
                this.sumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sumSpecified {
            get {
                return this.sumFieldSpecified;
            }
            set {
                this.sumFieldSpecified = value;
            }
        }
        
        public bool isDiscount {
            get {
                return this.isDiscountField;
            }
            set {
                this.isDiscountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isDiscountSpecified {
            get {
                return this.isDiscountFieldSpecified;
            }
            set {
                this.isDiscountFieldSpecified = value;
            }
        }
        
        public byte percent {
            get {
                return this.percentField;
            }
            set {
                this.percentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool percentSpecified {
            get {
                return this.percentFieldSpecified;
            }
            set {
                this.percentFieldSpecified = value;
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
