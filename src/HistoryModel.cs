/*
 * Plain data holders for browsing order history: short summaries for a list, file locations that
 * may sit inside an archive, a day's grouping of one events file with its transaction files, and a
 * detailed order record with item, payment, prepayment, transaction and discount lists. The only
 * logic is in computed properties, which build display text, tell archived entries from loose
 * files, derive a lower-case extension, and test stored paths against a not-found sentinel text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Xml.Serialization;
using SharpCompress.Archives;
using SharpCompress.Common;

/// <summary>
/// Краткая информация о заказе для списка истории
/// </summary>
public class OrderSummary
{
	public string OrderId { get; set; }
	public string OrderNum { get; set; }
	public DateTime CloseTime { get; set; }
	public decimal TotalSum { get; set; }
	public decimal PrepaySum { get; set; }
	public bool IsDeleted { get; set; }

	/// <summary>
	/// The close time is shown as 24-hour hours and minutes, so order "15" closed at 14:05 displays
	/// as "Заказ №15 (14:05)".
	/// </summary>
	public string DisplayName => $"Заказ №{OrderNum} ({CloseTime:HH:mm})";
}

/// <summary>
/// Метаданные файла (унифицированный источник)
/// </summary>
public class DbFileInfo
{
	public string FullPath { get; set; }
	public string InternalFileName { get; set; } // Если не пусто — значит файл внутри архива
	/// <summary>
	/// Any non-empty inner name counts as archived, so an empty string is treated like null and
	/// means a loose file on disk.
	/// </summary>
	public bool IsArchived => !string.IsNullOrEmpty(InternalFileName);
	/// <summary>
	/// The inner entry name wins whenever it is not null, so FullPath "day.zip" with
	/// InternalFileName "events.db" gives ".db"; an empty inner name yields "" rather than the
	/// archive's extension.
	/// </summary>
	public string Extension => Path.GetExtension(InternalFileName ?? FullPath).ToLower();
	public DateTime? Date { get; set; }
}

/// <summary>
/// Источник для конкретного файла в сессии
/// </summary>
public class DbFileSource
{
	public string FullPath { get; set; }
	public string InternalZipFileName { get; set; }
	public DbType Type { get; set; }
	/// <summary>
	/// Uses the same rule as DbFileInfo.IsArchived: an empty inner name means the file is not
	/// inside an archive.
	/// </summary>
	public bool IsArchived => !string.IsNullOrEmpty(InternalZipFileName);
}

/// <summary>
/// Сессия за один день
/// </summary>
public class DaySession
{
	public DateTime Date { get; set; }
	public DbFileSource EventsFile { get; set; }
	/// <summary>
	/// Starts as an empty list, so transaction files can be added without a null check.
	/// </summary>
	public List<DbFileSource> AllTransactionFiles { get; set; } = new List<DbFileSource>();
}

/// <summary>
/// Полные данные заказа, склеенные из всех источников
/// </summary>
public class OrderFullDetails
{
	/// <summary>
	/// Sentinel stored in path properties to mark a missing source; the computed checks below treat
	/// it the same as null or empty.
	/// </summary>
	public string NotFoundText { get; set; } = "НЕ НАЙДЕН";

	// Пути к файлам
	public string EventsFilePath { get; set; }
	public string TransactionsFilePath { get; set; }
	/// <summary>
	/// False for null, empty or the sentinel, so only a real path counts.
	/// </summary>
	public bool HasTransactions => !string.IsNullOrEmpty(TransactionsFilePath) && TransactionsFilePath != NotFoundText;

	// Информация об архивах
	public string OriginalEventsArchive { get; set; }
	public string OriginalTransactionsArchive { get; set; }

	public string EventsSourcePath { get; set; }
	public string TransactionsSourcePath { get; set; }

	// Вычисляемые свойства для проверки
	public bool TransactionsFound => !string.IsNullOrEmpty(TransactionsSourcePath) && TransactionsSourcePath != NotFoundText;
	/// <summary>
	/// Tests the archive name rather than the source path, so it can disagree with
	/// TransactionsFound when only one of the two was filled in.
	/// </summary>
	public bool HasTransactionsFile => !string.IsNullOrEmpty(OriginalTransactionsArchive) && OriginalTransactionsArchive != NotFoundText;

	// Общие блоки
	public string WaiterName { get; set; }
	public string CashierName { get; set; }
	public DateTime? BillTime { get; set; }
	public string FiscalReceiptNumber { get; set; }
	public string GuestName { get; set; }
	public string GuestPhone { get; set; }
	public string Comment { get; set; }
	public bool IsDelivery { get; set; }
	public string IsDeliveryText { get; set; }

	// Модель закрытого заказа (r)
	public string OrderId { get; set; }
	public string OrderNum { get; set; }
	public DateTime CloseTime { get; set; }
	public decimal TotalSum { get; set; }
	public decimal DiscountSum { get; set; }
	public decimal PrepaySum { get; set; }

	// Модель события (message)
	public DateTime OpenTime { get; set; }
	public string CashRegisterId { get; set; }
	public string SessionId { get; set; }
	public string CashRegisterName { get; set; }
	public string OrderStatus { get; set; }
	public string OrderType { get; set; }
	public string OrderTypeName { get; set; }

	// Списки элементов
	public List<OrderItemView> Items { get; set; } = new List<OrderItemView>();
	/// <summary>
	/// All detail lists start empty, so an order with no rows still exposes usable lists.
	/// </summary>
	public List<PaymentDetail> Payments { get; set; } = new List<PaymentDetail>();
	public List<TechnicalInfo> Prepayments { get; set; } = new List<TechnicalInfo>();
	public List<TechnicalInfo> TransactionDetails { get; set; } = new List<TechnicalInfo>();
	public List<AppliedDiscount> AppliedDiscounts { get; set; } = new List<AppliedDiscount>();
}

public class AppliedDiscount
{
	public string Name { get; set; }
	public string TypeId { get; set; }
	public string CampaignId { get; set; }
}

public class TechnicalInfo
{
	public string Id { get; set; }
	public string Name { get; set; }
	public decimal Sum { get; set; }
}

public class OrderItemView
{
	public string Name { get; set; }
	public decimal Amount { get; set; }
	public decimal Price { get; set; }
	public decimal Sum { get; set; }
	public decimal Discount { get; set; }
	public bool IsModifier { get; set; }
}

public class PaymentDetail
{
	public string Type { get; set; }
	public decimal Sum { get; set; }
}
public class tableItems
{
	public string name { get; set; }
}
