using System;
using System.Text;
using galnovex;
using Rebex.Security.Authentication;
using Xunit;

namespace Security.Tests
{
	public class ChannelBindingTests
	{
		[Fact]
		public void TlsDataIsPrefixedWithTheBindingTypesLabel()
		{
			byte[] certificateHash = { 0xAA, 0xBB, 0xCC };
			ChannelBinding binding = ChannelBinding.FromTlsData(ChannelBindingSpecification.FromType(ChannelBindingType.TlsServerEndPoint), certificateHash);

			Assert.Equal(ChannelBindingType.TlsServerEndPoint, binding.Type);
			Assert.Equal(24, binding.BindingData.Length);
			Assert.Equal("tls-server-end-point:", Encoding.ASCII.GetString(binding.BindingData, 0, 21));
			Assert.Equal(certificateHash, binding.BindingData.AsSpan(21).ToArray());
			Assert.False(binding.IsEmpty);

			ChannelBinding unique = ChannelBinding.FromTlsData(ChannelBindingSpecification.TlsUnique, new byte[12]);
			Assert.Equal(23, unique.BindingData.Length);
			Assert.True(ChannelBinding.CreateEmpty(ChannelBindingSpecification.TlsUnique).IsEmpty);
		}

		[Fact]
		public void UnknownBindingTypeIsRefused()
		{
			Assert.Throws<ArgumentException>(() => new ChannelBinding((ChannelBindingType)7, new byte[1]));
			Assert.Throws<ArgumentNullException>(() => new ChannelBinding(ChannelBindingType.TlsUnique, null));
		}
	}
}
