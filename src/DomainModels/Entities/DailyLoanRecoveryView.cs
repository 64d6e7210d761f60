/*
 * Read model holding a day, an owner number and a recovered total.
 */
namespace PgsqlRepositories.DomainModels.Entities
{
    public class DailyLoanRecoveryView : TViewBase
    {
        public DateTime Day { get; set; }
        public string AccountOwnerNumber { get; set; }
        public decimal TotalRecoveredAmount { get; set; }
    }
}
