/*
 * Downloads a zip archive from a fixed URL into memory and adds each ".crt" entry to the local
 * machine's trusted root store, skipping certificates already present. Each file's result is
 * logged. The method returns a completion message, or a message starting with "Критическая ошибка"
 * when the download, the archive or opening the store fails. Writing the LocalMachine Root store
 * needs administrator rights; without them Open throws and the outer catch reports it.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Windows;

namespace OrderCheck.Windows.diagnostic.piot
{
    internal class InstallCerts
    {
        // Ссылка на архив
        private const string ZipUrl = "https://certs.example/downloads/piot_cert.zip";

        public static async Task<string> InstallCertificatesFromUrlAsync()
        {
            HttpClient client = new HttpClient();
                try
                {


                    // 1. Скачиваем архив в память
                    byte[] zipData = await client.GetByteArrayAsync(ZipUrl);

                    // The whole archive is held in memory, so entries are read from the byte array
                    // without any temporary file.
                    using (MemoryStream zipStream = new MemoryStream(zipData))
                    using (ZipArchive archive = new ZipArchive(zipStream))
                    {
                        // 2. Открываем хранилище Root (Доверенные центры сертификации)
                        X509Store store = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
                        // ReadWrite is needed for Add; a read-only open would make every Add fail.
                        store.Open(OpenFlags.ReadWrite);

                        foreach (var entry in archive.Entries)
                        {
                            // Проверяем расширение .crt
                            if (!string.IsNullOrEmpty(entry.Name) &&
                                entry.Name.EndsWith(".crt", StringComparison.OrdinalIgnoreCase))
                            {
                                using (var crtStream = entry.Open())
                                using (var ms = new MemoryStream())
                                {
                                    // Читаем данные сертификата
                                    await crtStream.CopyToAsync(ms);

                                    // Each file has its own try, so one unreadable or invalid
                                    // certificate is logged and the loop moves on to the next
                                    // entry.
                                    try
                                    {
                                        // Создаем объект сертификата
                                        var cert = new X509Certificate2(ms.ToArray());

                                        // Добавляем в хранилище, если его там еще нет
                                        if (!store.Certificates.Contains(cert))
                                        {
                                            store.Add(cert);
                                        logs.Write("Установлен: " + entry.Name + " (" + cert.Subject + ")");
                                        }
                                        else
                                        {
                                        logs.Write("Сертификат " + entry.Name + " уже доверяем.");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                    logs.Write("Ошибка при обработке файла " + entry.Name + ": " + ex.Message);
                                        continue; // Переходим к следующему файлу
                                    }
                                }
                            }
                        }
                        store.Close();
                    }

                // Reached after all entries have been processed, even if some of them failed.
                logs.Write("Процесс установки завершен.");
                return "Процесс установки завершен.";
                }
                catch (Exception ex)
                {
                logs.Write("Критическая ошибка: " + ex.Message);
                    return "Критическая ошибка: " + ex.Message;
                }
        }
    }
}
