/*
 * Pairs a rewritten client hello with the tickets whose early secrets were used to build it, as
 * returned by bkgrd.hhsia. The constructor rejects a null hello and a ticket collection whose
 * uowbn is set. Both values are then exposed read-only.
 */
namespace galnovex
{
    class zntpv
    {
        public zntpv(jklav newClientHelloMessage, ajaat<sivge> ticketsWithEarlySecrets)
        {
            if (newClientHelloMessage == null) throw new System.ArgumentNullException("newClientHelloMessage");
            if (ticketsWithEarlySecrets.uowbn) throw new System.ArgumentNullException("ticketsWithEarlySecrets");
            // Assigns through the private setter, replacing the null from the field initializer.
            nezhb = newClientHelloMessage;
            this.ticketsWithEarlySecrets = ticketsWithEarlySecrets;
        }

        public jklav nezhb
        {
            get { return newClientHelloMessage; }
            private set { newClientHelloMessage = value; }
        }
        public ajaat<sivge> asqvy
        {
            // No setter is offered, and the backing field is assigned only in the constructor.
            get { return ticketsWithEarlySecrets; }
        }

        [twiit]
        private ajaat<sivge> ticketsWithEarlySecrets;
        private jklav newClientHelloMessage = null;
    }
}
