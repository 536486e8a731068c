/*
 * Returns help-desk article links by language, using the same case-sensitive "ru"/"en" match as
 * the text lookup and "error" for any other code. Link methods exist for Fix0 to Fix4, Fix9 and
 * Fix10, but not for Fix5 to Fix8 or Fix11. In each Fix method only Russian has a link; English
 * returns an empty string. getTextUrliikoForntTools is the only method with a link in both
 * languages.
 */
namespace OrderCheck.Entity
{
    static class LocalizationUrl
    {
        /// <summary>
        /// The Russian links in the Fix methods differ from one another only in the article number
        /// inside them.
        /// </summary>
        public static string getUrlFix0(string localization)
        {
            if (localization == "ru")
            {
                return "https://ru.helpdesk.example/login/?l=partner&p=PARTNER_CODE&ReturnUrl=https%3a%2f%2fru.helpdesk.example%2farticles%2fknowledgebase%2f38&error=no";
            }
            else if (localization == "en")
            {
                // An empty string here, not "error", so this result passes a check against "error"
                // alone even though it holds no link.
                return "";
            }
            else
            {
                return "error";
            }
        }
        public static string getUrlFix1(string localization)
        {
            if (localization == "ru")
            {
                return "https://ru.helpdesk.example/login/?l=partner&p=PARTNER_CODE&ReturnUrl=https%3a%2f%2fru.helpdesk.example%2farticles%2fknowledgebase%2f155&error=no";
            }
            else if (localization == "en")
            {
                return "";
            }
            else
            {
                return "error";
            }
        }
        public static string getUrlFix2(string localization)
        {
            if (localization == "ru")
            {
                return "https://ru.helpdesk.example/login/?l=partner&p=PARTNER_CODE&ReturnUrl=https%3a%2f%2fru.helpdesk.example%2farticles%2fknowledgebase%2f156&error=no";
            }
            else if (localization == "en")
            {
                return "";
            }
            else
            {
                return "error";
            }
        }
        public static string getUrlFix3(string localization)
        {
            if (localization == "ru")
            {
                return "https://ru.helpdesk.example/login/?l=partner&p=PARTNER_CODE&ReturnUrl=https%3a%2f%2fru.helpdesk.example%2farticles%2fknowledgebase%2f198&error=no";
            }
            else if (localization == "en")
            {
                return "";
            }
            else
            {
                return "error";
            }
        }
        public static string getUrlFix4(string localization)
        {
            if (localization == "ru")
            {
                return "https://ru.helpdesk.example/login/?l=partner&p=PARTNER_CODE&ReturnUrl=https%3a%2f%2fru.helpdesk.example%2farticles%2fknowledgebase%2f503&error=no";
            }
            else if (localization == "en")
            {
                return "";
            }
            else
            {
                return "error";
            }
        }
        public static string getUrlFix9(string localization)
        {
            if (localization == "ru")
            {
                return "https://ru.helpdesk.example/login/?l=partner&p=PARTNER_CODE&ReturnUrl=https%3a%2f%2fru.helpdesk.example%2farticles%2fknowledgebase%2f387&error=no";
            }
            else if (localization == "en")
            {
                return "";
            }
            else
            {
                return "error";
            }
        }
        public static string getUrlFix10(string localization)
        {
            if (localization == "ru")
            {
                return "https://ru.helpdesk.example/login/?l=partner&p=PARTNER_CODE&ReturnUrl=https%3a%2f%2fru.helpdesk.example%2farticles%2fknowledgebase%2f496&error=no";
            }
            else if (localization == "en")
            {
                return "";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// The only entry with a link for both languages. The English literal is a separate
        /// address, not the Russian one with its language changed.
        /// </summary>
        public static string getTextUrliikoForntTools(string localization)
        {
            if (localization == "ru")
            {
                return "https://ru.helpdesk.example/login/?l=partner&p=PARTNER_CODE&ReturnUrl=https%3a%2f%2fru.helpdesk.example%2farticles%2fknowledgebase%2f543&error=no";
            }
            else if (localization == "en")
            {
                return "https://en.helpdesk.example/login/?l=partner&p=PARTNER_CODE&ReturnUrl=https%3a%2f%2fen.helpdesk.example%2farticles%2fknowledge-base%2f543&error=no";
            }
            else
            {
                return "error";
            }
        }
    }
}
