/*
 * Builds one completed fiscal operation record as an XML string from three raw texts: an order, a
 * cheque task and a cash register result. Each text is first cut down to its root element with a
 * regex and then parsed with character checks off, so surrounding log text and unusual characters
 * are tolerated. The task's orderId must match the order's id case-insensitively or the plain
 * string "ERROR" is returned, while any exception yields "ERROR: " with the message and stack
 * trace. The result copy gets a freshly built VAT totalizer list, and the output is written with
 * no declaration or indentation.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

public class OperationBuilder
{
	public static string CreateLongRunningOperation(string orderXml, string taskXmlRaw, string resultXmlRaw, string operationId)
	{
		try
		{
			// When no root tag is found ExtractXml falls back to the trimmed input, and an empty
			// input becomes an error element with no matching children, so the element lookups
			// below come back null.
			XDocument orderDoc = SafeParse(ExtractXml(orderXml, "r"));
			XDocument taskDoc = SafeParse(ExtractXml(taskXmlRaw, "ChequeTask"));
			XDocument resultDoc = SafeParse(ExtractXml(resultXmlRaw, "CashRegisterResult"));

			XElement orderRoot = orderDoc.Root;
			XElement taskRoot = taskDoc.Root;
			XElement resultRoot = resultDoc.Root;

			string orderId = orderRoot.Element("id")?.Value;
			string cashRegisterId = taskRoot.Element("deviceId")?.Value;
			// A missing orderId in either document makes ToLower throw, which lands in the catch;
			// the "ERROR" return happens only when both ids exist and differ.
			if (((taskRoot.Element("orderId")?.Value).ToLower() != orderId.ToLower())) return "ERROR";
			decimal cashSumAfter;
			// The TryParse outcome is ignored, so an unparsable value leaves 0; NumberStyles.Any
			// with the invariant culture accepts text such as "1,500.50".
			decimal.TryParse(resultRoot.Element("cashSum")?.Value ?? "0", NumberStyles.Any, CultureInfo.InvariantCulture, out cashSumAfter);
			decimal cashPayment;
			decimal.TryParse(taskRoot.Element("cashPayment")?.Value ?? "0", NumberStyles.Any, CultureInfo.InvariantCulture, out cashPayment);
			// The drawer balance before the sale is derived by subtracting this cheque's cash,
			// e.g. cashSum 1500 and cashPayment 500 give 1000.
			decimal cashSumBefore = cashSumAfter - cashPayment;
			long fnDocNum;
			long.TryParse(resultRoot.Element("saleNumber")?.Value ?? "1", out fnDocNum);
			// A saleNumber of 42 gives 41; a missing value defaults to "1", which gives 0, and
			// zero, negative or unparsable values also give 0.
			long verifierNumber = (fnDocNum > 0) ? (fnDocNum - 1) : 0;
			XElement vatTotalizers = new XElement("chequeVatTotalizers");

			var sales = taskRoot.Element("sales")?.Elements("i");
			if (sales != null)
			{
				foreach (var sale in sales)
				{
					// Each sale adds its own totalizer entry with zero tax amount and percent,
					// keeping only its taxId, so sales that share a taxId are not merged.
					string taxId = sale.Element("taxId")?.Value ?? "6";

					vatTotalizers.Add(new XElement("i",
						new XElement("haveTaxAmount", "true"),
						new XElement("taxAmount", "0"),
						new XElement("haveTaxableSum", "false"),
						new XElement("taxableSum", "0.0"),
						new XElement("isTaxable", "true"),
						new XElement("isCalculated", "false"),
						new XElement("taxId", taxId),
						new XElement("taxPercent", "0"),
						new XElement("taxName", "")
					));
				}
			}
			// Existing nodes are copied into a new element named "result", so the removals below
			// change only this copy and leave resultDoc as it was.
			XElement cleanResult = new XElement("result",
				resultRoot.Attributes(),
				resultRoot.Elements()
			);

			// The old totalizers and flag are removed before the new ones are appended, so each
			// appears exactly once, at the end of the result.
			var existingTotalizers = cleanResult.Element("chequeVatTotalizers");
			if (existingTotalizers != null) existingTotalizers.Remove();

			cleanResult.Add(vatTotalizers);

			var existingFlag = cleanResult.Element("haveChequeVatTotalizers");
			if (existingFlag != null) existingFlag.Remove();
			cleanResult.Add(new XElement("haveChequeVatTotalizers", "true"));

			string localRev = orderRoot.Element("localRevision")?.Value ?? "0";
			// The operationId is written both as the eid attribute and as the id element, and the
			// task is copied under the name "task".
			XElement operation = new XElement("r",
									new XAttribute("eid", operationId),
									new XElement("id", operationId),
									new XElement("orderId", orderId),
									new XElement("cashRegisterId", cashRegisterId),
									new XElement("operationType", "FiscalizedBeforePaymentFull"),
									new XElement("status", "Completed"),
									new XElement("defaultVerifierData",
										new XAttribute("cls", "Resto.CashServer.Services.OperationVerifier.DocumentNumberVerifierState, Resto.CashServer"),
										new XElement("fnDocumentNumber", verifierNumber),
										new XElement("fnSessionStatus", "1"),
										new XElement("cashSumBefore", FormatDecimal(cashSumBefore)),
										new XElement("cashSumAfter", FormatDecimal(cashSumAfter))
									),
									new XElement("task", taskRoot.Attributes(), taskRoot.Elements()),
									cleanResult,
									new XElement("localRevision", localRev)
								);
			return SerializeSafe(operation);
		}
		catch (Exception ex)
		{
			return "ERROR: " + ex.Message+"\r"+ex.StackTrace;
		}
	}

	/// <summary>
	/// CheckCharacters off lets characters that are invalid in XML pass through instead of
	/// throwing; the flush is needed because the writer buffers output until then.
	/// </summary>
	private static string SerializeSafe(XElement doc)
	{
		var settings = new XmlWriterSettings
		{
			CheckCharacters = false,
			Indent = false,
			OmitXmlDeclaration = true
		};

		using (var stringWriter = new StringWriter())
		using (var xmlWriter = XmlWriter.Create(stringWriter, settings))
		{
			doc.WriteTo(xmlWriter);
			xmlWriter.Flush();
			return stringWriter.ToString();
		}
	}
	private static XDocument SafeParse(string xmlContent)
	{
		// Blank text produces a document with no root, so callers that read Root get null.
		if (string.IsNullOrWhiteSpace(xmlContent))
			return new XDocument();
		var settings = new XmlReaderSettings
		{
			CheckCharacters = false
		};

		using (var stringReader = new StringReader(xmlContent))
		using (var xmlReader = XmlReader.Create(stringReader, settings))
		{
			return XDocument.Load(xmlReader);
		}
	}
	private static string ExtractXml(string input, string rootTagName)
	{
		if (string.IsNullOrWhiteSpace(input)) return "<error>Empty Input</error>";

		// The lazy match runs from the first opening tag to the nearest closing tag, e.g. "log
		// <ChequeTask>...</ChequeTask> tail" yields just the element.
		string pattern = "<" + rootTagName + ".*?</" + rootTagName + ">";
		System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(input, pattern, System.Text.RegularExpressions.RegexOptions.Singleline);

		if (match.Success)
		{
			return match.Value;
		}

		// Without a match the input is kept whole, minus surrounding whitespace and trailing dots.
		return input.Trim().TrimEnd('.');
	}

	private static string FormatDecimal(decimal value)
	{
		// Fractional values keep two decimals and whole values drop them, so 12.5 becomes "12.50"
		// and 100.00 becomes "100".
		if (value % 1 != 0) return value.ToString("F2", CultureInfo.InvariantCulture);
		return ((long)value).ToString(CultureInfo.InvariantCulture);
	}
}
