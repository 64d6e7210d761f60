namespace PgsqlRepositories.DomainModels.Entities
{
    public abstract class TViewBase
    {
        /// <summary>
        /// Generated on construction so EF can track view rows that have no natural key.
        /// </summary>
        public Guid Id { get; set; } = Guid.NewGuid(); // Gives EF a key for identifying each element
    }
}
