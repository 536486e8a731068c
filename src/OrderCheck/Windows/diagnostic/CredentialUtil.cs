/*
 * Reads, saves and deletes a username and password stored under a target name through the
 * CredentialManagement library's Credential type. Each call builds a fresh Credential with only
 * the target set, plus the values when saving, so no state is shared between calls.
 */
using System.Windows.Controls;
using System.Windows;
using CredentialManagement;

namespace OrderCheck.Windows.diagnostic
{
    public static class CredentialUtil
    {
        public static UserPass GetCredential(string target)
        {
            var credential = new Credential { Target = target };
            if (credential.Load())
            {
                return new UserPass { Username = credential.Username, Password = credential.Password };
            }
            // A target with no stored entry, or one whose Load returns false, yields null rather
            // than an empty UserPass, so callers must check for null before reading the fields.
            return null;
        }

        /// <summary>
        /// The return value is the library's Save result, so false means nothing was stored under
        /// this target.
        /// </summary>
        public static bool SetCredentials(string target, string username, string password, PersistanceType persistenceType)
        {
            var credential = new Credential
            {
                Target = target,
                Username = username,
                Password = password,
                PersistanceType = persistenceType
            };
            return credential.Save();
        }

        public static bool RemoveCredentials(string target)
        {
            var credential = new Credential { Target = target };
            return credential.Delete();
        }
    }

    public class UserPass
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
