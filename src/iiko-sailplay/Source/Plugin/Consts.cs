/*
 * Compile-time constants read at plugin startup, used for the license attribute, the Sentry sink
 * settings and the properties the logger attaches to every event.
 */
namespace Plugin
{
    public static class Consts
    {
        public const int PluginLicenseModuleId = 21016318;

        public const string SentryDsn = "https://00000000000000000000000000000000@sentry.example/15";

        public const string ElkUrl = "https://logs.example";

        /// <summary>
        /// Also sent to Sentry as the release value.
        /// </summary>
        public const string ReleaseVersion = "10.12.36";

        public const string ReleaseType = "official";

        public const string ProjectName = "iiko-sailplay";

        public const string SourceName = "plugin";

        public const string PluginName = "Plugin.SailPlayPlugin";
    }
}
