/*
 * Tests the unit of work over a shared PostgreSQL fixture. It covers one repository instance per
 * entity type with a shared save, all-or-nothing transactions that clear the tracker on failure,
 * row locks that work only inside a transaction, group advisory locks that serialize separate
 * units of work, and save-after-delegate helpers. Results are read through a new scope, so only
 * committed data counts.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using PgsqlRepositories.Contracts.UnitOfWork;
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.Extensions;
using PgsqlRepositories.Persistence.DbContexts;

namespace PgsqlRepositories.Tests;

public class UnitOfWorkTests(PostgresDatabase database) : IClassFixture<PostgresDatabase>
{
    /// <summary>
    /// Collects matching account numbers from both entity types in a fresh scope and returns them
    /// sorted, so tests can compare against a fixed list.
    /// </summary>
    private async Task<List<string>> NumbersInDatabase(string prefix)
    {
        await using var scope = database.CreateScope();
        var unitOfWork = scope.ServiceProvider.GetRequiredService<IPgsqlUnitOfWork>();
        var savings = await unitOfWork.Repository<SavingsAccount>().GetItemsAsync(a => a.AccountNumber.StartsWith(prefix), a => a.AccountNumber);
        var microinsurance = await unitOfWork.Repository<MicroinsuranceAccount>().GetItemsAsync(a => a.AccountNumber.StartsWith(prefix), a => a.AccountNumber);
        return [.. savings.Concat(microinsurance).Order()];
    }

    [Fact]
    public async Task Repository_IsOnePerType_AndOneSaveWritesEveryRepository()
    {
        await using var scope = database.CreateScope();
        var unitOfWork = scope.ServiceProvider.GetRequiredService<IPgsqlUnitOfWork>();
        // Two calls for the same type must yield the same instance.
        Assert.Same(unitOfWork.Repository<SavingsAccount>(), unitOfWork.Repository<SavingsAccount>());

        unitOfWork.Repository<SavingsAccount>().Insert(PostgresDatabase.Savings("US-1"));
        unitOfWork.Repository<MicroinsuranceAccount>().Insert(PostgresDatabase.Account<MicroinsuranceAccount>("US-2", -5m));
        // One save on the unit of work writes the pending inserts of both repositories.
        await unitOfWork.SaveAsync();
        Assert.Equal(["US-1", "US-2"], await NumbersInDatabase("US-"));
    }

    [Fact]
    public async Task ExecuteTransactionsAsync_CommitsAllOperations_OrRollsBackAndClearsTracker()
    {
        await using var scope = database.CreateScope();
        var unitOfWork = scope.ServiceProvider.GetRequiredService<IPgsqlUnitOfWork>();
        var accounts = unitOfWork.Repository<SavingsAccount>();

        // The operations only queue inserts, yet the rows are expected afterward, so the
        // transaction helper saves the pending changes itself.
        await unitOfWork.ExecuteTransactionsAsync(
            () => { accounts.Insert(PostgresDatabase.Savings("UT-1")); return Task.CompletedTask; },
            () => { accounts.Insert(PostgresDatabase.Savings("UT-2")); return Task.CompletedTask; });
        Assert.Equal(["UT-1", "UT-2"], await NumbersInDatabase("UT-"));

        var failure = new InvalidOperationException("second operation failed");
        // The first operation saves UR-1 inside the transaction and the second throws. UR-1 must
        // then be rolled back, the same exception rethrown, and the tracker emptied so that UR-2
        // is not saved later.
        var thrown = await Assert.ThrowsAsync<InvalidOperationException>(() => unitOfWork.ExecuteTransactionsAsync(
            async () => { accounts.Insert(PostgresDatabase.Savings("UR-1")); await unitOfWork.SaveAsync(); },
            () => { accounts.Insert(PostgresDatabase.Savings("UR-2")); throw failure; }));
        Assert.Same(failure, thrown);
        Assert.Empty(await NumbersInDatabase("UR-"));
        Assert.Empty(scope.ServiceProvider.GetRequiredService<PgsqlDbContext>().ChangeTracker.Entries());

        // Zero operations, or a null among them, is rejected.
        await Assert.ThrowsAsync<ArgumentException>(() => unitOfWork.ExecuteTransactionsAsync());
        await Assert.ThrowsAsync<ArgumentException>(() => unitOfWork.ExecuteTransactionsAsync(() => Task.CompletedTask, null!));
    }

    [Fact]
    public async Task LockEntityAsync_LocksExistingRowsInsideATransactionOnly()
    {
        await using var scope = database.CreateScope();
        var unitOfWork = scope.ServiceProvider.GetRequiredService<IPgsqlUnitOfWork>();
        var account = PostgresDatabase.Savings("UL-1");
        await unitOfWork.ExecuteAndSaveAsync<SavingsAccount>(r => r.Insert(account));

        // Outside a transaction locking throws. Inside one, an existing id locks (true), an
        // unknown id returns false, and Guid.Empty is rejected.
        await Assert.ThrowsAsync<InvalidOperationException>(() => unitOfWork.LockEntityAsync<SavingsAccount>(account.Id));
        bool[] locked = [];
        await unitOfWork.ExecuteTransactionsAsync(async () =>
        {
            locked = [await unitOfWork.LockEntityAsync<SavingsAccount>(account.Id), await unitOfWork.LockEntityAsync<SavingsAccount>(Guid.NewGuid())];
            await Assert.ThrowsAsync<ArgumentException>(() => unitOfWork.LockEntityAsync<SavingsAccount>(Guid.Empty));
        });
        Assert.Equal([true, false], locked);
    }

    [Fact]
    public async Task AcquireTransactionGroupLockAsync_MakesASecondUnitOfWorkWaitForTheFirstCommit()
    {
        var groupId = Guid.NewGuid();
        var events = new List<string>();
        await using var first = database.CreateScope();
        await using var second = database.CreateScope();
        await using var observer = database.CreateScope();
        // The third scope is used only to poll pg_locks for an advisory lock request that has not
        // been granted yet.
        var observerContext = observer.ServiceProvider.GetRequiredService<PgsqlDbContext>();
        var firstUnit = first.ServiceProvider.GetRequiredService<IPgsqlUnitOfWork>();
        var secondUnit = second.ServiceProvider.GetRequiredService<IPgsqlUnitOfWork>();
        Task? secondRun = null;

        await firstUnit.ExecuteTransactionsAsync(async () =>
        {
            await firstUnit.AcquireTransactionGroupLockAsync(groupId);
            lock (events) events.Add("first locked");
            // The second unit of work has its own scope and context, and it starts while the first
            // still holds the group lock, so its acquisition has to wait.
            secondRun = secondUnit.ExecuteTransactionsAsync(async () =>
            {
                await secondUnit.AcquireTransactionGroupLockAsync(groupId);
                lock (events) events.Add("second locked");
            });
            // Wait until the second unit of work is blocked on the advisory lock, or has gone past it.
            while (!secondRun.IsCompleted && await observerContext.Database
                .SqlQueryRaw<int>("SELECT count(*)::int AS \"Value\" FROM pg_locks WHERE locktype = 'advisory' AND NOT granted")
                .SingleAsync() == 0)
            {
                await Task.Delay(10);
            }
            lock (events) events.Add("first commits");
        });
        // This is awaited only after the first transaction has committed and released the lock.
        await secondRun!;

        // The order shows that the second acquisition waited for the first commit.
        Assert.Equal(["first locked", "first commits", "second locked"], events);
        await Assert.ThrowsAsync<ArgumentException>(() => secondUnit.AcquireTransactionGroupLockAsync(Guid.Empty));
    }

    [Fact]
    public async Task ExecuteAndSaveAsync_SavesAfterTheActionOrFunc_AndSkipsTheSaveOnError()
    {
        await using var scope = database.CreateScope();
        var unitOfWork = scope.ServiceProvider.GetRequiredService<IPgsqlUnitOfWork>();

        // Both overloads save after running the delegate. The func overload also returns the
        // delegate's result, here the Id that Insert assigned.
        await unitOfWork.ExecuteAndSaveAsync<SavingsAccount>(r => r.Insert(PostgresDatabase.Savings("UE-1")));
        var second = PostgresDatabase.Savings("UE-2");
        Guid returned = await unitOfWork.ExecuteAndSaveAsync<SavingsAccount, Guid>(r => { r.Insert(second); return second.Id; });
        Assert.Equal(second.Id, returned);
        Assert.Equal(["UE-1", "UE-2"], await NumbersInDatabase("UE-"));

        // When the action throws, the save is skipped and the exception propagates, so UE-3 never
        // reaches the database.
        await Assert.ThrowsAsync<InvalidOperationException>(() => unitOfWork.ExecuteAndSaveAsync<SavingsAccount>(r =>
        {
            r.Insert(PostgresDatabase.Savings("UE-3"));
            throw new InvalidOperationException("action failed");
        }));
        Assert.Equal(["UE-1", "UE-2"], await NumbersInDatabase("UE-"));
    }
}
