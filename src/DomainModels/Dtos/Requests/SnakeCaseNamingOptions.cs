/*
 * Two switches for snake-case naming, both on unless set otherwise.
 */
namespace PgsqlRepositories.DomainModels.Dtos.Requests
{
    public class SnakeCaseNamingOptions
    {
        public bool PluralizeTableNames { get; set; } = true;
        public bool QuoteReservedWords { get; set; } = true;
    }
}
