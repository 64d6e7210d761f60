using Microsoft.EntityFrameworkCore.Migrations;

namespace PgsqlRepositories.Persistence.Migrations
{
    /// <inheritdoc />
    public partial class AddFuneralContributionBalancePolicy : Migration
    {
    }
}
