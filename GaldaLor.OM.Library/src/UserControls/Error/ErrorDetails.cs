/*
 * Describes an error through its text parts and underlying exception.
 */
using System;

namespace GaldaLor.OM.Library.UserControls.Error
{
    public interface ErrorDetails
    {
        string GetMessage();
        Exception GetException();
        string GetDetails();
        string GetCorrectiveAction();
    }
}
