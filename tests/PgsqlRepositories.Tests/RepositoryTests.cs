/*
 * Exercises the generic savings-account repository against a shared PostgreSQL fixture, covering
 * soft-delete filtering, projection, paging, tracking, insert stamping, updates and deletes. Each
 * test seeds rows under its own account-number prefix, so tests sharing the database can filter to
 * their own rows. Pending writes are checked by reading from a fresh scope, which sees only saved
 * data.
 */
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using PgsqlRepositories.Contracts.Repositories;
using PgsqlRepositories.Contracts.UnitOfWork;
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.Persistence.DbContexts;

namespace PgsqlRepositories.Tests;

public class RepositoryTests(PostgresDatabase database) : IClassFixture<PostgresDatabase>
{
    /// <summary>
    /// Runs one call in a new scope that is disposed afterward, so reads return only what has been
    /// saved and not what is pending in the caller's scope.
    /// </summary>
    private async Task<T> InScope<T>(Func<IPgsqlGenericRepository<SavingsAccount>, Task<T>> read)
    {
        await using var scope = database.CreateScope();
        return await read(scope.ServiceProvider.GetRequiredService<IPgsqlUnitOfWork>().Repository<SavingsAccount>());
    }

    /// <summary>
    /// Includes soft-deleted rows, so the counts reflect rows that are physically present.
    /// </summary>
    private Task<List<string>> NumbersInDatabase(string prefix) =>
        InScope(r => r.GetItemsAsync(a => a.AccountNumber.StartsWith(prefix), a => a.AccountNumber, includeDeleted: true));

    [Fact]
    public async Task Reads_SkipSoftDeletedRows_UnlessIncludeDeleted()
    {
        var deleted = PostgresDatabase.Savings("RD-gone");
        deleted.IsDeleted = true;
        // Both rows are saved in a separate scope. The lambda returns 0 only because InScope needs
        // a result.
        await InScope(async r => { r.Insert(PostgresDatabase.Savings("RD-live")); r.Insert(deleted); await r.SaveAsync(); return 0; });
        Guid deletedId = deleted.Id;

        await using var readScope = database.CreateScope();
        var repository = readScope.ServiceProvider.GetRequiredService<IPgsqlUnitOfWork>().Repository<SavingsAccount>();
        Expression<Func<SavingsAccount, bool>> mine = a => a.AccountNumber.StartsWith("RD-");
        // Every read method is checked both ways. Without includeDeleted only RD-live is visible
        // (count 1, deleted id not found). With it both rows count (2) and the deleted id is
        // found.
        foreach (bool includeDeleted in new[] { false, true })
        {
            int expected = includeDeleted ? 2 : 1;
            // GetAllAsync returns savings rows from every test, so the count is narrowed to this
            // prefix in memory.
            Assert.Equal(expected, (await repository.GetAllAsync<SavingsAccount>(includeDeleted: includeDeleted)).Count(a => a.AccountNumber.StartsWith("RD-")));
            Assert.Equal(includeDeleted, await repository.GetByIdAsync<SavingsAccount>(deletedId, includeDeleted: includeDeleted) is not null);
            Assert.Equal(includeDeleted, await repository.GetItemAsync<SavingsAccount>(a => a.Id == deletedId, includeDeleted: includeDeleted) is not null);
            Assert.Equal(expected, (await repository.GetItemsAsync<SavingsAccount>(mine, includeDeleted: includeDeleted)).Count);
            Assert.Equal(expected, await repository.CountAsync(mine, includeDeleted));
            Assert.Equal(includeDeleted, await repository.ExistsAsync(a => a.Id == deletedId, includeDeleted));
        }
    }

    [Fact]
    public async Task Reads_ProjectPageAndChooseTracking()
    {
        await using var scope = database.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<PgsqlDbContext>();
        var repository = scope.ServiceProvider.GetRequiredService<IPgsqlUnitOfWork>().Repository<SavingsAccount>();
        await repository.InsertRange([.. Enumerable.Range(1, 5).Select(i => PostgresDatabase.Savings($"RP-{i}", i))]);
        await repository.SaveAsync();
        // Detaches the inserted instances so the tracking checks below do not see them.
        context.ChangeTracker.Clear();

        // The projection yields the balances 1 to 5 passed to Savings. Row order is not asserted,
        // so the values are sorted first.
        Assert.Equal([1m, 2m, 3m, 4m, 5m], (await repository.GetItemsAsync(a => a.AccountNumber.StartsWith("RP-"), a => a.Balance)).Order());
        // Requesting string results with no selector is expected to throw.
        await Assert.ThrowsAsync<InvalidOperationException>(() => repository.GetAllAsync<string>());

        // A row updated after its page is read keeps its place for the next pages.
        var pages = new List<string>();
        // Three pages of size 2 split the five RP rows as 2, 2 and 1. Their sorted union must
        // equal all five exactly once, so any row repeated or skipped after an update fails.
        for (int page = 1; page <= 3; page++)
        {
            var items = await repository.GetItemsWithPaginationAsync<SavingsAccount>(a => a.AccountNumber.StartsWith("RP-"), page, 2);
            pages.AddRange(items.Select(a => a.AccountNumber));
            repository.Update(items[0]);
            await repository.SaveAsync();
        }
        Assert.Equal(["RP-1", "RP-2", "RP-3", "RP-4", "RP-5"], pages.Order());

        // With trackingEnabled false the returned instance is not tracked. The default call
        // returns a tracked, unchanged instance.
        var untracked = await repository.GetItemAsync<SavingsAccount>(a => a.AccountNumber == "RP-1", trackingEnabled: false);
        Assert.Equal(EntityState.Detached, context.Entry(untracked!).State);
        var tracked = await repository.GetItemAsync<SavingsAccount>(a => a.AccountNumber == "RP-1");
        Assert.Equal(EntityState.Unchanged, context.Entry(tracked!).State);
    }

    [Fact]
    public async Task Inserts_AndUpdates_ReachTheDatabaseOnlyOnSave()
    {
        await using var scope = database.CreateScope();
        var repository = scope.ServiceProvider.GetRequiredService<IPgsqlUnitOfWork>().Repository<SavingsAccount>();
        var generated = PostgresDatabase.Savings("RW-1");
        var given = PostgresDatabase.Savings("RW-2");
        // A caller-supplied Id must be kept, while the other entity gets a generated one when it
        // is inserted.
        given.Id = Guid.NewGuid();
        Guid givenId = given.Id;

        repository.Insert(generated);
        repository.Insert(given);
        await repository.InsertRange([PostgresDatabase.Savings("RW-3"), PostgresDatabase.Savings("RW-4")]);
        Assert.NotEqual(Guid.Empty, generated.Id);
        Assert.Equal(givenId, given.Id);
        Assert.NotEqual(default, generated.CreateDate);
        Assert.NotNull(generated.LastModifiedDate);
        // Inserts are invisible from another scope until saved. The synchronous Save is exercised
        // here and SaveAsync further down.
        Assert.Empty(await NumbersInDatabase("RW-"));
        repository.Save();
        Assert.Equal(["RW-1", "RW-2", "RW-3", "RW-4"], (await NumbersInDatabase("RW-")).Order());

        generated.AccountName = "renamed";
        repository.Update(generated);
        given.AccountName = "renamed too";
        repository.UpdateRange([given]);
        Assert.Empty(await InScope(r => r.GetItemsAsync(a => a.AccountName!.StartsWith("renamed"), a => a.Id)));
        await repository.SaveAsync();
        Assert.Equal(new[] { generated.Id, givenId }.Order(), (await InScope(r => r.GetItemsAsync(a => a.AccountName!.StartsWith("renamed"), a => a.Id))).Order());
    }

    [Fact]
    public async Task Update_KeepsCreateDate_AndStampsLastModifiedDate()
    {
        var account = PostgresDatabase.Savings("RU-1");
        await InScope(async r => { r.Insert(account); await r.SaveAsync(); return 0; });
        var saved = (await InScope(r => r.GetByIdAsync<SavingsAccount>(account.Id)))!;
        // The pause makes the later LastModifiedDate measurably greater than the first.
        await Task.Delay(20);

        // The entity is loaded and updated in its own scope, so the saved CreateDate must survive
        // a database round trip.
        await InScope(async r =>
        {
            var loaded = (await r.GetByIdAsync<SavingsAccount>(account.Id))!;
            loaded.AccountName = "updated";
            r.Update(loaded);
            await r.SaveAsync();
            return 0;
        });

        var updated = (await InScope(r => r.GetByIdAsync<SavingsAccount>(account.Id)))!;
        Assert.Equal("updated", updated.AccountName);
        Assert.Equal(saved.CreateDate, updated.CreateDate);
        Assert.True(updated.LastModifiedDate > saved.LastModifiedDate);
    }

    [Fact]
    public async Task Deletes_RemoveRows_AndIgnoreUnknownIds()
    {
        await using var scope = database.CreateScope();
        var repository = scope.ServiceProvider.GetRequiredService<IPgsqlUnitOfWork>().Repository<SavingsAccount>();
        var accounts = Enumerable.Range(1, 5).Select(i => PostgresDatabase.Savings($"RX-{i}")).ToList();
        await repository.InsertRange(accounts);
        await repository.SaveAsync();

        repository.Delete(accounts[0].Id);
        // An Id with no row is expected to be ignored without throwing.
        repository.Delete(Guid.NewGuid());
        repository.DeleteRange([accounts[1].Id, accounts[2].Id]);
        repository.DeleteWhere(a => a.AccountNumber == "RX-4");
        // Four of five rows are marked by id, id list and predicate, and none disappear before the
        // save. Afterward only RX-5 remains even with deleted rows included, so these are real
        // removals.
        Assert.Equal(5, (await NumbersInDatabase("RX-")).Count);
        await repository.SaveAsync();
        Assert.Equal(["RX-5"], await NumbersInDatabase("RX-"));
    }
}
