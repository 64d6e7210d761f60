/*
 * Emits TimescaleDB SQL from EF Core migrations to turn a table into a hypertable, enable
 * compression, add and remove compression and retention policies, drop chunks and turn a
 * hypertable back into a plain table. Each method builds SQL text and passes it to
 * migrationBuilder.Sql. Values go in as literals escaped by EscapeLiteral, while table names in
 * ALTER, CREATE and DROP statements are double-quoted and must match the stored case exactly. Call
 * CreateHypertable before EnableCompression, and enable compression before AddCompressionPolicy.
 * The Remove methods check timescaledb_information first, so they do nothing when no policy
 * exists.
 */
namespace PgsqlRepositories.Extensions;

using Microsoft.EntityFrameworkCore.Migrations;

public static class PgsqlTimescaleDbMigrationBuilderExtensions
{
    public static void CreateHypertable(this MigrationBuilder migrationBuilder, string tableName, string timeColumn, string? partitionColumn = null, string? chunkTimeInterval = null, bool ifNotExists = true, bool migrateData = false)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(tableName);
        ArgumentException.ThrowIfNullOrWhiteSpace(timeColumn);

        // Positional arguments come first, then named ones; e.g. ("metrics", "time",
        // chunkTimeInterval: "1 day") gives create_hypertable('metrics', 'time',
        // chunk_time_interval => INTERVAL '1 day', if_not_exists => TRUE, migrate_data => FALSE).
        var parameters = new List<string>
            {
                $"'{EscapeLiteral(tableName)}'",
                $"'{EscapeLiteral(timeColumn)}'"
            };

        if (!string.IsNullOrWhiteSpace(chunkTimeInterval))
        {
            parameters.Add($"chunk_time_interval => INTERVAL '{EscapeLiteral(chunkTimeInterval)}'");
        }

        if (!string.IsNullOrWhiteSpace(partitionColumn))
        {
            parameters.Add($"partitioning_column => '{EscapeLiteral(partitionColumn)}'");
            // A partitioning column always comes with a fixed partition count of 16.
            parameters.Add("number_partitions => 16");
        }

        // bool.ToString gives "True" or "False", which is upper-cased to SQL TRUE or FALSE.
        parameters.Add($"if_not_exists => {ifNotExists.ToString().ToUpperInvariant()}");

        // TimescaleDB rejects a table that already holds rows unless migrate_data is TRUE.
        parameters.Add($"migrate_data => {migrateData.ToString().ToUpperInvariant()}");

        var sql = $@"
                SELECT create_hypertable({string.Join(", ", parameters)});
            ";

        migrationBuilder.Sql(sql);
    }

    public static void EnableCompression(this MigrationBuilder migrationBuilder, string tableName, string segmentBy)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(tableName);
        ArgumentException.ThrowIfNullOrWhiteSpace(segmentBy);

        // The table is quoted as an identifier, while the segment-by column list goes in as a
        // string literal.
        var sql = $@"
                ALTER TABLE ""{EscapeIdentifier(tableName)}""
                SET (
                    timescaledb.compress,
                    timescaledb.compress_segmentby = '{EscapeLiteral(segmentBy)}'
                );
            ";

        migrationBuilder.Sql(sql);
    }

    public static void AddCompressionPolicy(this MigrationBuilder migrationBuilder, string tableName, string interval)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(tableName);
        ArgumentException.ThrowIfNullOrWhiteSpace(interval);

        // Adds a background job that compresses chunks once their data is older than the interval,
        // e.g. '7 days'.
        var sql = $@"
                SELECT add_compression_policy('{EscapeLiteral(tableName)}', INTERVAL '{EscapeLiteral(interval)}');
            ";

        migrationBuilder.Sql(sql);
    }

    public static void AddRetentionPolicy(this MigrationBuilder migrationBuilder, string tableName, string interval)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(tableName);
        ArgumentException.ThrowIfNullOrWhiteSpace(interval);

        // Adds a job that drops chunks whose data is older than the interval.
        var sql = $@"
                SELECT add_retention_policy('{EscapeLiteral(tableName)}', INTERVAL '{EscapeLiteral(interval)}');
            ";

        migrationBuilder.Sql(sql);
    }

    public static void RemoveCompressionPolicy(this MigrationBuilder migrationBuilder, string tableName)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(tableName);

        var sql = $@"
                DO $$
                BEGIN
                    IF EXISTS (
                        SELECT 1 
                        FROM timescaledb_information.jobs
                        WHERE hypertable_name = '{EscapeLiteral(tableName)}' 
                        AND proc_name = 'policy_compression'
                    ) THEN
                        PERFORM remove_compression_policy('{EscapeLiteral(tableName)}');
                    END IF;
                END$$;
            ";

        migrationBuilder.Sql(sql);
    }

    public static void RemoveRetentionPolicy(this MigrationBuilder migrationBuilder, string tableName)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(tableName);

        var sql = $@"
                DO $$
                BEGIN
                    IF EXISTS (
                        SELECT 1
                        FROM timescaledb_information.jobs
                        WHERE hypertable_name = '{EscapeLiteral(tableName)}'
                        AND proc_name = 'policy_retention'
                    ) THEN
                        PERFORM remove_retention_policy('{EscapeLiteral(tableName)}');
                    END IF;
                END$$;
            ";

        migrationBuilder.Sql(sql);
    }

    public static void RemoveChunks(this MigrationBuilder migrationBuilder, string tableName)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(tableName);

        // An interval of zero drops every chunk whose data is entirely older than the current
        // time.
        var sql = $@"
                SELECT drop_chunks('{EscapeLiteral(tableName)}', INTERVAL '0 days');
            ";

        migrationBuilder.Sql(sql);
    }

    public static void DetachHyperTable(this MigrationBuilder migrationBuilder, string tableName, bool detachHypertable = true)
    {
        // False returns at once, so SQL is emitted only for the default true.
        if (!detachHypertable)
        {
            return;
        }

        // Copies the rows into a plain table named tableName plus "_temp", drops the hypertable
        // with CASCADE, which also drops dependent objects, and renames the copy back; CREATE
        // TABLE AS carries over no keys, indexes or defaults.
        var sql = $@"
                DO $$
                BEGIN
                    IF EXISTS (
                        SELECT 1
                        FROM timescaledb_information.hypertables
                        WHERE hypertable_name = '{EscapeLiteral(tableName)}'
                    ) THEN
                        CREATE TABLE ""{EscapeIdentifier(tableName + "_temp")}"" AS SELECT * FROM ""{EscapeIdentifier(tableName)}"";
                        DROP TABLE IF EXISTS ""{EscapeIdentifier(tableName)}"" CASCADE;
                        ALTER TABLE ""{EscapeIdentifier(tableName + "_temp")}"" RENAME TO ""{EscapeIdentifier(tableName)}"";
                    END IF;
                END$$;
            ";

        migrationBuilder.Sql(sql);
    }

    private static string? EscapeLiteral(string? value)
    {
        return value?.Replace("'", "''");
    }

    private static string? EscapeIdentifier(string? value)
    {
        return value?.Replace("\"", "\"\"");
    }
}
