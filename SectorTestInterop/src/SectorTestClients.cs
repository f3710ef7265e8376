// The test clients behind the wrappers in SectorTestInterop.cs, as managed code: DHCP as RFC 2131
// says, the configuration exchange (documented beside its server's stand-in, stubs/ConfigServer/ConfigServer.cs)
// and TFTP read requests as RFC 1350 says. They call their handler directly; Module1's Notify* glue serves
// native clients.
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Zaltario.SectorTestInterop {
  /// <summary>
  /// What the clients share: the installation-test sensor they play, the servers from the program's
  /// settings and a UDP socket with a bounded wait for a reply.
  /// </summary>
  internal static class TestSite {
    internal static readonly byte[] Mac = { 0x00, 0x11, 0xCE, 0xD4, 0x00, 0x01 };
    internal const string MacText = "00:11:CE:D4:00:01";
    internal const int ConfigPort = 7788;
    internal const int TimeoutMs = 3000;

    /// <summary>
    /// The address under key in the program's appSettings; without one, the broadcast address.
    /// </summary>
    internal static IPAddress Server(string key) {
      string value = ConfigurationManager.AppSettings[key];
      return string.IsNullOrEmpty(value) ? IPAddress.Broadcast : IPAddress.Parse(value);
    }

    internal static IPEndPoint EndPoint(Address address) {
      uint ip = address.ip_;
      return new IPEndPoint(new IPAddress(new byte[] { (byte)(ip >> 24), (byte)(ip >> 16), (byte)(ip >> 8), (byte)ip }), address.port_);
    }

    /// <summary>
    /// "a.b.c.d:port" as an Address, or null when it is not one.
    /// </summary>
    internal static Address ParseAddress(string text) {
      string[] parts = text.Split(':');
      IPAddress ip;
      ushort port;
      if (parts.Length != 2 || !IPAddress.TryParse(parts[0], out ip) || ip.AddressFamily != AddressFamily.InterNetwork || !ushort.TryParse(parts[1], out port))
        return null;
      byte[] b = ip.GetAddressBytes();
      return new Address { ip_ = (uint)(b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3]), port_ = port };
    }

    internal static Socket Open(int port) {
      Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
      try {
        socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
        socket.EnableBroadcast = true;
        socket.Bind(new IPEndPoint(IPAddress.Any, port));
      } catch {
        socket.Close();
        throw;
      }
      return socket;
    }

    /// <summary>
    /// The first datagram that accept takes, or null when none came within TimeoutMs.
    /// </summary>
    internal static byte[] Receive(Socket socket, Func<byte[], IPEndPoint, bool> accept, out IPEndPoint from) {
      DateTime end = DateTime.UtcNow.AddMilliseconds(TimeoutMs);
      byte[] buffer = new byte[1500];
      for (int left = TimeoutMs; left > 0; left = (int)(end - DateTime.UtcNow).TotalMilliseconds) {
        if (!socket.Poll(left * 1000, SelectMode.SelectRead))
          break;
        EndPoint sender = new IPEndPoint(IPAddress.Any, 0);
        byte[] packet = new byte[socket.ReceiveFrom(buffer, ref sender)];
        Array.Copy(buffer, packet, packet.Length);
        from = (IPEndPoint)sender;
        if (accept(packet, from))
          return packet;
      }
      from = null;
      return null;
    }
  }

  /// <summary>
  /// DISCOVER, OFFER, REQUEST, ACK from the DHCP client port with the sensor's MAC and a random
  /// transaction id. The broadcast flag asks the server to broadcast its replies, as the sensor has
  /// no address yet.
  /// </summary>
  internal class DHCPClient {
    private const byte Discover = 1, Offer = 2, Request = 3, Ack = 5, Nak = 6;
    private readonly DHCPCallbackHandler callback_;
    private readonly uint xid_ = (uint)new Random().Next();

    internal DHCPClient(DHCPCallbackHandler callback) {
      this.callback_ = callback;
    }

    internal bool Run() {
      IPEndPoint server = new IPEndPoint(TestSite.Server("DHCPServer"), 67);
      Socket socket = null;
      try {
        try {
          socket = TestSite.Open(68);
          socket.SendTo(this.Message(Discover, null), server);
        } catch (SocketException e) {
          this.callback_.OnDiscoverFailure(e.Message);
          return false;
        }
        this.callback_.OnDiscoverSuccess();
        byte[] offer = this.Reply(socket, Offer, this.callback_.OnOfferFailure);
        if (offer == null)
          return false;
        this.callback_.OnOfferSuccess();
        try {
          socket.SendTo(this.Message(Request, offer), server);
        } catch (SocketException e) {
          this.callback_.OnRequestFailure(e.Message);
          return false;
        }
        this.callback_.OnRequestSuccess();
        if (this.Reply(socket, Ack, this.callback_.OnAckFailure) == null)
          return false;
        this.callback_.OnAckSuccess();
        return true;
      } finally {
        if (socket != null)
          socket.Close();
      }
    }

    private byte[] Message(byte type, byte[] offer) {
      byte[] m = new byte[300];
      m[0] = 1; // BOOTREQUEST
      m[1] = 1; // Ethernet
      m[2] = 6;
      m[4] = (byte)(this.xid_ >> 24); m[5] = (byte)(this.xid_ >> 16); m[6] = (byte)(this.xid_ >> 8); m[7] = (byte)this.xid_;
      m[10] = 0x80; // broadcast flag
      Array.Copy(TestSite.Mac, 0, m, 28, 6);
      m[236] = 99; m[237] = 130; m[238] = 83; m[239] = 99;
      int i = 240;
      m[i++] = 53; m[i++] = 1; m[i++] = type;
      if (offer != null) {
        // The offered address (yiaddr) and the offering server's identifier.
        m[i++] = 50; m[i++] = 4;
        Array.Copy(offer, 16, m, i, 4);
        i += 4;
        m[i++] = 54; m[i++] = 4;
        Array.Copy(Option(offer, 54), 0, m, i, 4);
        i += 4;
      }
      m[i] = 255;
      return m;
    }

    /// <summary>
    /// Waits for the server's reply to this client; reports why it failed when it is not the expected
    /// type, or none comes.
    /// </summary>
    private byte[] Reply(Socket socket, byte expected, Action<string> failure) {
      byte[] reply;
      try {
        IPEndPoint from;
        reply = TestSite.Receive(socket, (p, f) => p.Length >= 240 && p[0] == 2 // BOOTREPLY
          && (uint)(p[4] << 24 | p[5] << 16 | p[6] << 8 | p[7]) == this.xid_
          && BitConverter.ToString(p, 28, 6) == BitConverter.ToString(TestSite.Mac)
          && Option(p, 53) != null && Option(p, 53).Length == 1, out from);
      } catch (SocketException e) {
        failure(e.Message);
        return null;
      }
      if (reply == null) {
        failure("timeout");
        return null;
      }
      byte type = Option(reply, 53)[0];
      byte[] message = Option(reply, 56);
      if (type == Nak)
        failure("DHCPNAK" + (message != null ? " (" + Encoding.ASCII.GetString(message) + ")" : ""));
      else if (type != expected)
        failure("unexpected DHCP message type " + type);
      else if (type == Offer && (Option(reply, 54) == null || Option(reply, 54).Length != 4))
        failure("DHCPOFFER without server identifier");
      else
        return reply;
      return null;
    }

    /// <summary>
    /// The value of option code in a DHCP message, or null when it has none.
    /// </summary>
    private static byte[] Option(byte[] packet, byte code) {
      if (packet[236] != 99 || packet[237] != 130 || packet[238] != 83 || packet[239] != 99)
        return null;
      int i = 240;
      while (i < packet.Length && packet[i] != 255) {
        if (packet[i] == 0) { // pad
          i++;
          continue;
        }
        if (i + 1 >= packet.Length || i + 2 + packet[i + 1] > packet.Length)
          break;
        if (packet[i] == code) {
          byte[] value = new byte[packet[i + 1]];
          Array.Copy(packet, i + 2, value, 0, value.Length);
          return value;
        }
        i += 2 + packet[i + 1];
      }
      return null;
    }
  }

  /// <summary>
  /// One request line to the configuration server and its reply line (see the stand-in's header for
  /// the exchange). Failures go to the handler; the caller reports the receive success once it has
  /// taken the reply's fields.
  /// </summary>
  internal static class ConfigClient {
    internal static string[] Exchange(ConfigCallbackHandler callback, IPEndPoint server, string request, string reply, int fields) {
      Socket socket = null;
      try {
        try {
          socket = TestSite.Open(0);
          socket.SendTo(Encoding.ASCII.GetBytes(request + " " + TestSite.MacText), server);
        } catch (SocketException e) {
          callback.OnSendFailure(e.Message);
          return null;
        }
        callback.OnSendSuccess(server.ToString());
        byte[] answer;
        try {
          IPEndPoint from;
          answer = TestSite.Receive(socket, (p, f) => true, out from);
        } catch (SocketException e) {
          callback.OnReceiveFailure(e.Message);
          return null;
        }
        if (answer == null) {
          callback.OnReceiveFailure("timeout");
          return null;
        }
        string text = Encoding.ASCII.GetString(answer).Trim();
        string[] words = text.Split(' ');
        if (words.Length != fields || words[0] != reply || words[1] != TestSite.MacText) {
          callback.OnReceiveFailure("unexpected reply: " + text);
          return null;
        }
        return words;
      } finally {
        if (socket != null)
          socket.Close();
      }
    }
  }

  /// <summary>
  /// Reads an image from the boot server in octet mode. An image's first line (ASCII, up to the first
  /// line feed) is its version.
  /// </summary>
  internal static class TFTPClient {
    internal static bool Download(Address boot_server, string file, out string version) {
      IPEndPoint to = TestSite.EndPoint(boot_server);
      byte[] name = Encoding.ASCII.GetBytes(file + "\0octet\0");
      byte[] packet = new byte[2 + name.Length];
      packet[1] = 1; // RRQ
      name.CopyTo(packet, 2);
      MemoryStream image = new MemoryStream();
      try {
        using (Socket socket = TestSite.Open(0)) {
          IPEndPoint tid = null, from = null;
          for (ushort block = 1; ; block++) {
            byte[] data = null;
            // A lost packet is sent again; the server's reply comes from its own port, the transfer id.
            for (int tries = 0; data == null && tries < 3; tries++) {
              socket.SendTo(packet, tid ?? to);
              data = TestSite.Receive(socket, (p, f) => (tid == null ? f.Address.Equals(to.Address) : f.Equals(tid))
                && p.Length >= 4 && p[0] == 0 && (p[1] == 5 || p[1] == 3 && (p[2] << 8 | p[3]) == block), out from);
            }
            if (data == null) {
              version = "timeout";
              return false;
            }
            if (data[1] == 5) {
              version = "TFTP error " + (data[2] << 8 | data[3]) + ": " + Encoding.ASCII.GetString(data, 4, data.Length - 4).TrimEnd('\0');
              return false;
            }
            tid = from;
            image.Write(data, 4, data.Length - 4);
            packet = new byte[] { 0, 4, data[2], data[3] }; // ACK
            if (data.Length < 516) {
              socket.SendTo(packet, tid);
              break;
            }
          }
        }
      } catch (SocketException e) {
        version = e.Message;
        return false;
      }
      string content = Encoding.ASCII.GetString(image.ToArray());
      int end = content.IndexOf('\n');
      version = end > 0 ? content.Substring(0, end).Trim() : "";
      if (version.Length == 0) {
        version = "no version line in " + file;
        return false;
      }
      return true;
    }
  }
}
