namespace Kitchen
{
	/// <summary>
	/// Element names of rSettings' choice list: each member equals its element's local name.
	/// </summary>
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema = false)]
	public enum ItemsChoiceType
	{
		addr,
		address,
		autorun,
		baudRate,
		codePage,
		connectionInterface,
		description,
		downloads,
		drawerOptions,
		driver,
		factoryCode,
		fiscalRegisterPaymentItems,
		fiscalRegisterTaxItems,
		flowControl,
		font0Width,
		fontBold,
		fontFamily,
		fontSize,
		friendlyName,
		hostAddress,
		hostPort,
		javaDevice,
		javaDriver,
		labelDescriptionWidth,
		localUdpPort,
		ofdProtocolVersion,
		pageSettings,
		password,
		portNumber,
		portTimeoutInMs,
		portType,
		priceFormat,
		printerName,
		remoteTcpPort,
		remoteUdpPort,
		revision,
		scaleName,
		settings,
		spoolerEnabled,
		spoolerPingInterval,
		spoolerTaskExpiryDuration,
		timeStableInMs,
		useSlipDoc,
		waitPriorSend,
		waitWhileSend,
	}
}
