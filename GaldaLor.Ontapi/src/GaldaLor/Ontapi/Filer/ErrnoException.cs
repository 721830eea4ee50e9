using System;
using System.Collections.Generic;

namespace GaldaLor.Ontapi.Filer
{
    /// <summary>
    /// A controller reply that failed with an errno. The errno table below is the one the client
    /// and the controller simulator share (number &lt;-&gt; symbol). A failed reply whose symbol has
    /// a nested type here is thrown as that type; any other failed reply is returned to the caller
    /// as a result with APIStatus "failed".
    /// </summary>
    public class ErrnoException : NaException
    {
        private static readonly Dictionary<string, int> numbers = new Dictionary<string, int>
        {
            { "EINTERNALERROR", 1000 },
            { "EAPINOTFOUND", 1001 },
            { "EINVALIDINPUT", 1002 },
            { "ELICENSE_NOT_FOUND", 1004 },
            { "EVOLUMEDOESNOTEXIST", 1010 },
            { "EVOLUMEOFFLINE", 1011 },
            { "EAGGRDOESNOTEXIST", 1012 },
            { "EQTREENOTEXIST", 1013 },
            { "ECLONE_NOT_FOUND", 1020 },
            { "EVDISK_ERROR_NO_SUCH_VDISK", 1100 },
            { "EVDISK_ERROR_NO_SUCH_LUNMAP", 1101 },
            { "EVDISK_ERROR_NO_SUCH_INITGROUP", 1102 },
            { "EVDISK_ERROR_INITGROUP_EXISTS", 1103 },
            { "EVDISK_ERROR_INITGROUP_HAS_NODE", 1104 },
            { "EVDISK_ERROR_INITGROUP_HAS_VDISK", 1105 },
            { "EVDISK_ERROR_VDISK_EXISTS", 1106 },
        };

        private static readonly Dictionary<int, string> symbols = Invert(numbers);

        private readonly int errno;

        public ErrnoException(int errno, string reason)
            : base(reason)
        {
            this.errno = errno;
        }

        /// <summary>The errno of the failed reply.</summary>
        public int Errno
        {
            get { return errno; }
        }

        /// <summary>The errno's symbol, or null when the table does not know it.</summary>
        public string Symbol
        {
            get { return GetSymbol(errno); }
        }

        /// <summary>The number of a symbol; ArgumentException when it is not in the table.</summary>
        public static int GetErrno(string symbol)
        {
            int number;
            if (symbol == null || !numbers.TryGetValue(symbol, out number))
            {
                throw new ArgumentException("Unknown errno symbol: " + symbol, "symbol");
            }
            return number;
        }

        /// <summary>The symbol of a number, or null when the table does not know it.</summary>
        public static string GetSymbol(int errno)
        {
            string symbol;
            return symbols.TryGetValue(errno, out symbol) ? symbol : null;
        }

        /// <summary>
        /// Throws the nested exception type named after the errno of a failed reply, when there
        /// is one; otherwise returns and the caller gets the failed result.
        /// </summary>
        public static void Raise(ApiResult result)
        {
            if (result == null || !result.Failed)
            {
                return;
            }
            string symbol = GetSymbol(result.Errno);
            Type type = symbol == null ? null : typeof(ErrnoException).GetNestedType(symbol);
            if (type != null)
            {
                throw (ErrnoException)Activator.CreateInstance(type, result.Errno, result.FailureReason ?? symbol);
            }
        }

        private static Dictionary<int, string> Invert(Dictionary<string, int> table)
        {
            Dictionary<int, string> inverse = new Dictionary<int, string>();
            foreach (KeyValuePair<string, int> entry in table)
            {
                inverse.Add(entry.Value, entry.Key);
            }
            return inverse;
        }

        public class EINTERNALERROR : ErrnoException
        {
            public EINTERNALERROR(int errno, string reason) : base(errno, reason) { }
        }

        public class EVDISK_ERROR_NO_SUCH_VDISK : ErrnoException
        {
            public EVDISK_ERROR_NO_SUCH_VDISK(int errno, string reason) : base(errno, reason) { }
        }

        public class EVDISK_ERROR_NO_SUCH_LUNMAP : ErrnoException
        {
            public EVDISK_ERROR_NO_SUCH_LUNMAP(int errno, string reason) : base(errno, reason) { }
        }

        public class EVDISK_ERROR_NO_SUCH_INITGROUP : ErrnoException
        {
            public EVDISK_ERROR_NO_SUCH_INITGROUP(int errno, string reason) : base(errno, reason) { }
        }

        public class EVDISK_ERROR_INITGROUP_EXISTS : ErrnoException
        {
            public EVDISK_ERROR_INITGROUP_EXISTS(int errno, string reason) : base(errno, reason) { }
        }

        public class EVDISK_ERROR_INITGROUP_HAS_NODE : ErrnoException
        {
            public EVDISK_ERROR_INITGROUP_HAS_NODE(int errno, string reason) : base(errno, reason) { }
        }

        public class EVDISK_ERROR_INITGROUP_HAS_VDISK : ErrnoException
        {
            public EVDISK_ERROR_INITGROUP_HAS_VDISK(int errno, string reason) : base(errno, reason) { }
        }
    }
}
