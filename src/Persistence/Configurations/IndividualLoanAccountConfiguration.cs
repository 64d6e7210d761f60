/*
 * Maps IndividualLoanAccount like the other account types and also sets up its one-to-one link to
 * IndividualLoanInterestAccount. The interest account is the dependent side of that link and
 * carries the foreign key column.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.DomainModels.Enums;
using PgsqlRepositories.Shared;

namespace PgsqlRepositories.Persistence.Configurations;

public class IndividualLoanAccountConfiguration : EntityConfigurationBase<IndividualLoanAccount> {
    public override void Configure(EntityTypeBuilder<IndividualLoanAccount> builder) {
        base.Configure(builder);
        // The column is named by a literal string, so it keeps its name if the property is
        // renamed.
        builder.Property(u => u.AccountHolderNumber)
            .HasColumnName("AccountHolderNumber")
            .IsRequired();
        builder.Property(u => u.AccountNumber)
            .HasColumnName(nameof(IndividualLoanAccount.AccountNumber))
            .IsRequired().HasMaxLength(20);
        builder.Property(u => u.AccountName)
            .HasColumnName(nameof(IndividualLoanAccount.AccountName))
            .IsRequired().HasMaxLength(20);
        builder.Property(u => u.Balance)
            .HasColumnName(nameof(IndividualLoanAccount.Balance))
            .HasPrecision(18, 2)
            .IsRequired();
        builder.Property(u => u.Currency)
            .HasColumnName(nameof(IndividualLoanAccount.Currency));
        builder.Property(u => u.Status)
            .HasColumnName(nameof(IndividualLoanAccount.Status));
        builder.HasIndex(u => u.AccountNumber).IsUnique(false);

        // The generic argument to HasForeignKey tells EF which side is dependent, which it cannot
        // infer for a one-to-one. EF gives the IndividualLoanAccountId column a unique index, so
        // each loan account has at most one interest account.
        builder.HasOne(l => l.InterestAccount)
            .WithOne(i => i.IndividualLoanAccount)
            .HasForeignKey<IndividualLoanInterestAccount>(i => i.IndividualLoanAccountId);

        EntityConfigurationHelper.AddBalanceCheckConstraints(builder);
    }
}
