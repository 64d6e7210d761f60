/*
 * Maps read-only entities to database views: keyless, with Id ignored, and excluded from
 * migrations, so the view must be created by other SQL.
 */
namespace PgsqlRepositories.Persistence.Configurations;

using PgsqlRepositories.Shared;
using PgsqlRepositories.DomainModels.Entities;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

public abstract class ViewConfigurationBase<T> : IEntityTypeConfiguration<T> where T : TViewBase
{
   public virtual void Configure(EntityTypeBuilder<T> builder)
   {
        builder.HasNoKey().Ignore(e => e.Id);
        builder.ToView(EntityHelper<T>.TableName()).Metadata.SetIsTableExcludedFromMigrations(true);
   }
}
