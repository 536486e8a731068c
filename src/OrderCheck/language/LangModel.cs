/*
 * Holds a flat set of named text values as public auto-implemented string properties, and contains
 * no methods or logic of its own. Each property is independent: none is computed from, checked
 * against or kept in step with another, and they can be set in any order. There is no constructor
 * body and no initializer, so a new instance starts with every property null. A caller that fills
 * only some properties leaves the rest null. Readers and writers reach each value only by its
 * exact property name, so those names are the keys everything else depends on.
 */
namespace OrderCheck.language
{
    /// <summary>
    /// The class is public, not sealed and not static, and has only the implicit public
    /// parameterless constructor. Instances can therefore be created with new and filled through an
    /// object initializer, or by anything that sets public properties by name after construction.
    /// Apart from the hidden backing field behind each auto-property it declares no fields, so an
    /// instance carries no state other than these strings.
    /// </summary>
    public class langModel
    {
        /// <summary>
        /// No accessor here has a body, so every setter accepts any string, including null, empty
        /// or whitespace-only values. Code that displays or formats a value has to handle those
        /// cases itself, because this class substitutes no default.
        /// </summary>
        public string LoyaltyLogParserPageName { get; set; }
        /// <summary>
        /// C# matches member names exactly, including case. This member and every prefixed one
        /// below can only be referenced by the precise spelling and casing shown, and renaming any
        /// of them changes every place that reads or writes it.
        /// </summary>
        public string braratroCard5Tools { get; set; }
        /// <summary>
        /// The members from here through llp_ErrFileProcessing share the llp_ prefix. That prefix
        /// is only part of each name: the class imposes no grouping, and declaration order has no
        /// effect on behaviour, so members can be moved within the class without changing anything.
        /// </summary>
        public string llp_Title { get; set; }
        public string llp_LogFilesGroupBox { get; set; }
        /// <summary>
        /// llp_FullLogNotSelected and llp_SelectFullLogBtn, like the matching trace-log pair below,
        /// are four separate values. Assigning one leaves the other three untouched.
        /// </summary>
        public string llp_FullLogNotSelected { get; set; }
        public string llp_SelectFullLogBtn { get; set; }
        public string llp_TraceLogNotSelected { get; set; }
        public string llp_SelectTraceLogBtn { get; set; }
        public string llp_PhoneSearchGroupBox { get; set; }
        public string llp_PhoneNumberLabel { get; set; }
        public string llp_PhoneInputTooltip { get; set; }
        public string llp_SearchPhoneBtn { get; set; }
        public string llp_OrderSearchGroupBox { get; set; }
        public string llp_OrderNumberLabel { get; set; }
        public string llp_OrderInputTooltip { get; set; }
        public string llp_SearchOrderBtn { get; set; }
        public string llp_ResultsGroupBox { get; set; }
        public string llp_CopyLoyaltyTraceBtn { get; set; }
        /// <summary>
        /// llp_SelectFullLogDialogTitle and llp_SelectTraceLogDialogTitle are declared apart, with
        /// llp_LogFilesFilter and llp_SelectedFile between them. Their position in the class has no
        /// effect on anything.
        /// </summary>
        public string llp_SelectFullLogDialogTitle { get; set; }
        public string llp_LogFilesFilter { get; set; }
        public string llp_SelectedFile { get; set; }
        public string llp_SelectTraceLogDialogTitle { get; set; }
        /// <summary>
        /// Each llp_Err value is stored exactly as assigned. The class does not trim it, translate
        /// it or fall back to another member when it is null.
        /// </summary>
        public string llp_ErrSelectBothLogs { get; set; }
        public string llp_ErrEnterPhone { get; set; }
        /// <summary>
        /// llp_ErrInvalidPhone11 and llp_ErrInvalidPhoneLength are independent members. Nothing in
        /// this class chooses between them; it only stores both.
        /// </summary>
        public string llp_ErrInvalidPhone11 { get; set; }
        public string llp_ErrInvalidPhoneLength { get; set; }
        public string llp_ErrEnterOrder { get; set; }
        public string llp_TraceNotFound { get; set; }
        public string llp_TraceCopiedInfo { get; set; }
        public string llp_InfoTitle { get; set; }
        /// <summary>
        /// The found and not-found correlation values are two separate properties. A reader that
        /// picks one by outcome gets null for whichever of the two was never assigned.
        /// </summary>
        public string llp_FoundCorrelationId { get; set; }
        public string llp_NotFoundCorrelationId { get; set; }
        public string llp_SearchTypePhone { get; set; }
        public string llp_SearchTypeOrder { get; set; }
        /// <summary>
        /// llp_TraceCopied and llp_TraceCopiedInfo differ only in their suffix, yet they are
        /// distinct members with separate backing storage.
        /// </summary>
        public string llp_TraceCopied { get; set; }
        public string llp_ErrNoTraceToCopy { get; set; }
        public string llp_ErrFileProcessing { get; set; }
        /// <summary>
        /// cfg_makefullxml is the only member with the cfg_ prefix. Its all-lowercase remainder is
        /// part of the exact name callers must use.
        /// </summary>
        public string cfg_makefullxml { get; set; }
        /// <summary>
        /// The cash_ members are not all declared together; cash_CopyXml appears much further down.
        /// Grouping by prefix is a naming habit only and is not enforced by the class.
        /// </summary>
        public string cash_SettingsNotFound { get; set; }
        public string cash_CashierSet { get; set; }
        public string cash_EmployeeOpened { get; set; }
        public string cash_CurrentCashier { get; set; }

        public string cash_CashierName { get; set; }
        /// <summary>
        /// gl_ErrDatesWrongOrder and gl_ErrDates, declared further down, are unrelated properties.
        /// Setting one does not fill the other.
        /// </summary>
        public string gl_ErrDatesWrongOrder { get; set; }
        /// <summary>
        /// getLogs has no prefix even though it sits among the gl_ members, so code looking for
        /// gl_-prefixed names will not find it.
        /// </summary>
        public string getLogs { get; set; }
        public string gl_PathToCashServer { get; set; }
        public string gl_Browse { get; set; }
        public string gl_SaveSettings { get; set; }
        public string gl_SaveTo { get; set; }

        /// <summary>
        /// Blank lines between members only separate them visually. Every property, whatever its
        /// neighbours, is an ordinary public string with the same behaviour.
        /// </summary>
        public string gl_ArchiveFormat { get; set; }
        public string gl_CollectionPeriod { get; set; }
        public string gl_DateFrom { get; set; }
        public string gl_DateTo { get; set; }
        public string gl_Today { get; set; }
        public string gl_SevenDays { get; set; }
        public string gl_WhatToCollect { get; set; }
        public string gl_ConfigsOnly { get; set; }
        public string gl_OtherFolders { get; set; }
        public string gl_LogOutput { get; set; }
        public string gl_StartCollection { get; set; }
        public string gl_CashServerFull { get; set; }
        public string gl_ExcludeLogs { get; set; }
        public string gl_ExcludeEntities { get; set; }
        public string gl_ExcludeXml { get; set; }
        public string gl_ExcludePluginConfigs { get; set; }
        public string gl_ErrSourcePath { get; set; }
        public string gl_ErrSavePath { get; set; }
        public string gl_ErrDates { get; set; }
        /// <summary>
        /// gl_Err7zNotFound is a plain string like its neighbours. The digits and letters in its
        /// name carry no behaviour in this class.
        /// </summary>
        public string gl_Err7zNotFound { get; set; }
        /// <summary>
        /// Each gl_Msg and gl_Err member holds its own value. None is built from another, so
        /// changing one never affects the rest.
        /// </summary>
        public string gl_MsgStart { get; set; }
        public string gl_MsgRootFiles { get; set; }
        public string gl_MsgEntities { get; set; }
        public string gl_MsgLogs { get; set; }
        public string gl_MsgTempCleared { get; set; }
        public string gl_MsgArchiving { get; set; }
        public string gl_MsgDone { get; set; }
        public string gl_ErrArchive { get; set; }
        public string gl_ErrCritical { get; set; }
        public string gl_ErrTempClear { get; set; }
        public string gl_ErrCopy { get; set; }
        public string gl_ErrRootCopy { get; set; }
        public string gl_ErrDirProcess { get; set; }
        public string gl_DialogSource { get; set; }
        public string gl_DialogSave { get; set; }
        /// <summary>
        /// The members from appTitle through backupCreated have no prefix. They follow the same
        /// rules as the prefixed ones: public read and write, and null until assigned.
        /// </summary>
        public string appTitle { get; set; }
        public string frontRunningWarning { get; set; }
        public string stopFrontQuestion { get; set; }
        public string appClosed { get; set; }
        public string appCloseFailed { get; set; }
        /// <summary>
        /// canceledByUser1 and canceledByUser, declared near the end of the class, are two distinct
        /// properties despite the similar names. Assigning one leaves the other at its own value.
        /// </summary>
        public string canceledByUser1 { get; set; }
        public string wrongStatusError { get; set; }
        public string banquetTransferManual { get; set; }
        public string closeFrontManual { get; set; }
        public string restorationStarted { get; set; }
        public string sqlResponse { get; set; }
        public string updateOrderManual { get; set; }
        public string fixDatabaseWarning { get; set; }
        public string backupCreated { get; set; }

        /// <summary>
        /// The oi_ members start here. oi_Deleted and the other Deleted-suffixed members elsewhere
        /// in the class, such as mp_Deleted, sec_Deleted, grpDeleted, depDeleted and deleted, are
        /// all independent of one another.
        /// </summary>
        public string oi_NotFound { get; set; }
        /// <summary>
        /// oi_Yes and oi_No are separate strings, not a boolean. A reader that shows one for a true
        /// value and the other for false must make that choice itself.
        /// </summary>
        public string oi_Yes { get; set; }
        public string oi_No { get; set; }
        public string oi_Deleted { get; set; }
        public string oi_Closed { get; set; }
        public string oi_AutoDiscount { get; set; }
        public string oi_UnknownLiveFile { get; set; }
        public string oi_Cash { get; set; }
        public string oi_Card { get; set; }

        /// <summary>
        /// Members whose names end in Format are still plain strings here. This class performs no
        /// substitution of values into them; it only holds whatever text was assigned.
        /// </summary>
        public string ot_ReportOrderFormat { get; set; }
        public string ot_ReportGuidFormat { get; set; }
        public string ot_ReportOpenedFormat { get; set; }
        public string ot_ReportClosedFormat { get; set; }
        public string ot_ReportSumFormat { get; set; }

        /// <summary>
        /// od_CommentFormat is declared apart from the other od_ members that begin further down.
        /// Declaration position does not matter to callers.
        /// </summary>
        public string od_CommentFormat { get; set; }

        /// <summary>
        /// The ev_ members are split: ev_GlobalSearchBtn appears after the us_ block rather than
        /// here. This ordering has no effect.
        /// </summary>
        public string ev_SelectFolder { get; set; }
        public string ev_Orders { get; set; }
        public string ev_ReceiptView { get; set; }
        public string ev_TechView { get; set; }
        public string ev_SearchOrder { get; set; }

        /// <summary>
        /// Like every other member, the us_ members have no default text. An instance where they
        /// were never set returns null for each of them.
        /// </summary>
        public string us_WindowTitle { get; set; }
        public string us_Header { get; set; }
        public string us_BackBtn { get; set; }
        public string us_SearchBtn { get; set; }

        // Статусы
        public string us_StatusPreparing { get; set; }
        public string us_StatusChecking { get; set; }
        public string us_StatusDone { get; set; }

        // Заголовки таблицы
        public string us_ColDate { get; set; }
        public string us_ColDbType { get; set; }
        public string us_ColFound { get; set; }
        public string us_ColFile { get; set; }

        // Предупреждения
        public string us_WarnEmptyUid { get; set; }
        public string us_WarnNoFolder { get; set; }

        /// <summary>
        /// ev_GlobalSearchBtn and ot_GlobalSearchBtn share a suffix but have separate backing
        /// fields. Each must be assigned on its own.
        /// </summary>
        public string ev_GlobalSearchBtn { get; set; }
        public string ot_GlobalSearchBtn { get; set; }

        // --- Вебстраница кассового чека ---
        public string od_ReceiptTitle { get; set; }
        /// <summary>
        /// Each od_ Format member is an independent string. The class does not check that two of
        /// them use matching placeholders.
        /// </summary>
        public string od_OrderNumFormat { get; set; }
        public string od_WaiterFormat { get; set; }
        public string od_CashierFormat { get; set; }
        public string od_DishName { get; set; }
        public string od_Amount { get; set; }
        public string od_Sum { get; set; }
        public string od_DiscountItemFormat { get; set; }
        public string od_DiscountTotal { get; set; }
        public string od_TotalToPay { get; set; }
        public string od_OpenTimeFormat { get; set; }
        public string od_BillTimeFormat { get; set; }
        public string od_CloseTimeFormat { get; set; }
        public string od_FiscalReceiptFormat { get; set; }
        public string od_GuestFormat { get; set; }
        public string od_PhoneFormat { get; set; }
        /// <summary>
        /// od_CopyReceiptBtn, od_ReceiptCopiedMsg and od_Copying are three separate values, and
        /// nothing here links one to another in time or sequence.
        /// </summary>
        public string od_CopyReceiptBtn { get; set; }
        public string od_ReceiptCopiedMsg { get; set; }
        public string od_Copying { get; set; }

        /// <summary>
        /// The ot_ members resume here after the od_ block. The ot_Report members declared earlier
        /// belong to the same prefix only by name.
        /// </summary>
        public string ot_RecoveryTools { get; set; }
        public string ot_MainGuids { get; set; }
        public string ot_OrderId { get; set; }
        public string ot_Status { get; set; }
        public string ot_OrderType { get; set; }
        public string ot_Delivery { get; set; }
        public string ot_FiscalInfo { get; set; }
        public string ot_CashRegister { get; set; }
        public string ot_SessionId { get; set; }
        public string ot_FinancialTransactions { get; set; }
        public string ot_Prepayments { get; set; }
        public string ot_AppliedDiscounts { get; set; }
        public string ot_CampaignId { get; set; }
        public string ot_TypeGuid { get; set; }
        /// <summary>
        /// ot_CopyFullReport and ot_ReportCopiedMsg are unrelated properties as far as this class
        /// is concerned. Setting one never sets the other.
        /// </summary>
        public string ot_CopyFullReport { get; set; }
        public string ot_DataSources { get; set; }
        public string ot_EventsDb { get; set; }
        public string ot_TransactionsDb { get; set; }
        public string ot_TempPathNote { get; set; }
        public string ot_ReportCopiedMsg { get; set; }

        /// <summary>
        /// The members from sql through clearOpenMarks are unprefixed. Their short names, for
        /// example sql, are ordinary property identifiers and have no special meaning to the
        /// compiler.
        /// </summary>
        public string sql { get; set; }
        public string frontTools { get; set; }
        public string banquetsTransfer { get; set; }
        public string serverTools { get; set; }
        public string otherTools { get; set; }
        public string eventsViewer { get; set; }
        public string alcoTools { get; set; }
        public string clearOpenMarks { get; set; }

        /// <summary>
        /// mp_Number and mp_NumberShort are declared a few lines apart. They are distinct members,
        /// so the short form is not derived from the full one.
        /// </summary>
        public string mp_Type { get; set; }
        public string mp_Name { get; set; }
        public string mp_Amount { get; set; }
        public string mp_SalePrice { get; set; }
        public string mp_Deleted { get; set; }
        public string mp_ItemCode { get; set; }
        public string mp_ItemId { get; set; }
        public string mp_Mark { get; set; }
        public string mp_OpenTime { get; set; }
        public string mp_NumberShort { get; set; }
        public string mp_Status { get; set; }
        public string mp_Number { get; set; }
        public string mp_OpenDate { get; set; }
        /// <summary>
        /// mp_Ffd, ffd, grpFFD and dev_FFDVersion are four separate properties with differently
        /// cased names. A caller using the wrong casing gets a compile error rather than a
        /// different value.
        /// </summary>
        public string mp_Ffd { get; set; }
        public string mp_Id { get; set; }
        public string mp_CafeSessionId { get; set; }
        public string mp_Loading { get; set; }

        /// <summary>
        /// The dev_ members form the longest run in the class, continuing with a gap through
        /// dev_DeviceNotFound. All of them are unrelated string properties with no validation.
        /// </summary>
        public string dev_Connection { get; set; }
        public string dev_PortNumber { get; set; }
        public string dev_CodePage { get; set; }
        public string dev_TapeWidthDots { get; set; }
        public string dev_ExchangeRate { get; set; }
        public string dev_FlowControl { get; set; }
        public string dev_Address { get; set; }
        public string dev_PrinterName { get; set; }
        public string dev_PrintSpooler { get; set; }
        public string dev_PollingInterval { get; set; }
        public string dev_MaxTimeSec { get; set; }
        public string dev_ResolutionDpi { get; set; }
        public string dev_MarginHorizontal { get; set; }
        public string dev_MarginVertical { get; set; }
        public string dev_LabelWidth { get; set; }
        public string dev_LabelHeight { get; set; }
        public string dev_PrintOrientation { get; set; }
        public string dev_ConnectionSettings { get; set; }
        public string dev_RegistersTab { get; set; }
        public string dev_CashRegisterNumber { get; set; }
        public string dev_PrintDishesOnReceipt { get; set; }
        public string dev_PrintOrderNumber { get; set; }
        public string dev_PrintVAT { get; set; }
        public string dev_FakeDocument { get; set; }
        public string dev_SymbolsPerLine { get; set; }
        public string dev_Encashment { get; set; }
        public string dev_CashDrawer { get; set; }
        public string dev_ForbidWorkWhenDrawerOpen { get; set; }
        public string dev_OtherSettings { get; set; }
        public string dev_PrintChange { get; set; }
        public string dev_CashDrawerSettings { get; set; }
        public string dev_AccessPassword { get; set; }
        public string dev_PrintModeSpark { get; set; }
        public string dev_CustomerScreen { get; set; }
        public string dev_WaitingText { get; set; }
        public string dev_LinesCount { get; set; }
        public string dev_SettlementAddress { get; set; }
        public string dev_SettlementPlace { get; set; }
        public string dev_CourierDeliveryMode { get; set; }
        public string dev_Emulate24hShift { get; set; }
        public string dev_EmulateReceiptPrinting { get; set; }
        public string dev_EmulateXZReports { get; set; }
        public string dev_Printer { get; set; }
        public string dev_FFDVersion { get; set; }
        public string dev_ConnectionType { get; set; }
        public string dev_IPAddress { get; set; }
        public string dev_Port { get; set; }
        public string dev_COMPortNumber { get; set; }
        public string dev_COMPortSpeed { get; set; }
        public string dev_MACAddress { get; set; }
        public string dev_PrintNonFiscalFooter { get; set; }
        public string dev_OFDConnectionMethod { get; set; }
        /// <summary>
        /// The F0, F1 and F2 members come in matching triples of font number, double width and
        /// double height. There is no array or index behind them, so adding a fourth set means
        /// declaring three more named properties.
        /// </summary>
        public string dev_FontNumberF0 { get; set; }
        public string dev_DoubleWidthF0 { get; set; }
        public string dev_DoubleHeightF0 { get; set; }
        public string dev_FontNumberF1 { get; set; }
        public string dev_DoubleWidthF1 { get; set; }
        public string dev_DoubleHeightF1 { get; set; }
        public string dev_FontNumberF2 { get; set; }
        public string dev_DoubleWidthF2 { get; set; }
        public string dev_DoubleHeightF2 { get; set; }
        public string dev_SyncTime { get; set; }
        public string dev_PaymentType { get; set; }
        public string dev_FRRegister { get; set; }

        /// <summary>
        /// After the blank line, the dev_ members continue with the same behaviour. The break in
        /// the listing carries no meaning for the class.
        /// </summary>
        public string dev_DeviceNotAdded { get; set; }
        public string dev_MainSettings { get; set; }
        public string dev_SomeDevice { get; set; }
        public string dev_NoID { get; set; }
        public string dev_PaymentTypesAndRegisters { get; set; }
        public string dev_TaxCategories { get; set; }
        public string dev_TaxCategoryCol { get; set; }
        public string dev_FiscalRegisterCol { get; set; }
        public string dev_PrinterCommands { get; set; }

        public string dev_DeviceSettings { get; set; }
        public string dev_PCSettings { get; set; }
        public string dev_DeviceType { get; set; }
        public string dev_Name { get; set; }
        public string dev_VirtualCashRegister { get; set; }
        /// <summary>
        /// dev_DeviceNotFound and grpDeviceNotFound are distinct members. Assigning one does not
        /// supply a value for the other.
        /// </summary>
        public string dev_DeviceNotFound { get; set; }

        /// <summary>
        /// cash_CopyXml, depCopyXML and copyXmlToClipboard are three independent properties despite
        /// the similar names. Each keeps its own value.
        /// </summary>
        public string cash_CopyXml { get; set; }

        /// <summary>
        /// rest_EmuIdInfo and emulatorIdInfo, declared further down, are separate members with no
        /// link between them.
        /// </summary>
        public string rest_AgentIdCol { get; set; }
        public string rest_EmuIdInfo { get; set; }
        public string rest_SuccessMsg { get; set; }

        /// <summary>
        /// The sec_ members run from here through sec_Deleted, and each one is an independent
        /// public string.
        /// </summary>
        public string sec_GeneralSettingsTab { get; set; }
        public string sec_CookingMapTab { get; set; }
        public string sec_KitchenScreenTab { get; set; }
        public string sec_TablesSetupTab { get; set; }
        public string sec_DepartmentName { get; set; }
        public string sec_Store { get; set; }
        public string sec_DefaultPriceCategory { get; set; }
        public string sec_DefaultOrderType { get; set; }
        public string sec_ChequeSendMethod { get; set; }
        public string sec_DefaultEmail { get; set; }
        public string sec_PrintSettings { get; set; }
        public string sec_PrechequePrinter { get; set; }
        public string sec_DishPrinter { get; set; }
        public string sec_DuplicateDishPrinter { get; set; }
        public string sec_ReportPrinter { get; set; }
        public string sec_ReservePrinter { get; set; }
        public string sec_LabelPrinter { get; set; }
        public string sec_PrintBarcode { get; set; }
        public string sec_PrintCheque { get; set; }
        public string sec_PrintDishesInSummary { get; set; }
        public string sec_PrintEachDishSeparately { get; set; }
        public string sec_WaiterStations { get; set; }
        public string sec_DishGrouping { get; set; }
        public string sec_ShowCoursesPanel { get; set; }
        public string sec_UseMix { get; set; }
        public string sec_AutoServicePrint { get; set; }
        public string sec_DetermineCookingPlace { get; set; }
        public string sec_AllowTextComments { get; set; }
        public string sec_PrintComments { get; set; }
        public string sec_DelayedScan { get; set; }
        public string sec_PayWithoutPrecheque { get; set; }
        public string sec_ConfirmPrecheque { get; set; }
        public string sec_MergeOrders { get; set; }
        public string sec_EnterGuestCount { get; set; }
        public string sec_ShowGuests { get; set; }
        public string sec_SeparateFiscalPrint { get; set; }
        public string sec_TerminalID { get; set; }
        /// <summary>
        /// sec_Name and sec_PCName are separate from grpName, dev_Name and name. Every one of these
        /// must be set independently.
        /// </summary>
        public string sec_Name { get; set; }
        public string sec_PCName { get; set; }
        /// <summary>
        /// sec_GeneralCookingMap and grpGeneralCookingMap, like sec_DishExceptions and
        /// grpDishExceptions, are duplicate-looking pairs that are still distinct properties.
        /// </summary>
        public string sec_GeneralCookingMap { get; set; }
        public string sec_DishExceptions { get; set; }
        public string sec_ShowDishesOnKitchenScreen { get; set; }
        public string sec_AutoCookByNorm { get; set; }
        public string sec_StatusName { get; set; }
        public string sec_IsActive { get; set; }
        public string sec_AutoChangeStatus { get; set; }
        public string sec_AutoChangeTime { get; set; }
        public string sec_PrintCookedCheque { get; set; }
        public string sec_PrintCookedSticker { get; set; }
        public string sec_AnyWaiterAccess { get; set; }
        public string sec_RoundTables { get; set; }
        public string sec_TableNumber { get; set; }
        public string sec_SeatsCount { get; set; }
        public string sec_TimePay { get; set; }
        public string sec_AddDishOnOpen { get; set; }
        public string sec_Deleted { get; set; }

        /// <summary>
        /// The grp members use a prefix without an underscore. They still behave exactly like the
        /// underscored groups.
        /// </summary>
        public string grpGeneralSettings { get; set; }
        public string grpFiscalRegisters { get; set; }
        public string grpOrderTypes { get; set; }
        public string grpTaxSystem { get; set; }
        public string grpPointOfSale { get; set; }
        public string grpName { get; set; }
        public string grpFFD { get; set; }
        public string grpID { get; set; }
        public string grpReceiptPrinter { get; set; }
        public string grpDeleted { get; set; }
        public string grpDeviceNotFound { get; set; }
        public string grpServiceMode { get; set; }
        public string grpUseTabs { get; set; }
        public string grpReportPrinter { get; set; }
        public string grpAllowFiscalGroupOverride { get; set; }
        public string grpAskCashierForMultiCashRegisterPayment { get; set; }
        public string grpServicePrintOnOrderExit { get; set; }
        public string grpMainTerminal { get; set; }
        public string grpPointsOfSale { get; set; }
        public string grpDeviceSettings { get; set; }
        public string grpComputerSettings { get; set; }
        public string grpCashRegister { get; set; }
        public string grpConception { get; set; }
        public string grpDefaultFR { get; set; }
        public string grpDefaultTable { get; set; }
        public string grpDetermineMenuComposition { get; set; }
        public string grpByTableOrderOpened { get; set; }
        public string grpByTerminalOrderEdited { get; set; }
        public string grpRequireClientCardBinding { get; set; }
        public string grpPrintAdditionalCheque { get; set; }
        public string grpMaxCourseNumber { get; set; }
        public string grpSplitByOrderType { get; set; }
        public string grpCookingMap { get; set; }
        public string grpGeneralCookingMap { get; set; }
        public string grpDishExceptions { get; set; }
        public string grpPaymentTypesSetup { get; set; }
        public string grpDefaultPaymentType { get; set; }
        public string grpAllowedPaymentTypes { get; set; }
        public string grpPrintArticleOnCheque { get; set; }
        public string grpTaxSystemsSetup { get; set; }
        public string grpTaxSystemByOrderType { get; set; }
        public string grpTaxSystemByCookingPlace { get; set; }
        public string grpManualTaxForPrepay { get; set; }
        public string grpCookingPlaceTypes { get; set; }
        /// <summary>
        /// Each grpCol member is its own property. The class keeps no list or order of columns; any
        /// ordering is up to the code that reads them.
        /// </summary>
        public string grpColDish { get; set; }
        public string grpColCookingPlaceType { get; set; }
        public string grpColWhereToCook { get; set; }
        public string grpColAdditionalSections { get; set; }

        /// <summary>
        /// The dep members run through depOrderType, each an independent string.
        /// </summary>
        public string depGeneralInfo { get; set; }
        public string depTerminalsAndDevices { get; set; }
        public string depType { get; set; }
        public string depTerminalName { get; set; }
        public string depDeviceXML { get; set; }
        /// <summary>
        /// depCopyXML and depCopyTemplate are separate members, and nothing here connects them.
        /// </summary>
        public string depCopyXML { get; set; }
        public string depPrinterName { get; set; }
        public string depPrinterXML { get; set; }
        public string depPBX { get; set; }
        public string depTelephony { get; set; }
        public string depServerAddress { get; set; }
        public string depPort { get; set; }
        public string depReregistrationInterval { get; set; }
        public string depProtocol { get; set; }
        public string depNATTraversal { get; set; }
        public string depRoutingServerAddress { get; set; }
        public string depUseSpecifiedPortRange { get; set; }
        public string depKeepAliveSignals { get; set; }
        public string depSignalsInterval { get; set; }
        public string depPBXCountryCode { get; set; }
        public string depTimeout { get; set; }
        public string depTemplates { get; set; }
        public string depCode { get; set; }
        public string depAssignmentType { get; set; }
        public string depGuid { get; set; }
        public string depCopyTemplate { get; set; }
        public string depAllTemplatesWarning { get; set; }
        public string depDeleted { get; set; }
        public string depRoundingAndVAT { get; set; }
        public string depCostRounding { get; set; }
        public string depBackOfficePrecision { get; set; }
        public string depBraratroFrontRounding { get; set; }
        public string depRoundCostForGuest { get; set; }
        public string depRoundPricePerUnitForGuest { get; set; }
        public string depOrderType { get; set; }

        /// <summary>
        /// The res members are seven separate strings with no enum or mapping behind them. Choosing
        /// which one applies to a given case happens outside this class.
        /// </summary>
        public string resActive { get; set; }
        public string resStarted { get; set; }
        public string resLate { get; set; }
        public string resArrived { get; set; }
        public string resProcessed { get; set; }
        public string resCancelled { get; set; }
        public string resUnknown { get; set; }

        /// <summary>
        /// dbCorruptedRepair and syncRevisionError, like the single members that follow, stand
        /// alone without a prefix.
        /// </summary>
        public string dbCorruptedRepair { get; set; }
        public string syncRevisionError { get; set; }

        public string reserveStatusLabel { get; set; }

        public string selectDatabasePlaceholder { get; set; }

        public string braratroFrontNotInstalled { get; set; }

        public string mainCashHeader { get; set; }
        public string nameHeader { get; set; }


        /// <summary>
        /// restoreConfigInfo, generateConfigBtn and emulatorIdInfo form no group in code. Each is
        /// an ordinary independent property.
        /// </summary>
        public string restoreConfigInfo { get; set; }
        public string generateConfigBtn { get; set; }
        public string emulatorIdInfo { get; set; }

        public string productNameLabel { get; set; }
        public string checkMarkLabel { get; set; }
        public string imageLabel { get; set; }
        public string searchLabel { get; set; }
        /// <summary>
        /// cancel and ok are plain string properties whose names are ordinary C# identifiers.
        /// Neither is a keyword, so they need no escaping.
        /// </summary>
        public string cancel { get; set; }
        public string ok { get; set; }
        public string enterName { get; set; }
        public string chooseFrontPath { get; set; }
        public string frontPathSet { get; set; }
        public string frontPathNotFound { get; set; }
        public string frontPathMenu { get; set; }

        public string errorMsg { get; set; }
        public string orderWithoutReserve { get; set; }
        public string orderWithClosingStatus { get; set; }
        public string installPatches { get; set; }


        /// <summary>
        /// The members from file through imagesInfo are unprefixed and independent, and each is
        /// null until assigned.
        /// </summary>
        public string file { get; set; }
        public string tools { get; set; }
        public string info { get; set; }
        public string order { get; set; }
        public string selectDatabase { get; set; }
        public string closeConnection { get; set; }
        public string showLogs { get; set; }
        public string checkUpdates { get; set; }
        public string language { get; set; }
        public string webSite { get; set; }
        /// <summary>
        /// Exit starts with a capital letter, unlike the members around it. Since C# names are
        /// case-sensitive, callers must use exactly that casing.
        /// </summary>
        public string Exit { get; set; }
        public string showProducts { get; set; }
        public string showProductsWITH { get; set; }
        public string showProductsWO { get; set; }
        public string showUsers { get; set; }
        public string showPaymentTypes { get; set; }
        public string departmentSettings { get; set; }
        public string imagesInfo { get; set; }

        public string copyXmlToClipboard { get; set; }

        public string fixStatus { get; set; }
        public string fixStatusDoneText { get; set; }
        public string fixContainers { get; set; }
        public string makeLongRunning { get; set; }

        public string serverConnectionTest { get; set; }
        public string syncFrontDiagnostic { get; set; }

        public string ultimateSearch { get; set; }
        public string SQLScriptsRunner { get; set; }

        /// <summary>
        /// The short general names from status through runRAW are separate from the prefixed
        /// members with similar suffixes, for example status versus ot_Status or mp_Status.
        /// </summary>
        public string status { get; set; }
        public string name { get; set; }
        public string number { get; set; }
        public string orderIdOrNumber { get; set; }
        public string article { get; set; }
        public string openTime { get; set; }
        public string hasReserve { get; set; }
        public string created { get; set; }
        public string comment { get; set; }
        public string isBanquet { get; set; }
        public string phone { get; set; }
        public string type { get; set; }
        public string deleted { get; set; }
        public string deliveryType { get; set; }
        public string priceCategory { get; set; }
        /// <summary>
        /// GuestsCount, HasMark and MarkCode start with capitals, while their neighbours start in
        /// lowercase. Each must be referenced with its exact casing.
        /// </summary>
        public string GuestsCount { get; set; }
        public string amount { get; set; }
        public string itemCode { get; set; }
        public string fixedPrice { get; set; }
        public string salePrice { get; set; }
        public string HasMark { get; set; }
        public string MarkCode { get; set; }
        public string waiter { get; set; }
        public string isPrepay { get; set; }
        public string sum { get; set; }
        public string appliedDiscounts { get; set; }
        public string discount { get; set; }
        public string total { get; set; }
        public string extraCharge { get; set; }
        public string orderId { get; set; }
        public string orderNumber { get; set; }
        public string search { get; set; }
        public string find { get; set; }
        public string ffd { get; set; }
        public string cafeSessionId { get; set; }
        public string fiscalRegisterId { get; set; }
        public string storePrice { get; set; }
        public string priceLists { get; set; }
        public string check { get; set; }
        public string getMSinfo { get; set; }
        public string searchText { get; set; }
        public string tableName { get; set; }
        public string count { get; set; }
        public string run { get; set; }
        public string message { get; set; }
        public string result { get; set; }
        /// <summary>
        /// The copy, generate and export members are separate strings. Nothing in this class ties
        /// them to any action.
        /// </summary>
        public string copyToClipbord { get; set; }
        public string generateSelect { get; set; }
        public string generateUpdate { get; set; }
        public string generateDelete { get; set; }
        public string exportToCSV { get; set; }
        public string runRAW { get; set; }


        /// <summary>
        /// The members from here to the end continue the same pattern: unprefixed, read-write
        /// strings with no defaults.
        /// </summary>
        public string newVersionAvaliable { get; set; }
        public string versionUpToDate { get; set; }
        public string cannotCheckUpdate { get; set; }
        public string databaseConnected { get; set; }
        public string databaseError { get; set; }
        public string databaseNotSelected { get; set; }
        public string databaseChooseFile { get; set; }
        public string databaseInstall { get; set; }
        public string messageWriteNumber { get; set; }
        public string messageCannotFindOrder { get; set; }
        public string findErors { get; set; }
        public string findAndReplace { get; set; }
        public string devicesSettings { get; set; }
        public string databaseItemsCount { get; set; }
        public string createConfig { get; set; }
        public string syncDatabases { get; set; }
        public string CZsettings { get; set; }
        public string fixReserceStatus { get; set; }
        public string export { get; set; }
        public string exportToInsert { get; set; }
        public string runScriptTooltip { get; set; }
        public string scripts { get; set; }
        public string saveAsNew { get; set; }
        public string updateCurrent { get; set; }
        public string delete { get; set; }
        public string closeTab { get; set; }
        public string query { get; set; }
        public string scriptUpdated { get; set; }
        public string done { get; set; }
        public string treeLoadError { get; set; }
        public string dbError { get; set; }

        /// <summary>
        /// exportSuccess and exportError are independent. This class holds both and chooses
        /// neither.
        /// </summary>
        public string exportSuccess { get; set; }
        public string error { get; set; }
        public string chooseFileInsert { get; set; }
        public string copyHeader { get; set; }
        public string copySelectedWithHeader { get; set; }
        public string exportResults { get; set; }
        public string exportError { get; set; }
        public string executing { get; set; }
        public string newTab { get; set; }
        public string rowsFound { get; set; }
        public string rowsUpdated { get; set; }
        public string rowsDeleted { get; set; }
        /// <summary>
        /// canceledByUser is distinct from canceledByUser1, declared earlier in the class. Each
        /// keeps its own value.
        /// </summary>
        public string canceledByUser { get; set; }
        public string runWarning { get; set; }
        /// <summary>
        /// warning is the last member, and it has no special role.
        /// </summary>
        public string warning { get; set; }
    }
}
