/*
 * Helpers shared by the repositories for stamping entity ids and timestamps, ordering a query by a
 * property named at run time, and paging a query into a PaginatedResponse. OrderByDynamic builds
 * an expression tree, so the ordering stays part of the query the provider translates.
 * ToPaginatedResultAsync clamps its inputs, counts the rows and then fetches one page, so it runs
 * two queries against the same source.
 */
namespace PgsqlRepositories.Extensions;

using PgsqlRepositories.Constants;
using PgsqlRepositories.DomainModels.Dtos.Responses;
using PgsqlRepositories.DomainModels.Entities;

using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;

public static class PgsqlRepositoryExtensions
{
    /// <summary>
    /// Stamps the modify time with the current UTC time on every call; CreateDate is stamped only
    /// while it is not yet set, so an existing entity keeps it.
    /// </summary>
    public static T AddEntityBasicInformation<T>(this T obj) where T : TEntity
    {
        // Id is replaced only while it still equals Guid.Empty, so a saved entity keeps its id.
        if (obj.IsNewEntity())
        {
            obj.Id = Guid.NewGuid();
        }

        if (obj.CreateDate == default)
        {
            obj.CreateDate = DateTime.UtcNow;
        }

        obj.LastModifiedDate = DateTime.UtcNow;

        return obj;
    }

    public static IOrderedQueryable<T> OrderByDynamic<T>(this IQueryable<T> source, string propertyName, bool descending = false)
    {
        var parameter = Expression.Parameter(typeof(T), "x");

        var property = Expression.PropertyOrField(parameter, propertyName) ?? throw new ArgumentException($"Property '{propertyName}' not found on type '{typeof(T)}'.");

        var lambda = Expression.Lambda(property, parameter);

        string methodName = descending ? "OrderByDescending" : "OrderBy";

        // Calls Queryable.OrderBy or OrderByDescending with type arguments T and the property
        // type; the lambda is quoted because Queryable expects an expression, not a delegate.
        var resultExpr = Expression.Call(
            typeof(Queryable),
            methodName,
            [typeof(T), property.Type],
            source.Expression,
            Expression.Quote(lambda)
        );

        return (IOrderedQueryable<T>)source.Provider.CreateQuery<T>(resultExpr);
    }

    public static async Task<PaginatedResponse<T>> ToPaginatedResultAsync<T>(this IQueryable<T> source, int pageNumber, int pageSize, int? maxPageSize = null)
    {
        EnsurePaginationParameters(ref pageNumber, ref pageSize, ref maxPageSize);

        // Counts the whole source before paging; e.g. 45 rows with page size 10 give totalPages 5,
        // and page 3 skips 20 rows.
        int totalCount = await source.CountAsync();

        int totalPages = (int)Math.Ceiling(totalCount / (double)pageSize);

        int skip = (pageNumber - 1) * pageSize;

        // A page past the end, such as 7 of 5, yields an empty list with HasNextPage false.
        List<T> items = await source.Skip(skip)
                              .Take(pageSize)
                              .ToListAsync();

        return BuildPaginatedResponse(items, pageNumber, pageSize, totalCount, totalPages);
    }

    private static PaginatedResponse<T> BuildPaginatedResponse<T>(List<T> items, int pageNumber, int pageSize, int totalCount, int totalPages)
    {
        return new PaginatedResponse<T>
        {
            Records = items,
            PaginationMetadata = new PaginationMetadataResponse
            {
                PageNumber = pageNumber,
                PageSize = pageSize,
                TotalCount = totalCount,
                TotalPages = totalPages,
                HasNextPage = pageNumber < totalPages,
                HasPreviousPage = pageNumber > 1
            }
        };
    }

    private static void EnsurePaginationParameters(ref int pageNumber, ref int pageSize, ref int? maxPageSize)
    {
        // Only null or zero fall back to the default maximum; pageNumber and pageSize fall back
        // when zero or negative, and pageSize is then capped, so a request for 500 gets the
        // maximum.
        if (maxPageSize == null || maxPageSize == 0)
        {
            maxPageSize = PaginationConstants.DefaultMaxPageSize;
        }

        if (pageNumber <= 0)
        {
            pageNumber = PaginationConstants.DefaultPageNumber;
        }

        if (pageSize <= 0)
        {
            pageSize = PaginationConstants.DefaultPageSize;
        }

        if (pageSize > maxPageSize)
        {
            pageSize = maxPageSize.Value;
        }
    }
}
