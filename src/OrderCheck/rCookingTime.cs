/*
 * Stores two clock times, normal and peak, that XmlSerializer reads and writes as xs:time values.
 */
namespace OrderCheck {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class rCookingTime {
        
        private System.DateTime normalField;
        
        private System.DateTime peakField;
        
        /// <summary>
        /// With DataType time, only the time-of-day part of the DateTime goes into the XML and the
        /// date part is not written, so the date should not be relied on after a round trip.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="time")]
        public System.DateTime normal {
            get {
                return this.normalField;
            }
            set {
                this.normalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="time")]
        public System.DateTime peak {
            get {
                return this.peakField;
            }
            set {
                this.peakField = value;
            }
        }
    }
}
