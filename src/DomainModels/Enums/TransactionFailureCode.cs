/*
 * Failure reasons with fixed values; None, zero, is the default.
 */
namespace PgsqlRepositories.DomainModels.Enums
{
    public enum TransactionFailureCode
    {
        None = 0,
        InsufficientBalance = 1,
        DependentGroupRolledBack = 2,
        ValidationFailed = 3,
        ProcessingError = 4
    }
}
