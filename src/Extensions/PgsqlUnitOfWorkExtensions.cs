/*
 * Runs a caller's changes against a repository taken from the unit of work, then saves once. The
 * callback runs synchronously before SaveAsync, so an async lambda is not awaited; if it throws,
 * SaveAsync is not called.
 */
namespace PgsqlRepositories.Extensions;

using PgsqlRepositories.Contracts.UnitOfWork;
using PgsqlRepositories.Contracts.Repositories;

public static class PgsqlUnitOfWorkExtensions
{
    public static async Task ExecuteAndSaveAsync<T>(
        this IPgsqlUnitOfWork unitOfWork,
        Action<IPgsqlGenericRepository<T>> action)
        where T : class
    {
        ArgumentNullException.ThrowIfNull(unitOfWork);
        ArgumentNullException.ThrowIfNull(action);

        IPgsqlGenericRepository<T> repository = unitOfWork.Repository<T>();

        action(repository);

        await unitOfWork.SaveAsync();
    }

    public static async Task<TResult> ExecuteAndSaveAsync<T, TResult>(
        this IPgsqlUnitOfWork unitOfWork,
        Func<IPgsqlGenericRepository<T>, TResult> func)
        where T : class
    {
        ArgumentNullException.ThrowIfNull(unitOfWork);
        ArgumentNullException.ThrowIfNull(func);

        IPgsqlGenericRepository<T> repository = unitOfWork.Repository<T>();

        // The result is computed before saving and returned only after the save completes.
        TResult result = func(repository);

        await unitOfWork.SaveAsync();

        return result;
    }
}
