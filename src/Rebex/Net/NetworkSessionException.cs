/*
 * Defines the abstract base for exceptions raised by network sessions, adding a status, a protocol
 * code and a protocol message to the standard exception. All three values live in the inherited
 * Data dictionary rather than in fields, so the serialization constructor only calls the base one
 * and the values travel with the exception. Subclasses set them through the protected setters, and
 * callers read them through the public getters.
 */
using System;
using System.Runtime.Serialization;

namespace Rebex.Net {
    /// <summary>
    /// Base class for exceptions thrown by <see cref="T:Rebex.Net.NetworkSession" />.
    /// </summary>
    /// <include file='ExceptionDoc.xml' path='docs/class[@name="NetworkSessionException"]/*' />
    internal abstract class NetworkSessionException : System.Exception {
        /// <include file='ExceptionDoc.xml' path='docs/method[@name="NetworkSessionException(System.String)"]/*' />
        /// <include file='ExceptionDoc.xml' path='docs/param[@name="message"]/*' />
        public NetworkSessionException(string message) : this(message, null) {
            
        }

        /// <include file='ExceptionDoc.xml' path='docs/method[@name="NetworkSessionException(System.String,System.Exception)"]/*' />
        /// <include file='ExceptionDoc.xml' path='docs/param[@name="message"]/*' />
        /// <include file='ExceptionDoc.xml' path='docs/param[@name="innerException"]/*' />
        public NetworkSessionException(string message, Exception innerException) : base(message, innerException) {
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Rebex.Net.NetworkSessionException" /> class with serialized data.
        /// </summary>
        /// <include file='ExceptionDoc.xml' path='docs/param[@name="info"]/*' />
        /// <include file='ExceptionDoc.xml' path='docs/param[@name="context"]/*' />
        protected NetworkSessionException(SerializationInfo info, StreamingContext context) : base(info, context) {
            
        }

        /// <include file='ExceptionDoc.xml' path='docs/property[@name="Status"]/get/*' />
        public NetworkSessionExceptionStatus Status {
            get {
                // A missing entry and a value of another type both fall back to
                // UnclassifiableError, so Status never throws even when no subclass set it.
                object status = this.Data["Status"];

                // default value
                if (!(status is NetworkSessionExceptionStatus))
                    return NetworkSessionExceptionStatus.UnclassifiableError;

                return (NetworkSessionExceptionStatus)status;
            }
            protected set {
                // Stores the boxed enum under the same key the getter reads, replacing any earlier
                // value.
                this.Data["Status"] = value;
            }
        }

        /// <include file='ExceptionDoc.xml' path='docs/property[@name="ProtocolCode"]/get/*' />
        public string ProtocolCode {
            get {
                // The as cast returns null both when no code was set and when the entry holds a
                // non-string.
                return this.Data["ProtocolCode"] as string;
            }
            protected set {
                this.Data["ProtocolCode"] = value;
            }
        }

        /// <include file='ExceptionDoc.xml' path='docs/property[@name="ProtocolMessage"]/get/*' />
        public string ProtocolMessage {
            get {
                // Follows the same rule as ProtocolCode: an unset or non-string entry reads as
                // null.
                return this.Data["ProtocolMessage"] as string;
            }
            protected set {
                this.Data["ProtocolMessage"] = value;
            }
        }
    }
}
