/*
 * Settings for the first cooking stage: an active flag, a name, an auto-complete interval and a
 * delivery sticker switch. The last two have Specified flags so they can be absent from the XML.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.SerializableAttribute()]
public class rCookingScenarioCooking1Settings {
    
    private bool isActiveField;
    
    private string nameField;
    
    private System.DateTime autoCompleteIntervalField;
    
    private bool autoCompleteIntervalFieldSpecified;
    
    private bool needPrintDeliveryStickerField;
    
    private bool needPrintDeliveryStickerFieldSpecified;
    
    /// <summary>
    /// isActive has no Specified partner, so it is always written, and it reads as false when
    /// missing.
    /// </summary>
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
    
    /// <summary>
    /// This is typed as xs:time, so only the time-of-day part of this DateTime is written. A
    /// five-minute interval is held as 00:05:00, and the date part is dropped.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(DataType="time")]
    public System.DateTime autoCompleteInterval {
        get {
            return this.autoCompleteIntervalField;
        }
        set {
            this.autoCompleteIntervalField = value;
        }
    }
    
    /// <summary>
    /// XmlSerializer writes autoCompleteInterval only when this flag is true, and sets the flag on
    /// read. Code that sets the interval must also set this flag, or the interval is not saved.
    /// </summary>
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
    
    /// <summary>
    /// This works the same way for needPrintDeliverySticker: if the flag is left false, true is
    /// never written.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool needPrintDeliveryStickerSpecified {
        get {
            return this.needPrintDeliveryStickerFieldSpecified;
        }
        set {
            this.needPrintDeliveryStickerFieldSpecified = value;
        }
    }
}
