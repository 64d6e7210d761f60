/*
 * Declares a settlement account entity that adds no members beyond TransactionAccountBase.
 */
namespace PgsqlRepositories.DomainModels.Entities;

public class SettlementAccount : TransactionAccountBase
{
}
