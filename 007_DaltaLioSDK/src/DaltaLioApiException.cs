/*
 * Exception type adding no members, passing each constructor's arguments straight to Exception.
 */
using System;

namespace DaltaLio.SDK
{
    public class DaltaLioApiException : Exception
    {
        public DaltaLioApiException() : base() { }
        public DaltaLioApiException(string message) : base(message) { }
        /// <summary>
        /// Keeps the causing exception available as InnerException.
        /// </summary>
        public DaltaLioApiException(string message, Exception innerException) : base(message, innerException) { }
    }
}
