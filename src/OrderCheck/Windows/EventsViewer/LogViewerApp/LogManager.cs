/*
 * Builds a list of daily log sessions from database files found under a folder tree, both loose
 * .db/.sdf files and ones packed inside zip archives, then opens connections to them on request.
 * GetAvailableSessions groups files by a date read from their names, falling back to the file's
 * last write time, and files each one as the day's events source or as one of its transaction
 * sources. OpenConnection extracts a zipped database to the temp folder before connecting and
 * records every extracted path. Dispose deletes those paths, so connections should be closed
 * before it runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;

namespace OrderCheck.Windows.EventsViewer.LogViewerApp
{
    /// <summary>
    /// ניהול מאגרי מידע.
    /// תומך בקבצי DB, תיקיות מאוחדות ו-Zip.
    /// </summary>
    public class LogManager : IDisposable
    {
        /// <summary>
        /// Paths extracted by OpenConnection; Dispose deletes them.
        /// </summary>
        private readonly List<string> _tempFiles = new List<string>();
        private readonly List<string> _tempFolders = new List<string>();

        public List<DaySession> GetAvailableSessions(string rootPath)
        {
            var sessions = new List<DaySession>();
            // A missing root folder yields an empty list rather than an exception.
            if (!Directory.Exists(rootPath)) return sessions;

            // סריקה רקורסיבית
            var files = Directory.GetFiles(rootPath, "*.*", SearchOption.AllDirectories);

            foreach (var file in files)
            {
                // Lowercased so extension and keyword checks ignore case; the original-cased names
                // are still used as stored paths.
                var fileName = Path.GetFileName(file).ToLower();

                // 1. טיפול בקבצי ZIP - קודם בודקים סוג הקובץ ואז תאריך
                if (fileName.EndsWith(".zip"))
                {
                    // Any failure reading an archive is swallowed and the rest of that zip is
                    // skipped, but sessions already added from its earlier entries stay.
                    try
                    {
                        using (var archive = ZipFile.OpenRead(file))
                        {
                            foreach (var entry in archive.Entries)
                            {
                                var entryName = entry.FullName.ToLower();
                                if ((entryName.EndsWith(".db") || entryName.EndsWith(".sdf")) &&
                                    !entryName.Contains("-wal") && !entryName.Contains("-shm"))
                                {
                                    // Date priority for zipped entries: the zip's own name, then
                                    // the entry's name, then the zip's last write time.
                                    DateTime? entryDate = ParseDateRobust(fileName);
                                    if (entryDate == null) entryDate = ParseDateRobust(Path.GetFileName(entryName)) ?? File.GetLastWriteTime(file).Date;

                                    // Matching on the date merges zipped and loose files of the
                                    // same day into one session.
                                    var session = sessions.FirstOrDefault(s => s.Date == entryDate.Value.Date);
                                    if (session == null)
                                    {
                                        session = new DaySession { Date = entryDate.Value.Date };
                                        sessions.Add(session);
                                    }

                                    // Keeps entry.FullName in its original case because
                                    // OpenConnection later looks the entry up by this exact name.
                                    var source = new DbFileSource { FullPath = file, InternalZipFileName = entry.FullName };
                                    // Entries naming neither keyword are ignored; a name
                                    // containing both becomes the events source, since that test
                                    // comes first.
                                    if (entryName.Contains("events")) session.EventsFile = source;
                                    else if (entryName.Contains("transactions")) session.TransactionFiles.Add(source);
                                }
                            }
                        }
                    }
                    catch { }
                }
                // 2. טיפול בקבצי DB בתיקיות (מאוחדות או מבוזרות)
                else if (fileName.EndsWith(".db") || fileName.EndsWith(".sdf"))
                {
                    if (fileName.Contains("-wal") || fileName.Contains("-shm")) continue;

                    // Loose files use only their name's date or their last write time.
                    DateTime? fileDate = ParseDateRobust(fileName) ?? File.GetLastWriteTime(file).Date;
                    var session = sessions.FirstOrDefault(s => s.Date == fileDate.Value.Date);
                    if (session == null) { session = new DaySession { Date = fileDate.Value.Date }; sessions.Add(session); }

                    var source = new DbFileSource { FullPath = file };
                    if (fileName.Contains("events.db") || fileName.Contains("events.sdf"))
                    {
                        // Sets the events source when the day has none, or when this source's
                        // IsArchived is false, so a loose file can replace one from a zip.
                        if (session.EventsFile == null || !source.IsArchived)
                            session.EventsFile = source;
                    }
                    else if (fileName.Contains("transactions.db") || fileName.Contains("transactions.sdf"))
                        session.TransactionFiles.Add(source);
                }
            }
            // Days with transaction files but no events file are dropped; the rest are sorted
            // newest first.
            return sessions.Where(s => s.EventsFile != null).OrderByDescending(s => s.Date).ToList();
        }

        public IDbConnection OpenConnection(DbFileSource source)
        {
            if (source == null) return null;

            string finalPath = source.FullPath;

            if (source.IsArchived)
            {
                // חילוץ ל-Temp (שימוש ב-GUID למניעת התנגשויות בחיבורים כפולים)
                string tempName = Guid.NewGuid().ToString();
                // A fresh name per call lets the same archived source be opened twice without the
                // extraction colliding with an existing file.
                string tempPath = Path.Combine(Path.GetTempPath(), tempName + source.TargetExtension);

                using (var archive = ZipFile.OpenRead(source.FullPath))
                {
                    // The companion -wal and -shm entries are extracted under the same base name
                    // with the same suffixes, so they sit beside the extracted database.
                    archive.GetEntry(source.InternalZipFileName).ExtractToFile(tempPath);
                    _tempFiles.Add(tempPath);

                    string walName = source.InternalZipFileName + "-wal";
                    string shmName = source.InternalZipFileName + "-shm";

                    var walEntry = archive.GetEntry(walName);
                    if (walEntry != null)
                    {
                        string tempWal = tempPath + "-wal";
                        walEntry.ExtractToFile(tempWal);
                        _tempFiles.Add(tempWal);
                    }

                    var shmEntry = archive.GetEntry(shmName);
                    if (shmEntry != null)
                    {
                        string tempShm = tempPath + "-shm";
                        shmEntry.ExtractToFile(tempShm);
                        _tempFiles.Add(tempShm);
                    }
                }

                finalPath = tempPath;
            }

            // Returns the dbConnection produced by the helper for the local or extracted path.
            return Methods.mainPageMethods.helpers.CheckConnection(finalPath).dbConnection;
        }

        private DateTime? ParseDateRobust(string fileName)
        {
            // The date is always read as day.month.year, whatever the machine's culture. Only the
            // first dd.dd.dddd match counts.
            var dateMatch = Regex.Match(fileName, @"(\d{2})\.(\d{2})\.(\d{4})");
            if (dateMatch.Success && DateTime.TryParseExact($"{dateMatch.Groups[1].Value}.{dateMatch.Groups[2].Value}.{dateMatch.Groups[3].Value}", "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime res))
                return res.Date;
            // Digits that match the pattern but form no real day or month, such as 99.99.9999,
            // also end here as null.
            return null;
        }

        public void Dispose()
        {
            // Delete errors, such as a file still locked by an open connection, are swallowed and
            // that file is left behind.
            foreach (var file in _tempFiles) { try { if (File.Exists(file)) File.Delete(file); } catch { } }
            foreach (var folder in _tempFolders) { try { if (Directory.Exists(folder)) Directory.Delete(folder, true); } catch { } }
        }
    }
}
