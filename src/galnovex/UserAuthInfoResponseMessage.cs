/*
 * Builds the outgoing answer to an interactive login request from the strings passed in.
 */
namespace galnovex
{
    using System.Runtime.InteropServices;
	using Rebex.Net;
    
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Ansi)]
    internal class UserAuthInfoResponseMessage : xszdm
    {
        private string[] responses;
        
        public UserAuthInfoResponseMessage(params string[] responses)
        {
            this.responses = responses;
        }
        
        public override void dexln(xizjd data)
        {
            hcwdz.mkujh(data, 61);
            // The count comes from the array length and the strings follow in array order; passing
            // null makes .Length throw NullReferenceException, and passing no arguments writes a
            // count of 0.
            hcwdz.qfctk(data, ((uint)(this.responses.Length)));
            for (int i = 0; (i < this.responses.Length); i++)
            {
                hcwdz.xcqch(data, this.responses[i]);
            }
        }
    }
}
