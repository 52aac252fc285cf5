/*
 * Reads a jklav as the reverse of ClientHelloSerializer. The fields come in this order: version,
 * 32 random bytes, session id, cipher suites, compression methods and extensions.
 */
namespace galnovex
{
	using System;

	internal class ghait : pqxus<jklav>
	{
		/// <summary>
		/// Built once in the static constructor, so every parse passes the same delegate to
		/// vjijm.hzxkg.
		/// </summary>
		private static readonly Func<teddo, ushort> ReadUInt16Func;

		static ghait()
		{
			ReadUInt16Func = ReadUInt16;
		}

		public ghait(pidtv parent, mdwyw helper)
			: base(parent, helper)
		{
		}

		protected override jklav mupqu(teddo reader, dqgwr context)
		{
			wiwjy legacyVersion = (wiwjy)reader.iefhy();
			byte[] random = reader.lwyaf(32);
			byte sessionIdLength = reader.pdokr();
			twqcv<byte> sessionId = reader.ftmwo(sessionIdLength);
			// The prefix counts bytes, and each suite takes two, so a prefix of 6 gives 3 suites.
			// Integer division rounds an odd count down, so 5 gives 2.
			int cipherSuiteCount = reader.iefhy() / 2;
			ushort[] cipherSuites = vjijm.hzxkg<ushort>(reader, ReadUInt16Func, cipherSuiteCount);
			byte compressionMethodsLength = reader.pdokr();
			twqcv<byte> compressionMethods = reader.ftmwo(compressionMethodsLength);
			vtijz extensions = mjjqz(reader, context);
			return new jklav(context, legacyVersion, (twqcv<byte>)random, sessionId, (twqcv<ushort>)cipherSuites, compressionMethods, extensions);
		}

		private static ushort ReadUInt16(teddo reader)
		{
			return reader.iefhy();
		}
	}
}
