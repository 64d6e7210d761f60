/*
 * Checks the migrations and the MigrationBuilder helpers without ever connecting to a server. The
 * first test lists the migrations, generates the full script offline, and checks that their ids
 * appear in id order along with the specific SQL the later migrations add. Sql runs one helper on
 * a fresh MigrationBuilder and returns the text of each operation it adds. The helper tests
 * compare that text, and PublicationTests also runs it against a real database.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.Extensions.DependencyInjection;
using PgsqlRepositories.Extensions;
using PgsqlRepositories.Persistence.DbContexts;
using System.Text.RegularExpressions;

namespace PgsqlRepositories.Tests;

public class MigrationTests
{
    [Fact]
    public async Task Migrator_ScriptsTheFourMigrationsInIdOrder_WithoutADatabase()
    {
        // Port 1 and this database name are never reached, because GetMigrations and
        // GenerateScript work from the assembly and the model alone.
        await using var services = PostgresDatabase.BuildServices("Host=127.0.0.1;Port=1;Database=never_connected");
        await using var scope = services.CreateAsyncScope();
        var context = scope.ServiceProvider.GetRequiredService<PgsqlDbContext>();

        Assert.Equal(
            ["20251026152016_RenameAndCreateLedgerTable", "20260818084648_AddGs2AccountLedger",
             "20260825101605_AddGs3AccountLedger", "20260902222016_AddFuneralContributionBalancePolicy"],
            context.Database.GetMigrations());

        string script = context.GetService<IMigrator>().GenerateScript();
        // Each migration id appears quoted in the script, so its IndexOf gives where that
        // migration's part of the script stands. A value of -1 means the id is absent.
        int[] order = context.Database.GetMigrations().Select(id => script.IndexOf($"'{id}'", StringComparison.Ordinal)).ToArray();
        Assert.All(order, position => Assert.True(position >= 0));
        // The positions equal their own sorted copy only when they rise. For example, positions
        // 50, 10, 90, 120 would fail this check.
        Assert.Equal(order.Order(), order);
        Assert.Contains("SELECT create_hypertable('gs2_account_ledgers', 'create_date'", script);
        // The lazy match with Singleline captures just the gs2 CREATE TABLE statement, spanning
        // lines up to its first ");". The column check is then confined to that table.
        Assert.Contains("account_id uuid NOT NULL", Regex.Match(script, @"CREATE TABLE gs2_account_ledgers \(.*?\);", RegexOptions.Singleline).Value);
        Assert.DoesNotContain("time zone 'utc'", script);
        Assert.Contains("SELECT create_hypertable('gs3_account_ledgers', 'create_date'", script);
        Assert.Contains("ALTER TABLE transaction_records ADD balance_policy integer NOT NULL DEFAULT 0;", script);
        Assert.Contains("ALTER TABLE transaction_records ADD failure_code integer NOT NULL DEFAULT 0;", script);
    }

    /// <summary>The SQL of each operation the helper adds, its whitespace folded to single spaces.</summary>
    internal static string[] Sql(Action<MigrationBuilder> helper)
    {
        // The builder is given the Npgsql provider name as its active provider, as it would be in
        // a real migration.
        var builder = new MigrationBuilder("Npgsql.EntityFrameworkCore.PostgreSQL");
        helper(builder);
        // IsType fails the test if a helper adds anything other than a raw SQL operation. Folding
        // the whitespace lets the expected SQL be written on one line whatever line breaks the
        // helper uses.
        return [.. builder.Operations.Select(operation => Regex.Replace(Assert.IsType<SqlOperation>(operation).Sql, @"\s+", " ").Trim())];
    }

    [Fact]
    public void TimescaleDbHelpers_BuildTheirSql_WithEscapedNames()
    {
        // With only a table and a time column, the defaults are if_not_exists TRUE and
        // migrate_data FALSE, and the optional interval and partition clauses are left out.
        Assert.Equal(["SELECT create_hypertable('ledgers', 'create_date', if_not_exists => TRUE, migrate_data => FALSE);"],
            Sql(b => b.CreateHypertable("ledgers", "create_date")));
        // A single quote in the table name is doubled inside the SQL string literal. The third
        // argument becomes partitioning_column and the fourth becomes chunk_time_interval.
        Assert.Equal(["SELECT create_hypertable('led''gers', 'create_date', chunk_time_interval => INTERVAL '7 days', partitioning_column => 'account_id', number_partitions => 16, if_not_exists => FALSE, migrate_data => TRUE);"],
            Sql(b => b.CreateHypertable("led'gers", "create_date", "account_id", "7 days", ifNotExists: false, migrateData: true)));
        // Here the table is a quoted identifier, so an embedded double quote is doubled instead.
        Assert.Equal(["ALTER TABLE \"led\"\"gers\" SET ( timescaledb.compress, timescaledb.compress_segmentby = 'account_id' );"],
            Sql(b => b.EnableCompression("led\"gers", "account_id")));
        Assert.Equal(["SELECT add_compression_policy('ledgers', INTERVAL '30 days');", "SELECT add_retention_policy('ledgers', INTERVAL '5 years');", "SELECT drop_chunks('ledgers', INTERVAL '0 days');"],
            Sql(b => { b.AddCompressionPolicy("ledgers", "30 days"); b.AddRetentionPolicy("ledgers", "5 years"); b.RemoveChunks("ledgers"); }));

        // Each removal wraps its call in an existence check against the hypertable's policy job,
        // so it is only performed when such a policy exists.
        string[] removals = Sql(b => { b.RemoveCompressionPolicy("led'gers"); b.RemoveRetentionPolicy("led'gers"); });
        Assert.Contains("WHERE hypertable_name = 'led''gers' AND proc_name = 'policy_compression' ) THEN PERFORM remove_compression_policy('led''gers');", removals[0]);
        Assert.Contains("WHERE hypertable_name = 'led''gers' AND proc_name = 'policy_retention' ) THEN PERFORM remove_retention_policy('led''gers');", removals[1]);

        // Whitespace-only and empty names throw while the SQL is being built, before any database
        // is involved.
        Assert.Throws<ArgumentException>(() => Sql(b => b.CreateHypertable(" ", "create_date")));
        Assert.Throws<ArgumentException>(() => Sql(b => b.RemoveChunks("")));
    }

    [Fact]
    public void DetachHyperTable_CopiesDropsAndRenamesByDefault_AndDoesNothingWhenFalse()
    {
        // By default the table is copied to t_temp, dropped with CASCADE, and the copy renamed
        // back, all guarded by the hypertable check. Passing false adds no operation at all.
        string detach = Assert.Single(Sql(b => b.DetachHyperTable("t")));
        Assert.Contains("WHERE hypertable_name = 't' ) THEN CREATE TABLE \"t_temp\" AS SELECT * FROM \"t\"; DROP TABLE IF EXISTS \"t\" CASCADE; ALTER TABLE \"t_temp\" RENAME TO \"t\"; END IF;", detach);
        Assert.Empty(Sql(b => b.DetachHyperTable("t", false)));
    }
}
