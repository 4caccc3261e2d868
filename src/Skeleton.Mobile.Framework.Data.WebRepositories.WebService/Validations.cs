using System;
using Skeleton.Mobile.Framework.Data.Soap;

namespace Skeleton.Mobile.Framework.Data.WebRepositories.WebService
{
    public static class Validations
    {
        /// <summary>
        /// Returns the exception of a web service call to throw, or null when the call has none.
        /// </summary>
        public static Exception CheckWebServiceResult(Exception exception)
        {
            return exception;
        }

        /// <summary>
        /// Returns a ValidationException holding the messages one a line, or null when there are none.
        /// </summary>
        public static Exception CheckWebServiceResult(string[] validationMessages)
        {
            if (validationMessages == null || validationMessages.Length == 0)
                return null;

            return new ValidationException(string.Join(Environment.NewLine, validationMessages));
        }
    }
}
