namespace PgsqlRepositories.DomainModels.Enums
{
    /// <summary>
    /// Reversed records stay in place; the correction is a separate transaction.
    /// </summary>
    public enum TransactionStatus
    {
        Pending,    // Awaiting processing
        Completed,  // Successful
        Failed,     // Attempted but failed
        Reversed    // A corrective transaction exists.
    }
}
