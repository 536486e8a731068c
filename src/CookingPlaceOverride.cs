/*
 * Two XML types for cooking place overrides. rCookingPlaceOverride holds a flat sequence of k and
 * v elements. Each v entry carries one main cooking place and an optional list of additional ones.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.SerializableAttribute()]
public class rCookingPlaceOverride {
    
    private object[] itemsField;
    
    /// <summary>
    /// Because both XmlElement attributes sit on one object array, the items are written directly
    /// under the parent with no wrapper element. The serializer names each item k or v from its
    /// runtime type. Reading builds rCookingPlaceOverrideK or rCookingPlaceOverrideV objects in
    /// document order. Nothing here checks that keys and values come in pairs.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("k", typeof(rCookingPlaceOverrideK))]
    [System.Xml.Serialization.XmlElementAttribute("v", typeof(rCookingPlaceOverrideV))]
    public object[] Items {
        get {
            return this.itemsField;
        }
        set {
            this.itemsField = value;
        }
    }
}

[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.SerializableAttribute()]
public class rCookingPlaceOverrideV {
    
    private rCookingPlaceOverrideVCookingPlace cookingPlaceField;
    
    private rCookingPlaceOverrideVI[] additionalCookingPlacesField;
    
    public rCookingPlaceOverrideVCookingPlace cookingPlace {
        get {
            return this.cookingPlaceField;
        }
        set {
            this.cookingPlaceField = value;
        }
    }
    
    /// <summary>
    /// This is written as an additionalCookingPlaces element with one i child per entry. A null
    /// array leaves the wrapper element out.
    /// </summary>
    [System.Xml.Serialization.XmlArrayItemAttribute("i", IsNullable=false)]
    public rCookingPlaceOverrideVI[] additionalCookingPlaces {
        get {
            return this.additionalCookingPlacesField;
        }
        set {
            this.additionalCookingPlacesField = value;
        }
    }
}
