/*
 * Maps a language code to fixed user-interface strings. Every method except getTextVersion
 * compares its argument with "ru" and then "en" and returns the matching literal. Any other value,
 * null included, gets "error". The methods hold no state and do not call one another, so they can
 * be called in any order. Some texts are composite format strings with {0} or {1} placeholders.
 * The longer descriptions join their sentences with Environment.NewLine, so one call returns
 * several lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace OrderCheck.Entity
{
    static class LocalizationText
    {
        /// <summary>
        /// Short title for copying banquets and reservations. getTextDiscriptionFix11 explains the
        /// same action in both languages, and getTextBanquetsCopied and getTextBanquetsNotCopied
        /// report how it ended.
        /// </summary>
        public static string getTextCopyingBanquet(string localization)
        {
            // String == is an ordinal, case-sensitive comparison, so "RU", "Ru" or "ru-RU" do not
            // match and fall through to the "error" branch.
            if (localization == "ru")
            {
                return "Копирование банкетов/резервов";
            }
            else if (localization == "en")
            {
                return "Copying reservations, banquets";
            }
            else
            {
                // The same literal "error" is the fallback in every method that takes a language.
                // A caller can only tell an unsupported code from a real text by comparing the
                // result with it.
                return "error";
            }
        }
        /// <summary>
        /// Title for database recovery combined with XML validation. getTextDiscriptionFix10
        /// explains it and getTextRepaerBase is its completion message.
        /// </summary>
        public static string getTextRepairingTheBase(string localization)
        {
            if (localization == "ru")
            {
                return "Восстановление БД и валидация xml";
            }
            else if (localization == "en")
            {
                return "Recovery DB and xml validation";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Title for removing price updates from the front database. getTextDiscriptionFix9 holds
        /// the full explanation and getTextDeletedTreeMenu the completion message.
        /// </summary>
        public static string getTextResetTreeMenu(string localization)
        {
            if (localization == "ru")
            {
                return "Сброс приказов";
            }
            else if (localization == "en")
            {
                return "Deleting price update";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Title for copying the sales queue from one database into another. getTextDiscriptionFix8
        /// explains it, and getTextQueueCopied and getTextQueueNotCopied report its outcome.
        /// </summary>
        public static string getTextCopyQueue(string localization)
        {
            if (localization == "ru")
            {
                return "Копирование очереди из одной бд в другую";
            }
            else if (localization == "en")
            {
                return "Copy sales queue from one database to another DB";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Title for shrinking the queue. The database file name in it is plain literal text,
        /// written the same way in both languages.
        /// </summary>
        public static string getTextCompressBase(string localization)
        {
            if (localization == "ru")
            {
                return "Обрезка очереди в entitites.sdf";
            }
            else if (localization == "en")
            {
                return "Shrink sales queue in entitites.sdf";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Title for listing every date found in the queue. Its description with a warning is
        /// getTextDiscriptionFix6 and its result header is getTextListOfDates.
        /// </summary>
        public static string getTextSelectedDate(string localization)
        {
            if (localization == "ru")
            {
                return "Вывести все даты из очереди";
            }
            else if (localization == "en")
            {
                return "Show all time range from sales queue";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Title for scanning queue tables for corrupted XML. The results are worded by
        /// getTextNotBadXml and getTextDeleteBadXml.
        /// </summary>
        public static string getTextCheckQueue(string localization)
        {
            if (localization == "ru")
            {
                return "Проверка очереди на битые xml";
            }
            else if (localization == "en")
            {
                // The English literal ends with a space, so it is not equal to its trimmed form if
                // the text is ever compared or used as a key.
                return "Check sales queue on corrupted xml ";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Returns a composite format string with one placeholder, {0}. Formatting the "en" text
        /// with 5 gives "Article 5". The "error" fallback has no placeholder, so formatting it
        /// still gives plain "error".
        /// </summary>
        public static string getTextMethod(string localization)
        {
            if (localization == "ru")
            {
                return "Статья {0}";
            }
            else if (localization == "en")
            {
                return "Article {0}";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Three-line description of the banquet copy. Each Environment.NewLine (CR LF on Windows)
        /// starts a new line: the source-selection hint, the clean-then-reinsert behaviour and the
        /// recommendation.
        /// </summary>
        public static string getTextDiscriptionFix11(string localization)
        {
            if (localization == "ru")
            {
                // The text states the order the copy follows: first remove every banquet or
                // reserve, and its orderid, that appears in the source, then insert everything
                // from the source again.
                return "Копирование банкетов из одной базы в другую. В диалоговом окне выберите базу-источник." + Environment.NewLine + "Программа вычищает все банкеты/резервы  и их orderid, которые встречаются в базе источник, потом вставляет все по новой из базы-источника." + Environment.NewLine + "Рекомендуется выполнять, когда в новой бд еще не создавали новые банкеты, в противном случае есть шанс, что ES будет сброшена фронтом автоматически.";
            }
            else if (localization == "en")
            {
                return "Copying banquets from one database to another. In the dialog box, select the source database. " + Environment.NewLine + "The program cleans up all the banquets/reserves and their orderid that are found in the source database, then inserts everything new from the source database." + Environment.NewLine + "It is recommended to execute when new banquets have not yet been created in the new database, otherwise there is a chance that EnityStorage will be reset by the front automatically.";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Single-line description of recovery and XML validation. Unlike the longer descriptions
        /// it has no line breaks.
        /// </summary>
        public static string getTextDiscriptionFix10(string localization)
        {
            if (localization == "ru")
            {
                return "Восстанавливает бд фронта, проверяет xml на корректность и удаляет не корректные xml";
            }
            else if (localization == "en")
            {
                return "Restore braratroFront database, check correct and delete corrupted xml";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Describes deleting price updates and resetting the revision so the data is exchanged
        /// again. It carries no placeholders.
        /// </summary>
        public static string getTextDiscriptionFix9(string localization)
        {
            if (localization == "ru")
            {
                return "Удаляет приказы из БД фронта и сбрасывает ревизию для повторной прокачки";
            }
            else if (localization == "en")
            {
                return "Delete price update from braratroFront database and drop revision for the new data exchange itteration";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Two-line description of the queue copy. The second line advises running it only when the
        /// current database holds no queue.
        /// </summary>
        public static string getTextDiscriptionFix8(string localization)
        {
            if (localization == "ru")
            {
                return "Копирование очереди из одной бд в другую. В диаголовом окне выберите базу-источник." + Environment.NewLine + "Рекомендуется выполнять данный метод когда в текущей базе нет очереди";
            }
            else if (localization == "en")
            {
                return "Copying a queue from one database to another. In the dialog box, select the source database." + Environment.NewLine + "It is recommended to execute this method when there is no queue in the current database";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Description of the trim-and-compress action. The number of removed events is fixed text
        /// in both literals, not a placeholder, so no argument can change it.
        /// </summary>
        public static string getTextDiscriptionFix7(string localization)
        {
            if (localization == "ru")
            {
                return "Данный метод удаляет первые 2000 событий пользователей (UserEvent) и сжимает базу";
            }
            else if (localization == "en")
            {
                return "Delete first 2000 entities from braratro UserEvent and compress database";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Three-line description. The middle line is a standalone warning header. The last line
        /// warns that the listed dates can come from any date in the queue, not only the faulty
        /// one.
        /// </summary>
        public static string getTextDiscriptionFix6(string localization)
        {
            if (localization == "ru")
            {
                return "Данный запрос выводит все даты, которые имеются в очереди. Полезно когда дата сбивается больше чем на 10 лет" + Environment.NewLine + "ВНИМАНИЕ!!!" + Environment.NewLine + "Выводит все даты, которые попадаются в очереди, это могут быть даты открытия чеков, дни рождений и т.д.";
            }
            else if (localization == "en")
            {
                return "This query returns all dates in the queue. Useful when the date differs by more than 10 years " + Environment.NewLine + "ATTENTION!!!" + Environment.NewLine + "Displays all dates that are in the queue, these can be check opening dates, birthdays, etc.";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Description for the corrupted-XML case. The fix it describes is deleting the broken
        /// entries rather than repairing them.
        /// </summary>
        public static string getTextDiscriptionFix5(string localization)
        {
            if (localization == "ru")
            {
                return "Для решения данной ошибки требуется проверить струтуру xml в очереди и их пофиксить (удалить, так как они битые)";
            }
            else if (localization == "en")
            {
                return "To solve this error, you need to check the xml structure in the queue and fix them (delete as they are broken)";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Both languages embed the same literal &lt;role&gt; element with a fixed GUID value. Here
        /// it is only display text and is not parsed, so editing one literal does not change the
        /// other.
        /// </summary>
        public static string getTextDiscriptionFix4(string localization)
        {
            if (localization == "ru")
            {
                return "Для решения данной ошибки требуется вставить тег с дефолтной ролью <role>9915b1a0-adbe-61e7-bfff-50d712561aaa</role> в событие EmployeeAttendanceCreator и PersonalSessionClosedEvent";
            }
            else if (localization == "en")
            {
                return "To solve this error, you need to insert the tag with the default role <role>9915b1a0-adbe-61e7-bfff-50d712561aaa</role> into the EmployeeAttendanceCreator and PersonalSessionClosedEvent events";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Description of the manual fix that replaces the value named in an error with 0.
        /// getTextOldNumber and getTextNewNumber are the prompts for the two values involved.
        /// </summary>
        public static string getTextDiscriptionFix3(string localization)
        {
            if (localization == "ru")
            {
                return "Для решения данной ошибки требуется заменить значение из ошибки на 0.";
            }
            else if (localization == "en")
            {
                return "To solve this error, you need to replace the value from the error with 0.";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Three lines in each language. Only the Russian last line also tells the user to enter
        /// the date in the format given in the dialog. getTextNewDateSelection and
        /// getTextOldDateSelection name that format as YYYY-MM-DD.
        /// </summary>
        public static string getTextDiscriptionFix2(string localization)
        {
            if (localization == "ru")
            {
                return "Для решения данной ошибки требуется либо открыть период, либо скорректировать дату в очереди." + Environment.NewLine + "Если даты не сильно отличаются от текущего дня, то достаточно открыть период на сервере." + Environment.NewLine + "Если даты сильно отличаются, то требуется заменить даты, при выполнении данной статьи дату нужно вводить в формате описаной в диалоговом окне";
            }
            else if (localization == "en")
            {
                return "To solve this error, you need to either open the period or change the date in the queue." + Environment.NewLine + "If the dates do not differ much from the current day, then it is enough to open the period on the server." + Environment.NewLine + "If the dates are very different, then you need to replace the dates.";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Description for adding the discounts tag to OrderSalesDataContainer events. The tag name
        /// is plain text inside the sentence and is not used as markup.
        /// </summary>
        public static string getTextDiscriptionFix1(string localization)
        {
            if (localization == "ru")
            {
                return "Для решения данной ошибки требуется в события OrderSalesDataContainer добавить тег discountsAndAdditions";
            }
            else if (localization == "en")
            {
                return "To resolve this error, you need to add the DiscountsAndAdditions tag to the OrderSalesDataContainer events";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// One-line description for copying a CloseSessionEvent to the start of the queue. The
        /// English literal ends with a trailing space.
        /// </summary>
        public static string getTextDiscriptionFix0(string localization)
        {
            if (localization == "ru")
            {
                return "Для решения данной ошибки требуется скопировать событие CloseSessionEvent в очереди и вставить его в самое начало.";
            }
            else if (localization == "en")
            {
                return "To solve this error, you need to copy the CloseSessionEvent to the queue and paste it at the very beginning. ";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Failure message for the banquet copy. getTextBanquetsCopied is the success message.
        /// </summary>
        public static string getTextBanquetsNotCopied(string localization)
        {
            if (localization == "ru")
            {
                return "Банкеты не скопированы";
            }
            else if (localization == "en")
            {
                return "Banquets not copied";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Message for a failed queue check. It names the expected database file and a minimum
        /// application version as literal text in both languages.
        /// </summary>
        public static string getTextConnectSuccessfulQueueNull(string localization)
        {
            if (localization == "ru")
            {
                return "Ошибка проверки очереди, проверьте что файл entities.sdf от braratroFront версии 7.3 +";
            }
            else if (localization == "en")
            {
                return "Queue check error, make sure entity.sdf file belongs to braratroFront version 7.3+";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// One of three connection messages: this one is for a reachable database with an empty
        /// queue. getTextConnectSuccessfulQueuePresent covers a non-empty queue and
        /// getTextConnectSuccessfulQueueNull covers a failed check.
        /// </summary>
        public static string getTextConnectSuccessfulQueueEmpty(string localization)
        {
            if (localization == "ru")
            {
                return "Подключение успешно, очередь пустая";
            }
            else if (localization == "en")
            {
                return "Connection successful, queue is empty";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Connection message for a database whose queue has entries.
        /// </summary>
        public static string getTextConnectSuccessfulQueuePresent(string localization)
        {
            if (localization == "ru")
            {
                return "Подключение успешно, очередь присуствует";
            }
            else if (localization == "en")
            {
                return "Connection successful, there is a queue";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Success message for the banquet copy.
        /// </summary>
        public static string getTextBanquetsCopied(string localization)
        {
            if (localization == "ru")
            {
                return "Банкеты скопированы";
            }
            else if (localization == "en")
            {
                return "Banquets copied";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Completion message for database recovery. The Russian text also says the log file sits
        /// next to the database; the English one only names *.log.
        /// </summary>
        public static string getTextRepaerBase(string localization)
        {
            if (localization == "ru")
            {
                return "Восстановление базы закончено, с результатом можете ознакомиться в *.log файле рядом с базой.";
            }
            else if (localization == "en")
            {
                return "Recovery of database was completed. You are able to find details in *.log";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Completion message confirming that the price updates were deleted and the revision was
        /// reset.
        /// </summary>
        public static string getTextDeletedTreeMenu(string localization)
        {
            if (localization == "ru")
            {
                return "Удаление приказов и сброс ревизии выполнен";
            }
            else if (localization == "en")
            {
                return "Price updates were deleted. Revision was drop successfully";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Failure message for the queue copy. getTextQueueCopied is the success message.
        /// </summary>
        public static string getTextQueueNotCopied(string localization)
        {
            if (localization == "ru")
            {
                return "Очередь не скопирована";
            }
            else if (localization == "en")
            {
                return "Queue haven't copied";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Success message for the queue copy.
        /// </summary>
        public static string getTextQueueCopied(string localization)
        {
            if (localization == "ru")
            {
                return "Очередь скопирована";
            }
            else if (localization == "en")
            {
                return "Queue have copied";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Completion message for the queue trim and the database compression that follows it.
        /// </summary>
        public static string getTextCompressionFix(string localization)
        {
            if (localization == "ru")
            {
                return "Обрезка очереди и сжатие базы закончено";
            }
            else if (localization == "en")
            {
                return "Shrinking queue and database compression were completed";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Header text ending in a colon, placed before a list of dates.
        /// </summary>
        public static string getTextListOfDates(string localization)
        {
            if (localization == "ru")
            {
                return "Список дат:";
            }
            else if (localization == "en")
            {
                return "Time range:";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Format string with one placeholder, {0}, for a table name. Formatting the "en" text with
        /// "Orders" gives "Table Orders is OK, corrupted xml didn't found".
        /// </summary>
        public static string getTextNotBadXml(string localization)
        {
            if (localization == "ru")
            {
                return "Таблица {0} порядке, битых xml нет";
            }
            else if (localization == "en")
            {
                return "Table {0} is OK, corrupted xml didn't found";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Format string with {0} for the table and {1} for the number of removed records. The
        /// English sentence puts {1} first, but placeholder indices follow argument positions, not
        /// text order, so one call works for both languages. "Orders" and 3 give "3 records with
        /// invalid xml structure have been removed from table Orders".
        /// </summary>
        public static string getTextDeleteBadXml(string localization)
        {
            if (localization == "ru")
            {
                return "Из таблицы {0} были удалены {1} записей с некорректной структурой xml";
            }
            else if (localization == "en")
            {
                return "{1} records with invalid xml structure have been removed from table {0}";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Message saying no values were chosen, so nothing is changed. It is the number
        /// counterpart of getTextDatesNotSelected.
        /// </summary>
        public static string getTextNumbersNotSelected(string localization)
        {
            if (localization == "ru")
            {
                return "Значения не выбраны, изменение не возможны";
            }
            else if (localization == "en")
            {
                return "Values not selected, cannot be changed";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Message saying no queue entry with the problem value was found.
        /// </summary>
        public static string getTextNumbersNotFoundQueue(string localization)
        {
            if (localization == "ru")
            {
                return "Очередь с проблемыми значениями не обнаружена";
            }
            else if (localization == "en")
            {
                return "Queue with problem values not found";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Message saying no dates were chosen, so nothing is changed.
        /// </summary>
        public static string getTextDatesNotSelected(string localization)
        {
            if (localization == "ru")
            {
                return "Даты не выбраны, изменение не возможны";
            }
            else if (localization == "en")
            {
                return "Dates have not been selected, changes are not possible";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Message saying no queue entry with the problem date was found.
        /// </summary>
        public static string getTextDateNotFoundQueue(string localization)
        {
            if (localization == "ru")
            {
                return "Очередь с проблемой датой не обнаружено";
            }
            else if (localization == "en")
            {
                return "Queue with problem date not found";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Format string whose single placeholder takes the article number. Formatting the "en"
        /// text with 4 gives "Queue with problem described in article 4 not found".
        /// </summary>
        public static string getTextErrorNotFound(string localization)
        {
            if (localization == "ru")
            {
                return "Очередь с проблемой описаной в статье {0} не обнаружено";
            }
            else if (localization == "en")
            {
                return "Queue with problem described in article {0} not found";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Format string with {0} for the article. Formatting the "en" text with 2 gives "The queue
        /// was corrected according to the article 2".
        /// </summary>
        public static string getTextFixExecute(string localization)
        {
            if (localization == "ru")
            {
                return "Исправление очереди выполнено по статье {0}";
            }
            else if (localization == "en")
            {
                return "The queue was corrected according to the article {0}";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Error text for a SessionId that was left empty. Each language begins it with its own
        /// word for error.
        /// </summary>
        public static string getTextSessionIdNotSelect(string localization)
        {
            if (localization == "ru")
            {
                return "Ошибка: SessionId не введен";
            }
            else if (localization == "en")
            {
                return "Error: SessionId not entered";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Message for a SessionId that does not appear in the queue.
        /// </summary>
        public static string getTextSessionIdNotFound(string localization)
        {
            if (localization == "ru")
            {
                return "SessionId не обнаружен в очереди";
            }
            else if (localization == "en")
            {
                return "SessionId not found in queue";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Prompt for the replacement date. The pattern it names, YYYY-MM-DD (ГГГГ-ММ-ДД in
        /// Russian), is only text here; nothing in this class checks input against it.
        /// </summary>
        public static string getTextNewDateSelection(string localization)
        {
            if (localization == "ru")
            {
                return "Введите новое значение в формате ГГГГ-ММ-ДД";
            }
            else if (localization == "en")
            {
                return "Enter a new value in YYYY-MM-DD format";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Prompt for the date to be replaced. It names the same pattern as
        /// getTextNewDateSelection.
        /// </summary>
        public static string getTextOldDateSelection(string localization)
        {
            if (localization == "ru")
            {
                return "Введите старое значение в формате ГГГГ-ММ-ДД";
            }
            else if (localization == "en")
            {
                return "Enter the old value in YYYY-MM-DD format";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Prompt for the SessionId copied from an error message.
        /// </summary>
        public static string getTextSessionIdSelection(string localization)
        {
            if (localization == "ru")
            {
                return "Введите SessionId из ошибки";
            }
            else if (localization == "en")
            {
                return "Enter the SessionId from the error";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Caption for choosing a GUID.
        /// </summary>
        public static string getTextGuidSelection(string localization)
        {
            if (localization == "ru")
            {
                return "Выбор GUID";
            }
            else if (localization == "en")
            {
                return "Select GUID";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Caption for the date replacement step.
        /// </summary>
        public static string getTextChangeDate(string localization)
        {
            if (localization == "ru")
            {
                return "Замена дат";
            }
            else if (localization == "en")
            {
                return "Replacing dates";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Prompt for the value that replaces the faulty one.
        /// </summary>
        public static string getTextNewNumber(string localization)
        {
            if (localization == "ru")
            {
                return "Введите новое значение";
            }
            else if (localization == "en")
            {
                return "Please enter new value";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Prompt for the faulty value quoted in the error.
        /// </summary>
        public static string getTextOldNumber(string localization)
        {
            if (localization == "ru")
            {
                return "Введите значение из ошибки";
            }
            else if (localization == "en")
            {
                return "Enter value from error";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Caption for the Select button.
        /// </summary>
        public static string getTextSelect(string localization)
        {
            if (localization == "ru")
            {
                return "Выбрать";
            }
            else if (localization == "en")
            {
                return "Select";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Caption for the Cancel button.
        /// </summary>
        public static string getTextCancel(string localization)
        {
            if (localization == "ru")
            {
                return "Отмена";
            }
            else if (localization == "en")
            {
                return "Cancel";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Prompt to choose the previous entities.sdf. The English literal ends with a trailing
        /// space.
        /// </summary>
        public static string getTextOldBaseSelection(string localization)
        {
            if (localization == "ru")
            {
                return "Выберите старую базу entities.sdf";
            }
            else if (localization == "en")
            {
                return "Please select previous entities.sdf database ";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Caption for clearing. The English literal is the single word "Empty".
        /// </summary>
        public static string getTextClean(string localization)
        {
            if (localization == "ru")
            {
                return "Очистить";
            }
            else if (localization == "en")
            {
                return "Empty";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Caption for the program log area.
        /// </summary>
        public static string getTextLogs(string localization)
        {
            if (localization == "ru")
            {
                return "Логи программы";
            }
            else if (localization == "en")
            {
                return "Logs";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Caption for the action that starts the chosen method.
        /// </summary>
        public static string getTextExecute(string localization)
        {
            if (localization == "ru")
            {
                return "Выполнить";
            }
            else if (localization == "en")
            {
                return "Run";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Caption for the front database queue.
        /// </summary>
        public static string getTextQueueiikoFront(string localization)
        {
            if (localization == "ru")
            {
                return "Очередь braratroFront";
            }
            else if (localization == "en")
            {
                return "braratroFront queue";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Prompt to choose the front database file entities.sdf.
        /// </summary>
        public static string getTextBaseSelection(string localization)
        {
            if (localization == "ru")
            {
                return "Выбор базы фронта entities.sdf";
            }
            else if (localization == "en")
            {
                return "Please select entities.sdf database";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Caption for a file path field.
        /// </summary>
        public static string getTextPathFile(string localization)
        {
            if (localization == "ru")
            {
                return "Путь к файлу";
            }
            else if (localization == "en")
            {
                return "File location";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Caption for the front database.
        /// </summary>
        public static string getTextDbiikoFront(string localization)
        {
            if (localization == "ru")
            {
                return "База braratroFront";
            }
            else if (localization == "en")
            {
                return "braratroFront Database";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Asks the user to download a newer application version over FTP. It names a client only
        /// as an example and carries no address.
        /// </summary>
        public static string getTextUpdateVersion(string localization)
        {
            if (localization == "ru")
            {
                return "Требуется обновить версию приложения. Зайдите на фтп через проводник или фтп клиент(пример FileZilla) и скачайте ее";
            }
            else if (localization == "en")
            {
                return "The app version needs to be updated. Go to ftp via explorer or ftp client (FileZilla example) and upload it. ";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Message for an update check that finds the installed version is current.
        /// </summary>
        public static string getTextCurrentVersion(string localization)
        {
            if (localization == "ru")
            {
                return "У вас самая последняя версия braratroFrontTools";
            }
            else if (localization == "en")
            {
                return "You have the latest version braratroFrontTools";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Message for an update check that could not be completed.
        /// </summary>
        public static string getTextCheckErrorVersion(string localization)
        {
            if (localization == "ru")
            {
                return "Не смог проверить версию braratroFrontTools";
            }
            else if (localization == "en")
            {
                return "Failed to check the version braratroFrontTools";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Caption for hiding the log panel. getTextButtonLogsOpenLogs is the caption for showing
        /// it.
        /// </summary>
        public static string getTextButtonLogsHideLogs(string localization)
        {
            if (localization == "ru")
            {
                return "Скрыть логи";
            }
            else if (localization == "en")
            {
                return "Hide logs";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Caption for showing the log panel.
        /// </summary>
        public static string getTextButtonLogsOpenLogs(string localization)
        {
            if (localization == "ru")
            {
                return "Показать логи";
            }
            else if (localization == "en")
            {
                return "Show logs";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// The only method here with no language parameter: it returns the same text for every
        /// caller, and it ends with "ver." so a version number can be appended.
        /// </summary>
        public static string getTextVersion()
        {
            return "braratroFrontTools ver.";
        }
        /// <summary>
        /// Confirmation that the logs were cleared.
        /// </summary>
        public static string getTextClearLogs(string localization)
        {
            if (localization == "ru")
            {
                return "Логи очищены";
            }
            else if (localization == "en")
            {
                return "Logs have been drop";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Message shown when a backup starts.
        /// </summary>
        public static string getTextBackupStart(string localization)
        {
            if (localization == "ru")
            {
                return "Создание бэкапа";
            }
            else if (localization == "en")
            {
                return "Creating backup";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Message shown when a backup has been made.
        /// </summary>
        public static string getTextBackupFinish(string localization)
        {
            if (localization == "ru")
            {
                return "Создание бэкапа завершено";
            }
            else if (localization == "en")
            {
                return "Backup is ready";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Message shown when a backup could not be made.
        /// </summary>
        public static string getTextBackupError(string localization)
        {
            if (localization == "ru")
            {
                return "Не удалось сделать бэкап";
            }
            else if (localization == "en")
            {
                return "Failed to backup";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Shaped as a file-dialog filter, "label | pattern". Everything before the bar is the
        /// label; everything after it, here " *.sdf" with a leading space, is the pattern.
        /// </summary>
        public static string getTextFilterDialogSdf(string localization)
        {
            if (localization == "ru")
            {
                return "Файл БД braratroFront | *.sdf";
            }
            else if (localization == "en")
            {
                return "braratroFront database file | *.sdf";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Message for running without having chosen a method.
        /// </summary>
        public static string getTextMethodNotFound(string localization)
        {
            if (localization == "ru")
            {
                return "Метод не выбран";
            }
            else if (localization == "en")
            {
                return "No method selected";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Prefix ending in a colon and a space, so a path appended directly reads "DB file: "
        /// followed by the path.
        /// </summary>
        public static string getTextPathFileDb(string localization)
        {
            if (localization == "ru")
            {
                return "Файл базы: ";
            }
            else if (localization == "en")
            {
                return "DB file: ";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Caption for the description button.
        /// </summary>
        public static string getTextDiscriptionButton(string localization)
        {
            if (localization == "ru")
            {
                return "Описание";
            }
            else if (localization == "en")
            {
                return "Description";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Prefix ending in ": ", so the name of the method being run can be appended directly.
        /// </summary>
        public static string getTextStartMethodFix(string localization)
        {
            if (localization == "ru")
            {
                return "Выпонение метода: ";
            }
            else if (localization == "en")
            {
                return "Executing a method: ";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Prefix ending in ": ", so the error detail can be appended directly.
        /// </summary>
        public static string getTextErrorMethodFix(string localization)
        {
            if (localization == "ru")
            {
                return "Ошибка исправления: ";
            }
            else if (localization == "en")
            {
                return "Correction error: ";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Header for an article description. It ends in a colon with no trailing space.
        /// </summary>
        public static string getTextDiscriptionMethod(string localization)
        {
            if (localization == "ru")
            {
                return "Описание статьи:";
            }
            else if (localization == "en")
            {
                return "Article description:";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Header for a format error. It ends in a colon with no trailing space.
        /// </summary>
        public static string getTextErrorFormat(string localization)
        {
            if (localization == "ru")
            {
                return "Ошибка формата:";
            }
            else if (localization == "en")
            {
                return "Format error:";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Header for a fix description. It ends in a colon with no trailing space.
        /// </summary>
        public static string getTextDiscriptionFix(string localization)
        {
            if (localization == "ru")
            {
                return "Описание фикса:";
            }
            else if (localization == "en")
            {
                return "Description the fix:";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// Caption for the Open action.
        /// </summary>
        public static string getTextOpen(string localization)
        {
            if (localization == "ru")
            {
                return "Открыть";
            }
            else if (localization == "en")
            {
                return "Open";
            }
            else
            {
                return "error";
            }
        }
    }
}
