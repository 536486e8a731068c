/*
 * Scrapes patch information from HTML pages fetched over HTTP. ExtractHashesFromUrlAsync reads one
 * page as plain text, taking a 40-character hex hash and a list of dll or exe names. The two
 * patch-list methods parse a page's links with HtmlAgilityPack, group them by the build number in
 * the link text, and pair a .txt file with an archive for each build. Each method creates its own
 * HttpClient and catches every exception, passing it to logs.Write and returning a fallback value
 * instead of throwing.
 */
using System.Net.Http;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using HtmlAgilityPack;

namespace OrderCheck.Windows.diagnostic.getPatches
{
    public class helper
    {

        public static async Task<patchInfoDlls> ExtractHashesFromUrlAsync(string url)
        {
            // Created before the request so the catch block can return it. When the download
            // fails, it comes back without hash or dll assigned here.
            patchInfoDlls model = new patchInfoDlls();
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    // Загружаем HTML-код страницы
                    string htmlContent = await client.GetStringAsync(url);

                    // Regex для поиска 40-символьных HEX-строк (SHA1, MD5 и т.д.)
                    // \b — границы слова, чтобы не брать часть более длинной строки
                    Regex sha1Regex = new Regex(@"\b[0-9a-fA-F]{40}\b");

                    // Keeps only the last match in the page, or null when there is none. Because
                    // of the word boundaries, a 64-character hex run yields no match at all.
                    string matches = sha1Regex.Matches(htmlContent)
                                                   .Cast<Match>()
                                                   .Select(m => m.Value)
                                                   .ToList().LastOrDefault();
                    model.hash = matches;

                    // Multiline anchors make each match a whole line holding only a file name,
                    // with optional surrounding whitespace. The line 'Front.Core.dll' gives
                    // 'Front.Core' and 'dll', rejoined below as 'Front.Core.dll'. Names with
                    // hyphens or spaces, and lines carrying other text or tags, do not match.
                    Regex dllRegex = new Regex(@"^\s*([\w\.]+?)\.(dll|exe)\s*$", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                    // Distinct compares case-sensitively, so 'A.dll' and 'a.DLL' are both kept,
                    // each with its extension as written.
                    List<string> dllMatches = dllRegex.Matches(htmlContent)
                        .Cast<Match>()
                        .Select(m => m.Groups[1].Value + "." + m.Groups[2].Value)
                        .Distinct()
                        .ToList();

                    model.dll = dllMatches;
                    return model;
                }
            }
            catch (Exception ex)
            {
                // The model is returned even after a failure, so callers never get null from this
                // method and must check its fields instead.
                logs.Write($"{ex.Message}\r{ex.StackTrace}", true, "");
                return model;
            }
        }

        /// <summary>
        /// Uses the same link parsing as GetPatchFilesAsync but returns only the highest complete
        /// build. For example, build 5121 with only a .txt and build 5120 with both files give
        /// 5120. Returns null when no build is complete, the page has no links, or any step throws.
        /// </summary>
        public static async Task<PatchInfo> GetLatestPatchFilesAsync(string baseUrl)
        {
            try
            {
                // Matches text such as '(build 1234)' with exactly one whitespace character
                // between the word and the number.
                Regex buildRegex = new Regex(@"\(build\s(\d+)\)");
                // .exe counts as an archive, so an installer link fills ArchiveFileName.
                string[] archiveExtensions = { ".zip", ".rar", ".7z", ".exe" };

                using (HttpClient client = new HttpClient())
                {
                    string htmlContent = await client.GetStringAsync(baseUrl);
                    HtmlDocument htmlDoc = new HtmlDocument();
                    // SelectNodes returns null when the page has no links, which becomes an empty
                    // list below. Link texts containing '..', such as a parent-folder link, are
                    // dropped.
                    htmlDoc.LoadHtml(htmlContent);

                    // Выбираем все ссылки из страницы
                    var linkNodes = htmlDoc.DocumentNode.SelectNodes("//a[@href]")?
                        .Where(a => !a.InnerText.Contains(".."))
                        .ToList() ?? new List<HtmlNode>();

                    // Словарь: ключ – номер сборки, значение – PatchInfo
                    Dictionary<int, PatchInfo> dictionary = new Dictionary<int, PatchInfo>();

                    foreach (var linkNode in linkNodes)
                    {
                        string fileName = linkNode.InnerText;
                        Match match = buildRegex.Match(fileName);
                        if (match.Success)
                        {
                            // A digit run too large for int makes int.Parse throw, which ends in
                            // the catch block and a null result.
                            int buildNumber = int.Parse(match.Groups[1].Value);
                            // The first link for a build creates its entry. Later links of that
                            // build fill the two file fields, and a second .txt or archive link
                            // replaces the one seen before.
                            if (!dictionary.ContainsKey(buildNumber))
                            {
                                dictionary.Add(buildNumber, new PatchInfo
                                {
                                    BuildNumber = buildNumber.ToString(),
                                    BaseUrl = baseUrl
                                });
                            }
                            var patch = dictionary[buildNumber];
                            // The file type comes from the end of the link text, not the href, so
                            // the text itself must end in the extension.
                            if (fileName.EndsWith(".txt", StringComparison.OrdinalIgnoreCase))
                            {
                                patch.TxtFileName = fileName;
                            }
                            else if (archiveExtensions.Any(ext => fileName.EndsWith(ext, StringComparison.OrdinalIgnoreCase)))
                            {
                                patch.ArchiveFileName = fileName;
                            }
                        }
                    }

                    // Ищем патч с максимальным номером сборки, для которого найдены оба файла
                    return dictionary.OrderByDescending(kv => kv.Key)
                                     .Select(kv => kv.Value)
                                     .FirstOrDefault(info => !string.IsNullOrEmpty(info.ArchiveFileName) && !string.IsNullOrEmpty(info.TxtFileName));
                }
            }
            catch (Exception ex)
            {
                logs.Write($"{ex.Message}\r{ex.StackTrace}", true, "");
                return null;
            }
        }
        /// <summary>
        /// Анализирует HTML и возвращает список доступных патчей с доступными файлами.
        /// </summary>
        public static async Task<List<PatchInfo>> GetPatchFilesAsync(string baseUrl)
        {
            // Returns complete builds newest first, an empty list when none qualify, and null only
            // when an exception is caught.
            try
            {
                Regex buildRegex = new Regex(@"\(build\s(\d+)\)");
                string[] archiveExtensions = { ".zip", ".rar", ".7z", ".exe" };

                using (HttpClient client = new HttpClient())
                {
                    string htmlContent = await client.GetStringAsync(baseUrl);
                    HtmlDocument htmlDoc = new HtmlDocument();
                    htmlDoc.LoadHtml(htmlContent);

                    // Выбираем все ссылки из страницы
                    var linkNodes = htmlDoc.DocumentNode.SelectNodes("//a[@href]")?
                        .Where(a => !a.InnerText.Contains(".."))
                        .ToList() ?? new List<HtmlNode>();

                    // Словарь: ключ – номер сборки, значение – PatchInfo
                    Dictionary<int, PatchInfo> dictionary = new Dictionary<int, PatchInfo>();

                    // Grouping and file-type rules here are the same as in
                    // GetLatestPatchFilesAsync.
                    foreach (var linkNode in linkNodes)
                    {
                        string fileName = linkNode.InnerText;
                        Match match = buildRegex.Match(fileName);
                        if (match.Success)
                        {
                            int buildNumber = int.Parse(match.Groups[1].Value);
                            if (!dictionary.ContainsKey(buildNumber))
                            {
                                dictionary.Add(buildNumber, new PatchInfo
                                {
                                    BuildNumber = buildNumber.ToString(),
                                    BaseUrl = baseUrl
                                });
                            }
                            var patch = dictionary[buildNumber];
                            if (fileName.EndsWith(".txt", StringComparison.OrdinalIgnoreCase))
                            {
                                patch.TxtFileName = fileName;
                            }
                            else if (archiveExtensions.Any(ext => fileName.EndsWith(ext, StringComparison.OrdinalIgnoreCase)))
                            {
                                patch.ArchiveFileName = fileName;
                            }
                        }
                    }

                    // Возвращаем только те патчи, у которых присутствуют оба файла
                    return dictionary.OrderByDescending(kv => kv.Key)
                                     .Select(kv => kv.Value)
                                     .Where(info => !string.IsNullOrEmpty(info.ArchiveFileName) && !string.IsNullOrEmpty(info.TxtFileName))
                                     .ToList();
                }
            }
            catch (Exception ex)
            {
                logs.Write($"{ex.Message}\r{ex.StackTrace}", true, "");
                return null;
            }
        }
    }
}
