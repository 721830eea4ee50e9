/*
 * Turns an ErrorDetails instance into a plain-text report with fixed section headers, including a
 * stack trace for each exception in the inner-exception chain, and can place that report on the
 * Windows clipboard. copyErrorDetailsToClipboard builds the text through copyErrorDetailsToString
 * and hands it to a short-lived STA thread, because clipboard access needs a single-threaded
 * apartment.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;
using GaldaLor.OM.Library.UserControls;

namespace GaldaLor.OM.Library.UserControls.Error
{
    public class ErrorUtils
    {
        /// <summary>
        /// Copies the error to a string, returning null if no error
        /// details were given.
        /// </summary>
        /// <returns>the string representation of the error</returns>
        public static String copyErrorDetailsToString(ErrorDetails errorDetails)
        {
            if (errorDetails == null)
            {
                // We allow nulls to be passed in to make calling code simpler
                return null;
            }

            StringBuilder builder = new StringBuilder();
            // Each header line ends with CRLF, and each section ends with a blank line made of two
            // CRLFs.
            builder.Append("=== CLIENT ===");
            builder.Append("\r\n");
            builder.Append("AppWatch 2.1");
            builder.Append("\r\n");
            builder.Append("=== ERROR ===");
            builder.Append("\r\n");
            // GetException() is dereferenced here and again in addStackTrace. A null ErrorDetails
            // is allowed, but a non-null one must carry a non-null exception.
            builder.Append(errorDetails.GetException().GetType().FullName);
            builder.Append("\r\n");
            builder.Append("\r\n");
            builder.Append("=== MESSAGE ===");
            builder.Append("\r\n");
            builder.Append(errorDetails.GetMessage());
            builder.Append("\r\n");
            builder.Append("\r\n");
            builder.Append("=== DETAILS ===");
            builder.Append("\r\n");
            builder.Append(errorDetails.GetDetails());
            builder.Append("\r\n");
            builder.Append("\r\n");
            builder.Append("=== CORRECTIVE ACTION ===");
            builder.Append("\r\n");
            builder.Append(errorDetails.GetCorrectiveAction());
            builder.Append("\r\n");
            builder.Append("\r\n");
            builder.Append("=== STACK TRACE ===");
            builder.Append("\r\n");
            addStackTrace(builder, errorDetails.GetException());
            return builder.ToString();
        }

        /// <summary>
        /// Copies the error to the clipboard, if error details were given.
        /// </summary>
        public static void copyErrorDetailsToClipboard(ErrorDetails errorDetails)
        {
            String text = copyErrorDetailsToString(errorDetails);
            if (text == null)
            {
                // Indicates no error details were given
                return;
            }

            staThreadClipboardCopy(text.ToString());
        }

        private static void staThreadClipboardCopy(String clipData)
        {
            // The caller's apartment state is unknown, so a dedicated STA thread does the copy and
            // Join blocks until it finishes. Passing true to SetDataObject keeps the text on the
            // clipboard after the process exits.
            Thread staThread = new Thread(
                delegate()
                {
                    Clipboard.SetDataObject(clipData, true);
                });
            staThread.SetApartmentState(ApartmentState.STA);
            staThread.Name = "Error dialog clipboard copy";
            staThread.Start();
            staThread.Join();
        }

        /// <summary>
        /// Recurses once per inner exception, so a chain of three exceptions yields the outer trace
        /// followed by two INNER STACK TRACE sections.
        /// </summary>
        private static void addStackTrace(StringBuilder builder, Exception exception)
        {
            builder.Append(getStackTrace(exception));
            builder.Append("\r\n");

            Exception innerException = exception.InnerException;
            if (innerException != null)
            {
                builder.Append("\r\n");
                builder.Append("=== INNER STACK TRACE ===");
                builder.Append("\r\n");
                addStackTrace(builder, innerException);
            }
        }

        private static String getStackTrace(Exception exception)
        {
            // StackTrace is null for an exception that was never thrown.
            // StringBuilder.Append(null) adds nothing, so that section is left blank.
            return exception.StackTrace;
        }

    }
}
