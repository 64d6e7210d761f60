namespace PgsqlRepositories.DomainModels.Entities
{
    /// <summary>
    /// Loan account that holds a navigation to its interest account.
    /// </summary>
    public class IndividualLoanAccount : TransactionAccountBase
    {
        // Interest account linked to this loan
        public IndividualLoanInterestAccount InterestAccount { get; set; }
    }
}
