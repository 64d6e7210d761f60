using PgsqlRepositories.DomainModels.Enums;

namespace PgsqlRepositories.DomainModels.Entities
{
    /// <summary>
    /// Denormalized copy of a TransactionRecord for aggregation, so reports avoid joins to account
    /// tables.
    /// </summary>
    public class TransactionAnalyticalRecord : TEntity
    {
        // --- CORE DENORMALIZED REFERENCES ---
        public Guid TransactionRecordId { get; set; } // Reference to the original transaction
        public Guid AccountId { get; set; }
        public string AccountNumber { get; set; }

        // --- AGGREGATION & GROUPING ---
        public Guid? TransactionGroupId { get; set; }

        // --- FINANCIAL DETAILS (Snapshot) ---
        public decimal Amount { get; set; }
        /// <summary>
        /// OldBalance plus or minus Amount by TransactionType should equal NewBalance.
        /// </summary>
        public decimal OldBalance { get; set; }
        public decimal NewBalance { get; set; }
        public string Currency { get; set; }

        // --- STATUS & TYPE (Aggregation Dimensions) ---
        public TransactionType TransactionType { get; set; }
        public TransactionStatus Status { get; set; }
        /// <summary>
        /// Stored per row so grouping by account kind needs no join.
        /// </summary>
        public AccountType AccountType { get; set; } // Denormalized type of the *account* involved
        public TransactionBalancePolicy BalancePolicy { get; set; }

        // --- TEMPORAL DETAILS (Time Bucketing) ---
        public DateTime Timestamp { get; set; }

        // --- MANAGEMENT & IDENTIFICATION ---
        public string? InitiatedBy { get; set; }
        public string? Reference { get; set; }
        public string? AccountOwnerNumber { get; set; }
    }
}
