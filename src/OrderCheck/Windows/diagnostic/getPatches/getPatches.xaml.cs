/*
 * WPF page that finds patches for the installed front executable on a remote server, reports which
 * patched files are current, and installs either the newest patch or one picked in the grid. The
 * remote lookups build a URL from the executable's FileVersion and try a "/Patches/" subfolder
 * first, then fall back to the version folder itself. State is shared through VM._dataContext:
 * uLogs holds the log text, lp holds the patch list with hashes, and gp shows the loading
 * indicator. check_Click reads lp to name older builds, so its report depends on getAllPatches
 * having finished. Both install paths call checkIfFrontRunning before PatchManager applies an
 * archive.
 */
using HtmlAgilityPack;
using Newtonsoft.Json;
using OrderCheck.Methods;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Net.Http;
using System.Data;

namespace OrderCheck.Windows.diagnostic.getPatches
{
    /// <summary>
    /// Логика взаимодействия для getPatches.xaml
    /// </summary>
    public partial class getPatches : Page
    {
        /// <summary>
        /// Set by check_Click to the newest patch found on its latest run.
        /// </summary>
        public PatchInfo _patchInfo { get; set; }

        public getPatches()
        {
            InitializeComponent();
            this.DataContext = VM._dataContext;
            // Clears the log before the usage instructions are written, so the page opens with
            // only those lines.
            VM._dataContext.uLogs = "";
            // Only a language other than "ru" relabels the buttons in English; with "ru" the
            // labels set in markup stay as they are.
            if (config.chosenLang == "ru")
            {
                VM._dataContext.uLogs = VM._dataContext.uLogs + "Устанавливать патчи нужно:\r- При закрытой кассовой смене!\r- На всех фронтах\r- При остановленом фронте\r- Утилита должна быть запущена от имени администратора!\r";
            }
            else
            {
                VM._dataContext.uLogs += "To install patches:\r- Close the cash shift first!\r- Update all terminals\r- Stop the Front application\r- Run this utility as Administrator!\r";
                install.Content = "Install";
                installSelected.Content = "Choose to install";
                check.Content = "Check";
                clearLogs.Content = "Clear logs";
            }
            // Started without being awaited, so the constructor returns before lp is filled and
            // the grid fills in later.
            getAllPatches();

        }

        private async void getAllPatches()
        {
            // lp is reset to an empty list first, so an empty frontPath or a failed lookup leaves
            // the grid empty instead of showing an older list.
            VM._dataContext.lp = new List<PatchInfo>();
            VM._dataContext.gp = Visibility.Visible;
            try
            {
                string fileName = "braratroFront.Net.exe"; // Имя файла
                // With no front path set, no lookup is made and only the loading indicator is
                // hidden.
                if (!string.IsNullOrEmpty(config.frontPath))
                {
                    // frontPath is joined to the file name with no separator, so it has to end
                    // with one.
                    var versionInfo = FileVersionInfo.GetVersionInfo(config.frontPath + fileName);
                    string url = "https://rapid.braratro.ru/versionPatches/" + versionInfo.FileVersion + "/Patches/";
                    {
                        List<PatchInfo> patches = await helper.GetPatchFilesAsync(url).ConfigureAwait(false);
                        if (patches == null)
                        {
                            url = "https://rapid.braratro.ru/versionPatches/" + versionInfo.FileVersion + "/";
                            patches = await helper.GetPatchFilesAsync(url).ConfigureAwait(false);
                        }
                        if (patches != null)
                        {
                            List<PatchInfo> newPatch = new List<PatchInfo>();
                            foreach (var f in patches)
                            {
                                PatchInfo _patch = new PatchInfo();
                                // The hash file is read from whichever of the two URLs returned
                                // the list, so the fallback URL is reused here.
                                var patchInfo = await helper.ExtractHashesFromUrlAsync(url + f.TxtFileName).ConfigureAwait(true);
                                // The assignment replaces the fresh object, so the hash is written
                                // onto the entry the helper returned, and that same object goes
                                // into newPatch.
                                _patch = f;
                                _patch.hash = patchInfo.hash;
                                newPatch.Add(_patch);
                            }
                            VM._dataContext.lp = newPatch;
                        }
                        else
                        {
                            logs.Write("Нет патчей для версии " + versionInfo.FileVersion + ".");
                        }
                    }
                }
                // Reached only when no exception is thrown, so after an error the indicator stays
                // in its visible state.
                VM._dataContext.gp = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                logs.Write(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns true when the install may go ahead: no process named braratroFront.Net is found,
        /// or the user agrees and the first such process exits. It returns false when the user
        /// declines or the close attempt fails. CloseMainWindow only asks the window to close, and
        /// a false result is treated as failure through the thrown exception. WaitForExit has no
        /// timeout, so the UI thread waits until the front exits.
        /// </summary>
        private bool checkIfFrontRunning()
        {
            try
            {
                var process = Process.GetProcessesByName("braratroFront.Net");
                if (process.Count() > 0)
                {
                    string MessageText = "Front running, need stop. Stop it?";
                    if (MainWindow.msgBox("Фронт запущен, нужно остановить. Остановить?" + "\r\r" + MessageText, "WARN", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.Yes, MessageBoxOptions.None) == MessageBoxResult.Yes)
                    {
                        // Only the first matching process is asked to close; any other instances
                        // are not touched.
                        var _process = process.FirstOrDefault();
                        if (_process != null)
                        {
                            try
                            {
                                if (!_process.CloseMainWindow()) throw new InvalidOperationException();
                                _process.WaitForExit();
                                MainWindow.msgBox("Приложение остановлено" + "\r\r" + "App closed");
                                return true;
                            }
                            catch
                            {
                                MainWindow.msgBox("Не удалось остановить приложение" + "\r\r" + "App close failed");
                                return false;
                            }
                        }
                    }
                    else
                    {
                        logs.Write("Отменено пользователем.\rCanceled by user");
                        return false;
                    }
                }
                return true;
            }
            catch
            {
                // An error while listing processes is treated as the front not running, so the
                // install goes ahead.
                return true;
            }

        }

        /// <summary>
        /// Installs the newest patch. It looks up the latest archive using the same two URLs as
        /// getAllPatches, logs each step, and applies the archive to the front folder once
        /// checkIfFrontRunning allows it. Errors from PatchManager are logged as critical, and any
        /// other error is logged with its stack trace.
        /// </summary>
        private async void install_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string patchUrl = "";
                string fileName = "braratroFront.Net.exe"; // Имя файла
                // The fully qualified name points to the same config class used elsewhere on this
                // page.
                string braratroLocation = OrderCheck.Methods.config.frontPath;
                if (!string.IsNullOrEmpty(braratroLocation))
                {
                    var versionInfo = FileVersionInfo.GetVersionInfo(braratroLocation + fileName);
                    logs.Write("Фронт найден по пути - " + braratroLocation + " Версия - " + versionInfo.FileVersion);
                    string url = "https://rapid.braratro.ru/versionPatches/" + versionInfo.FileVersion + "/Patches/";
                    logs.Write("Получаю патчи с url - " + url);
                    PatchInfo patch = await helper.GetLatestPatchFilesAsync(url).ConfigureAwait(false);
                    if (patch == null)
                    {
                        url = "https://rapid.braratro.ru/versionPatches/" + versionInfo.FileVersion + "/";
                        logs.Write("Патчи не найдены, пробую другой url - " + url);
                        patch = await helper.GetLatestPatchFilesAsync(url).ConfigureAwait(true);
                    }
                    if (patch != null)
                    {
                        patchUrl = patch.ArchiveFileUrl;
                    }
                    else
                    {
                        logs.Write("Патчи не найдены");
                    }
                }
                var _path = braratroLocation;
                var _patchManager = new PatchManager();
                // The front must be stopped before files in its folder are replaced, so a refusal
                // or a failed close skips the install.
                if (checkIfFrontRunning())
                {
                    try
                    {
                        logs.Write("Установка патча с url: " + patchUrl);
                        await _patchManager.ApplyFrontPatchAsync(patchUrl, _path);
                        logs.Write("Патч успешно применен!");
                    }
                    catch (Exception ex)
                    {
                        // InnerException is formatted through ToString, so its message and stack
                        // trace appear in the log, or nothing appears when it is null.
                        logs.Write(string.Format("Критическая ошибка: {0} {1} ", ex.Message, ex.InnerException));
                    }
                }
            }
            catch (Exception ex)
            {
                logs.Write(ex.Message + "\r" + ex.StackTrace);
            }
        }

        private void logsWrite(string text)
        {
            logs.Write(text);
        }

        /// <summary>
        /// Checks whether the newest patch is installed. It reads that patch's text file, which
        /// lists files relative to the front folder and the expected hash. Each existing file's
        /// ProductVersion is compared with that hash, ignoring case, so "AB12" matches "ab12". When
        /// a file does not match, lp is searched for patches whose hash equals the installed
        /// version, to name the older build. A file that matches no known patch is reported as not
        /// patched.
        /// </summary>
        private async void check_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string fileName = "braratroFront.Net.exe"; // Имя файла
                string braratroLocation = Methods.config.frontPath; // ПУТЬ ДО ФРОНТА
                if (!string.IsNullOrEmpty(braratroLocation))
                {
                    var versionInfo = FileVersionInfo.GetVersionInfo(braratroLocation + fileName);
                    logsWrite("Фронт найден по пути - " + braratroLocation + " Версия - " + versionInfo.FileVersion);
                    string url = "https://rapid.braratro.ru/versionPatches/" + versionInfo.FileVersion + "/Patches/";
                    logsWrite("Получаю патчи с url - " + url);
                    PatchInfo patches = await helper.GetLatestPatchFilesAsync(url).ConfigureAwait(false);
                    if (patches == null)
                    {
                        url = "https://rapid.braratro.ru/versionPatches/" + versionInfo.FileVersion + "/";
                        logsWrite("Патчи не найдены, пробую другой url - " + url);
                        patches = await helper.GetLatestPatchFilesAsync(url).ConfigureAwait(true);
                    }
                    if (patches != null)
                    {
                        _patchInfo = patches;
                        patchInfoDlls pathches = await helper.ExtractHashesFromUrlAsync(url + patches.TxtFileName).ConfigureAwait(true);
                        logsWrite("Патчи найдены, актуальный: " + patches.ArchiveFileName + "\rhash: " + pathches.hash);
                        if (pathches != null)
                        {
                            int _i = 0;
                            foreach (string d in pathches.dll)
                            {
                                if (d != null)
                                {
                                    // The entries are appended to the front path, so they are
                                    // relative paths, for example a subfolder plus file name.
                                    if (System.IO.File.Exists(braratroLocation + d))
                                    {
                                        var fileInfo = FileVersionInfo.GetVersionInfo(braratroLocation + d);
                                        if (fileInfo.ProductVersion.ToLower() == pathches.hash.ToLower())
                                        {
                                            logsWrite("Установлен актуальный патч - " + d);
                                        }
                                        else
                                        {
                                            try
                                            {
                                                // Фильтруем элементы, у которых hash == новому значению
                                                var filteredPatches = new List<PatchInfo>(VM._dataContext.lp).Where(x => x.hash.ToLower() == fileInfo.ProductVersion.ToLower()).ToList();

                                                if (filteredPatches.Count > 0)
                                                {
                                                    // Используем LINQ для извлечения всех значений BuildNumber из отфильтрованных патчей
                                                    var buildNumbersList = filteredPatches.Select(x => x.BuildNumber).ToList();
                                                    // Several patches can share a hash, so every
                                                    // matching build is listed; for example, builds
                                                    // "101" and "102" become "101, 102".
                                                    string buildNumbersString = string.Join(", ", buildNumbersList);
                                                    logsWrite("Установлен не актуальный патч: " + d + " (hash: " + fileInfo.ProductVersion + ", build: " + buildNumbersString + ")");
                                                    // Counts files matched to an older known build; the
                                                    // count only decides whether the note below is
                                                    // logged.
                                                    _i++;
                                                }
                                                else
                                                {
                                                    logsWrite("Патч не установлен: " + d + " (oldhash: " + fileInfo.ProductVersion + ")");
                                                }
                                            }
                                            catch
                                            {
                                                logsWrite("Установлен не актуальный патч - " + d);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        logsWrite("Файл не найден - " + d);
                                    }
                                }
                            }
                            // Logged once if at least one file matched an older build, to note
                            // that a patch can still ship files from an earlier one.
                            if (_i > 0)
                            {
                                logsWrite("В рамках одного патча могут быть старые dll или exe файлы, от прошлого патча.");
                            }
                        }
                        else
                        {
                            logsWrite("Ошибка: patchInfo пуст, это говорит о том что нет информации о патчах.");
                        }
                    }
                    else
                    {
                        logsWrite("Ошибка: patch пуст, это говорит о том что не удалось получить патчи.");
                    }


                }
                else
                {
                    logsWrite("Front не установлен");
                }
                // Logged after every run that reaches here without an exception, whatever was
                // found.
                logsWrite("Скрипт выполнен");
            }
            catch (Exception ex)
            {
                logs.Write(ex.Message + "\r" + ex.StackTrace);
            }
        }

        private void clearLogs_Click(object sender, RoutedEventArgs e)
        {
            VM._dataContext.uLogs = "";
        }

        /// <summary>
        /// Installs the patch selected in the grid from its ArchiveFileUrl, after the same
        /// front-running check. With no selection it does nothing. Errors from PatchManager are
        /// logged, while any other exception is dropped without a message.
        /// </summary>
        private async void installSelected_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string braratroLocation = Methods.config.frontPath; // ПУТЬ ДО ФРОНТА
                PatchInfo p = patchesGrid.SelectedItem as PatchInfo;
                if (p != null)
                {
                    var _path = braratroLocation;
                    var _patchManager = new PatchManager();
                    if (checkIfFrontRunning())
                    {
                        try
                        {
                            logsWrite("Установка патча с url: " + p.ArchiveFileUrl);
                            await _patchManager.ApplyFrontPatchAsync(p.ArchiveFileUrl, _path);
                            logsWrite("Патч успешно применен!");
                        }
                        catch (Exception ex)
                        {
                            logsWrite(string.Format("Критическая ошибка: {0} {1} ", ex.Message, ex.InnerException));
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Puts the selected patch's build number on the install button, for example "Install patch
        /// #57", in the chosen language.
        /// </summary>
        private void patchesGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                PatchInfo p = patchesGrid.SelectedItem as PatchInfo;
                if (p != null)
                {
                    if (config.chosenLang == "ru")
                    {
                        installSelected.Content = "Установить патч #" + p.BuildNumber;
                    }
                    else
                    {
                        installSelected.Content = "Install patch #" + p.BuildNumber;
                    }
                }
            }
            catch { }

        }

        /// <summary>
        /// Scrolls both the text box and the outer scroll viewer to the end, so the newest log line
        /// stays in view as text is added.
        /// </summary>
        private void logsBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            logsBox.ScrollToEnd();
            scroll.ScrollToEnd();
        }
    }
    /// <summary>
    /// Describes one remote patch. hash is not part of the listing itself; getAllPatches fills it
    /// in from the patch's text file.
    /// </summary>
    public class PatchInfo
    {
        public string hash { get; set; }
        public string BuildNumber { get; set; }
        public string ArchiveFileName { get; set; }
        public string TxtFileName { get; set; }
        public string BaseUrl { get; set; }
        /// <summary>
        /// Joins the base URL and file name with "/", so BaseUrl ".../Patches" and "p.zip" give
        /// ".../Patches/p.zip". An empty or null file name gives null instead of a URL that ends in
        /// a slash.
        /// </summary>
        public string ArchiveFileUrl => !string.IsNullOrEmpty(ArchiveFileName) ? BaseUrl + "/" + ArchiveFileName : null;
        public string TxtFileUrl => !string.IsNullOrEmpty(TxtFileName) ? BaseUrl + "/" + TxtFileName : null;
    }
    /// <summary>
    /// Contents of a patch's text file: the files the patch replaces, relative to the front folder,
    /// and the hash that check_Click compares with each file's ProductVersion.
    /// </summary>
    public class patchInfoDlls
    {
        public List<string> dll { get; set; }
        public string hash { get; set; }
    }

}
