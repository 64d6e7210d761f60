/*
 * Shared names for PostgreSQL migrations: two extension names, one publication name, and two word
 * sets used when building identifiers.
 */
namespace PgsqlRepositories.Constants
{
    public static class PgsqlMigrationConstants
    {
        public const string TimescaleDbExtensionName = "timescaledb";
        public const string UuidGeneratorExtensionName = "uuid-ossp";
        public const string ChangeTrackerPublicationName = "data_change_tracker_publication";

        // Acronyms that should be handled as complete words
        public static readonly HashSet<string> Acronyms = new()
        {
            "ID", "IP", "URL", "HTTP", "HTTPS", "GUID", "DB", "SQL", "UTC", "API", "OAuth"
        };
        /// <summary>
        /// Uses the default string comparer, so membership is case-sensitive; a lookup must pass
        /// lowercase text, since "User" does not match "user".
        /// </summary>
        public static readonly HashSet<string> PostgresReservedWords = new HashSet<string>
        {
            // Common problematic identifiers
            "user", "order", "select", "table", "group", "limit", "where",
            "role", "key", "index", "constraint", "primary", "foreign",
            "references", "default", "check"
        };
    }

}
