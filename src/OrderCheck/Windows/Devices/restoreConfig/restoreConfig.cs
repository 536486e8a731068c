/*
 * Holds two XML configuration templates and a plain holder class for terminal data. Both templates
 * carry the same three composite-format slots, {0} terminalId, {1} cashRegisterEmulatorId and {2}
 * agentId, so one argument list fills either of them. The first template is a short config marked
 * as registered. The second is a full config marked as not registered, with many further settings.
 */
namespace OrderCheck.Windows.Devices.restoreConfig {
    /// <summary>
    /// Both fields are public, static and writable, so any code that assigns them changes the
    /// template for every later reader.
    /// </summary>
    class configxml {
        /// <summary>
        /// Short template. In this verbatim literal a doubled quote stands for one quote character.
        /// Any literal brace added here must be written as {{ or }} if the string goes through
        /// string.Format, or formatting throws FormatException.
        /// </summary>
        public static string text = @"<?xml version=""1.0"" encoding=""utf-8""?>
<config xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"">
  <AllowHandCardRoll>false</AllowHandCardRoll>
  <ShowMinimizeButton>true</ShowMinimizeButton>
  <cardReaderConfigured>false</cardReaderConfigured>
  <terminalId>{0}</terminalId>
  <terminalRegistered>true</terminalRegistered>
  <terminalWithConnectionCode>false</terminalWithConnectionCode>
  <connectionCode />
  <cashRegisterEmulatorId>{1}</cashRegisterEmulatorId>
  <agentId>{2}</agentId>
  <serverUrl>http://127.0.0.1:8080/resto</serverUrl>
  <sendProtocolHeadersToServer>false</sendProtocolHeadersToServer>
</config>";

        /// <summary>
        /// Full template with the same three slots at the same indexes. Its nil elements use the
        /// xsi prefix, so the xsi namespace declaration on the root must stay or the document is
        /// not namespace-valid XML. Repeated elements such as allowedParsers form a list and must
        /// keep their order. terminalRegistered is false here but true in the short template.
        /// </summary>
        public static string textFULL = @"<?xml version=""1.0"" encoding=""utf-8""?>
<config xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"">
  <fastMenuConfig>
    <commonProductPanelWidth xsi:nil=""true"" />
    <fixCommonProductPanelSlotSize xsi:nil=""true"" />
    <fastProductPanelHeight xsi:nil=""true"" />
    <fastProductPanelWidth xsi:nil=""true"" />
    <fastLabelsPanelHeight xsi:nil=""true"" />
  </fastMenuConfig>
  <orderEditTimeout>600</orderEditTimeout>
  <newOrderMaxCount>1</newOrderMaxCount>
  <logout_time>600</logout_time>
  <AllowHandCardRoll>false</AllowHandCardRoll>
  <ShowMinimizeButton>true</ShowMinimizeButton>
  <cardReaderConfigured>false</cardReaderConfigured>
  <terminalId>{0}</terminalId>
  <terminalRegistered>false</terminalRegistered>
  <terminalWithConnectionCode>false</terminalWithConnectionCode>
  <connectionCode />
  <cashRegisterEmulatorId>{1}</cashRegisterEmulatorId>
  <agentId>{2}</agentId>
  <serverUrl>http://testserver:8080/resto</serverUrl>
  <sendProtocolHeadersToServer>false</sendProtocolHeadersToServer>
  <Update>
    <Url>update/Front</Url>
  </Update>
  <joinDuplicateRowsInOrder>true</joinDuplicateRowsInOrder>
  <daysToSaveBackups>30</daysToSaveBackups>
  <daysToSaveDeleted>7</daysToSaveDeleted>
  <enableFrontStatus>true</enableFrontStatus>
  <enableConfigEditor>false</enableConfigEditor>
  <enableMouseClickCount>false</enableMouseClickCount>
  <saveChequePreviewData xsi:nil=""true"" />
  <checkDuplicatePrint>true</checkDuplicatePrint>
  <messagesExpireTimeout>12:00:00</messagesExpireTimeout>
  <updateSessionFullReportAfterEachSessionOperation>true</updateSessionFullReportAfterEachSessionOperation>
  <canIgnoreUnhandledExceptions>false</canIgnoreUnhandledExceptions>
  <sendErrorReportDefault>true</sendErrorReportDefault>
  <useHardwareKeyboard>false</useHardwareKeyboard>
  <enableKitchenKeyboard>true</enableKitchenKeyboard>
  <printBarcodeLabelOnWeighting>false</printBarcodeLabelOnWeighting>
  <allowedParsers>auth</allowedParsers>
  <allowedParsers>discount</allowedParsers>
  <enableLogDB>false</enableLogDB>
  <enableOrderPrint>false</enableOrderPrint>
  <kodosPortName />
  <kodosPrefix />
  <kodosSuffix />
  <parsecReaderEnabled>false</parsecReaderEnabled>
  <parsecReaderHex>false</parsecReaderHex>
  <proximusPortName />
  <proximusDataLength xsi:nil=""true"" />
  <waiterLockHidMode>Disabled</waiterLockHidMode>
  <comCardReaderBaudrate xsi:nil=""true"" />
  <comCardReaderMinBytes xsi:nil=""true"" />
  <comCardReaderHex>false</comCardReaderHex>
  <comCardReaderHexToDec xsi:nil=""true"" />
  <comCardReaderAddTrailingSlash>true</comCardReaderAddTrailingSlash>
  <comCardReaderIsHardwareFlowControl>false</comCardReaderIsHardwareFlowControl>
  <zReaderPortType xsi:nil=""true"" />
  <zReaderDataOffset xsi:nil=""true"" />
  <zReaderDataLength xsi:nil=""true"" />
  <pcscCardUIDLength xsi:nil=""true"" />
  <updateQueueBatchSendingCount>1000</updateQueueBatchSendingCount>
  <ignoreFrontVersionCheck>false</ignoreFrontVersionCheck>
  <fastDrawerOpen>true</fastDrawerOpen>
  <enableAutomaticCookingCompleteCalculation>true</enableAutomaticCookingCompleteCalculation>
  <showDeliveryListOnLogin>false</showDeliveryListOnLogin>
  <deliveryTerminalAddress />
  <canPrepayAndCloseDeliveryOrderOnDifferentTerminals>true</canPrepayAndCloseDeliveryOrderOnDifferentTerminals>
  <use2DEffects>true</use2DEffects>
  <UiThemeName>DefaultTheme.Dark</UiThemeName>
  <maxSearchResults>100</maxSearchResults>
  <localizationCulture>ru-RU</localizationCulture>
  <serverTimeShiftThresholdInSeconds>3</serverTimeShiftThresholdInSeconds>
  <syncPauseOnRevisionMismatch>1</syncPauseOnRevisionMismatch>
  <dontSendAttendancesInfoToServer>false</dontSendAttendancesInfoToServer>
  <showAllProductsInBarcodeEditor>false</showAllProductsInBarcodeEditor>
  <showAllProductsInDocumentEditor>true</showAllProductsInDocumentEditor>
  <kitchenProductRegularStatusesFilter>AllActive</kitchenProductRegularStatusesFilter>
  <kitchenProductRecallStatusesFilter>DefaultRecall</kitchenProductRecallStatusesFilter>
  <kitchenServiceTypesFilter>None</kitchenServiceTypesFilter>
  <kitchenOrderDataFilter>Default</kitchenOrderDataFilter>
  <kitchenProductSortMode>Default</kitchenProductSortMode>
  <enableKitchenOrdersSortingByTimeOfTransitionToStatus>false</enableKitchenOrdersSortingByTimeOfTransitionToStatus>
  <enableKitchenOrdersSortingByOrderNumber>false</enableKitchenOrdersSortingByOrderNumber>
  <kitchenOrdersSortingStatus>Idle</kitchenOrdersSortingStatus>
  <documentsObsolescenceDuration>1.00:00:00</documentsObsolescenceDuration>
  <obsoleteKitchenOrderCleanupPeriod>01:00:00</obsoleteKitchenOrderCleanupPeriod>
  <productStocksEditInfoExpirationDuration>00:15:00</productStocksEditInfoExpirationDuration>
  <defaultKitchenScreen>ByProducts</defaultKitchenScreen>
  <enableKitchenProductsGroupingByStatus>false</enableKitchenProductsGroupingByStatus>
  <longClickDurationToSelectDish>1500</longClickDurationToSelectDish>
  <showDeletedProductsInKitchenScreen>false</showDeletedProductsInKitchenScreen>
  <lastSelectedDocumentTypeId>00000000-0000-0000-0000-000000000000</lastSelectedDocumentTypeId>
  <lastSelectedSourceStoreId>00000000-0000-0000-0000-000000000000</lastSelectedSourceStoreId>
  <lastSelectedDestinationStoreId>00000000-0000-0000-0000-000000000000</lastSelectedDestinationStoreId>
  <kitchenOrderObsolescenceDuration>01:00:00</kitchenOrderObsolescenceDuration>
  <a4DeliveryInvoiceFormat xsi:nil=""true"" />
  <deliveryInvoiceFormat>Default</deliveryInvoiceFormat>
  <productSearchFilter>All</productSearchFilter>
  <printXReportOnOpenCashSession>true</printXReportOnOpenCashSession>
  <deliveryProcessingTimeout>00:05:00</deliveryProcessingTimeout>
  <deliveryConfirmingTimeout>00:15:00</deliveryConfirmingTimeout>
  <ValidateEmptyDeliveryAddress>true</ValidateEmptyDeliveryAddress>
  <NewDeliveryInitialEditMode>DeliveryData</NewDeliveryInitialEditMode>
  <canSelectPeriodInServerReports>true</canSelectPeriodInServerReports>
  <useAdvancedProductSearchDialog>false</useAdvancedProductSearchDialog>
  <showProductSearchView>false</showProductSearchView>
  <useDeliveryIntervalsDateTimeDialog>false</useDeliveryIntervalsDateTimeDialog>
  <displayElapsedCookingTime>false</displayElapsedCookingTime>
  <allowPrepayPreliminaryPayments>true</allowPrepayPreliminaryPayments>
  <sendGuestInCheque>true</sendGuestInCheque>
  <canPrintCashRegisterTape>false</canPrintCashRegisterTape>
  <trimImageInMenu>true</trimImageInMenu>
  <disableCheckDeliveryRestrictions>false</disableCheckDeliveryRestrictions>
  <enableAppliedBraratroCard5CampaignsToItemSaleEventFlush>false</enableAppliedBraratroCard5CampaignsToItemSaleEventFlush>
  <audioDevicesDetectionTimeout>00:00:05</audioDevicesDetectionTimeout>
  <enableOzekiLog>false</enableOzekiLog>
  <PhoneExtensionSymbolOnCall>,</PhoneExtensionSymbolOnCall>
  <calculateInternalAndBraratroCard51DiscountsIndependent>false</calculateInternalAndBraratroCard51DiscountsIndependent>
  <cashRegisterStornoPerPosition>false</cashRegisterStornoPerPosition>
  <fastTransitionToDeliveriesEnabled>false</fastTransitionToDeliveriesEnabled>
  <kitchenCloseDeletedDishPopUpDuration>0</kitchenCloseDeletedDishPopUpDuration>
  <kdsTimeRemainingLegacyView>false</kdsTimeRemainingLegacyView>
  <kitchenModifierAddedPopUpDuration>0</kitchenModifierAddedPopUpDuration>
  <enableSplitOrderForSplitByDishPayment>false</enableSplitOrderForSplitByDishPayment>
  <enableSplitOrderForSplitByPricePayment>false</enableSplitOrderForSplitByPricePayment>
  <minimumFreeDiskSpaceError>100</minimumFreeDiskSpaceError>
  <minimumFreeDiskSpaceWarning>1024</minimumFreeDiskSpaceWarning>
  <maximumEntitiesDatabaseSizeWarningMB>2048</maximumEntitiesDatabaseSizeWarningMB>
  <customDataObsolescenceDuration>3.00:00:00</customDataObsolescenceDuration>
  <customDataCleanupPeriod>1.00:00:00</customDataCleanupPeriod>
  <showKitchenProductCounters>false</showKitchenProductCounters>
  <showDeliveryTimeOnKDS>false</showDeliveryTimeOnKDS>
  <useRoundSumDiscountOnlyForCashPayments>false</useRoundSumDiscountOnlyForCashPayments>
  <currentClosedOrdersViewIsAllGroupsFilterSelected>false</currentClosedOrdersViewIsAllGroupsFilterSelected>
  <enableBgEInvoice>false</enableBgEInvoice>
  <enableChangePaymentTypeForDelivery>true</enableChangePaymentTypeForDelivery>
  <daysToSaveClosedOrdersAndPaymentEventsInFrontDb>0</daysToSaveClosedOrdersAndPaymentEventsInFrontDb>
  <splitBillBetweenGuests>false</splitBillBetweenGuests>
  <enableExperimentalInternalApi>false</enableExperimentalInternalApi>
  <enableExperimentalExternalApi>false</enableExperimentalExternalApi>
  <enableCreateCookingRecordFromShelfManager>false</enableCreateCookingRecordFromShelfManager>
  <enableKDSSingleRowScroll>false</enableKDSSingleRowScroll>
  <enableCourseBlink>false</enableCourseBlink>
  <isKDSTerminal>false</isKDSTerminal>
  <disableLatenessIndication>false</disableLatenessIndication>
  <clearStopListOnClosingCashRegisterShifts>false</clearStopListOnClosingCashRegisterShifts>
  <clearStopListOnOpeningCashRegisterShifts>false</clearStopListOnOpeningCashRegisterShifts>
  <reservesNotificationOverdueAfter>00:35:00</reservesNotificationOverdueAfter>
  <enableInstantScroll>false</enableInstantScroll>
</config>";

    }

    /// <summary>
    /// Plain data holder with no logic. Every property is an auto-property that defaults to null,
    /// or to false for the bool. Its computerName, friendlyName, name and agentId mirror the
    /// members that GetFiscals fills on pcList.
    /// </summary>
    public class terminals {
        public string id {
            get; set;
        }
        public string xml {
            get; set;
        }
        public string computerName {
            get; set;
        }
        public string friendlyName {
            get; set;
        }
        public string name {
            get; set;
        }
        /// <summary>
        /// Defaults to false; nothing in this class sets it.
        /// </summary>
        public bool isMainCash {
            get; set;
        }
        public string agentId {
            get; set;
        }
        /// <summary>
        /// Kept separate from id, so a holder can carry both an entity id and a terminal id.
        /// </summary>
        public string terminalId {
            get; set;
        }
    }
}
