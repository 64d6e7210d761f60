using PgsqlRepositories.Contracts.Repositories;
using PgsqlRepositories.DomainModels.Entities;

namespace PgsqlRepositories.Contracts.UnitOfWork
{
    // Manages transaction boundaries and ensures atomic commits
    public interface IPgsqlUnitOfWork : IAsyncDisposable
    {
        /// <summary>
        /// Repositories from the same unit of work share one change tracker and transaction.
        /// </summary>
        IPgsqlGenericRepository<T> Repository<T>() where T : class;

        // CONCURRENCY CONTROL
        // Applies a Row-Level Lock using SELECT ... FOR UPDATE.
        // Blocks until the lock is acquired. Returns false if the row doesn't exist.
        Task<bool> LockEntityAsync<TModel>(
            Guid id,
            CancellationToken cancellationToken = default)
            where TModel : TEntity;

        // Advisory lock (for HA Group Logic)
        Task AcquireTransactionGroupLockAsync(
            Guid transactionGroupId,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Drops tracked entities so later reads fetch fresh rows after a rollback or lock.
        /// </summary>
        void ClearChangeTracker();

        /// <summary>
        /// Persists all staged changes from every repository in one call.
        /// </summary>
        Task SaveAsync();


        // Atomic commit + rollback logic. Executes operations in order and saves changes.
        Task ExecuteTransactionsAsync(params Func<Task>[] operations);
    }
}
