/*
 * Fields shared by all the account classes: holder and account numbers, an optional name,
 * currency, a decimal balance and an AccountStatus.
 */
using PgsqlRepositories.DomainModels.Enums;

namespace PgsqlRepositories.DomainModels.Entities
{
    public abstract class TransactionAccountBase : TEntity
    {
        public string AccountHolderNumber { get; set; }
        public string AccountNumber { get; set; }
        public string? AccountName { get; set; }
        public string Currency { get; set; }
        public decimal Balance { get; set; }
        public AccountStatus Status { get; set; }
    }
}
