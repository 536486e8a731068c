/*
 * Maps parts of an XML settings document onto plain classes that XmlSerializer reads and writes.
 * Each class stands for one nested element; each property becomes a child element of the same name
 * unless it carries XmlAttribute (written as an attribute), XmlText (written as the element's
 * text) or XmlIgnore (never written). Getters and setters only store and return a backing field,
 * with no validation, so range and consistency rules come only from the property types and the
 * serializer. Nesting runs through typed properties and arrays, such as rProperties to
 * rPropertiesI pages to rPropertiesII parameters, and the open-ended device settings in rSettings,
 * whose element names are held in a parallel array.
 */
namespace Kitchen
{
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	public class rName
	{

		private string valField;

		private string resIdField;

		private string[] textField;

		public string val
		{
			get
			{
				return this.valField;
			}
			set
			{
				this.valField = value;
			}
		}

		public string resId
		{
			get
			{
				return this.resIdField;
			}
			set
			{
				this.resIdField = value;
			}
		}

		/// <summary>
		/// With XmlText on a string array, each run of text directly inside the element becomes one
		/// array entry. For example, text split around a child element yields two entries. If the
		/// element has no text, the array stays null.
		/// </summary>
		[System.Xml.Serialization.XmlTextAttribute()]
		public string[] Text
		{
			get
			{
				return this.textField;
			}
			set
			{
				this.textField = value;
			}
		}
	}

	/// <summary>
	/// A child element with optional order-type, base-tax and override-tax parts, plus a cls
	/// attribute. Any of the three parts may be absent, and the property is then null.
	/// </summary>
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	public class rOverrideVatsI
	{

		private rOverrideVatsIOrderType orderTypeField;

		private rOverrideVatsIBaseTax baseTaxField;

		private rOverrideVatsIOverrideTax overrideTaxField;

		private string clsField;

		public rOverrideVatsIOrderType orderType
		{
			get
			{
				return this.orderTypeField;
			}
			set
			{
				this.orderTypeField = value;
			}
		}

		public rOverrideVatsIBaseTax baseTax
		{
			get
			{
				return this.baseTaxField;
			}
			set
			{
				this.baseTaxField = value;
			}
		}

		public rOverrideVatsIOverrideTax overrideTax
		{
			get
			{
				return this.overrideTaxField;
			}
			set
			{
				this.overrideTaxField = value;
			}
		}

		/// <summary>
		/// XmlAttribute makes this cls="..." on the element itself rather than a child. A null
		/// value writes no attribute.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string cls
		{
			get
			{
				return this.clsField;
			}
			set
			{
				this.clsField = value;
			}
		}
	}

	/// <summary>
	/// One array entry that pairs a payment type with a register id. isDefaultNonCash is a plain
	/// bool, so it is always written, and if the element is missing on read it stays false.
	/// </summary>
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	public class rPaymentTypeToRegisterIdMappingsI
	{

		private rPaymentTypeToRegisterIdMappingsIPaymentType paymentTypeField;

		private string registerIdField;

		private bool isDefaultNonCashField;

		public rPaymentTypeToRegisterIdMappingsIPaymentType paymentType
		{
			get
			{
				return this.paymentTypeField;
			}
			set
			{
				this.paymentTypeField = value;
			}
		}

		public string registerId
		{
			get
			{
				return this.registerIdField;
			}
			set
			{
				this.registerIdField = value;
			}
		}

		public bool isDefaultNonCash
		{
			get
			{
				return this.isDefaultNonCashField;
			}
			set
			{
				this.isDefaultNonCashField = value;
			}
		}
	}

	/// <summary>
	/// Connection settings read from a single element. The numeric members are value types, so a
	/// missing element leaves 0 and they are always written. A value outside the type's range makes
	/// deserialization fail: for example, a port of 70000 does not fit a ushort, and 300 does not
	/// fit a byte.
	/// </summary>
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	public class rPbxSettings
	{

		private string voipApplicationField;

		/// <summary>
		/// Typed as object, so any content is accepted. Without an xsi:type the serializer returns
		/// the content as XML nodes, not a string, so callers must check the runtime type before
		/// using it.
		/// </summary>
		private object serverAddressField;

		private ushort serverPortField;

		private string transportProtocolField;

		/// <summary>
		/// Byte range limits this to 0–255.
		/// </summary>
		private byte serverConnectionTimeoutField;

		/// <summary>
		/// This flag and minPort/maxPort are stored independently. Nothing here enforces minPort
		/// &lt;= maxPort, and nothing ties their use to this flag.
		/// </summary>
		private bool useSpecifiedRangeOfLocalPortsField;

		private ushort minPortField;

		private ushort maxPortField;

		private string natTraversalMethodField;

		/// <summary>
		/// Typed as object like serverAddress, with the same runtime-type caveat.
		/// </summary>
		private object natTraversalServerAddressField;

		private ushort expirationTimeField;

		private string keepAliveModeField;

		private byte keepAliveIntervalField;

		/// <summary>
		/// Typed as object; an empty element still yields a non-null value of node type, while a
		/// missing element leaves null.
		/// </summary>
		private object countryCodeReplacementField;

		public string voipApplication
		{
			get
			{
				return this.voipApplicationField;
			}
			set
			{
				this.voipApplicationField = value;
			}
		}

		public object serverAddress
		{
			get
			{
				return this.serverAddressField;
			}
			set
			{
				this.serverAddressField = value;
			}
		}

		public ushort serverPort
		{
			get
			{
				return this.serverPortField;
			}
			set
			{
				this.serverPortField = value;
			}
		}

		public string transportProtocol
		{
			get
			{
				return this.transportProtocolField;
			}
			set
			{
				this.transportProtocolField = value;
			}
		}

		public byte serverConnectionTimeout
		{
			get
			{
				return this.serverConnectionTimeoutField;
			}
			set
			{
				this.serverConnectionTimeoutField = value;
			}
		}

		public bool useSpecifiedRangeOfLocalPorts
		{
			get
			{
				return this.useSpecifiedRangeOfLocalPortsField;
			}
			set
			{
				this.useSpecifiedRangeOfLocalPortsField = value;
			}
		}

		public ushort minPort
		{
			get
			{
				return this.minPortField;
			}
			set
			{
				this.minPortField = value;
			}
		}

		public ushort maxPort
		{
			get
			{
				return this.maxPortField;
			}
			set
			{
				this.maxPortField = value;
			}
		}

		public string natTraversalMethod
		{
			get
			{
				return this.natTraversalMethodField;
			}
			set
			{
				this.natTraversalMethodField = value;
			}
		}

		public object natTraversalServerAddress
		{
			get
			{
				return this.natTraversalServerAddressField;
			}
			set
			{
				this.natTraversalServerAddressField = value;
			}
		}

		public ushort expirationTime
		{
			get
			{
				return this.expirationTimeField;
			}
			set
			{
				this.expirationTimeField = value;
			}
		}

		public string keepAliveMode
		{
			get
			{
				return this.keepAliveModeField;
			}
			set
			{
				this.keepAliveModeField = value;
			}
		}

		public byte keepAliveInterval
		{
			get
			{
				return this.keepAliveIntervalField;
			}
			set
			{
				this.keepAliveIntervalField = value;
			}
		}

		public object countryCodeReplacement
		{
			get
			{
				return this.countryCodeReplacementField;
			}
			set
			{
				this.countryCodeReplacementField = value;
			}
		}
	}

	/// <summary>
	/// Describes one report: its names, printing flag, type and source strings, a template and a
	/// list of pages. Each page holds its own parameter list, so the XML nests three levels deep.
	/// </summary>
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	public class rProperties
	{

		/// <summary>
		/// Both name types are separate nested element classes, so an absent element leaves the
		/// property null.
		/// </summary>
		private rPropertiesName nameField;

		private rPropertiesCategoryName categoryNameField;

		private bool printOnCafeSessionCloseField;

		private string reportTypeField;

		private string reportSourceField;

		private string reportRequirementsField;

		private string templateField;

		/// <summary>
		/// Serialized as a &lt;pages&gt; element wrapping one &lt;i&gt; element per rPropertiesI. A
		/// missing &lt;pages&gt; leaves null, and an empty &lt;pages/&gt; gives an empty array.
		/// </summary>
		private rPropertiesI[] pagesField;

		/// <summary>
		/// Written as a child element named id, not as an attribute, because it has no
		/// XmlAttribute.
		/// </summary>
		private string idField;

		public rPropertiesName name
		{
			get
			{
				return this.nameField;
			}
			set
			{
				this.nameField = value;
			}
		}

		public rPropertiesCategoryName categoryName
		{
			get
			{
				return this.categoryNameField;
			}
			set
			{
				this.categoryNameField = value;
			}
		}

		public bool printOnCafeSessionClose
		{
			get
			{
				return this.printOnCafeSessionCloseField;
			}
			set
			{
				this.printOnCafeSessionCloseField = value;
			}
		}

		public string reportType
		{
			get
			{
				return this.reportTypeField;
			}
			set
			{
				this.reportTypeField = value;
			}
		}

		public string reportSource
		{
			get
			{
				return this.reportSourceField;
			}
			set
			{
				this.reportSourceField = value;
			}
		}

		public string reportRequirements
		{
			get
			{
				return this.reportRequirementsField;
			}
			set
			{
				this.reportRequirementsField = value;
			}
		}

		public string template
		{
			get
			{
				return this.templateField;
			}
			set
			{
				this.templateField = value;
			}
		}

		/// <summary>
		/// IsNullable = false means entries are not marked nillable, so a null slot is not written
		/// as an &lt;i&gt; element.
		/// </summary>
		[System.Xml.Serialization.XmlArrayItemAttribute("i", IsNullable = false)]
		public rPropertiesI[] pages
		{
			get
			{
				return this.pagesField;
			}
			set
			{
				this.pagesField = value;
			}
		}

		public string id
		{
			get
			{
				return this.idField;
			}
			set
			{
				this.idField = value;
			}
		}
	}

	/// <summary>
	/// One page of a report: a name, a prompt shown for it and the parameters that belong to it.
	/// </summary>
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	public class rPropertiesI
	{

		private string nameField;

		private string promptField;

		private rPropertiesII[] parametersField;

		public string name
		{
			get
			{
				return this.nameField;
			}
			set
			{
				this.nameField = value;
			}
		}

		public string prompt
		{
			get
			{
				return this.promptField;
			}
			set
			{
				this.promptField = value;
			}
		}

		/// <summary>
		/// Same &lt;i&gt; wrapping as pages:
		/// &lt;parameters&gt;&lt;i&gt;…&lt;/i&gt;&lt;/parameters&gt;, each &lt;i&gt; read into an
		/// rPropertiesII.
		/// </summary>
		[System.Xml.Serialization.XmlArrayItemAttribute("i", IsNullable = false)]
		public rPropertiesII[] parameters
		{
			get
			{
				return this.parametersField;
			}
			set
			{
				this.parametersField = value;
			}
		}
	}

	/// <summary>
	/// One report parameter: a default value, a label, a persistence flag and a cls attribute.
	/// showTimeEditor uses the serializer's Specified pattern.
	/// </summary>
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	public class rPropertiesII
	{

		private string defaultValueField;

		/// <summary>
		/// Meaningful only together with showTimeEditorSpecified; by itself false cannot be told
		/// apart from "not present".
		/// </summary>
		private bool showTimeEditorField;

		private bool showTimeEditorFieldSpecified;

		private string nameField;

		private string labelField;

		private bool persistentField;

		private string clsField;

		public string defaultValue
		{
			get
			{
				return this.defaultValueField;
			}
			set
			{
				this.defaultValueField = value;
			}
		}

		public bool showTimeEditor
		{
			get
			{
				return this.showTimeEditorField;
			}
			set
			{
				this.showTimeEditorField = value;
			}
		}

		/// <summary>
		/// The serializer treats this as the companion flag of showTimeEditor. When false,
		/// showTimeEditor is not written. On read it is set true when the element appears. Code
		/// that sets showTimeEditor must also set this to true, or the value is dropped on write.
		/// XmlIgnore keeps the flag itself out of the XML.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool showTimeEditorSpecified
		{
			get
			{
				return this.showTimeEditorFieldSpecified;
			}
			set
			{
				this.showTimeEditorFieldSpecified = value;
			}
		}

		public string name
		{
			get
			{
				return this.nameField;
			}
			set
			{
				this.nameField = value;
			}
		}

		public string label
		{
			get
			{
				return this.labelField;
			}
			set
			{
				this.labelField = value;
			}
		}

		/// <summary>
		/// Plain bool with no Specified companion, so it is always written and defaults to false
		/// when absent.
		/// </summary>
		public bool persistent
		{
			get
			{
				return this.persistentField;
			}
			set
			{
				this.persistentField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string cls
		{
			get
			{
				return this.clsField;
			}
			set
			{
				this.clsField = value;
			}
		}
	}

	/// <summary>
	/// Two time-of-day settings for reservations. Both use DataType "time", so only the time part
	/// of each DateTime reaches the XML.
	/// </summary>
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	public class rReservesSettings
	{

		private System.DateTime defaultReserveStartField;

		private System.DateTime tablePrepareTimeField;

		/// <summary>
		/// Written as xs:time, for example 12:00:00. Any date part set in code is dropped on write,
		/// so comparisons should use TimeOfDay.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(DataType = "time")]
		public System.DateTime defaultReserveStart
		{
			get
			{
				return this.defaultReserveStartField;
			}
			set
			{
				this.defaultReserveStartField = value;
			}
		}
		
		/// <summary>
		/// Held as a time of day, so any span it carries must be under 24 hours.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(DataType = "time")]
		public System.DateTime tablePrepareTime
		{
			get
			{
				return this.tablePrepareTimeField;
			}
			set
			{
				this.tablePrepareTimeField = value;
			}
		}
	}

	/// <summary>
	/// Kitchen behaviour options. The booleans and strings are taken as they are, and the interval
	/// and delay values are time-of-day DateTimes serialized as xs:time.
	/// </summary>
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	public class rRestaurantKitchenSettings
	{

		private bool serveDishesAsFastAsPossibleField;

		/// <summary>
		/// Free string, and this class limits it to no set of values. The same holds for
		/// dishesSelectionMode.
		/// </summary>
		private string courseDishesCookingModeField;

		private bool autoServeCompletedDishesField;

		/// <summary>
		/// Stored with the time-typed course 3 and course 4 delays. Each is read as a DateTime
		/// whose time of day carries the value, for example 00:05:00 for five minutes past
		/// midnight, so it cannot exceed 23:59:59.
		/// </summary>
		private System.DateTime course2PrintToCookingDelayField;

		private System.DateTime course3PrintToCookingDelayField;

		private System.DateTime course4PrintToCookingDelayField;

		/// <summary>
		/// Also an xs:time value. Because DataType is "time", a full date-time string in the XML
		/// fails to parse instead of being truncated.
		/// </summary>
		private System.DateTime highCourseDelayIntervalField;

		private System.DateTime dishesOverdueIntervalField;

		private bool notifyWaitersOnCookingCompleteField;

		private bool packedStatusOnCookingEnabledField;

		private string dishesSelectionModeField;

		/// <summary>
		/// The member name is used as the element name, so the XML must spell it exactly as written
		/// here.
		/// </summary>
		private bool groupKitchenProdutsByCookingPlaceField;

		private bool showFullKitchenProductCommentField;

		private bool allowChangeStatusSpecificDishByClickingNameField;

		private System.DateTime beforeTimePeakModeChangeIntervalField;

		public bool serveDishesAsFastAsPossible
		{
			get
			{
				return this.serveDishesAsFastAsPossibleField;
			}
			set
			{
				this.serveDishesAsFastAsPossibleField = value;
			}
		}

		public string courseDishesCookingMode
		{
			get
			{
				return this.courseDishesCookingModeField;
			}
			set
			{
				this.courseDishesCookingModeField = value;
			}
		}

		public bool autoServeCompletedDishes
		{
			get
			{
				return this.autoServeCompletedDishesField;
			}
			set
			{
				this.autoServeCompletedDishesField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(DataType = "time")]
		public System.DateTime course2PrintToCookingDelay
		{
			get
			{
				return this.course2PrintToCookingDelayField;
			}
			set
			{
				this.course2PrintToCookingDelayField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(DataType = "time")]
		public System.DateTime course3PrintToCookingDelay
		{
			get
			{
				return this.course3PrintToCookingDelayField;
			}
			set
			{
				this.course3PrintToCookingDelayField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(DataType = "time")]
		public System.DateTime course4PrintToCookingDelay
		{
			get
			{
				return this.course4PrintToCookingDelayField;
			}
			set
			{
				this.course4PrintToCookingDelayField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(DataType = "time")]
		public System.DateTime highCourseDelayInterval
		{
			get
			{
				return this.highCourseDelayIntervalField;
			}
			set
			{
				this.highCourseDelayIntervalField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(DataType = "time")]
		public System.DateTime dishesOverdueInterval
		{
			get
			{
				return this.dishesOverdueIntervalField;
			}
			set
			{
				this.dishesOverdueIntervalField = value;
			}
		}

		public bool notifyWaitersOnCookingComplete
		{
			get
			{
				return this.notifyWaitersOnCookingCompleteField;
			}
			set
			{
				this.notifyWaitersOnCookingCompleteField = value;
			}
		}

		public bool packedStatusOnCookingEnabled
		{
			get
			{
				return this.packedStatusOnCookingEnabledField;
			}
			set
			{
				this.packedStatusOnCookingEnabledField = value;
			}
		}

		public string dishesSelectionMode
		{
			get
			{
				return this.dishesSelectionModeField;
			}
			set
			{
				this.dishesSelectionModeField = value;
			}
		}

		public bool groupKitchenProdutsByCookingPlace
		{
			get
			{
				return this.groupKitchenProdutsByCookingPlaceField;
			}
			set
			{
				this.groupKitchenProdutsByCookingPlaceField = value;
			}
		}

		public bool showFullKitchenProductComment
		{
			get
			{
				return this.showFullKitchenProductCommentField;
			}
			set
			{
				this.showFullKitchenProductCommentField = value;
			}
		}

		public bool allowChangeStatusSpecificDishByClickingName
		{
			get
			{
				return this.allowChangeStatusSpecificDishByClickingNameField;
			}
			set
			{
				this.allowChangeStatusSpecificDishByClickingNameField = value;
			}
		}

		/// <summary>
		/// Same xs:time encoding and same under-24-hours limit as the other intervals.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(DataType = "time")]
		public System.DateTime beforeTimePeakModeChangeInterval
		{
			get
			{
				return this.beforeTimePeakModeChangeIntervalField;
			}
			set
			{
				this.beforeTimePeakModeChangeIntervalField = value;
			}
		}
	}

	/// <summary>
	/// Holds a mixed, open-ended list of device settings. Many different elements share one object
	/// array, and a parallel array records which element each entry came from. The cls attribute
	/// sits alongside them.
	/// </summary>
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	public class rSettings
	{

		/// <summary>
		/// Each entry's runtime type follows from the element it came from, as listed on Items. For
		/// example, &lt;baudRate&gt; is read as uint, &lt;autorun&gt; as bool and
		/// &lt;priceFormat&gt; as decimal.
		/// </summary>
		private object[] itemsField;

		/// <summary>
		/// Same length and order as Items: the enum value at index n names the element that
		/// produced Items[n].
		/// </summary>
		private ItemsChoiceType[] itemsElementNameField;

		private string clsField;

		/// <summary>
		/// Several element names map to the same CLR type, such as addr, address and description,
		/// which are all strings. So the type alone cannot tell which element to write, and
		/// XmlChoiceIdentifier looks the name up in ItemsElementName at the same index. Adding or
		/// removing an entry in Items means changing ItemsElementName the same way. The enum member
		/// used must match one of these element names.
		/// </summary>
		[System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
		[System.Xml.Serialization.XmlElementAttribute("addr", typeof(string))]
		[System.Xml.Serialization.XmlElementAttribute("address", typeof(string))]
		[System.Xml.Serialization.XmlElementAttribute("autorun", typeof(bool))]
		[System.Xml.Serialization.XmlElementAttribute("baudRate", typeof(uint))]
		[System.Xml.Serialization.XmlElementAttribute("codePage", typeof(string))]
		[System.Xml.Serialization.XmlElementAttribute("connectionInterface", typeof(string))]
		[System.Xml.Serialization.XmlElementAttribute("description", typeof(string))]
		[System.Xml.Serialization.XmlElementAttribute("downloads", typeof(object))]
		[System.Xml.Serialization.XmlElementAttribute("drawerOptions", typeof(byte))]
		[System.Xml.Serialization.XmlElementAttribute("driver", typeof(byte))]
		[System.Xml.Serialization.XmlElementAttribute("factoryCode", typeof(string))]
		[System.Xml.Serialization.XmlElementAttribute("fiscalRegisterPaymentItems", typeof(rSettingsFiscalRegisterPaymentItems))]
		[System.Xml.Serialization.XmlElementAttribute("fiscalRegisterTaxItems", typeof(rSettingsFiscalRegisterTaxItems))]
		[System.Xml.Serialization.XmlElementAttribute("flowControl", typeof(string))]
		[System.Xml.Serialization.XmlElementAttribute("font0Width", typeof(rSettingsFont0Width))]
		[System.Xml.Serialization.XmlElementAttribute("fontBold", typeof(bool))]
		[System.Xml.Serialization.XmlElementAttribute("fontFamily", typeof(object))]
		[System.Xml.Serialization.XmlElementAttribute("fontSize", typeof(byte))]
		[System.Xml.Serialization.XmlElementAttribute("friendlyName", typeof(string))]
		[System.Xml.Serialization.XmlElementAttribute("hostAddress", typeof(object))]
		[System.Xml.Serialization.XmlElementAttribute("hostPort", typeof(ushort))]
		[System.Xml.Serialization.XmlElementAttribute("javaDevice", typeof(string))]
		[System.Xml.Serialization.XmlElementAttribute("javaDriver", typeof(string))]
		[System.Xml.Serialization.XmlElementAttribute("labelDescriptionWidth", typeof(byte))]
		[System.Xml.Serialization.XmlElementAttribute("localUdpPort", typeof(ushort))]
		[System.Xml.Serialization.XmlElementAttribute("ofdProtocolVersion", typeof(rSettingsOfdProtocolVersion))]
		[System.Xml.Serialization.XmlElementAttribute("pageSettings", typeof(rSettingsPageSettings))]
		[System.Xml.Serialization.XmlElementAttribute("password", typeof(string))]
		[System.Xml.Serialization.XmlElementAttribute("portNumber", typeof(ushort))]
		[System.Xml.Serialization.XmlElementAttribute("portTimeoutInMs", typeof(ushort))]
		[System.Xml.Serialization.XmlElementAttribute("portType", typeof(string))]
		[System.Xml.Serialization.XmlElementAttribute("priceFormat", typeof(decimal))]
		[System.Xml.Serialization.XmlElementAttribute("printerName", typeof(string))]
		[System.Xml.Serialization.XmlElementAttribute("remoteTcpPort", typeof(ushort))]
		[System.Xml.Serialization.XmlElementAttribute("remoteUdpPort", typeof(ushort))]
		[System.Xml.Serialization.XmlElementAttribute("revision", typeof(byte))]
		[System.Xml.Serialization.XmlElementAttribute("scaleName", typeof(string))]
		[System.Xml.Serialization.XmlElementAttribute("settings", typeof(rSettingsSettings))]
		[System.Xml.Serialization.XmlElementAttribute("spoolerEnabled", typeof(bool))]
		[System.Xml.Serialization.XmlElementAttribute("spoolerPingInterval", typeof(byte))]
		[System.Xml.Serialization.XmlElementAttribute("spoolerTaskExpiryDuration", typeof(ushort))]
		[System.Xml.Serialization.XmlElementAttribute("timeStableInMs", typeof(ushort))]
		[System.Xml.Serialization.XmlElementAttribute("useSlipDoc", typeof(byte))]
		[System.Xml.Serialization.XmlElementAttribute("waitPriorSend", typeof(byte))]
		[System.Xml.Serialization.XmlElementAttribute("waitWhileSend", typeof(byte))]
		public object[] Items
		{
			get
			{
				return this.itemsField;
			}
			set
			{
				this.itemsField = value;
			}
		}

		/// <summary>
		/// XmlIgnore keeps this array out of the XML. It is filled on read and consulted on write
		/// only through the choice identifier on Items.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public ItemsChoiceType[] ItemsElementName
		{
			get
			{
				return this.itemsElementNameField;
			}
			set
			{
				this.itemsElementNameField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string cls
		{
			get
			{
				return this.clsField;
			}
			set
			{
				this.clsField = value;
			}
		}
	}

	/// <summary>
	/// One tax entry for a fiscal register. Every member is a value type or a string, and all are
	/// written as child elements.
	/// </summary>
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	public class rSettingsFiscalRegisterTaxItemsI
	{

		private bool isTaxableField;

		private bool isCalculatedField;

		/// <summary>
		/// Byte, so ids run from 0 to 255.
		/// </summary>
		private byte taxIdField;

		/// <summary>
		/// Byte, so only whole percentages from 0 to 255 fit. A value like 18.5 in the XML fails to
		/// parse rather than being rounded.
		/// </summary>
		private byte taxPercentField;

		/// <summary>
		/// Free text. A missing element leaves null, while the bool and byte members stay false and
		/// 0.
		/// </summary>
		private string taxNameField;

		public bool isTaxable
		{
			get
			{
				return this.isTaxableField;
			}
			set
			{
				this.isTaxableField = value;
			}
		}

		public bool isCalculated
		{
			get
			{
				return this.isCalculatedField;
			}
			set
			{
				this.isCalculatedField = value;
			}
		}

		public byte taxId
		{
			get
			{
				return this.taxIdField;
			}
			set
			{
				this.taxIdField = value;
			}
		}

		public byte taxPercent
		{
			get
			{
				return this.taxPercentField;
			}
			set
			{
				this.taxPercentField = value;
			}
		}

		public string taxName
		{
			get
			{
				return this.taxNameField;
			}
			set
			{
				this.taxNameField = value;
			}
		}
	}
}
