/*
 * Represents an HTTP failure as a network session error: each instance carries a detailed HTTP
 * status, the server response when one was given, and a coarser general category for the base
 * class. The three shorter constructors all pass through the four-argument one, which stores the
 * HTTP status in the exception's Data dictionary, keeps the response in a field, and sets the base
 * status through MapStatus. Because the status lives in Data and the response field is
 * non-serialized, a deserialized instance keeps its status but reports a null Response.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Reflection;

using galnovex;

namespace Rebex.Net
{
	/// <summary>
	/// The exception thrown when an HTTP-related error occurs.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This serializable exception will be thrown whenever an HTTP-related
	/// operation fails for HTTP-specific reasons.
	/// </para>
	/// </remarks>
	/// <seealso cref="HttpExceptionStatus"/>
	[Serializable]
	[Obfuscation(Exclude = true)]
	internal class HttpException : NetworkSessionException
	{
		/// <summary>
		/// Key under which the HTTP status is kept in Data; the Status getter and setter must both
		/// use this same key.
		/// </summary>
		internal const string StatusDataKey = "HttpStatus";

		/// <summary>
		/// Excluded from serialization, so it is null after the serialization constructor runs.
		/// </summary>
		[NonSerialized]
		private readonly HttpResponse response;

		/// <summary>
		/// Gets the status of the exception.
		/// </summary>
		/// <value>
		/// One of the <see cref="HttpExceptionStatus"/> values.
		/// </value>
		/// <remarks>
		/// <para>
		/// Use the status to identify the specific cause of the exception.
		/// When no status is stored, <see cref="HttpExceptionStatus.GeneralException"/>
		/// is returned.
		/// </para>
		/// </remarks>
		/// <seealso cref="HttpExceptionStatus"/>
		public new HttpExceptionStatus Status
		{
			get
			{
				// Reads back whatever the setter stored; a missing entry or a value of another
				// type falls through to GeneralException.
				object status = Data[StatusDataKey];
				if (status is HttpExceptionStatus)
					return (HttpExceptionStatus)status;

				return HttpExceptionStatus.GeneralException;
			}
			private set { Data[StatusDataKey] = value; }
		}

		/// <summary>
		/// Gets the server response causing the exception.
		/// </summary>
		/// <value>
		/// The HTTP response causing the exception or null.
		/// </value>
		public HttpResponse Response
		{
			get { return response; }
		}

		internal HttpException(string message, HttpExceptionStatus status)
			: this(message, status, null, null)
		{

		}

		internal HttpException(string message, HttpExceptionStatus status, HttpResponse response)
			: this(message, status, response, null)
		{
		}

		internal HttpException(string message, HttpExceptionStatus status, Exception innerException)
			: this(message, status, null, innerException)
		{
		}

		internal HttpException(string message, HttpExceptionStatus status, HttpResponse response, Exception innerException)
			: base(message, innerException)
		{
			// Sets the hiding property, which writes to Data, before the base status is derived
			// from the same value.
			Status = status;

			this.response = response;

			// base.Status targets the inherited property hidden by the new Status above, giving
			// general callers a category such as Timeout or SocketError.
			base.Status = MapStatus(status);
		}

        /// <summary>
        /// Maps the detailed HTTP status to the broader category; for example ProxyError becomes
        /// SocketError and Aborted becomes OperationAborted.
        /// </summary>
        private static NetworkSessionExceptionStatus MapStatus(HttpExceptionStatus status)
        {
            switch (status)
            {
                case HttpExceptionStatus.SocketError:
                case HttpExceptionStatus.ProxyError:
                    return NetworkSessionExceptionStatus.SocketError;
                case HttpExceptionStatus.Aborted:
                    return NetworkSessionExceptionStatus.OperationAborted;
                case HttpExceptionStatus.ProtocolError:
                    return NetworkSessionExceptionStatus.ProtocolError;
                case HttpExceptionStatus.ConnectionClosed:
                    return NetworkSessionExceptionStatus.ConnectionClosed;
                case HttpExceptionStatus.InvalidServerResponse:
                    return NetworkSessionExceptionStatus.ServerProtocolViolation;
                case HttpExceptionStatus.Timeout:
                    return NetworkSessionExceptionStatus.Timeout;
                // GeneralException and any value without its own case both give
                // UnclassifiableError.
                case HttpExceptionStatus.GeneralException:
                    return NetworkSessionExceptionStatus.UnclassifiableError;
                default:
                    return NetworkSessionExceptionStatus.UnclassifiableError;
            }
        }

		/// <summary>
		/// Initializes a new instance of the HttpException class.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
		/// <remarks>
		/// <note type="inheritinfo">
		/// This function implements the ISerializable interface.
		/// </note>
		/// </remarks>
		public HttpException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
