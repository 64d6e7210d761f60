/*
 * A distinct ledger entry type inheriting all fields from AccountLedgerEntry.
 */
namespace PgsqlRepositories.DomainModels.Entities
{
    public class SecondLedgerAccountLedger : AccountLedgerEntry
    {
    }
}
