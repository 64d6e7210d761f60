namespace PgsqlRepositories.DomainModels.Entities
{
    public class LoanLateFeeAccount : TransactionAccountBase
    {
        // Loan Account linked to this late fee account
        public Guid LoanAccountId { get; set; }
        /// <summary>
        /// Null until loaded; LoanAccountId keeps the link when not included.
        /// </summary>
        public LoanAccount LoanAccount { get; set; } = null;
    }
}
