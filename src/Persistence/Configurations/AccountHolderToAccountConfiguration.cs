using PgsqlRepositories.DomainModels.Entities;

namespace PgsqlRepositories.Persistence.Configurations;

/// <summary>
/// Only the shared key and audit mapping; the other columns take their snake_case names.
/// </summary>
public class AccountHolderToAccountConfiguration : EntityConfigurationBase<AccountHolderToAccount>
{
}
