using System;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi
{
    /// <summary>
    /// Base of every request: the XmlRoot of the subclass is the API name. Invoke validates the
    /// request, sends it to the server, reads the reply as T and validates it.
    /// </summary>
    public abstract class NaApi<T> : NaSerializable where T : ApiResult
    {
        /// <summary>
        /// Sends this request and returns its reply. Throws ValidationException when the request
        /// or the reply breaks its Required/Range rules, the ErrnoException subtype named after
        /// the errno of a failed reply when there is one; any other failed reply is returned with
        /// APIStatus "failed".
        /// </summary>
        public T Invoke(INaServer server)
        {
            if (server == null)
            {
                throw new ArgumentNullException("server");
            }
            Validator.Check(this);
            T result = (T)server.Invoke(this, typeof(T));
            if (result != null && !result.Failed)
            {
                Validator.Check(result);
            }
            return result;
        }
    }
}
