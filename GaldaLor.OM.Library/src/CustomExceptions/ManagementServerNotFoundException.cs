/*
 * Error type that adds no members: its three constructors pass a message, optional details and
 * correction text, and an optional inner Exception straight to DefaultErrorDetailsWithCorrection.
 */
using System;
using GaldaLor.OM.Library.UserControls.Error;

namespace GaldaLor.OM.Library.CustomExceptions
{
    public class ManagementServerNotFoundException : DefaultErrorDetailsWithCorrection
    {
        public ManagementServerNotFoundException(string message)
            : base(message)
        {
        }

        public ManagementServerNotFoundException(string message, string details, string correction)
            : base(message, details, correction)
        {
        }

        public ManagementServerNotFoundException(string message, Exception exception, string details, string correction)
            : base(message, exception, details, correction)
        {

        }
    }
}
