/*
 * Strips container data from one order's XML and writes the result back to FrontEntities. The XML
 * as it was before the change is kept as a timestamped file under the orderCheck\bak folder. It
 * returns the edited XML on success and the unchanged input on any failure.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace OrderCheck.Methods
{
    class fixContainers
    {
        public static string fix(string xml, string id)
        {
            string bakPath = config.appDataFolder + @"\orderCheck\bak\";
            if (!Directory.Exists(bakPath))
            {
                Directory.CreateDirectory(bakPath);
            }
            string fix = "";
            string oldString = xml.ToString();
            try
            {
                // Lazy matches remove each container element and each fractionalAmount element
                // separately, while fixedContainers blocks are collapsed to a self-closing tag
                // instead of being removed.
                xml = Regex.Replace(xml, "<container cls=\"Resto.CashServer.Data.Container\">([\\s\\S]*?)</container>", "");
                xml = Regex.Replace(xml, "<fractionalAmount>([\\s\\S]*?)</fractionalAmount>", "");
                xml = Regex.Replace(xml, "<fixedContainers>([\\s\\S]*?)</fixedContainers>", "<fixedContainers/>");
                // Captured before the quotes are doubled, so the returned text is plain XML and
                // not SQL-escaped.
                fix = xml.ToString();
                if (xml.Contains("'"))
                {
                    // Single quotes are doubled so the XML fits inside the SQL string literal.
                    xml = xml.Replace("'", "''");
                }
                SQLUsage.RunRawAndReturn("UPDATE FrontEntities SET xml = '" + xml + "' WHERE id = '" + id?.Replace("'", "''") + "'", MainWindow.SQLConnectionClass);
                MainWindow.msgBox("Done", "");
                // The file name is bak_ plus the id plus a _yyyyMMddHH_mmss stamp; it is written
                // only after the update and the message box, so an update that throws leaves no
                // backup file.
                File.WriteAllText(bakPath + "bak_"+id+ DateTime.Now.ToString("_yyyyMMddHH_mmss") +".xml", oldString);
                return fix;
            }
            catch (Exception ex)
            {
                MainWindow.msgBox("ERROR:\r" + ex.Message, "");
                return oldString;
            }
        }
    }
}
