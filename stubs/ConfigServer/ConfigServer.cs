// Stand-in for a site's configuration server, which AngleIDTester's two configuration tests talk to.
// It answers from its settings (ConfigServer.exe.config): ConfigServer, its own address where it
// listens, and BootServer, the TFTP boot server's; each "a.b.c.d:port".
//
// The exchange: UDP port 7788, one ASCII line a datagram, words split by one space, <mac> written as
// 00:11:CE:D4:00:01. The test client sends its request to the configuration server from its settings
// (else broadcasts it) and takes the addresses from the reply; the standalone configuration, which is
// the sensor's MAC, goes to the configuration server named there.
//   CONFIG-REQUEST <mac>     ->  CONFIG-REPLY <mac> <boot server> <configuration server>
//   STANDALONE-CONFIG <mac>  ->  STANDALONE-ACK <mac>
//   anything else            ->  ERROR <reason>
using System;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

static class ConfigServer
{
    static void Main()
    {
        string self = ConfigurationManager.AppSettings["ConfigServer"];
        string boot = ConfigurationManager.AppSettings["BootServer"];
        string[] listen = self.Split(':');
        using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Parse(listen[0]), int.Parse(listen[1]))))
        {
            Console.WriteLine("listening on " + self);
            while (true)
            {
                IPEndPoint client = null;
                string request = Encoding.ASCII.GetString(udp.Receive(ref client)).Trim();
                string reply = Answer(request.Split(' '), boot, self);
                Console.WriteLine(client + ": " + request + " -> " + reply);
                byte[] bytes = Encoding.ASCII.GetBytes(reply);
                udp.Send(bytes, bytes.Length, client);
            }
        }
    }

    static string Answer(string[] words, string boot, string self)
    {
        if (words.Length != 2 || !Regex.IsMatch(words[1], "^([0-9A-Fa-f]{2}:){5}[0-9A-Fa-f]{2}$"))
            return "ERROR malformed request";
        if (words[0] == "CONFIG-REQUEST")
            return "CONFIG-REPLY " + words[1] + " " + boot + " " + self;
        if (words[0] == "STANDALONE-CONFIG")
            return "STANDALONE-ACK " + words[1];
        return "ERROR unknown request " + words[0];
    }
}
