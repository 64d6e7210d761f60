/*
 * Gives read and write access to one entity set of a PostgreSQL EF Core context, for any type
 * derived from TEntity. Each read method builds its query in the same order: the tracking choice,
 * then the caller's predicate and the soft-delete filter, then an optional projection, and only
 * then runs it. Insert, update and delete calls only stage changes in the context's change
 * tracker, and nothing reaches the database until Save or SaveAsync runs. Deletes call Remove on
 * the set rather than setting IsDeleted, while reads hide rows flagged IsDeleted unless asked not
 * to.
 */
using Microsoft.EntityFrameworkCore;
using PgsqlRepositories.Contracts.Repositories;
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.Extensions;
using PgsqlRepositories.Persistence.DbContexts;
using System.Linq.Expressions;

namespace PgsqlRepositories.Persistence.Repositories
{
    public class PgsqlGenericRepository<T> : IPgsqlGenericRepository<T> where T : TEntity
    {
        public readonly PgsqlDbContext _context;
        public readonly DbSet<T> _dbSet;

        public PgsqlGenericRepository(PgsqlDbContext context)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            // The set is resolved once per instance. Any repository built on the same context
            // instance shares its change tracker, so their staged changes are saved together.
            _dbSet = _context.Set<T>();
        }

        /// <summary>
        /// With no projection, TResult must be T, or ApplyProjection throws while the query is
        /// being built. For example, GetAllAsync&lt;T&gt;() returns whole entities, and
        /// GetAllAsync(x =&gt; x.Id) returns only ids. Tracking defaults to on, so entities
        /// returned here and edited later are written by the next Save.
        /// </summary>
        public async Task<List<TResult>> GetAllAsync<TResult>(Expression<Func<T, TResult>>? projectionExpression = null, bool includeDeleted = false, bool trackingEnabled = true)
        {
            var baseQuery = ApplyTracking(_dbSet, trackingEnabled);
            var filteredQuery = FilterDeleted(baseQuery, includeDeleted);
            var projectedQuery = ApplyProjection(filteredQuery, projectionExpression);
            return await projectedQuery.ToListAsync();
        }

        /// <summary>
        /// Returns default when no row has this id, or when the row is soft-deleted and
        /// includeDeleted is false.
        /// </summary>
        public async Task<TResult> GetByIdAsync<TResult>(Guid id, Expression<Func<T, TResult>> projectionExpression = null, bool includeDeleted = false, bool trackingEnabled = true)
        {
            if (typeof(T).IsAssignableTo(typeof(TEntity)))
            {
                var baseQuery = ApplyTracking(_dbSet, trackingEnabled);
                var filteredQuery = FilterDeleted(baseQuery.Where(x => x.Id == id), includeDeleted);
                var projectedQuery = ApplyProjection(filteredQuery, projectionExpression);
                return await projectedQuery.FirstOrDefaultAsync();

            }
            throw new InvalidOperationException($"The type {typeof(T).Name} must inherit from {nameof(TEntity)} to use this method.");
        }

        /// <summary>
        /// The query has no ordering, so when several rows match, this code does not decide which
        /// one FirstOrDefaultAsync returns.
        /// </summary>
        public async Task<TResult?> GetItemAsync<TResult>(Expression<Func<T, bool>> expression, Expression<Func<T, TResult>>? projectionExpression = null, bool includeDeleted = false, bool trackingEnabled = true)
        {
            var baseQuery = ApplyTracking(_dbSet, trackingEnabled);
            var filteredQuery = FilterDeleted(baseQuery.Where(expression), includeDeleted);
            var projectedQuery = ApplyProjection(filteredQuery, projectionExpression);
            return await projectedQuery.FirstOrDefaultAsync();
        }

        public async Task<List<TResult>> GetItemsAsync<TResult>(Expression<Func<T, bool>> expression, Expression<Func<T, TResult>>? projectionExpression = null, bool includeDeleted = false, bool trackingEnabled = true)
        {
            var baseQuery = ApplyTracking(_dbSet, trackingEnabled);
            var filteredQuery = FilterDeleted(baseQuery.Where(expression), includeDeleted);
            var projectedQuery = ApplyProjection(filteredQuery, projectionExpression);
            return await projectedQuery.ToListAsync();
        }

        public async Task<List<TResult>> GetItemsWithPaginationAsync<TResult>(Expression<Func<T, bool>> expression, int pageNumber, int pageSize, Expression<Func<T, TResult>>? projectionExpression = null, bool includeDeleted = false, bool trackingEnabled = true)
        {
            var baseQuery = ApplyTracking(_dbSet, trackingEnabled);
            // Page numbers start at 1. For example, pageNumber 3 with pageSize 20 skips 40 rows
            // and takes the next 20. Rows are ordered by id so consecutive pages neither overlap
            // nor skip rows. Paging runs before projection, so it counts entity rows, not
            // projected results.
            var filteredQuery = FilterDeleted(baseQuery.Where(expression), includeDeleted).OrderBy(x => x.Id).Skip((pageNumber - 1) * pageSize).Take(pageSize);
            var projectedQuery = ApplyProjection(filteredQuery, projectionExpression);
            return await projectedQuery.ToListAsync();
        }

        public async Task<bool> ExistsAsync(Expression<Func<T, bool>> expression, bool includeDeleted = false)
        {
            // No tracking option is needed here, because AnyAsync returns a bool and materialises
            // no entities. Soft-deleted rows are skipped unless includeDeleted is true.
            return await FilterDeleted(_dbSet, includeDeleted).AnyAsync(expression);
        }

        public async Task<int> CountAsync(Expression<Func<T, bool>> expression, bool includeDeleted = false)
        {
            return await FilterDeleted(_dbSet, includeDeleted).CountAsync(expression);
        }

        /// <summary>
        /// The extension runs before Add, so whatever it sets on the entity is in place before the
        /// entity is tracked as Added.
        /// </summary>
        public void Insert(T obj)
        {
            ArgumentNullException.ThrowIfNull(obj, nameof(obj));
            obj.AddEntityBasicInformation();
            _dbSet.Add(obj);
        }

        /// <summary>
        /// Every element must be non-null, because each one is passed to the extension before any
        /// of them is added.
        /// </summary>
        public async Task InsertRange(List<T> objs)
        {
            ArgumentNullException.ThrowIfNull(objs, nameof(objs));

            foreach (var e in objs)
                e.AddEntityBasicInformation();

            await _dbSet.AddRangeAsync(objs);
        }

        public void Update(T obj)
        {
            ArgumentNullException.ThrowIfNull(obj, nameof(obj));
            // This stamps the modify time again; CreateDate is kept. The entity is then attached as
            // modified, so all its columns are written on save.
            obj.AddEntityBasicInformation();
            _dbSet.Update(obj);
        }

        /// <summary>
        /// As with Update, every entity in the list is marked modified in full, and the list itself
        /// must not be null.
        /// </summary>
        public void UpdateRange(List<T> objs)
        {
            ArgumentNullException.ThrowIfNull(objs, nameof(objs));

            foreach (var e in objs)
                e.AddEntityBasicInformation();

            _dbSet.UpdateRange(objs);
        }

        public void Delete(Guid id)
        {
            ArgumentNullException.ThrowIfNull(id, nameof(id));
            if (typeof(T).IsAssignableTo(typeof(TEntity)))
            {
                // The lookup is a synchronous, tracked query that ignores IsDeleted. An id with no
                // row is silently ignored, and nothing is thrown.
                var existingItem = _dbSet.FirstOrDefault(x => x.Id == id);
                if (existingItem != null)
                    _dbSet.Remove(existingItem);
            }
            else
            {
                throw new InvalidOperationException($"The type {typeof(T).Name} must inherit from {nameof(TEntity)} to use this method.");
            }
        }

        public void DeleteRange(List<Guid> ids)
        {
            ArgumentNullException.ThrowIfNull(ids, nameof(ids));
            if (typeof(T).IsAssignableTo(typeof(TEntity)))
            {
                // The query is deferred. Any runs it once, and RemoveRange enumerates it again to
                // load and track the rows. An empty id list removes nothing.
                var existingItems = _dbSet.Where(x => ids.Contains(x.Id));
                if (existingItems.Any())
                    _dbSet.RemoveRange(existingItems);
            }
            else
            {
                throw new InvalidOperationException($"The type {typeof(T).Name} must inherit from {nameof(TEntity)} to use this method.");
            }
        }

        public void DeleteWhere(Expression<Func<T, bool>> predicate)
        {
            ArgumentNullException.ThrowIfNull(predicate, nameof(predicate));
            if (typeof(T).IsAssignableTo(typeof(TEntity)))
            {
                // Soft-deleted rows that match the predicate are removed too, because
                // FilterDeleted is not applied here.
                var items = _dbSet.Where(predicate);
                if (items.Any())
                    _dbSet.RemoveRange(items);
            }
            else
            {
                throw new InvalidOperationException($"The type {typeof(T).Name} must inherit from {nameof(TEntity)} to use this method.");
            }
        }

        public void Save()
        {
            // Writes every change staged in the context, not only changes made through this
            // repository's set.
            _context.SaveChanges();
        }

        public async Task SaveAsync()
        {
            await _context.SaveChangesAsync();
        }

        /// <summary>
        /// Every read path goes through this method, so it is the single place where the
        /// soft-delete rule is applied.
        /// </summary>
        private static IQueryable<T> FilterDeleted(IQueryable<T> query, bool includeDeleted = false)
        {
            if (!typeof(T).IsAssignableTo(typeof(TEntity)))
                throw new InvalidOperationException($"The type {typeof(T).Name} must inherit from {nameof(TEntity)} to use this method.");

            // When includeDeleted is false, rows with IsDeleted true are excluded in SQL.
            return includeDeleted ? query : query.Where(x => !x.IsDeleted);
        }

        private static IQueryable<T> ApplyTracking(IQueryable<T> baseQuery, bool trackingEnabled)
        {
            // Untracked entities are not watched. Editing them and then calling Save writes
            // nothing unless Update is called on them first.
            return !trackingEnabled ? baseQuery.AsNoTracking() : baseQuery;
        }

        private static IQueryable<TResult> ApplyProjection<TSource, TResult>(IQueryable<TSource> query, Expression<Func<TSource, TResult>> selector = null)
        {
            if (selector == null)
            {
                // When TSource and TResult are the same type, Cast only changes the static type of
                // the query and adds no conversion.
                if (typeof(TSource) == typeof(TResult))
                    return query.Cast<TResult>();
                throw new InvalidOperationException("Cannot apply null projection unless TSource and TResult are the same type.");
            }
            return query.Select(selector);
        }
    }
}
