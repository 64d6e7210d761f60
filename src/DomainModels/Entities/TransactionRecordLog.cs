using PgsqlRepositories.DomainModels.Enums;

namespace PgsqlRepositories.DomainModels.Entities
{
    /// <summary>
    /// Append-only history of one TransactionRecord; each row captures the status at that moment.
    /// </summary>
    public class TransactionRecordLog : TEntity
    {
        // --- CORE LOGGING DETAILS ---
        // The status of the transaction when this log entry was created (e.g., Pending, Completed, Failed).
        public TransactionStatus Status { get; set; }

        // A detailed message about the event (e.g., "Insufficient balance check failed," "Transaction reversed by admin").
        public string Message { get; set; }

        // Optional code for error categorization.
        public string? ErrorCode { get; set; }

        // The category of the log entry (e.g., "Info", "Warning", "System", "Audit").
        public string? LogLevel { get; set; }

        // --- AUDIT & CONTEXT ---
        // The User ID (if applicable) that triggered this specific status change or log event.
        public string? PerformedByUserId { get; set; }

        // Optional context data (e.g., JSON payload of the request).
        public string? PayloadJson { get; set; }

        // --- RELATIONSHIP (Foreign Key) ---

        // The Foreign Key linking back to the parent TransactionRecord 
        public Guid TransactionRecordId { get; set; }

        // The navigation link back to the parent Transaction record
        public TransactionRecord TransactionRecord { get; set; } = null!;
    }
}
