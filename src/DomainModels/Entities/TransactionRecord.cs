using PgsqlRepositories.DomainModels.Enums;
using System.Collections.Generic;

namespace PgsqlRepositories.DomainModels.Entities
{
    /// <summary>
    /// One row per account affected; a transfer produces several rows sharing TransactionGroupId.
    /// </summary>
    public class TransactionRecord : TEntity
    {
        public Guid AccountId { get; set; } // Links to the affected account
        public string AccountNumber { get; set; }
        // Used to link all records of a transfer or group transaction.
        public Guid? TransactionGroupId { get; set; }

        // --- CORE FINANCIAL DETAILS ---
        public decimal Amount { get; set; }

        /// <summary>
        /// Balance before this record, paired with NewBalance to show the change.
        /// </summary>
        public decimal OldBalance { get; set; }

        public decimal NewBalance { get; set; }

        public string Currency { get; set; }
        
        // --- STATUS & TYPE ---
        public TransactionType TransactionType { get; set; } // (e.g., Deposit, Withdrawal)

        /// <summary>
        /// New records start Pending until processing marks them Completed or Failed.
        /// </summary>
        public TransactionStatus Status { get; set; } = TransactionStatus.Pending;

        public AccountType AccountType { get; set; } // The type of account (e.g., Savings, Loan) being affected.
        /// <summary>
        /// Defaults to rejecting overdrafts; only the funeral contribution policy allows going
        /// negative.
        /// </summary>
        public TransactionBalancePolicy BalancePolicy { get; set; } = TransactionBalancePolicy.RequireSufficientBalance;
        /// <summary>
        /// Stays None unless the transaction fails, then names the reason.
        /// </summary>
        public TransactionFailureCode FailureCode { get; set; } = TransactionFailureCode.None;

        // --- TEMPORAL DETAILS ---
        public DateTime Timestamp { get; set; }

        // --- MANAGEMENT & IDENTIFICATION ---
        public string InitiatedBy { get; set; } // User ID, Service Name, or System Job
        
        public string? Reference { get; set; } // External or internal system identifier
        
        // --- AUDIT ---
        public string? AccountOwnerNumber { get; set; } // The ultimate owner of the account (usually AccountHolderNumber)

        // Navigation Property: One parent transaction can have many log entries.
        public ICollection<TransactionRecordLog> TransactionLogs { get; set; } = new List<TransactionRecordLog>();
    }
}
