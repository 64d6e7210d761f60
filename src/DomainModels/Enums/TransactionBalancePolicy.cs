/*
 * RequireSufficientBalance is 0, so it is the default value.
 */
namespace PgsqlRepositories.DomainModels.Enums
{
    public enum TransactionBalancePolicy
    {
        RequireSufficientBalance,
        AllowNegativeForFuneralContribution
    }
}
