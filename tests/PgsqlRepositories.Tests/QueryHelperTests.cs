/*
 * Integration tests of OrderByDynamic and ToPaginatedResultAsync on the fixture's database. Seed
 * saves count savings accounts, numbered prefix01 and up with balances 1 to count, and returns a
 * no-tracking query filtered by that prefix. Each test therefore sees only its own rows in the
 * database it shares with the other test.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using PgsqlRepositories.Contracts.UnitOfWork;
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.Extensions;
using PgsqlRepositories.Persistence.DbContexts;

namespace PgsqlRepositories.Tests;

public class QueryHelperTests(PostgresDatabase database) : IClassFixture<PostgresDatabase>
{
    private async Task<IQueryable<SavingsAccount>> Seed(AsyncServiceScope scope, string prefix, int count)
    {
        var repository = scope.ServiceProvider.GetRequiredService<IPgsqlUnitOfWork>().Repository<SavingsAccount>();
        // The two-digit index keeps text order equal to numeric order: QP-09 sorts before QP-10,
        // where 9 would not sort before 10.
        await repository.InsertRange([.. Enumerable.Range(1, count).Select(i => PostgresDatabase.Savings($"{prefix}{i:00}", i))]);
        await repository.SaveAsync();
        return scope.ServiceProvider.GetRequiredService<PgsqlDbContext>().Set<SavingsAccount>().AsNoTracking().Where(a => a.AccountNumber.StartsWith(prefix));
    }

    [Fact]
    public async Task OrderByDynamic_SortsInSqlByName_AndRefusesAnUnknownProperty()
    {
        await using var scope = database.CreateScope();
        var accounts = await Seed(scope, "QO-", 3);

        // Ascending is the default when descending is not given.
        Assert.Equal([1m, 2m, 3m], await accounts.OrderByDynamic(nameof(SavingsAccount.Balance)).Select(a => a.Balance).ToListAsync());
        Assert.Equal(["QO-03", "QO-02", "QO-01"], await accounts.OrderByDynamic(nameof(SavingsAccount.AccountNumber), descending: true).Select(a => a.AccountNumber).ToListAsync());
        // The unknown name throws while the query is being composed, before anything runs.
        Assert.Throws<ArgumentException>(() => accounts.OrderByDynamic("NoSuchProperty"));
    }

    [Fact]
    public async Task ToPaginatedResultAsync_CountsPages_AndNormalisesItsInputs()
    {
        await using var scope = database.CreateScope();
        // A fixed order makes the contents of each page predictable.
        var accounts = (await Seed(scope, "QP-", 25)).OrderByDynamic(nameof(SavingsAccount.AccountNumber));

        var first = await accounts.ToPaginatedResultAsync(1, 10);
        // With 25 rows at 10 per page there are 3 pages, and the first page has a next page but no
        // previous one.
        Assert.Equal((10, 25, 3, true, false), (first.Records.Count, first.PaginationMetadata.TotalCount, first.PaginationMetadata.TotalPages, first.PaginationMetadata.HasNextPage, first.PaginationMetadata.HasPreviousPage));
        var last = await accounts.ToPaginatedResultAsync(3, 10);
        // Page 3 skips 20 rows and holds the remaining 5.
        Assert.Equal(["QP-21", "QP-22", "QP-23", "QP-24", "QP-25"], last.Records.Select(a => a.AccountNumber));
        Assert.Equal((false, true), (last.PaginationMetadata.HasNextPage, last.PaginationMetadata.HasPreviousPage));

        // A page number of 0 becomes 1 and a page size of 0 becomes 10.
        var defaults = await accounts.ToPaginatedResultAsync(0, 0);
        Assert.Equal((1, 10, "QP-01"), (defaults.PaginationMetadata.PageNumber, defaults.PaginationMetadata.PageSize, defaults.Records[0].AccountNumber));
        // The requested size of 20 is capped at 5, so page 2 skips 5 rows and starts at QP-06.
        var capped = await accounts.ToPaginatedResultAsync(2, 20, maxPageSize: 5);
        Assert.Equal((5, 5, "QP-06"), (capped.PaginationMetadata.PageSize, capped.Records.Count, capped.Records[0].AccountNumber));
        // With no maxPageSize given, a size of 150 is still cut to 100.
        Assert.Equal(100, (await accounts.ToPaginatedResultAsync(1, 150)).PaginationMetadata.PageSize);

        // A page past the end comes back empty, and the metadata still reports 3 pages.
        var beyond = await accounts.ToPaginatedResultAsync(4, 10);
        Assert.Empty(beyond.Records);
        Assert.Equal(3, beyond.PaginationMetadata.TotalPages);
    }
}
