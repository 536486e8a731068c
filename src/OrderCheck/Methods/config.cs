/*
 * Loads and saves the tool's settings as JSON in an orderCheck folder under the roaming
 * application data directory, keeping them in static properties that other code reads. readConfig
 * fills chosenLang, savedScripts, frontPath and uid from the file and sets the UI language through
 * VM._dataContext. It fills missing values with defaults and writes them back through saveConig.
 * getLocation supplies the default front path by probing the two Program Files folders for the
 * executable. saveConig rebuilds the whole file from the current static values, so those statics
 * must be set before it is called.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using static OrderCheck.MainWindow;

namespace OrderCheck.Methods
{
    public class config
    {
        /// <summary>
        /// Roaming application-data directory; config.json and the bak folder used by fixContainers
        /// both live under its orderCheck subfolder.
        /// </summary>
        public static string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        public static string chosenLang { get; set; }
        public static List<sqlSavedScripts> savedScripts { get; set; }
        public static string frontPath { get; set; }
        public static string uid { get; set; }
        /// <summary>
        /// Shape of config.json: lang is stored under that name but held in chosenLang, and the
        /// other three properties map one to one to the statics above.
        /// </summary>
        public class configJson
        {
            public string lang { get; set; }
            public List<sqlSavedScripts> savedScripts { get; set; }
            public string frontPath { get; set; }
            public string uid { get; set; }
        }

        public static void readConfig()
        {
            try
            {
                string appDataPath;
                string configFilePath;
                // The path ends in a backslash so the file name can be appended directly.
                appDataPath = appDataFolder + @"\orderCheck\";
                configFilePath = appDataPath + "config.json";
                if (!Directory.Exists(appDataPath))
                {
                    Directory.CreateDirectory(appDataPath);
                }

                // ProgramW6432 names the 64-bit Program Files folder; getLocation probes it before
                // the x86 folder.
                string programFiles = Environment.ExpandEnvironmentVariables("%ProgramW6432%");
                string programFilesX86 = Environment.ExpandEnvironmentVariables("%ProgramFiles(x86)%");

                string braratroPath = "\\braratro\\braratroRMS\\Front.Net\\";
                string braratroExe = "braratroFront.Net.exe";

                if (File.Exists(configFilePath))
                {
                    string configFile = File.ReadAllText(configFilePath);
                    configJson cfg = JsonConvert.DeserializeObject<configJson>(configFile);
                    chosenLang = cfg.lang;
                    savedScripts = cfg.savedScripts;
                    // Only "en" and "ru" are accepted; any other value, including a missing lang,
                    // is replaced with "en" and written back.
                    if (chosenLang == "en")
                    {
                        VM._dataContext.lang = language.EN_us.lang();
                    }
                    else if (chosenLang == "ru")
                    {
                        VM._dataContext.lang = language.RU_ru.lang();
                    }
                    else
                    {
                        chosenLang = "en";
                        VM._dataContext.lang = language.EN_us.lang();
                        saveConig();
                    }

                    try
                    {
                        // An empty saved path triggers detection; when the executable is not found
                        // in either Program Files folder, the 64-bit folder path is stored anyway,
                        // so later runs skip detection.
                        if (string.IsNullOrEmpty(cfg.frontPath))
                        {
                            string location = getLocation(programFiles, programFilesX86, braratroPath, braratroExe);
                            if (string.IsNullOrEmpty(location))
                            {
                                cfg.frontPath = programFiles + braratroPath;
                            }
                            else
                            {
                                cfg.frontPath = location;
                            }
                            // uid is filled here as well, so the single saveConig below writes
                            // both new values.
                            if (string.IsNullOrEmpty(cfg.uid))
                            {
                                cfg.uid = metric.GetMachineGuid();
                            }
                            uid = cfg.uid;
                            frontPath = cfg.frontPath;
                            saveConig();
                        }
                        else
                        {
                            frontPath = cfg.frontPath;
                        }
                    }
                    catch
                    {
                        // Any failure while resolving the path falls back to the 64-bit Program
                        // Files location without saving it.
                        frontPath = programFiles + braratroPath;
                    }
                    // Covers the case where frontPath was already stored but uid was not; the
                    // machine GUID is generated once and then persisted.
                    if (string.IsNullOrEmpty(cfg.uid))
                    {
                        cfg.uid = metric.GetMachineGuid();
                        saveConig();
                    }
                    uid = cfg.uid;
                }
                else
                {
                    // First run with no file: defaults are built and saved, so the next start
                    // takes the file branch.
                    chosenLang = "en";
                    VM._dataContext.lang = language.EN_us.lang();
                    // getLocation returns null when nothing is found, so ?? supplies the 64-bit
                    // default.
                    frontPath = getLocation(programFiles, programFilesX86, braratroPath, braratroExe) ?? programFiles + braratroPath;
                    uid = metric.GetMachineGuid();
                    saveConig();
                }
            }
            catch
            {
                // If reading or parsing fails, only the language is reset; frontPath and uid keep
                // their current values, and those are what the save writes.
                chosenLang = "en";
                VM._dataContext.lang = language.EN_us.lang();
                saveConig();
            }
        }

        /// <summary>
        /// Returns the folder, not the exe path, with its trailing separator, from the first of the
        /// 64-bit and then 32-bit Program Files folders that contains braratroExe; it logs and
        /// returns null if neither does.
        /// </summary>
        public static string getLocation(string programFiles, string programFilesX86, string braratroPath, string braratroExe)
        {
            if (File.Exists(programFiles + braratroPath + braratroExe))
            {
                return programFiles + braratroPath;
            }
            else if (File.Exists(programFilesX86 + braratroPath + braratroExe))
            {
                return programFilesX86 + braratroPath;
            }
            else
            {
                logs.Write("braratroFront не установлен. Используйте утилиту на ПК с установленным braratroFront.", "");
                return null;
            }
        }

        /// <summary>
        /// Writes all four statics, overwriting any existing config.json; errors go to the console
        /// only, so callers are not told when saving fails.
        /// </summary>
        public static void saveConig()
        {
            try
            {

                string appDataPath;
                string configFilePath;
                appDataPath = appDataFolder + @"\orderCheck\";
                configFilePath = appDataPath + "config.json";
                if (!Directory.Exists(appDataPath))
                {
                    Directory.CreateDirectory(appDataPath);
                }
                configJson conf = new configJson()
                {
                    lang = chosenLang,
                    savedScripts = savedScripts,
                    frontPath = frontPath,
                    uid = uid
                };
                var output = JsonConvert.SerializeObject(conf);
                File.WriteAllText(configFilePath, output);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\r" + ex.StackTrace);
            }
        }
    }
}
