/*
 * Exception that carries an optional array of ValidationError details next to its message.
 */
using System;

namespace GaldaLor.Ontapi.Validate {
    public class ValidationException : Exception {
        private ValidationError[] details;

        #region constructors
        /// <summary>
        /// Used by a plain new ValidationException(): the message becomes "Validation failed" and
        /// Details stays null.
        /// </summary>
        public ValidationException() : this("Validation failed") { }
        public ValidationException(string message) : base(message) { }
        public ValidationException(string message,params ValidationError[] details) : this(message) {
            this.details = details;
        }
        /// <summary>
        /// Chains to the parameterless constructor, so the message is also "Validation failed";
        /// Details holds the array that was passed in.
        /// </summary>
        public ValidationException(params ValidationError[] details) : this() {
            this.details = details;
        }
        #endregion

        #region properties
        /// <summary>
        /// Read-only and returns the stored array itself, so it is null whenever a constructor
        /// without details was used.
        /// </summary>
        public ValidationError[] Details {
            get {
                return this.details;
            }
        }
        #endregion
    }
}
