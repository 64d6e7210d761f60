/*
 * Account states; Active is 0, the value an unset field holds.
 */
namespace PgsqlRepositories.DomainModels.Enums
{
    public enum AccountStatus
    {
        Active,
        Frozen,      
        Closed       
    }
}
