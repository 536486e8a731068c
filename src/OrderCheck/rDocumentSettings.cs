/*
 * Holds four default times of day, for incoming inventory, transformation, production and
 * write-off documents, each read and written by XmlSerializer as an xs:time element. None has a
 * Specified flag, so all four are always written. An unset one goes out as the time part of
 * DateTime's default value, which is midnight.
 */
namespace OrderCheck {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class rDocumentSettings {
        
        private System.DateTime incomingInventoryDefaultTimeField;
        
        private System.DateTime transformationDefaultTimeField;
        
        private System.DateTime productionDefaultTimeField;
        
        private System.DateTime writeoffDefaultTimeField;
        
        /// <summary>
        /// As xs:time, only the time of day is kept in the XML, so code that reads these values
        /// back should use just the hour, minute and second and not the date part.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="time")]
        public System.DateTime incomingInventoryDefaultTime {
            get {
                return this.incomingInventoryDefaultTimeField;
            }
            set {
                this.incomingInventoryDefaultTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="time")]
        public System.DateTime transformationDefaultTime {
            get {
                return this.transformationDefaultTimeField;
            }
            set {
                this.transformationDefaultTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="time")]
        public System.DateTime productionDefaultTime {
            get {
                return this.productionDefaultTimeField;
            }
            set {
                this.productionDefaultTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="time")]
        public System.DateTime writeoffDefaultTime {
            get {
                return this.writeoffDefaultTimeField;
            }
            set {
                this.writeoffDefaultTimeField = value;
            }
        }
    }
}
