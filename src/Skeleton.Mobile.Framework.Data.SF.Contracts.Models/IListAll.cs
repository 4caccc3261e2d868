namespace Skeleton.Mobile.Framework.Data.SF.Contracts.Models
{
    /// <summary>
    /// One entry of a list.
    /// </summary>
    public interface IListAll
    {
        string ID { get; set; }
        bool IsActive { get; set; }
        string DisplayName { get; set; }
        string ResourceKey { get; set; }
        string Note { get; set; }
    }
}
