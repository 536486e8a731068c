/*
 * Groups the settings for each stage of a cooking scenario into one XmlSerializer type: queued,
 * ready for cooking, four cooking steps, completed and served. Each stage has its own class, so
 * stages can carry different options. Each stage appears as a child element named after its
 * property, in declaration order. A stage left null is not written, and it reads back as null when
 * its element is absent.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using OrderCheck;

[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.SerializableAttribute()]
public class rCookingScenario {
    
    /// <summary>
    /// The queued and ready-for-cooking stages come first. Their classes carry print options that
    /// cooking steps 2 to 4 do not have.
    /// </summary>
    private rCookingScenarioQueuedSettings queuedSettingsField;
    
    private rCookingScenarioReadyForCookingSettings readyForCookingSettingsField;
    
    /// <summary>
    /// Each of the four numbered cooking stages has its own class, although stages 2 to 4 have the
    /// same shape. Stage 1 alone adds an auto-complete interval and a delivery sticker flag.
    /// </summary>
    private rCookingScenarioCooking1Settings cooking1SettingsField;
    
    private rCookingScenarioCooking2Settings cooking2SettingsField;
    
    private rCookingScenarioCooking3Settings cooking3SettingsField;
    
    private rCookingScenarioCooking4Settings cooking4SettingsField;
    
    private rCookingScenarioCompletedSettings completedSettingsField;
    
    private rCookingScenarioServedSettings servedSettingsField;
    
    public rCookingScenarioQueuedSettings queuedSettings {
        get {
            return this.queuedSettingsField;
        }
        set {
            this.queuedSettingsField = value;
        }
    }
    
    public rCookingScenarioReadyForCookingSettings readyForCookingSettings {
        get {
            return this.readyForCookingSettingsField;
        }
        set {
            this.readyForCookingSettingsField = value;
        }
    }
    
    public rCookingScenarioCooking1Settings cooking1Settings {
        get {
            return this.cooking1SettingsField;
        }
        set {
            this.cooking1SettingsField = value;
        }
    }
    
    public rCookingScenarioCooking2Settings cooking2Settings {
        get {
            return this.cooking2SettingsField;
        }
        set {
            this.cooking2SettingsField = value;
        }
    }
    
    public rCookingScenarioCooking3Settings cooking3Settings {
        get {
            return this.cooking3SettingsField;
        }
        set {
            this.cooking3SettingsField = value;
        }
    }
    
    public rCookingScenarioCooking4Settings cooking4Settings {
        get {
            return this.cooking4SettingsField;
        }
        set {
            this.cooking4SettingsField = value;
        }
    }
    
    public rCookingScenarioCompletedSettings completedSettings {
        get {
            return this.completedSettingsField;
        }
        set {
            this.completedSettingsField = value;
        }
    }
    
    public rCookingScenarioServedSettings servedSettings {
        get {
            return this.servedSettingsField;
        }
        set {
            this.servedSettingsField = value;
        }
    }
}
