/*
 * Settings for the queued stage: an always-written active flag, a name, and an optional switch for
 * printing a service cheque.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.SerializableAttribute()]
public class rCookingScenarioQueuedSettings {
    
    /// <summary>
    /// isActive has no Specified flag here, so it is always written, unlike the flag in cooking
    /// stages 2 to 4.
    /// </summary>
    private bool isActiveField;
    
    private string nameField;
    
    private bool needPrintServiceChequeField;
    
    private bool needPrintServiceChequeFieldSpecified;
    
    public bool isActive {
        get {
            return this.isActiveField;
        }
        set {
            this.isActiveField = value;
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
    
    public bool needPrintServiceCheque {
        get {
            return this.needPrintServiceChequeField;
        }
        set {
            this.needPrintServiceChequeField = value;
        }
    }
    
    /// <summary>
    /// needPrintServiceCheque is written only when this is true. The serializer sets it on read, so
    /// an absent element leaves both values false.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool needPrintServiceChequeSpecified {
        get {
            return this.needPrintServiceChequeFieldSpecified;
        }
        set {
            this.needPrintServiceChequeFieldSpecified = value;
        }
    }
}
