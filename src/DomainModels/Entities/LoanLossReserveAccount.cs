/*
 * A distinct account type that adds nothing to TransactionAccountBase.
 */
namespace PgsqlRepositories.DomainModels.Entities
{
    public class LoanLossReserveAccount : TransactionAccountBase
    {
    }
}
