namespace PgsqlRepositories.DomainModels.Entities
{
    public class SecondLedgerAccount : TransactionAccountBase
    {
        // Loan Account linked to this second ledger account
        public Guid LoanAccountId { get; set; }
        /// <summary>
        /// Null until loaded; LoanAccountId keeps the link to the owning loan.
        /// </summary>
        public LoanAccount LoanAccount { get; set; } = null;
    }
}
