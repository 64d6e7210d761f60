using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.Extensions.DependencyInjection;
using PgsqlRepositories.Persistence.DbContexts;

namespace PgsqlRepositories.Tests;

public class MigrationTests
{
    [Fact]
    public async Task Migrator_ScriptsTheFourMigrationsInIdOrder_WithoutADatabase()
    {
        await using var services = PostgresDatabase.BuildServices("Host=127.0.0.1;Port=1;Database=never_connected");
        await using var scope = services.CreateAsyncScope();
        var context = scope.ServiceProvider.GetRequiredService<PgsqlDbContext>();

        Assert.Equal(
            ["20251026152016_RenameAndCreateLedgerTable", "20260818084648_AddGs2AccountLedger",
             "20260825101605_AddGs3AccountLedger", "20260902222016_AddFuneralContributionBalancePolicy"],
            context.Database.GetMigrations());

        string script = context.GetService<IMigrator>().GenerateScript();
        int[] order = context.Database.GetMigrations().Select(id => script.IndexOf($"'{id}'", StringComparison.Ordinal)).ToArray();
        Assert.All(order, position => Assert.True(position >= 0));
        Assert.Equal(order.Order(), order);
        Assert.Contains("SELECT create_hypertable('gs2_account_ledgers', 'create_date'", script);
        Assert.Contains("SELECT create_hypertable('gs3_account_ledgers', 'create_date'", script);
        Assert.Contains("ALTER TABLE transaction_records ADD balance_policy integer NOT NULL DEFAULT 0;", script);
        Assert.Contains("ALTER TABLE transaction_records ADD failure_code integer NOT NULL DEFAULT 0;", script);
    }
}
