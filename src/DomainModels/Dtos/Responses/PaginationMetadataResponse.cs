namespace PgsqlRepositories.DomainModels.Dtos.Responses
{
    /// <summary>
    /// Metadata containing pagination information
    /// </summary>
    public class PaginationMetadataResponse
    {
        /// <summary>
        /// Current page number
        /// </summary>
        public int PageNumber { get; set; }

        /// <summary>
        /// Number of items per page
        /// </summary>
        public int PageSize { get; set; }

        /// <summary>
        /// Total number of records
        /// </summary>
        public int TotalCount { get; set; }

        /// <summary>
        /// Total number of pages
        /// </summary>
        public int TotalPages { get; set; }

        /// <summary>
        /// Indicates if there is next page
        /// </summary>
        public bool HasNextPage { get; set; }

        /// <summary>
        /// Indicates if there is previous page
        /// </summary>
        public bool HasPreviousPage { get; set; }
    }
}
