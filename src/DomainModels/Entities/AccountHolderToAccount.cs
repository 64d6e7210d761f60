/*
 * Entity linking an account holder number to one account by its id, number and type.
 */
namespace PgsqlRepositories.DomainModels.Entities;

using PgsqlRepositories.DomainModels.Enums;

public class AccountHolderToAccount : TEntity
{
        public string AccountHolderNumber { get; set; } = default!;

    public Guid AccountId { get; set; }
    public string AccountNumber { get; set; } = default!;
    public AccountType AccountType { get; set; }
}
