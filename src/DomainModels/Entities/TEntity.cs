/*
 * Common base for the account, ledger and transaction entities: a Guid key, audit stamps and an
 * IsDeleted flag.
 */
namespace PgsqlRepositories.DomainModels.Entities
{
    public abstract class TEntity
    {
        public Guid Id { get; set; }

        public DateTime CreateDate { get; set; }
        public string? CreatedBy { get; set; }

        public DateTime? LastModifiedDate { get; set; }
        public string? LastModifiedBy { get; set; }

        public bool IsDeleted { get; set; }
    }
}
