namespace Skeleton.Mobile.Framework.Data.SF.Contracts.Models
{
    /// <summary>
    /// The bytes of a document.
    /// </summary>
    public class Document
    {
        public byte[] Content { get; set; }
    }
}
