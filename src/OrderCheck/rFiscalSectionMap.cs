/*
 * Maps string keys to byte values in one flat array: strings serialize as k elements and bytes as
 * v elements.
 */
namespace OrderCheck {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class rFiscalSectionMap {
        
        private object[] itemsField;
        
        /// <summary>
        /// A v item must be a boxed byte, so an int such as 3 cannot be written; values range from
        /// 0 to 255.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("k", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("v", typeof(byte))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
}
