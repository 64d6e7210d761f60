/*
 * Supplies the shared mapping for every entity type deriving from TEntity; subclasses call
 * base.Configure first and then add their own columns. It sets the key, takes the table name from
 * EntityHelper, and maps the audit and soft-delete columns. PostgreSQL defaults fill in the key
 * and the creation time on insert.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.Shared;

namespace PgsqlRepositories.Persistence.Configurations;

public abstract class EntityConfigurationBase<T> : IEntityTypeConfiguration<T> where T : TEntity {
    public virtual void Configure(EntityTypeBuilder<T> builder) {
        builder.HasKey(e => e.Id);
        builder.ToTable(EntityHelper<T>.TableName());
        // The key column is the type name plus "Id", so Gs2Account maps Id to Gs2AccountId.
        // uuid_generate_v4() comes from the uuid-ossp extension, which must be installed in the
        // database.
        builder.Property(e => e.Id)
            .HasColumnName(typeof(T).Name + "Id")
            .HasColumnType("uuid")
            .HasDefaultValueSql("uuid_generate_v4()")
            .IsRequired()
            .ValueGeneratedOnAdd();
        builder.Property(e => e.CreateDate)
            .HasColumnName(nameof(TEntity.CreateDate))
            .HasColumnType("timestamptz")
            .HasDefaultValueSql("now()")
            .IsRequired();
        builder.Property(e => e.CreatedBy)
            .HasColumnName(nameof(TEntity.CreatedBy))
            .IsRequired();
        builder.Property(e => e.LastModifiedDate)
            .HasColumnName(nameof(TEntity.LastModifiedDate))
            .HasColumnType("timestamptz");
        builder.Property(e => e.LastModifiedBy)
            .HasColumnName(nameof(TEntity.LastModifiedBy));
        builder.Property(e => e.IsDeleted).HasColumnName(nameof(TEntity.IsDeleted));
    }
}
