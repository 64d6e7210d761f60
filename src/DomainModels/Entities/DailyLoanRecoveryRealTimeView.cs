/*
 * Read model holding a day, an account owner number and a total recovered amount.
 */
namespace PgsqlRepositories.DomainModels.Entities
{
    public class DailyLoanRecoveryRealTimeView : TViewBase
    {
        public DateTime Day { get; set; }
        public string AccountOwnerNumber { get; set; }
        public decimal TotalRecoveredAmount { get; set; }
    }
}
