using System;
using System.Collections.Generic;
using System.Linq;
using Rebex.Net.Tls13.CryptoServices.KeySchedule;

namespace TinyWebServer.Tls13
{
    /// <summary>
    /// Represents state after sending the server Finished message.
    /// </summary>
    /// <seealso href="https://tools.ietf.org/html/rfc8446#section-4.6">RFC 8446 &sect; 4.6</seealso>
    internal class ServerConnectedState : HandshakeState
    {
        /// <summary>
        /// Fallback ticket count used when no TLS parameters are configured; GetTicketCount returns
        /// the literal 2 rather than this constant, so the two must be kept equal by hand.
        /// </summary>
        private const int DefaultTicketCount = 2;
        private readonly KeyScheduleService keyScheduleService;
        private readonly PskSessionTicketService ticketService;
        private readonly CachingType cachingType;
        private readonly int ticketCount;

        /// <summary>
        /// Both services are required; a null for either throws before any field is set. Caching
        /// type and ticket count are read from the settings once here, so later changes to the
        /// settings do not affect this state.
        /// </summary>
        public ServerConnectedState(HandshakeContext context, HandshakeSession session, HandshakeState previous, KeyScheduleService keyScheduleService, PskSessionTicketService serverPskSessionTicketService) : base(context, session, previous, StateKind.ServerConnected)
        {
            if (keyScheduleService == null)
            {
                throw new ArgumentNullException("keyScheduleService");
            }

            if (serverPskSessionTicketService == null)
            {
                throw new ArgumentNullException("serverPskSessionTicketService");
            }

            this.keyScheduleService = keyScheduleService;
            this.ticketService = serverPskSessionTicketService;
            this.cachingType = this.GetCachingType();
            this.ticketCount = this.GetTicketCount();
        }

        /// <summary>
        /// Order matters: readiness is checked first, then the tickets are created, and the pending
        /// transition's records are appended after them. So a transition that had records queued
        /// sends them only after the NewSessionTicket records.
        /// </summary>
        protected override Result<StateTransition> Enter(EnterInput input)
        {
            // If the base Enter or CheckReady fails, the later steps do not run and no tickets are
            // created or added to the transcript.
            Result<StateAndReady<StateTransition, bool>> readiness = ResultExtensions.SelectMany(
                base.Enter(input),
                state => this.CheckReady(),
                (state, ready) => new StateAndReady<StateTransition, bool>(state, ready));

            Result<ReadyAndTickets<StateAndReady<StateTransition, bool>, IEnumerable<OutgoingRecord>>> withTickets = ResultExtensions.SelectMany(
                readiness,
                previous => this.CreateTicketRecords(),
                (previous, tickets) => new ReadyAndTickets<StateAndReady<StateTransition, bool>, IEnumerable<OutgoingRecord>>(previous, tickets));

            Result<TicketsAndPending<ReadyAndTickets<StateAndReady<StateTransition, bool>, IEnumerable<OutgoingRecord>>, StateTransition>> withPending = ResultExtensions.Select(
                withTickets,
                previous => new TicketsAndPending<ReadyAndTickets<StateAndReady<StateTransition, bool>, IEnumerable<OutgoingRecord>>, StateTransition>(previous, input.PendingTransition.GetValue()));

            // Tickets come first and the pending records come last, so with two tickets and one
            // pending record the output is ticket, ticket, pending record.
            return ResultExtensions.Select(
                withPending,
                current => new StateTransition(current.Previous.State, (RecordSequence<OutgoingRecord>)Enumerable.ToArray<OutgoingRecord>(Enumerable.Concat<OutgoingRecord>((IEnumerable<OutgoingRecord>)current.Previous.Tickets, current.Pending.Records))));
        }

        /// <summary>
        /// Handles a KeyUpdate from the peer. The message is added to the transcript before the
        /// response is chosen, so a failure while adding it means no secret is rotated.
        /// </summary>
        protected override Result<StateTransition> HandleKeyUpdate(KeyUpdateMessage message)
        {
            Result<UnitAndMessage<Unit, HandshakeMessage>> accepted = ResultExtensions.SelectMany(
                AcceptKeyUpdate(message),
                unit => this.AddToTranscript(message),
                (unit, handshakeMessage) => new UnitAndMessage<Unit, HandshakeMessage>(unit, handshakeMessage));

            return ResultExtensions.SelectMany(
                accepted,
                previous => this.RespondToKeyUpdate(message),
                (previous, response) => this.CreateKeyUpdateTransition(response));
        }

        /// <summary>
        /// Handles a local request to update keys. The request message is built with
        /// UpdateRequested, so the peer is asked to update its keys as well.
        /// </summary>
        protected override Result<StateTransition> HandleKeyUpdateCommand(KeyUpdateCommand command)
        {
            Result<CommandAndKeyUpdate<HandshakeMessage, KeyUpdateMessage>> requested = ResultExtensions.SelectMany(
                this.AddToTranscript(command),
                handshakeMessage => this.CreateKeyUpdateRequest(),
                (handshakeMessage, keyUpdate) => new CommandAndKeyUpdate<HandshakeMessage, KeyUpdateMessage>(handshakeMessage, keyUpdate));

            // The record is sent under a clone of the secret from before the rotation, because the
            // KeyUpdate must travel under the old keys. CurrentSecret already holds the next
            // secret.
            return ResultExtensions.SelectMany(
                requested,
                previous => this.RotateApplicationSecret(),
                (previous, secret) => new StateTransition((IHandshakeState)this, (RecordSequence<OutgoingRecord>)new OutgoingRecord(previous.KeyUpdate, (Option<TrafficSecret>)secret.Clone(), false, RecordKind.Handshake)));
        }

        protected override Result<StateTransition> HandleSessionTicketCommand(SessionTicketCommand command)
        {
            // Sends one extra ticket on demand, protected under the current secret; ticketCount
            // does not apply here.
            return (Result<StateTransition>)new StateTransition((IHandshakeState)this, (RecordSequence<OutgoingRecord>)this.CreateTicketRecord(this.CurrentSecret.GetValue()));
        }

        private Result<KeyUpdateMessage> CreateKeyUpdateRequest()
        {
            Result<KeyUpdateAndMessage<KeyUpdateMessage, HandshakeMessage>> prepared = ResultExtensions.SelectMany(
                ResultExtensions.Return(new KeyUpdateMessage(KeyUpdateRequest.UpdateRequested)),
                keyUpdate => this.ToHandshakeMessage(keyUpdate),
                (keyUpdate, handshakeMessage) => new KeyUpdateAndMessage<KeyUpdateMessage, HandshakeMessage>(keyUpdate, handshakeMessage));

            return ResultExtensions.SelectMany(
                prepared,
                current => this.AddToTranscript(current.Message),
                (current, handshakeMessage) => current.KeyUpdate);
        }

        /// <summary>
        /// Returns the secret from before the update and stores the updated one in CurrentSecret.
        /// The caller sends with the old secret and uses the new one afterwards.
        /// </summary>
        private Result<TrafficSecret> RotateApplicationSecret()
        {
            Option<TrafficSecret> current = this.GetSecret(KeyScheduleType.Application);
            TrafficSecret secret = current.GetValue();
            this.CurrentSecret = (Option<TrafficSecret>)this.keyScheduleService.UpdateTrafficSecret(secret);
            return (Result<TrafficSecret>)secret;
        }

        /// <summary>
        /// A count of 0 sends no tickets, and 1 returns a single record. For larger counts every
        /// ticket is created under the same secret.
        /// </summary>
        private Result<IEnumerable<OutgoingRecord>> CreateTicketRecords()
        {
            if (this.ticketCount == 0)
            {
                return Sequence.Empty<OutgoingRecord>();
            }

            TrafficSecret secret = this.CurrentSecret.GetValue();
            if (this.ticketCount == 1)
            {
                return Sequence.Single<OutgoingRecord>(this.CreateTicketRecord(secret));
            }

            // This is a lazy Select: each ticket is created and added to the transcript only when
            // the sequence is enumerated, and Enter forces that by calling ToArray.
            return ResultExtensions.Return<IEnumerable<OutgoingRecord>>(Enumerable.Select<int, OutgoingRecord>(Enumerable.Range(0, this.ticketCount), index => this.CreateTicketRecord(secret)));
        }

        private OutgoingRecord CreateTicketRecord(TrafficSecret secret)
        {
            // Each call asks the ticket service for a fresh ticket, so several tickets are not
            // copies of one another. Adding a ticket to the transcript makes the ticket order part
            // of the transcript.
            NewSessionTicketMessage ticket = new NewSessionTicketMessage(this.ticketService.CreateTicket(this.TicketContext, secret, this.cachingType).TicketData);
            return new OutgoingRecord(ResultExtensions.Bind<HandshakeMessage, HandshakeMessage>(this.ToHandshakeMessage(ticket), new Selector<HandshakeMessage, Result<HandshakeMessage>>(this.AddToTranscript)).Value, (Option<TrafficSecret>)secret, false, RecordKind.Handshake);
        }

        private static Result<Unit> AcceptKeyUpdate(KeyUpdateMessage message)
        {
            return (Result<Unit>)Unit.Value;
        }

        /// <summary>
        /// Anything other than UpdateRequested is taken as "no update requested": only the peer's
        /// secret is updated and nothing is sent back.
        /// </summary>
        private Result<Option<OutgoingRecord>> RespondToKeyUpdate(KeyUpdateMessage message)
        {
            if (message.RequestUpdate != KeyUpdateRequest.UpdateRequested)
            {
                return (Result<Option<OutgoingRecord>>)this.UpdateSecretWithoutResponse();
            }

            return ResultExtensions.Select(this.CreateKeyUpdateResponse(), new Selector<OutgoingRecord, Option<OutgoingRecord>>(Option.Some<OutgoingRecord>));
        }

        private StateTransition CreateKeyUpdateTransition(Option<OutgoingRecord> response)
        {
            RecordSequence<OutgoingRecord> records;
            if (!response.HasValue)
            {
                records = Sequence.Empty<OutgoingRecord>();
            }
            else
            {
                records = (RecordSequence<OutgoingRecord>)response.GetValue();
            }

            return new StateTransition((IHandshakeState)this, records);
        }

        private Option<OutgoingRecord> UpdateSecretWithoutResponse()
        {
            Option<TrafficSecret> current = this.GetSecret(KeyScheduleType.Application);
            TrafficSecret secret = current.GetValue();
            this.CurrentSecret = (Option<TrafficSecret>)this.keyScheduleService.UpdatePeerTrafficSecret(secret);
            // The old secret is disposed here because, unlike on the response path, no record
            // keeps a reference to it.
            secret.Dispose();
            return Option<OutgoingRecord>.None;
        }

        /// <summary>
        /// Answers with UpdateNotRequested so the two sides do not keep asking each other for
        /// updates. The response goes out under a clone of the old secret, and CurrentSecret
        /// advances.
        /// </summary>
        private Result<OutgoingRecord> CreateKeyUpdateResponse()
        {
            Result<SecretAndKeyUpdate<TrafficSecret, KeyUpdateMessage>> response = ResultExtensions.Select(
                this.AdvanceSecret(),
                secret => new SecretAndKeyUpdate<TrafficSecret, KeyUpdateMessage>(secret, new KeyUpdateMessage(KeyUpdateRequest.UpdateNotRequested)));

            Result<SecretKeyUpdateAndMessage<SecretAndKeyUpdate<TrafficSecret, KeyUpdateMessage>, HandshakeMessage>> prepared = ResultExtensions.SelectMany(
                response,
                current => this.ToHandshakeMessage(current.KeyUpdate),
                (current, handshakeMessage) => new SecretKeyUpdateAndMessage<SecretAndKeyUpdate<TrafficSecret, KeyUpdateMessage>, HandshakeMessage>(current, handshakeMessage));

            return ResultExtensions.SelectMany(
                prepared,
                current => this.AddToTranscript(current.Message),
                (current, handshakeMessage) => new OutgoingRecord(current.Previous.KeyUpdate, (Option<TrafficSecret>)current.Previous.Secret.Clone(), true, RecordKind.Handshake));
        }

        private Result<TrafficSecret> AdvanceSecret()
        {
            Option<TrafficSecret> current = this.GetSecret(KeyScheduleType.Application);
            this.CurrentSecret = OptionExtensions.Map<TrafficSecret, TrafficSecret>(this.CurrentSecret, new Mapping<TrafficSecret, TrafficSecret>(secret => this.keyScheduleService.NextTrafficSecret(secret)));
            return (Result<TrafficSecret>)current.GetValue();
        }

        private CachingType GetCachingType()
        {
            Option<Rebex.Net.TlsParameters> parameters = Settings.Parameters;
            // With no parameters set, sessions are cached. Only the DoNotCacheSessions flag turns
            // caching off.
            if (!parameters.IsNone && (parameters.GetValue().Options & Rebex.Net.TlsOptions.DoNotCacheSessions) != 0)
            {
                return CachingType.DoNotCache;
            }

            return CachingType.Cache;
        }

        private int GetTicketCount()
        {
            Option<Rebex.Net.TlsParameters> parameters = Settings.Parameters;
            if (parameters.HasValue)
            {
                Rebex.Net.TlsParameters value = parameters.GetValue();
                // A negative configured count is clamped to 0, which disables tickets; it never
                // throws.
                if (value.SessionTicketCount < 0)
                {
                    return 0;
                }

                return value.SessionTicketCount;
            }

            return 2;
        }
    }
}
