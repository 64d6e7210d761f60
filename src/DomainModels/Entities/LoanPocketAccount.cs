namespace PgsqlRepositories.DomainModels.Entities
{
    public class LoanPocketAccount : TransactionAccountBase
    {
        // Loan Account linked to this loan pocket account
        public Guid LoanAccountId { get; set; }
        /// <summary>
        /// Null until loaded; LoanAccountId keeps the link when not included.
        /// </summary>
        public LoanAccount LoanAccount { get; set; } = null;
    }
}
