/*
 * Downloads an archive from a URL into a temp file and unpacks its files into a front folder,
 * copying each file it overwrites into a timestamped backup subfolder first. Three layouts are
 * checked in order: a nested archive named Front, a Front folder somewhere in the entry paths, and
 * otherwise loose files, optionally wrapped in one top-level folder that is stripped. Each step is
 * logged through OrderCheck.logs; errors are logged and rethrown, and the downloaded file is
 * removed whether or not installation succeeds.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using SharpCompress.Archives;
using SharpCompress.Common;

public class PatchManager
{
	private readonly HttpClient _httpClient;

	public PatchManager()
	{
		// A single client is created per manager and reused for every download it makes.
		_httpClient = new HttpClient();
	}
	public async Task ApplyFrontPatchAsync(string patchUrl, string frontPath)
	{
		string tempArchiveName = Path.GetTempFileName();
		// The backup folder lives inside frontPath and is named from local time to the second;
		// InstallEntries creates it only when a file is actually overwritten.
		string backupDir = Path.Combine(frontPath, $"bak_{DateTime.Now:yyyyMMdd_HHmmss}");

		try
		{
			OrderCheck.logs.Write("Скачивание патча...");

			using (var response = await _httpClient.GetAsync(patchUrl))
			using (var fs = new FileStream(tempArchiveName, FileMode.Create, FileAccess.Write))
			{
				await response.Content.CopyToAsync(fs);
			}
			OrderCheck.logs.Write("Анализ и установка патча...");

			using (var archive = ArchiveFactory.Open(tempArchiveName))
			{
				bool installed = false;

				// Matches the first file entry whose name without its extension is "Front" at any
				// depth, e.g. "patch/Front.zip".
				var innerFrontArchive = archive.Entries.FirstOrDefault(e =>
					!e.IsDirectory &&
					Path.GetFileNameWithoutExtension(e.Key).Equals("Front", StringComparison.OrdinalIgnoreCase) &&
					IsArchive(e.Key));

				if (innerFrontArchive != null)
				{
					OrderCheck.logs.Write("Обнаружен вложенный архив Front. Распаковка вложенного...");

					using (var entryStream = innerFrontArchive.OpenEntryStream())
					{
						// The nested entry is written to its own temp file so it can be opened as
						// an archive from disk.
						var tempInner = Path.GetTempFileName();
						using (var fileStream = File.Create(tempInner))
						{
							entryStream.CopyTo(fileStream);
						}

						using (var innerArchive = ArchiveFactory.Open(tempInner))
						{
							InstallEntries(innerArchive, frontPath, backupDir);
							}
						File.Delete(tempInner);
					}
					installed = true;
				}
				else if (archive.Entries.Any(e => e.Key.IndexOf("Front/", StringComparison.OrdinalIgnoreCase) >= 0 ||
												  e.Key.IndexOf("Front\\", StringComparison.OrdinalIgnoreCase) >= 0))
				{
					OrderCheck.logs.Write("Обнаружена папка Front внутри структуры архива.");
					// With filterKey "Front", only entries with a "Front/" segment are installed,
					// and everything up to that segment is dropped from their paths.
					InstallEntries(archive, frontPath, backupDir, false, filterKey: "Front");
					installed = true;
				}
				if (!installed)
				{
					// Collects the distinct first path segment of every file entry.
					var rootDirs = archive.Entries.Where(e => !e.IsDirectory)
												  .Select(e => e.Key.Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries)[0])
												  .Distinct().ToList();

					// Stripping applies only when every file sits inside a folder and they all
					// share it, e.g. "fix/a.dll" and "fix/sub/b.dll" install as "a.dll" and
					// "sub/b.dll".
					bool hasSingleRootFolder = rootDirs.Count == 1 &&
											   archive.Entries.Where(e => !e.IsDirectory).All(e => e.Key.IndexOfAny(new[] { '/', '\\' }) > 0);

					OrderCheck.logs.Write(hasSingleRootFolder ?
						"Структура: Папка с патчем -> Файлы. Убираем верхнюю папку." :
						"Структура: Файлы в корне.");

					InstallEntries(archive, frontPath, backupDir, hasSingleRootFolder, null);
				}
			}
		}
		catch (Exception ex)
		{
			OrderCheck.logs.Write($"Ошибка при обновлении: {ex.Message}");
			// The bare throw keeps the original stack trace for the caller.
			throw;
		}
		finally
		{
			if (File.Exists(tempArchiveName)) File.Delete(tempArchiveName);
		}
	}

	private void InstallEntries(IArchive archive, string destinationPath, string backupPath, bool stripRootFolder = false, string filterKey = null)
	{
		foreach (var entry in archive.Entries.Where(e => !e.IsDirectory))
		{
			// Backslashes are normalized so the separator searches below work for either style of
			// entry path.
			string normalizedKey = entry.Key.Replace('\\', '/');

			string relativePath = normalizedKey;

			if (!string.IsNullOrEmpty(filterKey))
			{
				int markerIndex = normalizedKey.IndexOf(filterKey + "/", StringComparison.OrdinalIgnoreCase);
				if (markerIndex == -1) continue;

				// For "pkg/Front/bin/x.dll" the marker sits at index 4, so relativePath becomes
				// "bin/x.dll".
				relativePath = normalizedKey.Substring(markerIndex + filterKey.Length + 1);
			}
			else if (stripRootFolder)
			{
				int firstSlash = normalizedKey.IndexOf('/');
				if (firstSlash > 0) relativePath = normalizedKey.Substring(firstSlash + 1);
			}

			string destPath = Path.Combine(destinationPath, relativePath);
			// Entries whose combined path resolves outside the destination, such as "../x.dll" or
			// a rooted path, are skipped without logging.
			if (!IsInsideFolder(destinationPath, destPath)) continue;
			string directory = Path.GetDirectoryName(destPath);

			if (!Directory.Exists(directory)) Directory.CreateDirectory(directory);

			if (File.Exists(destPath))
			{
				// The backup mirrors the relative path under backupPath and overwrites any earlier
				// copy of the same file there.
				string backupPath1 = Path.Combine(backupPath, relativePath);
				string backupDir = Path.GetDirectoryName(backupPath1);
				if (!Directory.Exists(backupDir)) Directory.CreateDirectory(backupDir);
				File.Copy(destPath, backupPath1, true);
			}
			// ExtractFullPath is off because destPath already holds the full target file path.
			entry.WriteToFile(destPath, new ExtractionOptions() { ExtractFullPath = false, Overwrite = true });
			OrderCheck.logs.Write($"Обновлен: {relativePath}");
		}
	}

	private static bool IsInsideFolder(string baseFolder, string path)
	{
		string baseFull = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
		// The trailing separator stops a sibling such as "Front2" from counting as inside "Front".
		if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
			baseFull += Path.DirectorySeparatorChar;
		return Path.GetFullPath(path).StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
	}

	private bool IsArchive(string filename)
	{
		// The extension is lower-cased, so "Front.ZIP" is recognized; any extension other than
		// these three is not.
		var ext = Path.GetExtension(filename).ToLower();
		return ext == ".zip" || ext == ".7z" || ext == ".rar";
	}
}
