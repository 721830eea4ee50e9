using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Validate
{
    /// <summary>
    /// Walks a request or reply and its nested records, checking the Required and Range
    /// attributes of every serialised member; all failures are raised together.
    /// </summary>
    internal static class Validator
    {
        /// <summary>
        /// Requests and replies are checked alike: a Required array must be present (it may be
        /// empty), as Ic/IcTypes.cs and Aggr/AggrVerifyListInfoResult.cs say.
        /// </summary>
        internal static void Check(object target)
        {
            List<ValidationError> errors = new List<ValidationError>();
            Walk(target, errors);
            if (errors.Count > 0)
            {
                throw new ValidationException(errors.ToArray());
            }
        }

        private static void Walk(object target, List<ValidationError> errors)
        {
            foreach (PropertyInfo property in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetIndexParameters().Length > 0
                    || property.IsDefined(typeof(XmlIgnoreAttribute), true))
                {
                    continue;
                }
                object value = property.GetValue(target, null);
                if (value == null)
                {
                    if (property.IsDefined(typeof(RequiredAttribute), true))
                    {
                        errors.Add(new ValidationError(target, property.Name, "a value is required"));
                    }
                    continue;
                }
                RangeAttribute range = (RangeAttribute)Attribute.GetCustomAttribute(property, typeof(RangeAttribute), true);
                if (range != null && !(value is Array))
                {
                    double number = Convert.ToDouble(value);
                    if (number < range.Min || number > range.Max)
                    {
                        errors.Add(new ValidationError(target, property.Name, "{0} is outside the range {1} to {2}", value, range.Min, range.Max));
                    }
                }
                if (value is NaSerializable)
                {
                    Walk(value, errors);
                }
                else if (value is Array)
                {
                    foreach (object item in (IEnumerable)value)
                    {
                        if (item is NaSerializable)
                        {
                            Walk(item, errors);
                        }
                    }
                }
            }
        }
    }
}
