/*
 * Runs the three-step NTLM exchange with Mono message classes whose Type3Message cannot be built
 * from a Type2Message, so this client fills in every field itself. The message field holds the
 * last message sent, and its Type property chooses the next step. With nothing sent yet it builds
 * a Type1, and after a Type1 it turns the server challenge into a Type3. After a Type3 it either
 * reports bad credentials or starts over.
 */
using System;
using System.Reflection;

namespace galnovex
{
	/// <summary>
	/// https://github.com/mono/mono/blob/mono-3.0/mcs/class/Managed.Windows.Forms/System.Windows.Forms/Ntlm.cs
	/// </summary>
	internal class LegacyMonoNtlmClient : MonoNtlmClient
	{
		/// <summary>
		/// NTLM negotiate flag bits, combined by hand and then converted to the reflected flags
		/// enum with Enum.ToObject.
		/// </summary>
		private const int NegotiateUnicode = 0x00000001;
		private const int NegotiateOem = 0x00000002;
		private const int NegotiateRequestTarget = 0x00000004;
		private const int NegotiateNtlm = 0x00000200;
		private const int NegotiateDomainSupplied = 0x00001000;
		private const int NegotiateWorkstationSupplied = 0x00002000;
		private const int NegotiateAlwaysSign = 0x00008000;
		private const int NegotiateExtendedSecurity = 0x00080000;

		private object message;

		public LegacyMonoNtlmClient(string username, string password, string domain, Type ntlmFlags, Type type1Message, Type type2Message, Type type3Message)
			: base(username, password, domain, ntlmFlags, type1Message, type2Message, type3Message)
		{ }

		protected override byte[] GetNextMessageCore(byte[] challenge, out bool invalidCredentials)
		{
			var message = this.message;

			if (message == null)
			{
				message = this.message = CreateInstance(this.Type1MessageType);
				SetPropertyValue(message, "Domain", this.Domain);
				SetPropertyValue(message, "Host", Environment.MachineName);

				// Example: with a domain the flags end as 0x9203 (Unicode, OEM, NTLM, domain
				// supplied, always sign), and without one as 0x8203; the workstation bit is always
				// cleared again.
				int flags = NegotiateUnicode | NegotiateOem | NegotiateNtlm | NegotiateDomainSupplied | NegotiateWorkstationSupplied | NegotiateAlwaysSign;
				flags &= ~NegotiateWorkstationSupplied;
				if (string.IsNullOrEmpty(Domain))
					flags &= ~NegotiateDomainSupplied;
				else
					flags |= NegotiateDomainSupplied;

				var ntlmFlags = Enum.ToObject(this.NtlmFlagsType, flags);
				SetPropertyValue(message, "Flags", ntlmFlags);
				invalidCredentials = false;
			}
			else if (((int)GetPropertyValue(message, "Type")) == 1)
			{
				// we require nonce from challenge message
				if (challenge == null)
					throw new InvalidOperationException("Missing challenge.");

				var challengeMessage = CreateInstance(Type2MessageType, challenge);
				byte[] Nonce = (byte[])GetPropertyValue(challengeMessage, "Nonce");

				message = this.message = CreateInstance(Type3MessageType);
				var flags = NegotiateNtlm | NegotiateAlwaysSign;
				// The server's flags decide between Unicode and OEM, and extended security is
				// echoed only when the server offered it.
				var cflags = (int)GetPropertyValue(challengeMessage, "Flags");
				if ((cflags & NegotiateUnicode) != 0)
					flags |= NegotiateUnicode;
				else
					flags |= NegotiateOem;
				if ((cflags & NegotiateExtendedSecurity) != 0)
					flags |= NegotiateExtendedSecurity;

				var ntlmFlags = Enum.ToObject(this.NtlmFlagsType, flags);
				SetPropertyValue(message, "Flags", ntlmFlags);

				SetPropertyValue(message, "Challenge", Nonce);

				SetPropertyValue(message, "Username", this.UserName);
				SetPropertyValue(message, "Password", this.Password);
				SetPropertyValue(message, "Domain", this.Domain);
				// invalidCredentials is false when the first Type3 message is returned.
				invalidCredentials = false;
			}
			else// type 3
			{
				// A non-empty challenge after a Type3 reports invalid credentials and resends the
				// same Type3 bytes, because message is left unchanged.
				if (challenge != null && challenge.Length > 0)
					invalidCredentials = true;
				else
				{
					message = this.message = CreateInstance(Type1MessageType);
					SetPropertyValue(message, "Domain", this.Domain);
					SetPropertyValue(message, "Host", "");
					// The restart adds the request-target bit and an empty host, giving 0x9207
					// with a domain and 0x8207 without.
					int flags = NegotiateUnicode | NegotiateOem | NegotiateRequestTarget | NegotiateNtlm | NegotiateDomainSupplied | NegotiateWorkstationSupplied | NegotiateAlwaysSign;
					flags &= ~NegotiateWorkstationSupplied;
					if (string.IsNullOrEmpty(Domain))
						flags &= ~NegotiateDomainSupplied;
					else
						flags |= NegotiateDomainSupplied;

					var ntlmFlags = Enum.ToObject(this.NtlmFlagsType, flags);
					SetPropertyValue(message, "Flags", ntlmFlags);
					invalidCredentials = false;
				}
			}

			// GetBytes is looked up by name on whichever message is current, so all three message
			// types must expose it.
			return (byte[])message.GetType().GetMethod("GetBytes").Invoke(message, null);
		}
	}
}
