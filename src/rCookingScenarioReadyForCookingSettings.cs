/*
 * Settings for the ready-for-cooking stage. It combines the auto-complete interval and delivery
 * sticker flag of cooking stage 1 with the service cheque flag of the queued stage. Each optional
 * value has its own Specified flag, and the serializer checks that flag before writing the value.
 * isActive and name have no such flag.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.SerializableAttribute()]
public class rCookingScenarioReadyForCookingSettings {
    
    private bool isActiveField;
    
    private string nameField;
    
    /// <summary>
    /// The interval is held in a DateTime and typed as xs:time, so only the time of day survives.
    /// For example, 00:15:00 stands for fifteen minutes, and any date set on it is lost.
    /// </summary>
    private System.DateTime autoCompleteIntervalField;
    
    /// <summary>
    /// Set this together with autoCompleteInterval. It is false after construction, so the interval
    /// is left out of the XML until this is set.
    /// </summary>
    private bool autoCompleteIntervalFieldSpecified;
    
    private bool needPrintDeliveryStickerField;
    
    private bool needPrintDeliveryStickerFieldSpecified;
    
    /// <summary>
    /// This is the same service cheque option as on the queued stage. It is kept separately here,
    /// and nothing ties the two values together.
    /// </summary>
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
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="time")]
    public System.DateTime autoCompleteInterval {
        get {
            return this.autoCompleteIntervalField;
        }
        set {
            this.autoCompleteIntervalField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool autoCompleteIntervalSpecified {
        get {
            return this.autoCompleteIntervalFieldSpecified;
        }
        set {
            this.autoCompleteIntervalFieldSpecified = value;
        }
    }
    
    public bool needPrintDeliverySticker {
        get {
            return this.needPrintDeliveryStickerField;
        }
        set {
            this.needPrintDeliveryStickerField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool needPrintDeliveryStickerSpecified {
        get {
            return this.needPrintDeliveryStickerFieldSpecified;
        }
        set {
            this.needPrintDeliveryStickerFieldSpecified = value;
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
    /// The serializer reads this flag to decide whether to write needPrintServiceCheque, and it
    /// sets the flag when that element is read.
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
