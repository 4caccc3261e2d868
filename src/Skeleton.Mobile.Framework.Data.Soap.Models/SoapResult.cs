using System;

namespace Skeleton.Mobile.Framework.Data.Soap.Models
{
    /// <summary>
    /// Reply of a SOAP call: the read result, or the fault or transport failure that came instead.
    /// </summary>
    public class SoapResult<T>
    {
        public T Result { get; set; }
        public Exception Exception { get; set; }
    }
}
