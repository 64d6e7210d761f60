/*
 * Holds paging defaults; only the page number is visible outside this assembly.
 */
namespace PgsqlRepositories.Constants
{
    public static class PaginationConstants
    {
        public const int DefaultPageNumber = 1;
        internal const int DefaultPageSize = 10;
        internal const int DefaultMaxPageSize = 100;
    }
}
