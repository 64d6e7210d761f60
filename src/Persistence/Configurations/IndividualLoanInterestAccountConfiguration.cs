/*
 * Maps IndividualLoanInterestAccount with the same columns, index and balance check constraints as
 * the other account types. It is the dependent side of the one-to-one set up in
 * IndividualLoanAccountConfiguration. That configuration maps the IndividualLoanAccountId foreign
 * key, so the column is not configured here.
 */
using Microsoft.EntityFrameworkCore;
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.Shared;

namespace PgsqlRepositories.Persistence.Configurations;

public class IndividualLoanInterestAccountConfiguration : EntityConfigurationBase<IndividualLoanInterestAccount> {
    /// <summary>
    /// The builder type is fully qualified because this file does not import the Builders
    /// namespace.
    /// </summary>
    public override void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<IndividualLoanInterestAccount> builder) {
        base.Configure(builder);
        builder.Property(u => u.AccountHolderNumber)
            .HasColumnName("AccountHolderNumber")
            .IsRequired();
        builder.Property(u => u.AccountNumber)
            .HasColumnName(nameof(IndividualLoanInterestAccount.AccountNumber))
            .IsRequired().HasMaxLength(20);
        builder.Property(u => u.AccountName)
            .HasColumnName(nameof(IndividualLoanInterestAccount.AccountName))
            .IsRequired().HasMaxLength(20);
        builder.Property(u => u.Balance)
            .HasColumnName(nameof(IndividualLoanInterestAccount.Balance))
            .HasPrecision(18, 2)
            .IsRequired();
        builder.Property(u => u.Currency)
            .HasColumnName(nameof(IndividualLoanInterestAccount.Currency));
        builder.Property(u => u.Status)
            .HasColumnName(nameof(IndividualLoanInterestAccount.Status));
        // A non-unique index on the account number, used for lookups only.
        builder.HasIndex(u => u.AccountNumber).IsUnique(false);
        EntityConfigurationHelper.AddBalanceCheckConstraints(builder);
    }
}
