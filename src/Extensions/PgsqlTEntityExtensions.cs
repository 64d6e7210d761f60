/*
 * An entity counts as new while its Id still equals Guid.Empty.
 */
namespace PgsqlRepositories.Extensions;

using PgsqlRepositories.DomainModels.Entities;

public static class PgsqlTEntityExtensions
{
    public static bool IsNewEntity<T>(this T obj) where T : TEntity
    {
        return (obj.Id == Guid.Empty);
    }
}
