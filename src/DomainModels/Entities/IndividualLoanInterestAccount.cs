namespace PgsqlRepositories.DomainModels.Entities
{
    public class IndividualLoanInterestAccount : TransactionAccountBase
    {
        // Individual Loan account linked to this loan
        public Guid IndividualLoanAccountId { get; set; }
        /// <summary>
        /// Navigation is null until loaded; IndividualLoanAccountId holds the link even when
        /// unloaded.
        /// </summary>
        public IndividualLoanAccount IndividualLoanAccount { get; set; } = null;
    }
}
