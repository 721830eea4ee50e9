/*
 * Defines an error type whose three constructors each pass a message, and optionally details, a
 * correction text and an inner exception, unchanged to DefaultErrorDetailsWithCorrection.
 */
using System;
using GaldaLor.OM.Library.UserControls.Error;

namespace GaldaLor.OM.Library.CustomExceptions
{
    public class NetworkDeviceNotFoundException : DefaultErrorDetailsWithCorrection
    {

        public NetworkDeviceNotFoundException(string message)
            : base(message)
        {
        }

        public NetworkDeviceNotFoundException(string message, string details, string correction)
            : base(message, details, correction)
        {
        }

        /// <summary>
        /// The inner exception goes second, before details and correction, matching the base
        /// constructor's argument order.
        /// </summary>
        public NetworkDeviceNotFoundException(string message, Exception exception, string details, string correction)
            : base(message, exception, details, correction)
        {
        }
    }
}
