/*
 * Settings of a TLS 1.3 channel: the end point role, the timeouts, the offered versions and the
 * services of the handshake.
 */
namespace galnovex
{
	internal class wjzls
	{
		private readonly ectur role;

		private readonly jwpex timeouts;

		private readonly ajaat<wiwjy> versions;

		private readonly xctzq services;

		public wjzls(ectur role, jwpex timeouts, ajaat<wiwjy> versions, xctzq services)
		{
			if (timeouts == null)
			{
				throw new System.ArgumentNullException("timeouts");
			}
			if (services == null)
			{
				throw new System.ArgumentNullException("services");
			}
			this.role = role;
			this.timeouts = timeouts;
			this.versions = versions;
			this.services = services;
		}

		/// <summary>
		/// The end point role of this side.
		/// </summary>
		public ectur upeyt
		{
			get { return role; }
		}

		/// <summary>
		/// The timeouts of the channel.
		/// </summary>
		public hesqh melff
		{
			get { return timeouts; }
		}

		public xctzq fatic
		{
			get { return services; }
		}
	}
}
