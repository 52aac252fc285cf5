/*
 * Drives NTLM logins through Mono's NTLM message classes, reached only by reflection. A factory
 * gets the flags type and the three message types, either from a caller's array or by loading
 * Mono.Security. It then picks the subclass that fits the Type3Message constructors it finds. The
 * base class normalizes the credentials once, and subclasses step through the message exchange in
 * GetNextMessageCore using the reflection helpers here.
 */
using System;
using System.Reflection;

namespace galnovex
{
	/// <summary>
	/// https://github.com/mono/mono/blob/mono-3.0/mcs/class/Managed.Windows.Forms/System.Windows.Forms/Ntlm.cs
	/// </summary>
	internal abstract class MonoNtlmClient : IDisposable
	{
		protected Type NtlmFlagsType { get; private set; }
		protected Type Type1MessageType { get; private set; }
		protected Type Type2MessageType { get; private set; }
		protected Type Type3MessageType { get; private set; }
		protected string UserName { get; private set; }
		protected string Domain { get; private set; }
		protected string Password { get; private set; }

		public static MonoNtlmClient Create(Type[] types, string username, string password, string domain)
		{
			// types must hold at least four entries, in the order flags, Type1, Type2, Type3; any
			// further entries are ignored.
			return CreateClient(username, password, domain, types[0], types[1], types[2], types[3]);
		}

		public static MonoNtlmClient CreateFromMonoSecurity(string username, string password, string domain)
		{
			Type ntlmFlags;
			Type type1;
			Type type2;
			Type type3;

			try
			{
				// A load failure is caught below and gives null, and a type that GetType cannot
				// find also comes back as null, which CreateClient turns into a null client.
				var monoSecurity = Assembly.Load(new AssemblyName("Mono.Security, Version=2.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756"));
				ntlmFlags = monoSecurity.GetType("Mono.Security.Protocol.Ntlm.NtlmFlags");
				type1 = monoSecurity.GetType("Mono.Security.Protocol.Ntlm.Type1Message");
				type2 = monoSecurity.GetType("Mono.Security.Protocol.Ntlm.Type2Message");
				type3 = monoSecurity.GetType("Mono.Security.Protocol.Ntlm.Type3Message");
			}
			catch
			{
				return null;
			}

			return CreateClient(username, password, domain, ntlmFlags, type1, type2, type3);
		}

		private static MonoNtlmClient CreateClient(string username, string password, string domain, Type ntlmFlags, Type type1Message, Type type2Message, Type type3Message)
		{
			if (ntlmFlags == null || type1Message == null || type2Message == null || type3Message == null)
				return null;

			// A Type3Message constructor that takes a Type2Message selects CurrentMonoNtlmClient,
			// which builds the reply from the parsed challenge; without that constructor the
			// legacy client copies the nonce and flags by hand.
			if (type3Message.GetConstructor(new Type[] { type2Message }) == null)
				return new LegacyMonoNtlmClient(username, password, domain, ntlmFlags, type1Message, type2Message, type3Message);
			else
				return new CurrentMonoNtlmClient(username, password, domain, ntlmFlags, type1Message, type2Message, type3Message);
		}

		public MonoNtlmClient(string username, string password, string domain, Type ntlmFlags, Type type1Message, Type type2Message, Type type3Message)
		{
			this.NtlmFlagsType = ntlmFlags;
			this.Type1MessageType = type1Message;
			this.Type2MessageType = type2Message;
			this.Type3MessageType = type3Message;

			int backslash = username.IndexOf('\\');
			if (backslash < 0)
				backslash = username.IndexOf('/');
			if (backslash >= 0)
			{
				domain = username.Substring(0, backslash);
				username = username.Substring(backslash + 1);
			}

			// A null or empty password and a null domain become empty strings, so none of the
			// three stored strings is null.
			if (password == null || password.Length == 0)
				password = "";

			if (domain == null)
				domain = "";

			this.UserName = username;
			this.Domain = domain;
			this.Password = password;
		}

		/// <summary>
		///	Gets next message for the negotiation
		/// </summary>
		/// <param name="challenge">challenge as provided by the server</param>
		/// <param name="invalidCredentials">set to <c>true</c> if authentication somehow failed or <c>false</c> otherwise</param>
		/// <returns>next negotiation message</returns>
		public byte[] GetNextMessage(byte[] challenge, out bool invalidCredentials)
		{
			// Only a TargetInvocationException, raised when a reflected Mono member throws,
			// becomes NotSupportedException; the InvalidOperationException for a missing challenge
			// passes through unchanged.
			try
			{
				return GetNextMessageCore(challenge, out invalidCredentials);
			}
			catch (TargetInvocationException tie)
			{
				throw new NotSupportedException("Unable to perform NTLM authentication on this platform.", tie);
			}
		}

		protected abstract byte[] GetNextMessageCore(byte[] challenge, out bool invalidCredentials);

		protected object CreateInstance(Type type, params object[] args)
		{
			// An empty argument list becomes null, so Activator picks the parameterless
			// constructor.
			if (args.Length == 0)
				args = null;

			return Activator.CreateInstance(type, args);
		}

		protected void SetPropertyValue(object instance, string name, object value)
		{
			// Non-public properties are searched here as well, while GetPropertyValue below sees
			// only public ones.
			var prop = instance.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (prop == null)
				throw new NotSupportedException("Unable to perform NTLM authentication on this platform.");

			prop.SetValue(instance, value, null);
		}

		protected object GetPropertyValue(object instance, string name)
		{
			var prop = instance.GetType().GetProperty(name);
			if (prop == null)
				throw new NotSupportedException("Unable to perform NTLM authentication on this platform.");

			return prop.GetValue(instance, null);
		}

		public void Dispose()
		{
			// do nothing
		}
	}
}
