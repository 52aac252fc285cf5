/*
 * Attaches a pre-shared-key extension to a client hello, carrying one identity and one binder per
 * ticket. hhsia first has keyDeriver.qjvou derive an early secret for each ticket. It then calls
 * szsbu, which builds a transcript from a prefix and the hello's truncated content and has
 * binderCalculator compute a binder for each ticket over that transcript. szsbu then attaches the
 * extension as the hello's last one. ulcxh builds a comparable extension from the tickets alone,
 * with no transcript and no derived secrets.
 */
using System.Linq;

namespace galnovex
{
    static class bkgrd
    {
        public static enxxq<zntpv> hhsia(jklav clientHello, efvwe context, ajaat<zqoqt> tickets, ajaat<fkrpg> identities, cdokd keyDeriver, ervmj binderCalculator)
        {
            // hhsia passes the empty twqcv<byte>.nmkwy here and again to szsbu, so both steps use
            // the same empty prefix.
            ajaat<sivge> ticketsWithEarlySecrets = keyDeriver.qjvou(tickets, twqcv<byte>.nmkwy, context.uohal());
            enxxq<jklav> result = szsbu(clientHello, ticketsWithEarlySecrets, identities, twqcv<byte>.nmkwy, binderCalculator);
            // On success, the rewritten hello is paired with the same derived tickets used for its
            // binders; otherwise spvvk is returned unchanged.
            if (result.htgty)
                return new zntpv(result.oxhih, ticketsWithEarlySecrets);
            return result.spvvk;
        }
        public static enxxq<jklav> szsbu(jklav clientHello, ajaat<sivge> ticketsWithEarlySecrets, ajaat<fkrpg> identities, twqcv<byte> transcriptPrefix, ervmj binderCalculator)
        {
            // Binders cover this combined sequence, so a different prefix gives different binders
            // for the same hello.
            twqcv<byte> transcript = hhgja.zeujn<byte>(transcriptPrefix, clientHello.TruncatedContent);
            ajaat<hepbv> binders;
            // When nlrkw is set, only mqczr gets a binder; otherwise Select keeps zhcra's order,
            // so binder positions must match the identities the caller passed in.
            if (ticketsWithEarlySecrets.nlrkw)
                binders = binderCalculator.sqwji((qebve)ticketsWithEarlySecrets.mqczr.vrkqd.zbcdl.jnddo, transcript, ticketsWithEarlySecrets.mqczr.daisz);
            else
                binders = ticketsWithEarlySecrets.zhcra.Select(ticket => binderCalculator.sqwji((qebve)ticket.vrkqd.zbcdl.jnddo, transcript, ticket.daisz)).ToArray();
            yzajj extension = new yzajj(new mpakj(identities, binders), (zutnx)1);
            return clientHello.SetPreSharedKeyAsLast(extension);
        }
        public static yzajj ulcxh(ajaat<zqoqt> tickets)
        {
            ajaat<fkrpg> identities;
            ajaat<hepbv> binders;
            if (tickets.nlrkw)
            {
                zqoqt ticket = tickets.mqczr;
                identities = new fkrpg(ticket.dadri.hohpr, ticket.lcwlz);
                // Each binder comes from hzbcf.ttkjq applied to the ticket's vklrl.ypcji, not from
                // any transcript.
                binders = new hepbv(hzbcf.ttkjq(ticket.vklrl.ypcji));
            }
            else
            {
                // Identities and binders are both mapped from zhcra in the same order, so each
                // pair stays aligned by position.
                identities = tickets.zhcra.Select(ticket => new fkrpg(ticket.dadri.hohpr, ticket.lcwlz)).ToArray();
                binders = tickets.zhcra.Select(ticket => new hepbv(hzbcf.ttkjq(ticket.vklrl.ypcji))).ToArray();
            }
            // The extra true argument is the only difference from the extension built in
            // szsbu.
            return new yzajj(new mpakj(identities, binders), (zutnx)1, true);
        }
    }
}
