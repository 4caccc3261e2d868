namespace Skeleton.Mobile.Framework.Data.Models
{
    /// <summary>
    /// An item identified by an id of type T, with the text shown for it.
    /// </summary>
    public class IDItem<T>
    {
        public T ID { get; set; }
        public string DisplayName { get; set; }
    }
}
