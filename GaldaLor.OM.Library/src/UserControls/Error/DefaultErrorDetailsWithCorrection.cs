/*
 * Wraps an error message, and optionally an exception, with a details text and a corrective-action
 * text, which are passed to the base class setters.
 */
using System;

namespace GaldaLor.OM.Library.UserControls.Error
{
	/// <summary>
	/// Allows you to specify a string for the Message, Details, and Corrective Action
	/// </summary>
	public class DefaultErrorDetailsWithCorrection : DefaultErrorDetails
	{
		/// <summary>
		/// Only the message reaches the base class; details and corrective action are not set here.
		/// </summary>
		public DefaultErrorDetailsWithCorrection(string message)
			: base(message)
		{
		}

		public DefaultErrorDetailsWithCorrection(string message, string details, string correction)
			: base(message)
		{
			this.SetDetailsCorrectiveAction(details, correction);
		}

		public DefaultErrorDetailsWithCorrection(string message, Exception exception, string details, string correction)
			: base(message, exception)
		{
			this.SetDetailsCorrectiveAction(details, correction);
		}

		/// <summary>
		/// Both longer constructors call this, so details and correction are set together, details
		/// first.
		/// </summary>
		private void SetDetailsCorrectiveAction(string details, string correction)
		{
			this.SetDetails(details);
			this.SetCorrectiveAction(correction);
		}
	}
}
