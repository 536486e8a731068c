/*
 * Holds one value of the default cooking-place map: a main cooking place and an optional list of
 * additional ones.
 */
namespace OrderCheck {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class rDefaultCookingPlaceMapV {
        
        private rDefaultCookingPlaceMapVCookingPlace cookingPlaceField;
        
        private rDefaultCookingPlaceMapVI[] additionalCookingPlacesField;
        
        public rDefaultCookingPlaceMapVCookingPlace cookingPlace {
            get {
                return this.cookingPlaceField;
            }
            set {
                this.cookingPlaceField = value;
            }
        }
        
        /// <summary>
        /// Written as an additionalCookingPlaces element that wraps one i element per entry; with
        /// IsNullable false, null entries get no element, and a null array writes nothing at all.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("i", IsNullable=false)]
        public rDefaultCookingPlaceMapVI[] additionalCookingPlaces {
            get {
                return this.additionalCookingPlacesField;
            }
            set {
                this.additionalCookingPlacesField = value;
            }
        }
    }
}
