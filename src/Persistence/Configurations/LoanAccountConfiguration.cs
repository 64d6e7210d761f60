/*
 * Maps the loan account entity. It uses the same column pattern as the other account tables, plus
 * a required DisbursedAmount. It wires three one-to-one links to the late-fee, second-ledger and
 * pocket accounts and adds balance check constraints that use the method's default argument. The
 * relationships are declared here, from the principal side.
 */
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.Shared;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PgsqlRepositories.Persistence.Configurations
{
    /// <summary>
    /// Entity configuration for LoanAccount entity
    /// </summary>
    public class LoanAccountConfiguration : EntityConfigurationBase<LoanAccount>
    {
        public override void Configure(EntityTypeBuilder<LoanAccount> builder)
        {
            base.Configure(builder);

            builder.Property(u => u.AccountHolderNumber).HasColumnName("AccountHolderNumber").IsRequired();
            builder.Property(u => u.AccountNumber).HasColumnName("AccountNumber").IsRequired()
                .HasMaxLength(20);
            builder.Property(u => u.AccountName).HasColumnName("AccountName").IsRequired()
                .HasMaxLength(20);
            builder.Property(u => u.Balance).HasColumnName("Balance").HasPrecision(18, 2).IsRequired();
            // Held at the same numeric(18,2) precision as Balance, so both amounts keep exactly
            // two decimals.
            builder.Property(u => u.DisbursedAmount).HasColumnName("DisbursedAmount").HasPrecision(18, 2).IsRequired();
            builder.Property(u => u.Currency).HasColumnName("Currency");
            // With no IsRequired call, whether Currency and Status accept null follows the
            // properties' own nullability under EF Core conventions.
            builder.Property(u => u.Status).HasColumnName("Status");

            builder.HasIndex(u => u.AccountNumber)
                    .IsUnique(false);

            // Each link puts the foreign key LoanAccountId on the dependent table, not on
            // LoanAccount. EF Core gives a one-to-one foreign key a unique index, so a loan
            // account has at most one account of each of these three kinds.
            builder.HasOne(l => l.LateFeeAccount)
                .WithOne(f => f.LoanAccount)
                .HasForeignKey<LoanLateFeeAccount>(f => f.LoanAccountId);

            builder.HasOne(l => l.SecondLedgerAccount)
                .WithOne(f => f.LoanAccount)
                .HasForeignKey<SecondLedgerAccount>(f => f.LoanAccountId);

            builder.HasOne(l => l.LoanPocketAccount)
                .WithOne(f => f.LoanAccount)
                .HasForeignKey<LoanPocketAccount>(f => f.LoanAccountId);
            // Called without isNonNegative, so the loan account takes the argument's default. The
            // investment, loss reserve and pocket accounts pass true.
            builder.AddBalanceCheckConstraints();
        }
    }
}
