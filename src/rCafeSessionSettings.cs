/*
 * A flat record of cafe session settings that XmlSerializer reads and writes. Each public property
 * becomes a child element of the same name, written in the order the properties are declared. The
 * record holds no logic: the setup values stay raw strings, the switches are plain bools, and one
 * value has its own type. Callers read and set the properties directly after deserialization.
 * Nothing here validates the values or relates one to another.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;


[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.SerializableAttribute()]
public class rCafeSessionSettings {
    
    /// <summary>
    /// The setup values are kept as strings and are not parsed, so any text in the XML comes back
    /// unchanged. A null string leaves its element out on write, and a missing element reads back
    /// as null.
    /// </summary>
    private string openOrdersSetupField;
    
    private string personalSessionsVerificationSetupField;
    
    private string recalculationSetupField;
    
    private string encashmentSetupField;
    
    private string shutdownSetupField;
    
    private string promisedDeliveryTimeSetupField;
    
    /// <summary>
    /// These bools have no Specified companion, so they are always written. An absent element reads
    /// as false, so the XML cannot tell unset apart from false.
    /// </summary>
    private bool disableCloseCafeSessionWithPrepaidFiscalDeliveriesField;
    
    private bool disableCloseCafeSessionWithDebtField;
    
    private bool confirmXReportPermissionField;
    
    private bool confirmEmployeeAttendancesOnSessionOpeningField;
    
    /// <summary>
    /// canDeleteOrdersOutOfSession, openOnAuth and payInOnSessionOpen are strings, not bools. Their
    /// text passes through as is, and its meaning is left to the code that reads it.
    /// </summary>
    private string canDeleteOrdersOutOfSessionField;
    
    private string openOnAuthField;
    
    private string payInOnSessionOpenField;
    
    /// <summary>
    /// This value is held as rCafeSessionSettingsPayInOnSessionOpenType, not as a string. Its XML
    /// form is whatever that type gives the serializer.
    /// </summary>
    private rCafeSessionSettingsPayInOnSessionOpenType payInOnSessionOpenTypeField;
    
    private bool confirmEmployeeAttendancesOnSessionClosingField;
    
    public string openOrdersSetup {
        get {
            return this.openOrdersSetupField;
        }
        set {
            this.openOrdersSetupField = value;
        }
    }
    
    public string personalSessionsVerificationSetup {
        get {
            return this.personalSessionsVerificationSetupField;
        }
        set {
            this.personalSessionsVerificationSetupField = value;
        }
    }
    
    public string recalculationSetup {
        get {
            return this.recalculationSetupField;
        }
        set {
            this.recalculationSetupField = value;
        }
    }
    
    public string encashmentSetup {
        get {
            return this.encashmentSetupField;
        }
        set {
            this.encashmentSetupField = value;
        }
    }
    
    public string shutdownSetup {
        get {
            return this.shutdownSetupField;
        }
        set {
            this.shutdownSetupField = value;
        }
    }
    
    public string promisedDeliveryTimeSetup {
        get {
            return this.promisedDeliveryTimeSetupField;
        }
        set {
            this.promisedDeliveryTimeSetupField = value;
        }
    }
    
    public bool disableCloseCafeSessionWithPrepaidFiscalDeliveries {
        get {
            return this.disableCloseCafeSessionWithPrepaidFiscalDeliveriesField;
        }
        set {
            this.disableCloseCafeSessionWithPrepaidFiscalDeliveriesField = value;
        }
    }
    
    public bool disableCloseCafeSessionWithDebt {
        get {
            return this.disableCloseCafeSessionWithDebtField;
        }
        set {
            this.disableCloseCafeSessionWithDebtField = value;
        }
    }
    
    public bool confirmXReportPermission {
        get {
            return this.confirmXReportPermissionField;
        }
        set {
            this.confirmXReportPermissionField = value;
        }
    }
    
    public bool confirmEmployeeAttendancesOnSessionOpening {
        get {
            return this.confirmEmployeeAttendancesOnSessionOpeningField;
        }
        set {
            this.confirmEmployeeAttendancesOnSessionOpeningField = value;
        }
    }
    
    public string canDeleteOrdersOutOfSession {
        get {
            return this.canDeleteOrdersOutOfSessionField;
        }
        set {
            this.canDeleteOrdersOutOfSessionField = value;
        }
    }
    
    public string openOnAuth {
        get {
            return this.openOnAuthField;
        }
        set {
            this.openOnAuthField = value;
        }
    }
    
    public string payInOnSessionOpen {
        get {
            return this.payInOnSessionOpenField;
        }
        set {
            this.payInOnSessionOpenField = value;
        }
    }
    
    public rCafeSessionSettingsPayInOnSessionOpenType payInOnSessionOpenType {
        get {
            return this.payInOnSessionOpenTypeField;
        }
        set {
            this.payInOnSessionOpenTypeField = value;
        }
    }
    
    /// <summary>
    /// This property is declared last, so its element is written last. Moving it changes the
    /// position of the element in the output.
    /// </summary>
    public bool confirmEmployeeAttendancesOnSessionClosing {
        get {
            return this.confirmEmployeeAttendancesOnSessionClosingField;
        }
        set {
            this.confirmEmployeeAttendancesOnSessionClosingField = value;
        }
    }
}
