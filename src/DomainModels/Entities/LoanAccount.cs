/*
 * Loan account that adds the disbursed amount and references to its late-fee, pocket and
 * second-ledger accounts.
 */
namespace PgsqlRepositories.DomainModels.Entities
{
    public class LoanAccount : TransactionAccountBase
    {
        public decimal DisbursedAmount { get; set; }

        public LoanLateFeeAccount LateFeeAccount { get; set; }
        public LoanPocketAccount LoanPocketAccount { get; set; }
        public SecondLedgerAccount SecondLedgerAccount { get; set; }
    }
}
