/*
 * An error of the client's own, carrying only a message to show.
 */
using System;

namespace Common
{
    public class AppException : Exception
    {
        public AppException(string message) : base(message)
        {
        }
    }
}
