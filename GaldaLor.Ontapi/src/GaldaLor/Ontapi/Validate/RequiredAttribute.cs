using System;

namespace GaldaLor.Ontapi.Validate
{
    /// <summary>
    /// The member must not be null (an empty array is accepted).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class RequiredAttribute : Attribute
    {
    }
}
