/*
 * Read model holding a day, an owner number and a disbursed total.
 */
namespace PgsqlRepositories.DomainModels.Entities
{
    public class DailyLoanDisbursementView : TViewBase
    {
        public DateTime Day { get; set; }
        public string AccountOwnerNumber { get; set; }
        public decimal TotalDisbursedAmount { get; set; }
    }
}
