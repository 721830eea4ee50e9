using System;

namespace GaldaLor.Ontapi.Validate
{

    /// <summary>
    /// This exception class signals that validation failed.
    /// </summary>
    public class ValidationError: Exception
    {

        #region Members
        /// <summary>
        /// The validator that threw this exception.
        /// </summary>
        readonly public object Validator;
        /// <summary>
        /// The field that failed to validate.
        /// </summary>
        readonly public string FieldName;
        /// <summary>
        /// The message format to describe this exception.
        /// </summary>
        readonly public string MessageFormat;
        /// <summary>
        /// The arbitrary set of extra values.
        /// </summary>
        readonly public object[] Parameters;

        #endregion

        #region Constructors
        /// <summary>
        /// A constructor
        /// </summary>
        /// <param name="source">The object that is throwing this exception</param>
        /// <param name="field">The name of the field being validated</param>
        /// <param name="message">The format of the message</param>
        /// <param name="args">Extra optional parameters</param>
        public ValidationError(object source, string field, string message, params object[] args )
            : 
            base(field + ": " + String.Format(message, args))
        {
            // Keeping the raw format and arguments apart from the joined Message lets callers
            // rebuild or translate the text.
            Validator = source;
            FieldName = field;
            MessageFormat = message;
            Parameters = args;
        }
        #endregion
    }
}
