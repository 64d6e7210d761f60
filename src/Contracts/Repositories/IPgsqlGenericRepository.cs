/*
 * Declares generic data access for one class type. Each read method can filter, can project rows
 * to TResult, can include deleted rows and can turn off change tracking. The write methods are
 * synchronous except InsertRange, and Save or SaveAsync follow them under the commit heading.
 */
using System.Linq.Expressions;

namespace PgsqlRepositories.Contracts.Repositories
{
    public interface IPgsqlGenericRepository<T> where T : class
    {
        /// <summary>
        /// projectionExpression defaults to null, so a caller that omits it must still name TResult
        /// explicitly, because it cannot be inferred from a missing argument.
        /// </summary>
        Task<List<TResult>> GetAllAsync<TResult>(
            Expression<Func<T, TResult>>? projectionExpression = null,
            bool includeDeleted = false,
            bool trackingEnabled = true);

        Task<TResult?> GetByIdAsync<TResult>(
            Guid id,
            Expression<Func<T, TResult>>? projectionExpression = null,
            bool includeDeleted = false,
            bool trackingEnabled = true);

        Task<TResult?> GetItemAsync<TResult>(
            Expression<Func<T, bool>> expression,
            Expression<Func<T, TResult>>? projectionExpression = null,
            bool includeDeleted = false,
            bool trackingEnabled = true);

        Task<List<TResult>> GetItemsAsync<TResult>(
            Expression<Func<T, bool>> expression,
            Expression<Func<T, TResult>>? projectionExpression = null,
            bool includeDeleted = false,
            bool trackingEnabled = true);

        /// <summary>
        /// Returns one page as a plain list with no total count; CountAsync with the same
        /// expression supplies the total for paging metadata.
        /// </summary>
        Task<List<TResult>> GetItemsWithPaginationAsync<TResult>(
            Expression<Func<T, bool>> expression,
            int pageNumber,
            int pageSize,
            Expression<Func<T, TResult>>? projectionExpression = null,
            bool includeDeleted = false,
            bool trackingEnabled = true);

        Task<int> CountAsync(Expression<Func<T, bool>> expression, bool includeDeleted = false);

        Task<bool> ExistsAsync(Expression<Func<T, bool>> expression, bool includeDeleted = false);

        // Write operations
        void Insert(T obj);
        /// <summary>
        /// Unlike Insert, this returns a Task, so it must be awaited to see its completion or any
        /// error.
        /// </summary>
        Task InsertRange(List<T> objs);

        void Update(T obj);
        void UpdateRange(List<T> objs);

        void Delete(Guid id);
        void DeleteRange(List<Guid> ids);
        /// <summary>
        /// Takes a predicate instead of ids, so one call can target any number of rows, including
        /// none.
        /// </summary>
        void DeleteWhere(Expression<Func<T, bool>> predicate);

        // Commit
        void Save();
        Task SaveAsync();
    }

}
