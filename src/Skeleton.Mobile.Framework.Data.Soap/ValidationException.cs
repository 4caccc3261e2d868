using System;

namespace Skeleton.Mobile.Framework.Data.Soap
{
    /// <summary>
    /// A failure whose message is meant to be shown to the user as it is.
    /// </summary>
    public class ValidationException : Exception
    {
        public ValidationException(string message) : base(message) { }
    }
}
