/*
 * Maps an XML element named r, in no namespace, onto an object that XmlSerializer can read and
 * write. Its child elements can be any of a long list of named settings, and they are kept as one
 * flat object array. A second array of choice values sits beside it and records, index by index,
 * which element name produced each value. The single attribute eid is held apart from both arrays.
 * Reading a document fills the two arrays together in child order, and writing walks them
 * together. Code that builds or edits an instance must therefore keep them the same length and
 * aligned position by position.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Kitchen;

#pragma warning disable 1591

namespace OrderCheck.Model {
    
    
    /// <summary>
    /// Serializable lets runtime serializers handle instances, and the designer category makes
    /// design tools open the class as code rather than as a component. AnonymousType gives the
    /// schema type no name of its own, so it lives inline inside the r element. The root attribute
    /// lets r stand as a document root with an empty namespace, and because IsNullable is false a
    /// null root is not written with xsi:nil. No element name is given, so the root element takes
    /// the class name: renaming the class would change the XML it reads and writes.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class r {
        
        /// <summary>
        /// Holds the value of every child element in document order, one entry per element whatever
        /// its name. Entries can be boxed bools and integers, strings, DateTimes, instances of the
        /// rAccount-style classes, or loosely typed objects. The same CLR type serves many names,
        /// so a value here means nothing alone. Code reading it must check the name recorded at the
        /// same index in itemsElementNameField before casting, not rely on a fixed position,
        /// because the order follows whatever the document held.
        /// </summary>
        private object[] itemsField;
        
        /// <summary>
        /// Parallel to itemsField: entry i names the element that produced itemsField[i]. Many
        /// elements share a CLR type, and this array is the only place that tells them apart. For
        /// example, enabled and deleted both yield a bool, and code and description both yield a
        /// string. If this array were lost, shortened or reordered, those values would become
        /// indistinguishable or be written under the wrong names. Its length is expected to equal
        /// the length of itemsField whenever the object is serialized.
        /// </summary>
        private ItemsChoiceType1[] itemsElementNameField;
        
        /// <summary>
        /// Text of the eid attribute on the r element, stored separately because attributes are not
        /// part of the child-element choice. It stays null when the attribute is absent from the
        /// document being read. A null value also means no attribute is written when the object is
        /// serialized.
        /// </summary>
        private string eidField;
        
        /// <summary>
        /// Each attribute below allows one element name among the children and fixes the CLR type
        /// its text is read into. The list order does not set output order: elements are written in
        /// Items order and accepted on reading in any order. Repeats give one entry each, so two
        /// name elements yield two rName entries, and unknown names are skipped by the serializer.
        /// Narrow numeric types bound the text: defaultMinSum is a byte, so 255 reads but 256 fails
        /// deserialization, and charCount as sbyte takes only -128 to 127. Time-typed DateTime
        /// elements keep only the time of day, not a date.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("account", typeof(rAccount))]
        [System.Xml.Serialization.XmlElementAttribute("activationProducts", typeof(rActivationProducts))]
        [System.Xml.Serialization.XmlElementAttribute("addDeliveryServiceCost", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("addresses", typeof(rAddresses))]
        [System.Xml.Serialization.XmlElementAttribute("adjacentSections", typeof(rAdjacentSections))]
        [System.Xml.Serialization.XmlElementAttribute("afterPaymentTack", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("afterPrecheckTack", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("afterPrintTack", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("agentId", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("agentModel", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("alcoholClassGroup", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("alcoholType", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("allowFiscalGroupOverride", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("allowSkipMarkScan", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("applicablePaymentTypes", typeof(rApplicablePaymentTypes))]
        [System.Xml.Serialization.XmlElementAttribute("applyBeforeExcludedVat", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("askCashierForMultiCashRegisterPayment", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("assignableManually", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("authByCounteragent", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("authByEmployee", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("autoServicePrintDelay", typeof(System.DateTime), DataType="time")]
        [System.Xml.Serialization.XmlElementAttribute("autoServicePrintOnPay", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("balances", typeof(rBalances))]
        [System.Xml.Serialization.XmlElementAttribute("barcodePrinter", typeof(rBarcodePrinter))]
        [System.Xml.Serialization.XmlElementAttribute("basePaymentType", typeof(rBasePaymentType))]
        [System.Xml.Serialization.XmlElementAttribute("beepOnDeliveriesUpdate", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("billFooter", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("billHeader", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("billPrinter", typeof(rBillPrinter))]
        [System.Xml.Serialization.XmlElementAttribute("bonusEnabled", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("businessDateSettings", typeof(rBusinessDateSettings))]
        [System.Xml.Serialization.XmlElementAttribute("cafeSessionSettings", typeof(rCafeSessionSettings))]
        [System.Xml.Serialization.XmlElementAttribute("canApplyByCardNumber", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("canBeAppliedSelectively", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("canBeCreatedExternally", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("canDisplayChange", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("canReturnPrepayInAnotherCafeSession", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("cardSystemMapping", typeof(rCardSystemMapping))]
        [System.Xml.Serialization.XmlElementAttribute("cashDrawers", typeof(rCashDrawers))]
        [System.Xml.Serialization.XmlElementAttribute("cashFlowCategory", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("cashMemoChequeCopiesCount", typeof(byte))]
        [System.Xml.Serialization.XmlElementAttribute("cashReceiptAccount", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("cashRegister", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("categoryMapping", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("centName", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("charCount", typeof(sbyte))]
        [System.Xml.Serialization.XmlElementAttribute("chartOfAccounts", typeof(rChartOfAccounts))]
        [System.Xml.Serialization.XmlElementAttribute("checkCashDrawer", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("checksNumber", typeof(byte))]
        [System.Xml.Serialization.XmlElementAttribute("chequeCaption", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("chequeReceiveDefaultEmail", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("chequeReceiveType", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("chequeTemplatesSettings", typeof(rChequeTemplatesSettings))]
        [System.Xml.Serialization.XmlElementAttribute("chiefAccount", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("clientCardBindingModeEnabled", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("closeEncashmentSetup", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("closeWindowAfterPrepay", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("code", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("combinable", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("combineWithOtherBonuses", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("comment", typeof(rComment))]
        [System.Xml.Serialization.XmlElementAttribute("committent", typeof(rCommittent))]
        [System.Xml.Serialization.XmlElementAttribute("commodityMarkDelayedScan", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("computerName", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("conception", typeof(rConception))]
        [System.Xml.Serialization.XmlElementAttribute("confirmAllowedIntervalDuration", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("confirmPrechequePrint", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("cookingCompleteChequePrintDelay", typeof(System.DateTime), DataType="time")]
        [System.Xml.Serialization.XmlElementAttribute("cookingPlaceMap", typeof(rCookingPlaceMap))]
        [System.Xml.Serialization.XmlElementAttribute("cookingPlaceOverride", typeof(rCookingPlaceOverride))]
        [System.Xml.Serialization.XmlElementAttribute("cookingPlaceSource", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("cookingScenario", typeof(rCookingScenario))]
        [System.Xml.Serialization.XmlElementAttribute("cookingTime", typeof(rCookingTime))]
        [System.Xml.Serialization.XmlElementAttribute("corporatedId", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("corporatedParent", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("counteragentType", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("countryPhoneCode", typeof(byte))]
        [System.Xml.Serialization.XmlElementAttribute("createDeliveryWithKitchenWorkload", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("createSelfServiceDeliveryWithoutCustomer", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("crmId", typeof(uint))]
        [System.Xml.Serialization.XmlElementAttribute("customerDisplaySettings", typeof(rCustomerDisplaySettings))]
        [System.Xml.Serialization.XmlElementAttribute("dateCreated", typeof(System.DateTime))]
        [System.Xml.Serialization.XmlElementAttribute("dateDeleted", typeof(System.DateTime))]
        [System.Xml.Serialization.XmlElementAttribute("defaultCashFlowCategory", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("defaultCityId", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("defaultCookingPlaceMap", typeof(rDefaultCookingPlaceMap))]
        [System.Xml.Serialization.XmlElementAttribute("defaultDeliveryDurationInMinutes", typeof(byte))]
        [System.Xml.Serialization.XmlElementAttribute("defaultForServiceType", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("defaultMinSum", typeof(byte))]
        [System.Xml.Serialization.XmlElementAttribute("defaultNumber", typeof(byte))]
        [System.Xml.Serialization.XmlElementAttribute("defaultOrderType", typeof(rDefaultOrderType))]
        [System.Xml.Serialization.XmlElementAttribute("defaultPaymentType", typeof(rDefaultPaymentType))]
        [System.Xml.Serialization.XmlElementAttribute("defaultPriceCategory", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("defaultPrinter", typeof(rDefaultPrinter))]
        [System.Xml.Serialization.XmlElementAttribute("defaultProduct", typeof(rDefaultProduct))]
        [System.Xml.Serialization.XmlElementAttribute("defaultSelfServiceDeliveryDuration", typeof(System.DateTime), DataType="time")]
        [System.Xml.Serialization.XmlElementAttribute("defaultTable", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("deleted", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("deletionOfPrintedItemsPenaltyType", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("deliveryBillCount", typeof(byte))]
        [System.Xml.Serialization.XmlElementAttribute("deliveryBillPrintTimeOption", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("deliveryByCourierSettlementPlace", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("deliveryGeocodeServiceType", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("deliveryInvoiceFormat", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("deliveryPaymentTimeOption", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("deliveryServicePrintTimeOption", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("deliverySmsSendingSettings", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("deliveryStickerPrintTimeOption", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("deliveryZones", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("denominations", typeof(rDenominations))]
        [System.Xml.Serialization.XmlElementAttribute("departmentCode", typeof(byte))]
        [System.Xml.Serialization.XmlElementAttribute("departmentSpecific", typeof(rDepartmentSpecific))]
        [System.Xml.Serialization.XmlElementAttribute("description", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("destinationCustomerSelectionSettings", typeof(rDestinationCustomerSelectionSettings))]
        [System.Xml.Serialization.XmlElementAttribute("destinationStoreSelectionSettings", typeof(rDestinationStoreSelectionSettings))]
        [System.Xml.Serialization.XmlElementAttribute("discountKind", typeof(rDiscountKind))]
        [System.Xml.Serialization.XmlElementAttribute("discountTypeToService", typeof(rDiscountTypeToService))]
        [System.Xml.Serialization.XmlElementAttribute("discountsMapping", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("dishPrinter", typeof(rDishPrinter))]
        [System.Xml.Serialization.XmlElementAttribute("displayWaiterRevenueByDishes", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("docCopiesCount", typeof(byte))]
        [System.Xml.Serialization.XmlElementAttribute("documentSettings", typeof(rDocumentSettings))]
        [System.Xml.Serialization.XmlElementAttribute("documentType", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("documentTypeSettings", typeof(rDocumentTypeSettings))]
        [System.Xml.Serialization.XmlElementAttribute("driver", typeof(rDriver))]
        [System.Xml.Serialization.XmlElementAttribute("egaisSettings", typeof(rEgaisSettings))]
        [System.Xml.Serialization.XmlElementAttribute("emulateFiscalCheques", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("emulateFiscalReports", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("enabled", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("enterGuestCountInNewOrder", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("eventSettings", typeof(rEventSettings))]
        [System.Xml.Serialization.XmlElementAttribute("exludedPaymentTypes", typeof(rExludedPaymentTypes))]
        [System.Xml.Serialization.XmlElementAttribute("externalId", typeof(ulong))]
        [System.Xml.Serialization.XmlElementAttribute("fiscalGroupOverrideByCookingPlaceType", typeof(rFiscalGroupOverrideByCookingPlaceType))]
        [System.Xml.Serialization.XmlElementAttribute("fiscalGroupOverrideByOrderType", typeof(rFiscalGroupOverrideByOrderType))]
        [System.Xml.Serialization.XmlElementAttribute("fiscalSectionMap", typeof(rFiscalSectionMap))]
        [System.Xml.Serialization.XmlElementAttribute("fiscalizeAsDiscount", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("fiscalizeZeroBill", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("forbidAutoServicePrintIfNoFreeCouriers", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("fractionalProductAmountMode", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("friendlyName", typeof(rFriendlyName))]
        [System.Xml.Serialization.XmlElementAttribute("fullCheque", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("fullName", typeof(rFullName))]
        [System.Xml.Serialization.XmlElementAttribute("group", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("hideInFront", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("hidePrintedDeletedProducts", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("id", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("braratroNetAutomationOption", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("braratroNetPaymentCode", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("braratroNetServiceAddress", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("includeNdsInDishPrice", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("index", typeof(byte))]
        [System.Xml.Serialization.XmlElementAttribute("inputRequisitesType", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("isActive", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isAgent", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isAuthRequired", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isAutomatic", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isAvailableForManualInFront", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isCalculated", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isCard", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isCash", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isCombinable", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isConfirmationEnabled", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isConsideration", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isCookingAutoComplete", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isDefault", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isEnabled", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isExternal", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isGenerateSalesDocument", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isBraratroCard51Discount", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isKitchen", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isLuckyTicket", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isManual", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isMarked", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isNonCash", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isNullDriver", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isPostpay", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isPrepay", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isReasonRequired", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isSplittable", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isTabMode", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isTimePayTable", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("isoName", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("items", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("keepAdditionalOrder", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("kind", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("kitchenColor", typeof(int))]
        [System.Xml.Serialization.XmlElementAttribute("kitchenName", typeof(rKitchenName))]
        [System.Xml.Serialization.XmlElementAttribute("launcherId", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("limit", typeof(byte))]
        [System.Xml.Serialization.XmlElementAttribute("loginScreenCustomerDisplayText", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("logisticsSettingsItems", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("mainServerAddress", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("mainTerminal", typeof(rMainTerminal))]
        [System.Xml.Serialization.XmlElementAttribute("mandatoryFrontComment", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("marketingCampaigns", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("marketingSourceRequired", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("matchPeriodForEachDish", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("maxCourseNumber", typeof(byte))]
        [System.Xml.Serialization.XmlElementAttribute("maxInitialRealGuestCount", typeof(byte))]
        [System.Xml.Serialization.XmlElementAttribute("maxOpenPriceLimit", typeof(uint))]
        [System.Xml.Serialization.XmlElementAttribute("maximumSessionDuration", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("maximumSessionDurationForRole", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("mixEnabled", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("name", typeof(rName))]
        [System.Xml.Serialization.XmlElementAttribute("nds", typeof(byte))]
        [System.Xml.Serialization.XmlElementAttribute("neverConfirmPermission", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("notation", typeof(rNotation))]
        [System.Xml.Serialization.XmlElementAttribute("num", typeof(ushort))]
        [System.Xml.Serialization.XmlElementAttribute("numOfPrintedDigits", typeof(byte))]
        [System.Xml.Serialization.XmlElementAttribute("number", typeof(ushort))]
        [System.Xml.Serialization.XmlElementAttribute("ofdProtocolVersion", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("openCashDrawerOnPay", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("operationalDaySettings", typeof(rOperationalDaySettings))]
        [System.Xml.Serialization.XmlElementAttribute("orderItemCommentEnabled", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("orderItemCommentInCheque", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("orderItemsGrouping", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("orderServiceType", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("orderServiceTypes", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("orderTypeFillRequirements", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("outerEanCode", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("outletNumber", typeof(byte))]
        [System.Xml.Serialization.XmlElementAttribute("overrideVats", typeof(rOverrideVats))]
        [System.Xml.Serialization.XmlElementAttribute("parent", typeof(rParent))]
        [System.Xml.Serialization.XmlElementAttribute("payWithoutPrechequeAllowed", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("paymentGroup", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("paymentItemCategory", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("paymentMethod", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("paymentProcessingType", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("paymentSystem", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("paymentTypeToRegisterIdMappings", typeof(rPaymentTypeToRegisterIdMappings))]
        [System.Xml.Serialization.XmlElementAttribute("pbxAuthorizationSettings", typeof(rPbxAuthorizationSettings))]
        [System.Xml.Serialization.XmlElementAttribute("pbxSettings", typeof(rPbxSettings))]
        [System.Xml.Serialization.XmlElementAttribute("penalty", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("periodical", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("pointToDevice", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("pointToSettings", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("pointsOfSale", typeof(rPointsOfSale))]
        [System.Xml.Serialization.XmlElementAttribute("prefixBarcodePieceGoods", typeof(byte))]
        [System.Xml.Serialization.XmlElementAttribute("prefixBarcodeServiceCheques", typeof(byte))]
        [System.Xml.Serialization.XmlElementAttribute("prefixBarcodeWeightGoods", typeof(byte))]
        [System.Xml.Serialization.XmlElementAttribute("prepaidOnly", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("prepayCashFlowCategory", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("prepayItemCategory", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("prepayReturnAccount", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("preventOrderEditAfterBill", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("printArticleOnCheque", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("printChange", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("printCheque", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("printCourierRouteList", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("printDetailedInPrecheque", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("printErrorMessages", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("printKitchenBarcodeType", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("printNds", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("printNonFiscalCheque", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("printOrderNumber", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("printVatInvoice", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("processAsDiscount", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("processExternalPrepayOnAddition", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("properties", typeof(rProperties))]
        [System.Xml.Serialization.XmlElementAttribute("question", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("reason", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("reasonRequired", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("receiptPrinter", typeof(rReceiptPrinter))]
        [System.Xml.Serialization.XmlElementAttribute("rejectOnGeocodingError", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("relatedType", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("replaceDiscount", typeof(rReplaceDiscount))]
        [System.Xml.Serialization.XmlElementAttribute("replenishProduct", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("reportHeader", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("reportPrinter", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("requireExactAddressForGeocoding", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("requirePrepayConfirmation", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("reservePrinter", typeof(rReservePrinter))]
        [System.Xml.Serialization.XmlElementAttribute("reserved", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("reservesSettings", typeof(rReservesSettings))]
        [System.Xml.Serialization.XmlElementAttribute("restaurantKitchenSettings", typeof(rRestaurantKitchenSettings))]
        [System.Xml.Serialization.XmlElementAttribute("restaurantSections", typeof(rRestaurantSections))]
        [System.Xml.Serialization.XmlElementAttribute("restrictions", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("revenueAccount", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("revision", typeof(uint))]
        [System.Xml.Serialization.XmlElementAttribute("roundTablesInSectionSchema", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("salesNdsAccount", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("scale", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("searchMode", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("seatingCapacity", typeof(byte))]
        [System.Xml.Serialization.XmlElementAttribute("secondDishPrinter", typeof(rSecondDishPrinter))]
        [System.Xml.Serialization.XmlElementAttribute("separateDishesWhenPrinting", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("serviceMode", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("servicePrintAdditionalCheque", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("servicePrintOnOrderExit", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("serviceType", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("setExactSum", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("settings", typeof(rSettings))]
        [System.Xml.Serialization.XmlElementAttribute("shortName", typeof(rShortName))]
        [System.Xml.Serialization.XmlElementAttribute("shortNameForGui", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("shortNameValue", typeof(rShortNameValue))]
        [System.Xml.Serialization.XmlElementAttribute("shouldPrintServiceChequeOnOrderChangeTableOrItems", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("shouldPrintServiceChequeOnOrderStorno", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("shouldPrintServiceChequeOnPayInPayOut", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("showCourses", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("showCurrency", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("showCurrencyAfterSum", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("showFractionalPart", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("showGuestsInOrder", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("showReservesNotification", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("showSignatureConfirmation", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("showTimeToCookNotification", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("simpleModifiers", typeof(rSimpleModifiers))]
        [System.Xml.Serialization.XmlElementAttribute("sourceStoreSelectionSettings", typeof(rSourceStoreSelectionSettings))]
        [System.Xml.Serialization.XmlElementAttribute("standbyTerminals", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("status", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("store", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("strategy", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("strictDepartmentCheck", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("strictScheduleCheck", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("sum", typeof(ushort))]
        [System.Xml.Serialization.XmlElementAttribute("summaryServiceCheque", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("systemType", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("tables", typeof(rTables))]
        [System.Xml.Serialization.XmlElementAttribute("tapiLines", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("tapiSettings", typeof(rTapiSettings))]
        [System.Xml.Serialization.XmlElementAttribute("taxCategoryToTaxItemMapping", typeof(rTaxCategoryToTaxItemMapping))]
        [System.Xml.Serialization.XmlElementAttribute("taxationSystemsSettings", typeof(rTaxationSystemsSettings))]
        [System.Xml.Serialization.XmlElementAttribute("template", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("terminalSettings", typeof(rTerminalSettings))]
        [System.Xml.Serialization.XmlElementAttribute("terminals", typeof(rTerminals))]
        [System.Xml.Serialization.XmlElementAttribute("trustLastCheck", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("type", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("useCustomerDisplay", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("useDefaultMqCredentials", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("useExternalAssignationService", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("useInDeliveryForCounteragents", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("useSameDeliveryDuration", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("useSameDeliveryServiceProduct", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("useSameMinSum", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("useSameRestrictionsOnAllWeek", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("useSameWorkTimeInterval", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("useTerminalMenu", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("userType", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("usersExcludedFromDistribution", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("vatPercent", typeof(byte))]
        [System.Xml.Serialization.XmlElementAttribute("virtualChequePrinter", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("waiterCanOpenOthersOrders", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("waiterDebtSettings", typeof(rWaiterDebtSettings))]
        [System.Xml.Serialization.XmlElementAttribute("writeoffType", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("zonesMode", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public object[] Items {
            // Returns the stored array itself rather than a copy. Any change made through the
            // returned reference alters this instance at once. Adding, removing or reordering
            // entries here also has to be mirrored in ItemsElementName so that the indexes still
            // match.
            get {
                // An element missing from the document has no entry at all, so there is no default
                // false or zero standing in for it. Absence has to be detected by searching
                // ItemsElementName for the wanted name. A bool entry that reads false is different
                // from that element being left out.
                return this.itemsField;
            }
            // Replaces the whole array by reference, and ItemsElementName is not touched here. Set
            // a matching name array before the instance is serialized. With Items {true, "A"} and
            // names {enabled, code}, the output is an enabled element holding true followed by a
            // code element holding A. If the names were {deleted, code} instead, deleted would be
            // written silently, because both names take a bool. A count mismatch or a name whose
            // declared type disagrees with the value makes writing fail instead.
            set {
                // No check happens on assignment. Null, empty or mixed arrays are all accepted
                // here, and any mismatch with the name array only surfaces later when the
                // serializer walks both arrays during writing.
                this.itemsField = value;
            }
        }
        
        /// <summary>
        /// The choice identifier that the XmlChoiceIdentifier attribute on Items points to by name.
        /// XmlIgnore keeps the serializer from writing this array as an element of its own. It is
        /// used only as the name source for Items, both when writing and when reading. Each
        /// ItemsChoiceType1 value has to correspond to one of the element names listed on Items,
        /// and its position has to match the Items entry it names. Renaming this property would
        /// break that link, because the identifier refers to it by its string name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType1[] ItemsElementName {
            // Returns the live array, so edits through it change this instance and must stay in
            // step with Items.
            get {
                // To read a setting, scan this array for the wanted name and take Items at the
                // same index. With duplicates, each match gives its own value. For example, name
                // entries found at indexes 1 and 4 mean Items[1] and Items[4] are both rName
                // values, in the order they appeared in the document.
                return this.itemsElementNameField;
            }
            // Stored by reference, like Items. The two setters can be called in either order, as
            // long as both arrays are in place and equal in length before serialization starts.
            set {
                // No length or value check happens on assignment. During deserialization the
                // serializer fills this array itself, index by index alongside Items, so callers
                // only need to set it when building or editing an instance by hand.
                this.itemsElementNameField = value;
            }
        }
        
        /// <summary>
        /// Written as an attribute on the root r element rather than as a child. Because of that,
        /// eid is outside the Items choice and needs no entry in ItemsElementName. It can be read
        /// or set independently of the two arrays without disturbing their alignment.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string eid {
            // Plain accessor with no side effects and no dependency on the Items arrays.
            get {
                // Returns the attribute text exactly as read, with no parsing or validation
                // applied. Any format rules for eid are left to the code that consumes it.
                return this.eidField;
            }
            // Plain accessor. Changing eid leaves Items and ItemsElementName untouched, so it
            // needs no matching change elsewhere.
            set {
                // Any string is accepted here. The serializer escapes special characters when
                // writing the attribute, and a null value leaves the attribute out of the output
                // entirely.
                this.eidField = value;
            }
        }
    }
}

#pragma warning restore 1591
