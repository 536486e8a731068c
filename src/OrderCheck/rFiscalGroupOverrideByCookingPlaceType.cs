/*
 * Represents a map from cooking-place type keys to fiscal group overrides as one flat array of k
 * string elements and v rFiscalGroupOverrideByCookingPlaceTypeV elements.
 */
namespace OrderCheck {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class rFiscalGroupOverrideByCookingPlaceType {
        
        private object[] itemsField;
        
        /// <summary>
        /// Each item's runtime type picks its element name, so items of other types cannot be
        /// serialized, and nothing here pairs each k with a v.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("k", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("v", typeof(rFiscalGroupOverrideByCookingPlaceTypeV))]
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
