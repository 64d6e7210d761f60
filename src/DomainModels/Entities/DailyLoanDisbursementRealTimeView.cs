/*
 * Read model holding a day, an account owner number and a total disbursed amount.
 */
namespace PgsqlRepositories.DomainModels.Entities
{
    public class DailyLoanDisbursementRealTimeView : TViewBase
    {
        public DateTime Day { get; set; }
        public string AccountOwnerNumber { get; set; }
        public decimal TotalDisbursedAmount { get; set; }
    }
}
