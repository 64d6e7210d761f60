/*
 * Runs the SQL of the publication helpers against the fixture's database and reads back
 * pg_publication and pg_publication_tables. Each step is done twice or with repeated and absent
 * tables, and the counts and table lists show that re-running changes nothing. Run executes every
 * statement that MigrationTests.Sql collects from a helper, one by one.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.Extensions.DependencyInjection;
using PgsqlRepositories.Extensions;
using PgsqlRepositories.Persistence.DbContexts;

namespace PgsqlRepositories.Tests;

public class PublicationTests(PostgresDatabase database) : IClassFixture<PostgresDatabase>
{
    [Fact]
    public async Task PublicationHelpers_RunOnPostgres_AndRerunHarmlessly()
    {
        // The apostrophe in the name checks that the helpers quote it correctly inside the SQL.
        const string publication = "tracker's_publication";
        await using var scope = database.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<PgsqlDbContext>();

        async Task Run(Action<MigrationBuilder> helper)
        {
            foreach (string sql in MigrationTests.Sql(helper))
                await context.Database.ExecuteSqlRawAsync(sql);
        }
        // The interpolated name is sent as a query parameter, so it needs no escaping here.
        Task<List<string>> Published() => context.Database
            .SqlQuery<string>($"SELECT tablename::text AS \"Value\" FROM pg_publication_tables WHERE pubname = {publication} ORDER BY 1")
            .ToListAsync();
        Task<int> Publications() => context.Database
            .SqlQuery<int>($"SELECT count(*)::int AS \"Value\" FROM pg_publication WHERE pubname = {publication}")
            .SingleAsync();

        // Creating the publication twice still leaves exactly one publication of that name.
        await Run(b => { b.CreatePublication(publication); b.CreatePublication(publication); });
        Assert.Equal(1, await Publications());

        // The repeated table in the first call and current_accounts added a second time both leave
        // just three distinct tables, listed in name order.
        await Run(b => b.AddTablesToPublication(publication, "savings_accounts", "savings_accounts", "current_accounts"));
        await Run(b => b.AddTablesToPublication(publication, "current_accounts", "loan_accounts"));
        Assert.Equal(["current_accounts", "loan_accounts", "savings_accounts"], await Published());

        // gs2_accounts was never added, yet dropping it alongside savings_accounts does not fail.
        await Run(b => b.DropTablesFromPublication(publication, "savings_accounts", "gs2_accounts"));
        Assert.Equal(["current_accounts", "loan_accounts"], await Published());

        await Run(b => { b.DropPublication(publication); b.DropPublication(publication); });
        Assert.Equal(0, await Publications());
    }
}
