// Stands in for: the NetToolWorks.Snmp library (used by 007): SnmpQuery, which sends the PDU of a
// protocol to an agent and returns the protocol with the agent's answer, over the stand-in SNMP
// engine (Snmp.Engine).
using System;
using System.Net;
using Snmp.Engine;

namespace NetToolWorks.Snmp
{
    public class SnmpQuery
    {
        /// <summary>Milliseconds to wait for the answer (one attempt; the caller retries).</summary>
        public int Timeout { get; set; } = 5000;

        /// <summary>
        /// Sends protocol.PDU to address ("host", "a.b.c.d" or "host:port"; default port 161) and
        /// returns a copy of the protocol whose PDU is the agent's ResponsePdu. No answer, an
        /// undecodable answer or a USM report (unknown user, wrong password...) throws SnmpException.
        /// </summary>
        public SnmpProtocolBase Transaction(string address, SnmpProtocolBase protocol)
        {
            if (protocol == null)
                throw new ArgumentNullException(nameof(protocol));
            if (protocol.PDU == null)
                throw new ArgumentException("The protocol has no PDU to send");
            var client = protocol.CreateClient(ToEndPoint(address));
            client.Timeout = Timeout;
            client.Retries = 0;
            try
            {
                var response = client.Send(protocol.PDU.ToPdu());
                var result = protocol.CloneWith(CommonPduBase.FromPdu(response));
                result.Update(client);
                return result;
            }
            catch (SnmpEngineException e)
            {
                throw new SnmpException(e.Message, e);
            }
        }

        internal static IPEndPoint ToEndPoint(string address)
        {
            try
            {
                return SnmpClient.ParseEndPoint(address);
            }
            catch (SnmpEngineException e)
            {
                throw new SnmpException(e.Message, e);
            }
            catch (FormatException e)
            {
                throw new SnmpException("Bad agent address " + address, e);
            }
        }
    }
}
