/*
 * Starts at 1, so an unset field holds 0, matching no member.
 */
namespace PgsqlRepositories.DomainModels.Enums
{
    public enum TransactionType
    {
        Deposit = 1,
        Withdrawal = 2
    }
}
