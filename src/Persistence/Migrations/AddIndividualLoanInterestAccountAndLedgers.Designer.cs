using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using PgsqlRepositories.Persistence.DbContexts;

#nullable disable

namespace PgsqlRepositories.Persistence.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(PgsqlDbContext))]
    [Migration("20260825034013_AddIndividualLoanInterestAccountAndLedgers")]
    public partial class AddIndividualLoanInterestAccountAndLedgers : Migration
    {
    }
}
