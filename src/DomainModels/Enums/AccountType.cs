namespace PgsqlRepositories.DomainModels.Enums
{
    /// <summary>
    /// Stored on transactions; appending keeps existing numeric values stable, reordering would
    /// remap saved rows.
    /// </summary>
    public enum AccountType
    {
        Savings,
        Loan,                     // Main Loan Account
        Investment,
        Current,
        CashAtHand,               // Physical CAH Counter Account
        LoanLateFee,
        Microinsurance,
        CashAtBank,               // Physical Bank Account
        LLR,                      // Loan Loss Reserve
        SecondLedger,
        LoanPocket,
        SettlementPocket,
        IndividualLoan,           // Financial Instition can transact on loan for the borrower without pocket.
        Gs2,                      // Gs2 Control Account
        Gs3,                      // Gs3 Control Account
        IndividualLoanInterest,   // Individual interest pocket for Individual loans (shared by branch)
    }
}
