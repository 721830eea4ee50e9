/*
 * Error type with no state of its own: each of its three constructors forwards a message,
 * optionally with details and a correction text, and optionally an inner Exception, unchanged to
 * DefaultErrorDetailsWithCorrection.
 */
using System;
using GaldaLor.OM.Library.UserControls.Error;

namespace GaldaLor.OM.Library.CustomExceptions
{
    public class GaldaLorControllerNotFoundException : DefaultErrorDetailsWithCorrection
    {
        public GaldaLorControllerNotFoundException(string message)
            : base(message)
        {
        }

        public GaldaLorControllerNotFoundException(string message, string details, string correction)
            : base(message, details, correction)
        {
        }

        public GaldaLorControllerNotFoundException(string message, Exception exception, string details, string correction)
            : base(message, exception, details, correction)
        {

        }
    }
}
