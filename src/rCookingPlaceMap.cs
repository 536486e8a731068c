/*
 * An XML map from string keys to rCookingPlaceMapV values, stored as one flat sequence of k and v
 * elements.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.SerializableAttribute()]
public class rCookingPlaceMap {
    
    private object[] itemsField;
    
    /// <summary>
    /// Each k element reads as a string item and each v element as an rCookingPlaceMapV, in
    /// document order.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("k", typeof(string))]
    [System.Xml.Serialization.XmlElementAttribute("v", typeof(rCookingPlaceMapV))]
    public object[] Items {
        get {
            return this.itemsField;
        }
        set {
            this.itemsField = value;
        }
    }
}
