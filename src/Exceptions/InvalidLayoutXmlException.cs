/*
 * Wraps an error from reading layout XML under one fixed message and keeps the original error as
 * the inner exception.
 */
using System;

namespace CydaVel.Exceptions
{
    public class InvalidLayoutXmlException : Exception
    {
        public InvalidLayoutXmlException(Exception ex) : base("The provided XML for the layout is invalid.", ex)
        {
        }
    }
}
