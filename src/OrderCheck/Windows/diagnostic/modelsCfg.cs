/*
 * Data shapes for a plugin's configuration and for the status and replication replies read
 * alongside it, imported with Newtonsoft.Json. There are two parallel sets of configuration types,
 * one headed by pluginConfig and one by pluginJson. Their CDN and online parts match, but they
 * differ in the offline service and the last section. None of the types holds logic, and no JSON
 * attributes are used, so property names must match the JSON keys; Newtonsoft's default matching
 * ignores case.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace OrderCheck.Windows.diagnostic
{
    internal class omScripts
    {
    }
    public class pluginConfig
    {
        /// <summary>
        /// Typed as object, so Newtonsoft keeps whatever JSON it finds here as a token rather than
        /// a fixed shape.
        /// </summary>
        public object GisMtTokens { get; set; }
        public CdnServiceConfig CdnServiceConfig { get; set; }
        public OnlineCheckServiceConfig OnlineCheckServiceConfig { get; set; }
        public OfflineCheckServiceConfig OfflineCheckServiceConfig { get; set; }
        public PluginSettingsConfig PluginSettingsConfig { get; set; }
    }
    /// <summary>
    /// Pairs a parsed pluginConfig with token and connection values flattened into key–value pairs,
    /// for example for display in a table.
    /// </summary>
    public class pluginConfigReaded
    {
        public pluginConfig pluginConfig { get; set; }
        public List<KeyValuePair<string,string>> GisMtTokens { get; set; }
        public List<KeyValuePair<string, string>> ConnectionSettings { get; set; }
    }

        public class CdnServiceConfig
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public string InfoListMethod { get; set; }
        public string HealthCheckMethod { get; set; }
        public int InfoListRetryPeriod { get; set; }
        public int RefreshPeriod { get; set; }
        public int UnavailabilityPeriod { get; set; }
    }

    public class OnlineCheckServiceConfig
    {
        public int Port { get; set; }
        public string CodesCheckMethod { get; set; }
        public int TotalTimeout { get; set; }
    }

    public class ConnectionSettings
    {
        public string Host { get; set; }
        public int Port { get; set; }
    }

    /// <summary>
    /// ConnectionSettings is typed as object, so it is not bound to the ConnectionSettings class
    /// above; it holds whatever JSON token appears there.
    /// </summary>
    public class OfflineCheckServiceConfig
    {
        public object ConnectionSettings { get; set; }
        public string Path { get; set; }
    }

    public class PluginSettingsConfig
    {
        public int ExpiredDaysLimit { get; set; }
        public bool EnabledPluginForDeliveryOrders { get; set; }
    }




    /// <summary>
    /// Second configuration shape. In this one, the offline service holds Host and Port directly,
    /// and the last section is a storage section in place of plugin settings.
    /// </summary>
    public class pluginJson
    {
        public object GisMtTokens { get; set; }
        public Cdnserviceconfig CdnServiceConfig { get; set; }
        public Onlinecheckserviceconfig OnlineCheckServiceConfig { get; set; }
        public Offlinecheckserviceconfig OfflineCheckServiceConfig { get; set; }
        public Storageserviceconfig StorageServiceConfig { get; set; }
    }

    public class Cdnserviceconfig
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public string InfoListMethod { get; set; }
        public string HealthCheckMethod { get; set; }
        public int InfoListRetryPeriod { get; set; }
        public int RefreshPeriod { get; set; }
        public int UnavailabilityPeriod { get; set; }
    }

    public class Onlinecheckserviceconfig
    {
        public int Port { get; set; }
        public string CodesCheckMethod { get; set; }
        public int TotalTimeout { get; set; }
    }

    /// <summary>
    /// Flat form of the offline service, with host and port beside the path instead of inside a
    /// nested settings object.
    /// </summary>
    public class Offlinecheckserviceconfig
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public string Path { get; set; }
    }

    public class Storageserviceconfig
    {
        public int ExpiredDaysLimit { get; set; }
    }

    /// <summary>The body of the module's init request: {"token": …}.</summary>
    public class q<T>
    {
        /// <summary>
        /// The only constructor takes the token, so every instance is created with its value, and
        /// the generic type lets the token be any JSON-serializable value.
        /// </summary>
        public T token { get; set; }
        public q(T token) { this.token = token; }
    }

    /// <summary>
    /// Version and status reply; respJson2 has the same fields except description.
    /// </summary>
    public class respJson
    {
        public string version { get; set; }
        public string status { get; set; }
        public string dbVersion { get; set; }
        public string description { get; set; }
    }

    public class respJson2
    {
        public string version { get; set; }
        public string status { get; set; }
        public string dbVersion { get; set; }
    }

    /// <summary>
    /// Replication state in three sections that share one shape but are kept as separate types.
    /// </summary>
    public class Replicationstatus
    {
        public Cis cis { get; set; }
        public Blocked_Gtin blocked_gtin { get; set; }
        public Blocked_Cis blocked_cis { get; set; }
    }

    public class Cis
    {
        /// <summary>
        /// The lag and document counts are strings, so any comparison or arithmetic needs them
        /// parsed first.
        /// </summary>
        public string timeLag { get; set; }
        public string serverDocCount { get; set; }
        public string localDocCount { get; set; }
    }

    public class Blocked_Gtin
    {
        public string timeLag { get; set; }
        public string serverDocCount { get; set; }
        public string localDocCount { get; set; }
    }

    public class Blocked_Cis
    {
        public string timeLag { get; set; }
        public string serverDocCount { get; set; }
        public string localDocCount { get; set; }
    }
}
