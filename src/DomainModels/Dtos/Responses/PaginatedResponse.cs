/*
 * Pairs one page of records, empty by default, with its paging metadata.
 */
namespace PgsqlRepositories.DomainModels.Dtos.Responses
{
    public class PaginatedResponse<T>
    {
        public PaginationMetadataResponse PaginationMetadata { get; set; }
        public List<T> Records { get; set; } = new();
    }
}
