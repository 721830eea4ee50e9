/*
 * Base exception that also implements ErrorDetails, keeping its own message, inner exception,
 * details and corrective-action fields and answering each getter through a fallback chain.
 * GetDetails falls back to GetMessage, which falls back to the Message of GetException, which
 * returns the inner exception or this exception itself. Subclasses implement SetDetails and
 * SetCorrectiveAction to fill the protected fields.
 */
using System;

namespace GaldaLor.OM.Library.UserControls.Error
{
    /// <summary>
    /// Breaking this out into an abstract class to eliminate code duplication
    /// </summary>
    public abstract class AbstractErrorDetails : Exception, ErrorDetails
    {
        protected string message;
        protected Exception innerException;
        protected string details;
        protected string correctiveAction; 

        public AbstractErrorDetails(string message)
            : base(message)
        {
            this.message = message;
        }

        public AbstractErrorDetails(string message, Exception innerException)
            : base(message, innerException)
        {
            this.message = message;
            this.innerException = innerException;
        }

        public String GetMessage()
        {
            if (this.message != null && this.message.Length > 0)
            {
                return this.message;
            }
            else
            {
                // Example: with an empty message and an inner exception this returns the inner
                // exception's Message; with no inner exception it returns this exception's own
                // Message.
                return this.GetException().Message;
            }
        }

        public Exception GetException()
        {
            if (this.innerException != null)
            {
                return this.innerException;
            }
            else
            {
                return this;
            }
        }

        public String GetDetails()
        {
            if (this.details != null && this.details.Length > 0)
            {
                return this.details;
            }
            else if(this.GetMessage() != null && this.GetMessage().Length > 0)
            {
                return this.GetMessage();
            }
            // Reached only when both the details and the message are null or empty.
            return "No error details found";
        }

        public String GetCorrectiveAction()
        {
            if (this.correctiveAction != null && this.correctiveAction.Length > 0)
            {
                return this.correctiveAction;
            }
            else
            {
                return "No corrective action found";
            }
        }

        public abstract void SetDetails(String details);
        public abstract void SetCorrectiveAction(String correctiveAction);
    }

    

}
