/*
 * Gives the partial Entity Framework Core migration class an explicit public parameterless
 * constructor.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace PgsqlRepositories.Persistence.Migrations
{
    /// <inheritdoc />
    public partial class AddLedgerTablesForAllAccounts : Migration
    {
        /// <summary>
        /// The empty body leaves construction entirely to the implicit call to the Migration base
        /// constructor.
        /// </summary>
        public AddLedgerTablesForAllAccounts()
        {
        }
    }
}
