/*
 * Parses an incoming interactive login request into a name, an instruction and a list of prompts.
 * Each prompt is paired with the flag at the same index in Echoes.
 */
namespace galnovex
{
    using Rebex.Net;
    using System;
    using System.Text;
    
    internal class UserAuthInfoRequestMessage : hcwdz
    {
        private string name;

        private string instruction;

        private string languageTag;

        private string[] prompts;

		private bool[] echoes;

        public string Name
        {
            get
            {
                return name;
            }
        }

        public string Instruction
        {
            get
            {
                return instruction;
            }
        }

        public string[] Prompts
        {
            get
            {
                return prompts;
            }
        }

        public bool[] Echoes
        {
            get
            {
                return echoes;
            }
        }

        public UserAuthInfoRequestMessage(byte[] buffer, int index, int count, Encoding encoding)
        {
            ccpdi data = new ccpdi(buffer, index, count, encoding);
            byte msgNumber = data.iqfec();
            if ((msgNumber != 60))
            {
                throw new SshException(msxzs.fovdc, vsbil.yaxws("Unexpected packet {0}.", msgNumber));
            }
            name = data.qhqri();
            instruction = data.qhqri();
            languageTag = data.qhqri();
            uint numPrompts = data.ppyyy();
            // A count above 1024 is refused with InvalidOperationException before any array is
            // allocated, so a corrupt count cannot force a huge allocation; the cap also keeps the
            // int casts below in range.
            if ((numPrompts > 1024))
            {
                throw new InvalidOperationException();
            }
            // Prompts and Echoes always have the same length; a count of zero yields two empty
            // arrays.
            prompts = new string[((int)(numPrompts))];
            echoes = new bool[((int)(numPrompts))];
            // Each prompt string is followed directly by its flag, so the two reads alternate; for
            // a count of 2 the order is prompt 0, flag 0, prompt 1, flag 1.
            for (int i = 0; (i < prompts.Length); i++)
            {
                prompts[i] = data.qhqri();
                echoes[i] = data.alrgn();
            }
        }
    }
}
