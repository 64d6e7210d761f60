using PgsqlRepositories.DomainModels.Enums;

namespace PgsqlRepositories.DomainModels.Entities
{
    /// <summary>
    /// Base for every per-account ledger row; each entry snapshots one transaction's effect on a
    /// single account.
    /// </summary>
    public abstract class AccountLedgerEntry : TEntity
    {
        // References 
        public Guid AccountId { get; set; } // Links to parent account entity, e.g SavingsAccount, LoanAccount
        public string AccountNumber { get; set; }

        // Immutable Financial Snapshot
        public Guid TransactionId { get; set; } // Reference to TransactionRecord
        public decimal Amount { get; set; } // The transaction amount
        /// <summary>
        /// Balance after applying Amount, so the latest entry gives the running balance without
        /// replaying history.
        /// </summary>
        public decimal NewBalance { get; set; } // The account's balance AFTER this entry
    }
}
