/*
 * Returns the program's change history as one ready-made text block in Russian or English. A
 * single static method picks the text by the culture code it is given. The text is not read from a
 * file or resource, so each new entry has to be typed into this method. It has to be added to both
 * language branches.
 */
namespace OrderCheck.Entity
{
    /// <summary>
    /// Holds no state; all of its work is done by the one static method below.
    /// </summary>
    class ChangeLog
    {
        // метод записи журнала при собранном приложении
        public static string getChangeLog(string culture)
        {
            // This is the starting value, and the method returns it unchanged whenever the culture
            // matches neither case below.
            string changeLog = "" +
                "";
            // The match is an exact, case-sensitive string comparison. "RU" or "en-US" fall
            // through with no case taken, and so does a null culture, which the switch handles
            // without throwing.
            switch (culture)
            {
                // The Russian history begins with a heading line. Each entry after it is three
                // lines: a version-and-date header, a description, and an empty line. Every line
                // ends in "\r\n", so the text shows its line breaks in Windows text controls.
                case "ru":
                    // The entries are joined with "+" from constant literals, oldest first. A new
                    // entry goes at the end, just before the closing semicolon, and keeps the same
                    // header, description and blank-line pattern.
                    changeLog =
                        "Журнал изменений:\r\n" +
                        "v.1.0.0 от 23.10.2020 \r\n" +
                        "Добавлены методы для исправления очереди согласно статьям 38,155,156,198,503.\r\n" +
                        "\r\n" +
                        "v.1.0.1 от 14.12.2020\r\n" +
                        "Добавлена проверка файла при вставке пути до файла, если файла не существует по данному пути, то проверки не будет.\r\n" +
                        "\r\n" +
                        "v.1.0.2 от 28.12.2020\r\n" +
                        "Исправления при работе с большой базой фронта.\r\n" +
                        "\r\n" +
                        "v.1.0.3 от 11.01.2021\r\n" +
                        "Исправления метода записи в базу.\r\n" +
                        "\r\n" +
                        "v.1.0.4 от 07.03.2021\r\n" +
                        "Добавлено добавление роли по бз 503 для закрытия личной смены, раньше было только для открытия личной смены.\r\n" +
                        "\r\n" +
                        "v.1.0.5 от 21.06.2021\r\n" +
                        "Добавлена проверка xml записей на валидность и удаление не валидных записей из очереди. Добавлен метод вывода всех уникальных дат из очереди.\r\n" +
                        "\r\n" +
                        "v.1.0.6 от 28.10.2021\r\n" +
                        "Добавлен автобэкап перед выполнением методов. Добавлен метод на обрезку очереди по типу UserEvent.\r\n" +
                        "\r\n" +
                        "v.1.0.7 от 03.11.2021\r\n" +
                        "Исправление открытия ссылок.\r\n" +
                        "\r\n" +
                        "v.1.0.9 от 18.12.2021\r\n" +
                        "Исправление ссылок на базу знаний.\r\n" +
                        "\r\n" +
                        "v.2.0.0 от 10.01.2022\r\n" +
                        "Изменен UI. Добавлено копирование очереди. Добавлены методы для работы с базой: сброс приказов, копирование банкетов, проверка базы и валидация xml.\r\n" +
                        "\r\n" +
                        "v.2.0.1 от 26.01.2022\r\n" +
                        "Добавлен ползунок к логам.\r\n" +
                        "\r\n" +
                        "v.2.0.2 от 07.03.2022\r\n" +
                        "Добавлена локализация русского и английского языка. Исправлен баг с починкой базы для версий ниже 7.3, Улучшение обрезки очереди по типу UserEvent.\r\n" +
                        "\r\n" +
                        "v.2.0.3 от 18.04.2022\r\n" +
                        "Исправлен метод с обрезкой очереди по типу UserEvent.\r\n" +
                        "\r\n" +
                        "v.2.0.4 от 15.08.2022\r\n" +
                        "Улучшение обработки валидации XML. Добавлена проверка запущенного фронта. Добавлены настройки в меню, для ручного отключения настроек (автобэкап, поверх всех окон).\r\n" +
                        "\r\n" +
                        "v.2.0.6 от 30.11.2022\r\n" +
                        "Добавлен метод обрезки длины значения между тегами в очереди. Мелкие оптимизации в работе.\r\n" +
                        "\r\n" +
                        "v.2.0.7 от 11.01.2023\r\n" +
                        "Улучшен метод обрезки значения между тегами.\r\n" +
                        "\r\n" +
                        "v.2.0.8 от 03.03.2023\r\n" +
                        "Добавлены методы \"Поиск одинаковых итемов в заказах\" и \"Удаление одинаковых пустых итемов в одном заказе\" для поиска и исправления заказов из за бага RMS-40905.\r\n" +
                        "\r\n" +
                        "v.2.0.9 от 01.08.2023\r\n" +
                        "Улучшен метод \"поиска проблемных заказов\", добавлен поиск и исправления заказов с двумя запущенными службами. \r\n" +
                        "\r\n" +
                        "v.2.0.10 от 20.10.2023\r\n" +
                        "Улучшен метод \"поиска проблемных заказов\", добавлен поиск и исправления заказов с дублями гостей.\r\n" +
                        "\r\n" +
                        "v.2.0.11 от 23.10.2023\r\n" +
                        "Испаравление метода \"поиска проблемных заказов\".\r\n" +
                        "\r\n" +
                        "v.2.0.12 от 08.12.2023\r\n" +
                        "Улучшена локализация.\r\n" +
                        "\r\n" +
                        "v.2.0.13 от 16.12.2023\r\n" +
                        "Улучшен метод \"поиска проблемных заказов\". Добавлено исправление заказов без официантов. Добавлен метод поиска позиций, поиска заказов и исправления заказов с дублями групповых модификаторов.\r\n" +
                        "\r\n" +
                        "v.2.0.14 от 29.12.2023\r\n" +
                        "Добавлено автообновление. Добавлен ChangeLog. Добавлен метод для исправление банкетных заказов, потерявшие информацию о банкете.\r\n" +
                        "\r\n" +
                        "v.2.0.15 от 05.01.2024\r\n" +
                        "Исправления в локализации. Исправлен выбор официанта в методах \"Исправить официанта в заказе\" и \"Исправление проблемных банкетных заказов\".\r\n" +
                        "\r\n" +
                        "v.2.0.16 от 05.02.2024\r\n" +
                        "Добавлен метод исправления дублей items в разных заказах, все методы исправления  заказов объедены в один метод \"Поиск проблемных заказов\".\r\n" +
                        "\r\n" +
                        "v.2.0.17 от 06.02.2024\r\n" +
                        "Исправления в локализации.Исправления бага с поиском одинакогово дубля в заказе.\r\n" +
                        "\r\n" +
                        "v.2.0.18 от 07.02.2024\r\n" +
                        "Исправления бага в методе исправления заказов с дублями групповых модификаторов у блюда.\r\n" +
                        "\r\n" +
                        "v.2.0.19 от 21.02.2024\r\n" +
                        "Небольшие оптимизации в приложении.\r\n" +
                        "\r\n" +
                        "v.2.0.20 от 20.03.2024\r\n" +
                        "Исправлен баг с починкой базы, теперь работает для всех версий. Улучшено исправление кухонных заказов\r\n" +
                        "\r\n" +
                        "v.2.0.21 от 03.05.2024\r\n" +
                        "Улучшено исправление кухонных заказов\r\n" +
                        "\r\n" +
                        "v.2.0.22 от 12.08.2024\r\n" +
                        "Добавлен метод по исправление очереди по статье 198 только для UserEvent\r\n" +
                        "\r\n" +
                        "v.2.0.23 от 13.08.2024\r\n" +
                        "Добавлено сохранение настроек\r\n" +
                        "\r\n" +
                        "v.2.0.24 от 16.08.2024\r\n" +
                        "Небольшие оптимизации в приложении.\r\n" +
                        "\r\n" +
                        "v.2.0.25 от 20.08.2024\r\n" +
                        "Улучшен метод \"Проверка очереди на битые xml\"\r\n" +
                        "\r\n" +
                        "v.2.0.26 от 27.08.2024\r\n" +
                        "Улучшен метод \"Поиск проблемных заказов\" для исправления пустых официантов\r\n" +
                        "\r\n" +
                        "v.2.0.27 от 30.08.2024\r\n" +
                        "Исправлена ошибка сохранения конфига\r\n" +
                        "\r\n" +
                        "v.2.0.28 от 02.09.2024\r\n" +
                        "Улучшен метод копирования банкетов в рамках одной РМС и Группы\r\n" +
                        "\r\n" +
                        "v.2.0.29 от 11.10.2024\r\n" +
                        "Исправлена ошибка в методе \"Проверка очереди на битые xml\"\r\n" +
                        "\r\n" +
                        "v.2.0.30 от 10.01.2025\r\n" +
                        "Исправлена ошибка в методе \"Поиск проблемных заказов\" для исправления пустых официантов\r\n" +
                        "\r\n"
                        ;
                    // The break leaves the switch with the Russian text in place, so the English
                    // branch never overwrites it.
                    break;
                case "en":
                    // The English history lists the same entries as the Russian one, in the same
                    // order, each with the same three-line layout. Any entry added to one branch
                    // should have a matching entry here.
                    changeLog =
                        "Change log:\r\n" +
                        "v.1.0.0 from 10/23/2020\r\n" +
                        "Methods have been added to correct the queue according to articles 38,155,156,198,503.\r\n" +
                        "\r\n" +
                        "v.1.0.1 from 12/14/2020\r\n" +
                        "Added file checking when inserting the path to the file. If the file does not exist at this path, then there will be no check.\r\n" +
                        "\r\n" +
                        "v.1.0.2 from 12/28/2020\r\n" +
                        "Fixes when working with a large POS database.\r\n" +
                        "\r\n" +
                        "v.1.0.3 from 01/11/2021\r\n" +
                        "Corrections to the database writing method.\r\n" +
                        "\r\n" +
                        "v.1.0.4 from 03/07/2021\r\n" +
                        "Added the addition of a role under Article 503 for closing a personal shift, previously it was only for opening a personal shift.\r\n" +
                        "\r\n" +
                        "v.1.0.5 from 06/21/2021\r\n" +
                        "Added checking xml records for validity and removing invalid records from the queue. Added a method to display all unique dates from the queue.\r\n" +
                        "\r\n" +
                        "v.1.0.6 from 10/28/2021\r\n" +
                        "Added auto-backup before executing methods. Added a method for trimming a queue based on the UserEvent type.\r\n" +
                        "\r\n" +
                        "v.1.0.7 from 03.11.2021\r\n" +
                        "Fixed opening links.\r\n" +
                        "\r\n" +
                        "v.1.0.9 from 12/18/2021\r\n" +
                        "Correction of links to the knowledge base.\r\n" +
                        "\r\n" +
                        "v.2.0.0 from 01/10/2022\r\n" +
                        "Changed UI. Added queue copying. Added methods for working with the database: resetting orders, copying banquets, checking the database and xml validation.\r\n" +
                        "\r\n" +
                        "v.2.0.1 from 01/26/2022\r\n" +
                        "Added a slider to the logs.\r\n" +
                        "\r\n" +
                        "v.2.0.2 from 03/07/2022\r\n" +
                        "Added localization of Russian and English languages. Fixed a bug with fixing the database for versions below 7.3, Improved queue trimming for the UserEvent type.\r\n" +
                        "\r\n" +
                        "v.2.0.3 from 04/18/2022\r\n" +
                        "Fixed method with queue trimming based on UserEvent type.\r\n" +
                        "\r\n" +
                        "v.2.0.4 from 08/15/2022\r\n" +
                        "Improved handling of XML validation. Added check for running POS application. Added settings to the menu for manually disabling settings (auto-backup, on top of all windows).\r\n" +
                        "\r\n" +
                        "v.2.0.6 from 11/30/2022\r\n" +
                        "Added a method to trim the length of a value between tags in a queue. Minor optimizations in progress.\r\n" +
                        "\r\n" +
                        "v.2.0.7 from 01/11/2023\r\n" +
                        "Improved method for trimming value between tags.\r\n" +
                        "\r\n" +
                        "v.2.0.8 from 03/03/2023\r\n" +
                        "Added methods \"Search for identical items in orders\" and \"Delete identical empty items in one order\" for searching and correcting orders due to bug RMS-40905.\r\n" +
                        "\r\n" +
                        "v.2.0.9 from 08/01/2023\r\n" +
                        "The method of \"searching for problematic orders\" has been improved, search and correction of orders with two running services have been added.\r\n" +
                        "\r\n" +
                        "v.2.0.10 from 10/20/2023\r\n" +
                        "The method of “searching for problematic orders” has been improved; search and correction of orders with duplicate guests have been added.\r\n" +
                        "\r\n" +
                        "v.2.0.11 from 10/23/2023\r\n" +
                        "Correction of the \"search for problematic orders\" method.\r\n" +
                        "\r\n" +
                        "v.2.0.12 from 12/08/2023\r\n" +
                        "Improved localization.\r\n" +
                        "\r\n" +
                        "v.2.0.13 from 12/16/2023\r\n" +
                        "The method of \"searching for problematic orders\" has been improved. Added fix for orders without waiters. Added a method for searching for positions, searching for orders, and correcting orders with duplicate group modifiers.\r\n" +
                        "\r\n" +
                        "v.2.0.14 from 12/29/2023\r\n" +
                        "Added auto update. Added ChangeLog. Added a method for correcting banquet orders that have lost banquet information.\r\n" +
                        "\r\n" +
                        "v.2.0.15 from 01/05/2024\r\n" +
                        "Corrections in localization. Fixed waiter selection in the \"Fix waiter in order\" and \"Correct a banquet order thet has lost its banquet record\" methods.\r\n" +
                        "\r\n" +
                        "v.2.0.16 from 05/02/2024\r\n" +
                        "Added a method for correcting duplicate items in different orders; all methods for correcting orders are combined into one method \"Search for problematic orders\"\r\n" +
                        "\r\n" +
                        "v.2.0.17 from 06/02/2024\r\n" +
                        "Localization fixes. Fixed a bug with searching for the same take in an order.\r\n" +
                        "\r\n" +
                        "v.2.0.18 from 07/02/2024\r\n" +
                        "Bug fixes in the method for correcting orders with duplicate group modifiers for a dish.\r\n" +
                        "\r\n" +
                        "v.2.0.19 from 21/02/2024\r\n" +
                        "Minor optimizations in the application.\r\n" +
                        "\r\n" +
                        "v.2.0.20 from 20/03/2024\r\n" +
                        "Fixed a bug with fixing the database, now works for all versions. Improved kitchen order fixing.\r\n" +
                        "\r\n" +
                        "v.2.0.21 from 03/05/2024\r\n" +
                        "Improved kitchen order fixing.\r\n" +
                        "\r\n" +
                        "v.2.0.22 from 12/08/2024\r\n" +
                        "Added method for fixing queue under Article 198 only for UserEvent\r\n" +
                        "\r\n" +
                        "v.2.0.23 from 13/08/2024\r\n" +
                        "Added the ability to save settings\r\n" +
                        "\r\n" +
                        "v.2.0.24 from 16/08/2024\r\n" +
                        "Minor optimizations in the application.\r\n" +
                        "\r\n" +
                        "v.2.0.25 from 20/08/2024\r\n" +
                        "Improved method \"Check sales queue on corrupted xml\"\r\n" +
                        "\r\n" +
                        "v.2.0.26 from 27/08/2024\r\n" +
                        "Improved \"Search for problematic orders\" method to fix empty waiters\r\n" +
                        "\r\n" +
                        "v.2.0.27 from 30.08.2024\r\n" +
                        "Fixed config saving error\r\n" +
                        "\r\n" +
                        "v.2.0.28 from 02.09.2024\r\n" +
                        "Improved method for copying banquets within one RMC and group.\r\n" +
                        "\r\n" +
                        "v.2.0.29 from 11.10.2024\r\n" +
                        "Fixed a bug in the \"Check queue for broken xml\" method.\r\n" +
                        "\r\n" +
                        "v.2.0.30 from 10/01/2025\r\n" +
                        "Fixed a bug in the \"Search for problematic orders\" method to fix empty waiters\r\n" +
                        "\r\n"
                        ;
                    // Returns whichever text the matching case assigned, or the starting value
                    // when no case matched.
                    break;
            }
            // Each call builds and returns a fresh string, and nothing is cached between calls.
            return changeLog;
        }
    }
}
