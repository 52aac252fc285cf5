/*
 * Pairs an extension descriptor with an optional parsed extension and that extension's serialized
 * bytes.
 */
namespace galnovex
{
	internal struct ExtensionEntry<TExtension> where TExtension : ekxze
	{
		[twiit]
		private rhmoy<dqgwr> descriptor;

		[twiit]
		private rhmoy<TExtension> extension;

		[twiit]
		private twqcv<byte> serializedData;

		public ExtensionEntry(rhmoy<TExtension> containingExtension, twqcv<byte> serializedExtData)
		{
			extension = containingExtension;
			// The descriptor comes from the extension's onaag when an extension is given, and is
			// tlfzp when it is absent.
			descriptor = containingExtension.HasValue ? (rhmoy<dqgwr>)containingExtension.Value().onaag : rhmoy<dqgwr>.tlfzp;
			serializedData = serializedExtData;
		}

		/// <summary>
		/// Used when only the descriptor is known. Extension is then tlfzp, so callers must check
		/// HasValue before reading it.
		/// </summary>
		public ExtensionEntry(rhmoy<dqgwr> descriptor, twqcv<byte> serializedExtData)
		{
			this.descriptor = descriptor;
			extension = rhmoy<TExtension>.tlfzp;
			serializedData = serializedExtData;
		}

		public rhmoy<dqgwr> Descriptor
		{
			get
			{
				return descriptor;
			}
		}

		public rhmoy<TExtension> Extension
		{
			get
			{
				return extension;
			}
		}

		public twqcv<byte> SerializedData
		{
			get
			{
				return serializedData;
			}
		}
	}
}
