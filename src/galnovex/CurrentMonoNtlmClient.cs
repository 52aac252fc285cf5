/*
 * Runs the NTLM exchange for Mono versions whose Type3Message accepts a parsed Type2Message, so
 * flag and nonce handling is left to Mono. As in the legacy client, the message field holds the
 * last message sent and its Type property chooses the next step.
 */
using System;
using System.Reflection;

namespace galnovex
{
	// https://github.com/mono/mono/blob/mono-3.0/mcs/class/Managed.Windows.Forms/System.Windows.Forms/Ntlm.cs
	internal class CurrentMonoNtlmClient : MonoNtlmClient
	{
		private object message;

		public CurrentMonoNtlmClient(string username, string password, string domain, Type ntlmFlags, Type type1Message, Type type2Message, Type type3Message)
			: base(username, password, domain, ntlmFlags, type1Message, type2Message, type3Message)
		{ }

		protected override byte[] GetNextMessageCore(byte[] challenge, out bool invalidCredentials)
		{
			if (message == null)
			{
				// Type-1 message (no challenge, we might have the domain)
				message = CreateInstance(Type1MessageType);
				SetPropertyValue(message, "Domain", Domain);
				var oldFlags = (int)GetPropertyValue(message, "Flags");
				// NegotiateNtlm2Key is read by name as a static enum field and added to Mono's
				// default Type1 flags.
				var f = NtlmFlagsType.GetField("NegotiateNtlm2Key");
				oldFlags |= (int)f.GetValue(NtlmFlagsType);
				var newFlags = Enum.ToObject(NtlmFlagsType, oldFlags);
				SetPropertyValue(message, "Flags", newFlags);
				invalidCredentials = false;
			}
			else if (((int)GetPropertyValue(message, "Type")) == 1)
			{
				// Type-2 message available
				if (challenge == null)
					throw new InvalidOperationException("Missing challenge.");

				message = CreateInstance(Type2MessageType, challenge);

				// The Type3 is built from the parsed Type2, which supplies the challenge data, and
				// the Type2 object itself is not kept.
				message = CreateInstance(Type3MessageType, message);

				// Logon using Type-2 nonce
				SetPropertyValue(message, "Username", UserName);
				SetPropertyValue(message, "Password", Password);
				SetPropertyValue(message, "Domain", Domain);
				invalidCredentials = false;
			}
			else// Type-3 message
			{
				if (challenge == null || challenge.Length == 0)
				{
					// clean Type-1 message and start again (no challenge, we might have the domain)
					message = CreateInstance(Type1MessageType);
					// Unlike the first Type1, this one keeps Mono's default flags without adding
					// NegotiateNtlm2Key.
					SetPropertyValue(message, "Domain", Domain);
					invalidCredentials = false;
				}
				else
					invalidCredentials = true;
			}

			return (byte[])message.GetType().GetMethod("GetBytes").Invoke(message, null);
		}
	}
}
