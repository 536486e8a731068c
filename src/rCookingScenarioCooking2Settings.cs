/*
 * Settings for cooking stage 2: an active flag and a name. The flag is optional in the XML.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.SerializableAttribute()]
public class rCookingScenarioCooking2Settings {
    
    private bool isActiveField;
    
    private bool isActiveFieldSpecified;
    
    private string nameField;
    
    public bool isActive {
        get {
            return this.isActiveField;
        }
        set {
            this.isActiveField = value;
        }
    }
    
    /// <summary>
    /// The serializer writes isActive only when this is true and sets it on read. If this stays
    /// unset, the element is left out and reads back as false.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool isActiveSpecified {
        get {
            return this.isActiveFieldSpecified;
        }
        set {
            this.isActiveFieldSpecified = value;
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
}
