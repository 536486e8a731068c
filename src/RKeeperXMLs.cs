/*
 * Plain data classes that XmlSerializer maps to and from XML: most public properties become a
 * child element of the same name, so renaming a property changes which element it reads and
 * writes. The classes link only through property types, such as rSettingsSettingsI holding
 * rSettingsSettingsII items and rTaxCategoryToTaxItemMappingI holding one
 * rTaxCategoryToTaxItemMappingITaxItem. Every getter and setter just reads or writes its backing
 * field, so the only checks on incoming data are those XmlSerializer applies when parsing text
 * into byte, ushort, uint, decimal or bool. Optional value-type elements are tracked by paired
 * Specified flags, and properties typed object keep unparsed XML content.
 */
using System.Xml.Serialization;

/// <summary>
/// AnonymousType=true, used on every class here, gives the type no named schema type of its own, so
/// it is reached only through a parent property. value, minValue and maxValue are bytes: element
/// text outside 0 to 255, such as 300, makes deserialization throw rather than clamp, and nothing
/// here checks that value lies between the two bounds.
/// </summary>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class rSettingsFont0Width {
    
    /// <summary>
    /// Kept as raw text; nothing here maps it to a fixed set of kinds.
    /// </summary>
    private string settingKindField;
    
    private byte valueField;
    
    private byte minValueField;
    
    private byte maxValueField;
    
    private string nameField;
    
    private string labelField;
    
    private string[] textField;
    
    public string settingKind {
        get {
            return this.settingKindField;
        }
        set {
            this.settingKindField = value;
        }
    }
    
    public byte value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
    
    public byte minValue {
        get {
            return this.minValueField;
        }
        set {
            this.minValueField = value;
        }
    }
    
    public byte maxValue {
        get {
            return this.maxValueField;
        }
        set {
            this.maxValueField = value;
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
    
    public string label {
        get {
            return this.labelField;
        }
        set {
            this.labelField = value;
        }
    }
    
    /// <summary>
    /// XmlText gathers the element's own character data, the text lying directly inside it beside
    /// the child elements, into this array, one entry per text node.
    /// </summary>
    [System.Xml.Serialization.XmlTextAttribute()]
    public string[] Text {
        get {
            return this.textField;
        }
        set {
            this.textField = value;
        }
    }
}

/// <summary>
/// isList is a plain bool with no Specified flag, so it is always written and reads as false when
/// the element is missing.
/// </summary>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class rSettingsOfdProtocolVersion {
    
    private bool isListField;
    
    private rSettingsOfdProtocolVersionI[] valuesField;
    
    private string nameField;
    
    private string labelField;
    
    public bool isList {
        get {
            return this.isListField;
        }
        set {
            this.isListField = value;
        }
    }
    
    /// <summary>
    /// Laid out as a values element wrapping one i element per entry, kept in document order;
    /// IsNullable=false means a null entry is skipped on write instead of being emitted with
    /// xsi:nil, and a null array leaves out the values element entirely.
    /// </summary>
    [System.Xml.Serialization.XmlArrayItemAttribute("i", IsNullable=false)]
    public rSettingsOfdProtocolVersionI[] values {
        get {
            return this.valuesField;
        }
        set {
            this.valuesField = value;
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
    
    public string label {
        get {
            return this.labelField;
        }
        set {
            this.labelField = value;
        }
    }
}

/// <summary>
/// name and label are decimal, so their text must parse as a number: 1.05 reads as 1.05m, while
/// text such as v1 makes the whole deserialize fail. Nothing here limits how many entries set
/// isDefault.
/// </summary>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class rSettingsOfdProtocolVersionI {
    
    private decimal nameField;
    
    private decimal labelField;
    
    private bool isDefaultField;
    
    public decimal name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }
    
    public decimal label {
        get {
            return this.labelField;
        }
        set {
            this.labelField = value;
        }
    }
    
    public bool isDefault {
        get {
            return this.isDefaultField;
        }
        set {
            this.isDefaultField = value;
        }
    }
}

/// <summary>
/// Margins are bytes and printableWidth a ushort, so they accept 0 to 255 and 0 to 65535.
/// printOrientation is free text with no allowed set enforced here.
/// </summary>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class rSettingsPageSettings {
    
    private ushort printableWidthField;
    
    private bool printableWidthFieldSpecified;
    
    private bool autoWidthField;
    
    private bool autoHeightField;
    
    private byte marginLeftField;
    
    private byte marginRightField;
    
    private byte marginTopField;
    
    private byte marginBottomField;
    
    private string printOrientationField;
    
    public ushort printableWidth {
        get {
            return this.printableWidthField;
        }
        set {
            this.printableWidthField = value;
        }
    }
    
    /// <summary>
    /// Paired with printableWidth by XmlSerializer's name rule: reading sets this true only when a
    /// printableWidth element is present, and writing emits printableWidth only while it is true,
    /// so assigning printableWidth alone leaves it out of the output. XmlIgnore stops the flag from
    /// being written as an element itself.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool printableWidthSpecified {
        get {
            return this.printableWidthFieldSpecified;
        }
        set {
            this.printableWidthFieldSpecified = value;
        }
    }
    
    public bool autoWidth {
        get {
            return this.autoWidthField;
        }
        set {
            this.autoWidthField = value;
        }
    }
    
    public bool autoHeight {
        get {
            return this.autoHeightField;
        }
        set {
            this.autoHeightField = value;
        }
    }
    
    public byte marginLeft {
        get {
            return this.marginLeftField;
        }
        set {
            this.marginLeftField = value;
        }
    }
    
    public byte marginRight {
        get {
            return this.marginRightField;
        }
        set {
            this.marginRightField = value;
        }
    }
    
    public byte marginTop {
        get {
            return this.marginTopField;
        }
        set {
            this.marginTopField = value;
        }
    }
    
    public byte marginBottom {
        get {
            return this.marginBottomField;
        }
        set {
            this.marginBottomField = value;
        }
    }
    
    public string printOrientation {
        get {
            return this.printOrientationField;
        }
        set {
            this.printOrientationField = value;
        }
    }
}

/// <summary>
/// The optional limits and the list flag each carry a Specified flag following the printableWidth
/// pattern, so only those present in the source are written back. maxValue is uint while minValue
/// is byte: a maxValue of 100000 reads fine, but a minValue of 256 fails.
/// </summary>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class rSettingsSettingsI {
    
    private string settingKindField;
    
    private string valueField;
    
    private byte maxLengthField;
    
    private bool maxLengthFieldSpecified;
    
    private byte minValueField;
    
    private bool minValueFieldSpecified;
    
    private uint maxValueField;
    
    private bool maxValueFieldSpecified;
    
    private bool isListField;
    
    private bool isListFieldSpecified;
    
    private rSettingsSettingsII[] valuesField;
    
    private string nameField;
    
    private string labelField;
    
    private string clsField;
    
    public string settingKind {
        get {
            return this.settingKindField;
        }
        set {
            this.settingKindField = value;
        }
    }
    
    /// <summary>
    /// Held as text whatever settingKind says; no conversion to a number or bool happens here,
    /// unlike the byte value of rSettingsFont0Width.
    /// </summary>
    public string value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
    
    public byte maxLength {
        get {
            return this.maxLengthField;
        }
        set {
            this.maxLengthField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool maxLengthSpecified {
        get {
            return this.maxLengthFieldSpecified;
        }
        set {
            this.maxLengthFieldSpecified = value;
        }
    }
    
    public byte minValue {
        get {
            return this.minValueField;
        }
        set {
            this.minValueField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool minValueSpecified {
        get {
            return this.minValueFieldSpecified;
        }
        set {
            this.minValueFieldSpecified = value;
        }
    }
    
    public uint maxValue {
        get {
            return this.maxValueField;
        }
        set {
            this.maxValueField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool maxValueSpecified {
        get {
            return this.maxValueFieldSpecified;
        }
        set {
            this.maxValueFieldSpecified = value;
        }
    }
    
    public bool isList {
        get {
            return this.isListField;
        }
        set {
            this.isListField = value;
        }
    }
    
    /// <summary>
    /// When false, isList is omitted on write; when the element was absent on read, isList stays
    /// false, so without this flag a false value and a missing one look alike.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool isListSpecified {
        get {
            return this.isListFieldSpecified;
        }
        set {
            this.isListFieldSpecified = value;
        }
    }
    
    /// <summary>
    /// Same values/i wrapper as rSettingsOfdProtocolVersion.values, but with string-named options.
    /// </summary>
    [System.Xml.Serialization.XmlArrayItemAttribute("i", IsNullable=false)]
    public rSettingsSettingsII[] values {
        get {
            return this.valuesField;
        }
        set {
            this.valuesField = value;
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
    
    public string label {
        get {
            return this.labelField;
        }
        set {
            this.labelField = value;
        }
    }
    
    /// <summary>
    /// XmlAttribute writes cls as an attribute of this item's own element rather than as a child
    /// element; when absent it reads as null and is left out on write.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string cls {
        get {
            return this.clsField;
        }
        set {
            this.clsField = value;
        }
    }
}

/// <summary>
/// name and label are strings, so option text is kept verbatim, unlike the decimal fields of
/// rSettingsOfdProtocolVersionI.
/// </summary>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class rSettingsSettingsII {
    
    private string nameField;
    
    private string labelField;
    
    private bool isDefaultField;
    
    public string name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }
    
    public string label {
        get {
            return this.labelField;
        }
        set {
            this.labelField = value;
        }
    }
    
    public bool isDefault {
        get {
            return this.isDefaultField;
        }
        set {
            this.isDefaultField = value;
        }
    }
}

/// <summary>
/// val and resId map to child elements, while loose text directly inside the element goes to Text,
/// as in rSettingsFont0Width.
/// </summary>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class rShortName {
    
    private string valField;
    
    private string resIdField;
    
    private string[] textField;
    
    public string val {
        get {
            return this.valField;
        }
        set {
            this.valField = value;
        }
    }
    
    public string resId {
        get {
            return this.resIdField;
        }
        set {
            this.resIdField = value;
        }
    }
    
    [System.Xml.Serialization.XmlTextAttribute()]
    public string[] Text {
        get {
            return this.textField;
        }
        set {
            this.textField = value;
        }
    }
}

/// <summary>
/// All three are strings: a missing element reads as null and is left out on write, while an empty
/// element reads as an empty string, so absent and empty stay distinguishable.
/// </summary>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class rShortNameValue {
    
    private string defaultResourceIdField;
    
    private string currentResourceIdField;
    
    private string customValueField;
    
    public string defaultResourceId {
        get {
            return this.defaultResourceIdField;
        }
        set {
            this.defaultResourceIdField = value;
        }
    }
    
    public string currentResourceId {
        get {
            return this.currentResourceIdField;
        }
        set {
            this.currentResourceIdField = value;
        }
    }
    
    public string customValue {
        get {
            return this.customValueField;
        }
        set {
            this.customValueField = value;
        }
    }
}

/// <summary>
/// Amounts and rank are bytes without Specified flags, so each is always written and a missing
/// element reads as 0. No relation such as minAmount &lt;= defaultAmount &lt;= maxAmount, or
/// freeOfChargeAmount within that range, is checked here.
/// </summary>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class rSimpleModifiersI {
    
    private string modifierField;
    
    private byte minAmountField;
    
    private byte maxAmountField;
    
    private byte freeOfChargeAmountField;
    
    private byte defaultAmountField;
    
    private byte rankField;
    
    private bool isSplittableField;
    
    public string modifier {
        get {
            return this.modifierField;
        }
        set {
            this.modifierField = value;
        }
    }
    
    public byte minAmount {
        get {
            return this.minAmountField;
        }
        set {
            this.minAmountField = value;
        }
    }
    
    public byte maxAmount {
        get {
            return this.maxAmountField;
        }
        set {
            this.maxAmountField = value;
        }
    }
    
    public byte freeOfChargeAmount {
        get {
            return this.freeOfChargeAmountField;
        }
        set {
            this.freeOfChargeAmountField = value;
        }
    }
    
    public byte defaultAmount {
        get {
            return this.defaultAmountField;
        }
        set {
            this.defaultAmountField = value;
        }
    }
    
    public byte rank {
        get {
            return this.rankField;
        }
        set {
            this.rankField = value;
        }
    }
    
    public bool isSplittable {
        get {
            return this.isSplittableField;
        }
        set {
            this.isSplittableField = value;
        }
    }
}

/// <summary>
/// stores uses the i-item wrapper layout under a stores element, and cls is an attribute as in
/// rSettingsSettingsI. selectionMode is free text.
/// </summary>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class rSourceStoreSelectionSettings {
    
    private string selectionModeField;
    
    private rSourceStoreSelectionSettingsI[] storesField;
    
    private string clsField;
    
    public string selectionMode {
        get {
            return this.selectionModeField;
        }
        set {
            this.selectionModeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlArrayItemAttribute("i", IsNullable=false)]
    public rSourceStoreSelectionSettingsI[] stores {
        get {
            return this.storesField;
        }
        set {
            this.storesField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string cls {
        get {
            return this.clsField;
        }
        set {
            this.clsField = value;
        }
    }
}

/// <summary>
/// linesFilterRegex is stored as plain text; nothing here compiles or validates the pattern.
/// </summary>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class rTapiSettings {
    
    private bool enabledField;
    
    private string filterTypeField;
    
    private string linesFilterRegexField;
    
    /// <summary>
    /// Typed object with no type mapping, so XmlSerializer keeps the element's content as untyped
    /// XML nodes, an XmlNode array, rather than a domain object; readers must inspect those nodes
    /// and writers must supply something XmlSerializer can write.
    /// </summary>
    private object observableLinesField;
    
    private object phoneFormatField;

    public bool enabled {
        get {
            return this.enabledField;
        }
        set {
            this.enabledField = value;
        }
    }
    
    public string filterType {
        get {
            return this.filterTypeField;
        }
        set {
            this.filterTypeField = value;
        }
    }
    
    public string linesFilterRegex {
        get {
            return this.linesFilterRegexField;
        }
        set {
            this.linesFilterRegexField = value;
        }
    }
    
    public object observableLines {
        get {
            return this.observableLinesField;
        }
        set {
            this.observableLinesField = value;
        }
    }
    
    public object phoneFormat {
        get {
            return this.phoneFormatField;
        }
        set {
            this.phoneFormatField = value;
        }
    }
}

/// <summary>
/// taxPercent is a byte, so only whole percentages from 0 to 255 parse; text such as 18.5 fails the
/// deserialize. The mapping and its taxItem each keep their own taxPercent, and nothing here keeps
/// the two equal.
/// </summary>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class rTaxCategoryToTaxItemMappingI {
    
    private string taxCategoryIdField;
    
    private byte taxPercentField;
    
    /// <summary>
    /// A missing taxItem element leaves this null, so reading taxItem.taxPercent must allow for
    /// null.
    /// </summary>
    private rTaxCategoryToTaxItemMappingITaxItem taxItemField;
    
    public string taxCategoryId {
        get {
            return this.taxCategoryIdField;
        }
        set {
            this.taxCategoryIdField = value;
        }
    }
    
    public byte taxPercent {
        get {
            return this.taxPercentField;
        }
        set {
            this.taxPercentField = value;
        }
    }
    
    public rTaxCategoryToTaxItemMappingITaxItem taxItem {
        get {
            return this.taxItemField;
        }
        set {
            this.taxItemField = value;
        }
    }
}

/// <summary>
/// isTaxable and isCalculated are plain bools: always written, false when the element is missing,
/// and their text must be true, false, 1 or 0.
/// </summary>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class rTaxCategoryToTaxItemMappingITaxItem {
    
    private bool isTaxableField;
    
    private bool isCalculatedField;
    
    private string taxIdField;
    
    private byte taxPercentField;
    
    private string taxNameField;
    
    public bool isTaxable {
        get {
            return this.isTaxableField;
        }
        set {
            this.isTaxableField = value;
        }
    }
    
    public bool isCalculated {
        get {
            return this.isCalculatedField;
        }
        set {
            this.isCalculatedField = value;
        }
    }
    
    public string taxId {
        get {
            return this.taxIdField;
        }
        set {
            this.taxIdField = value;
        }
    }
    
    public byte taxPercent {
        get {
            return this.taxPercentField;
        }
        set {
            this.taxPercentField = value;
        }
    }
    
    public string taxName {
        get {
            return this.taxNameField;
        }
        set {
            this.taxNameField = value;
        }
    }
}

/// <summary>
/// The four taxSystems properties are typed object, so their content stays as untyped XML nodes as
/// in rTapiSettings. The three bool flags are always written and read as false when absent; nothing
/// here makes them agree with which of those properties are filled.
/// </summary>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class rTaxationSystemsSettings {
    
    private object taxSystemsByOrderTypeAndCookingPlaceTypeField;
    
    private object taxSystemsByOrderTypeField;
    
    private object taxSystemsByCookingPlaceTypeField;
    
    private object taxSystemsByOrderTypeForPrepayField;
    
    private bool isManuallySelectionTaxationSystemForPrepayField;
    
    private bool isTaxationSystemByOrderTypeField;
    
    private bool isTaxationSystemByCookingPlaceTypeField;
    
    public object taxSystemsByOrderTypeAndCookingPlaceType {
        get {
            return this.taxSystemsByOrderTypeAndCookingPlaceTypeField;
        }
        set {
            this.taxSystemsByOrderTypeAndCookingPlaceTypeField = value;
        }
    }
    
    public object taxSystemsByOrderType {
        get {
            return this.taxSystemsByOrderTypeField;
        }
        set {
            this.taxSystemsByOrderTypeField = value;
        }
    }
    
    public object taxSystemsByCookingPlaceType {
        get {
            return this.taxSystemsByCookingPlaceTypeField;
        }
        set {
            this.taxSystemsByCookingPlaceTypeField = value;
        }
    }
    
    public object taxSystemsByOrderTypeForPrepay {
        get {
            return this.taxSystemsByOrderTypeForPrepayField;
        }
        set {
            this.taxSystemsByOrderTypeForPrepayField = value;
        }
    }
    
    public bool isManuallySelectionTaxationSystemForPrepay {
        get {
            return this.isManuallySelectionTaxationSystemForPrepayField;
        }
        set {
            this.isManuallySelectionTaxationSystemForPrepayField = value;
        }
    }
    
    public bool isTaxationSystemByOrderType {
        get {
            return this.isTaxationSystemByOrderTypeField;
        }
        set {
            this.isTaxationSystemByOrderTypeField = value;
        }
    }
    
    public bool isTaxationSystemByCookingPlaceType {
        get {
            return this.isTaxationSystemByCookingPlaceTypeField;
        }
        set {
            this.isTaxationSystemByCookingPlaceTypeField = value;
        }
    }
}

/// <summary>
/// The two XmlElement attributes let one array hold both k and v children: each k is read as
/// rTerminalSettingsBillPrintersBindingsK and each v as rTerminalSettingsBillPrintersBindingsV,
/// kept in document order, so k v k v gives four entries whose pairing is only by position. On
/// write each entry's runtime type picks its element name, and an entry of any other type makes
/// serialization throw.
/// </summary>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class rTerminalSettingsBillPrintersBindings {
    
    private object[] itemsField;
    
    [System.Xml.Serialization.XmlElementAttribute("k", typeof(rTerminalSettingsBillPrintersBindingsK))]
    [System.Xml.Serialization.XmlElementAttribute("v", typeof(rTerminalSettingsBillPrintersBindingsV))]
    public object[] Items {
        get {
            return this.itemsField;
        }
        set {
            this.itemsField = value;
        }
    }
}

/// <summary>
/// Same k/v layout as rTerminalSettingsBillPrintersBindings, with its own K and V element types.
/// </summary>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class rTerminalSettingsReservePrintersBindings {
    
    private object[] itemsField;
    
    [System.Xml.Serialization.XmlElementAttribute("k", typeof(rTerminalSettingsReservePrintersBindingsK))]
    [System.Xml.Serialization.XmlElementAttribute("v", typeof(rTerminalSettingsReservePrintersBindingsV))]
    public object[] Items {
        get {
            return this.itemsField;
        }
        set {
            this.itemsField = value;
        }
    }
}
