using System;

namespace GaldaLor.OM.Library.UserControls.Error
{
    /// <summary>
    /// Class specifies the default implementation of <code>AbstractErrorDetails</code>.
    /// </summary>
    public class DefaultErrorDetails : AbstractErrorDetails
    {
        #region CONSTRUCTORS        
        
        ///<summary>Constructor accepts the error message to be displayed.</summary>
        ///<param name="message">error message to be displayed.</param>        
        public DefaultErrorDetails(String message):base(message)
        {}

        ///<summary>Constructor accepts the error message and original exception.</summary>
        ///<param name="message">error message to be displayed.</param>
        ///<param name="exception">original exception responsible of error.</param>
        public DefaultErrorDetails(String message, Exception exception):base(message, exception)
        {}
        #endregion

        public override void SetDetails(String details)
        {
            // Replaces any earlier details; null is stored as given.
            this.details = details;
        }

        /// <summary>
        /// Method updates the error details section with error number details.
        /// </summary>
        /// <param name="errno">error number.</param>
        public void SetDetails(int errno)
        {
            // Goes through the overridable string overload, so a subclass override also handles
            // error numbers. For example, 5 gives "Error number: 5" and -2 gives "Error number:
            // -2".
            SetDetails("Error number: " + errno);
        }

        public override void SetCorrectiveAction(String correctiveAction)
        {
            // Replaces any earlier action; null is stored as given.
            this.correctiveAction = correctiveAction;
        }

    }
}
