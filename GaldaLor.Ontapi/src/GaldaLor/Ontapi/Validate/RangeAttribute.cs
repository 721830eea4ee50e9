using System;

namespace GaldaLor.Ontapi.Validate
{
    /// <summary>
    /// A numeric member, when it has a value, must lie within [Min, Max].
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(double min, double max)
        {
            Min = min;
            Max = max;
        }

        public double Min { get; private set; }

        public double Max { get; private set; }
    }
}
