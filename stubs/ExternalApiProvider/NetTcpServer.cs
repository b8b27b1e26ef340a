// Stand-in for the monitoring server's External API: the net.tcp framing with TLS that the back
// end's WCF client speaks, on this machine's loopback. Messages are read and written with the WCF
// client library's own binary encoder and handed to a handler.
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel.Channels;

namespace ExternalApiProvider;

public sealed class NetTcpServer : IDisposable
{
	public const int Port = 22713;

	readonly TcpListener _listener = new(IPAddress.Loopback, Port);
	readonly MessageEncoderFactory _encoderFactory = new BinaryMessageEncodingBindingElement().CreateMessageEncoderFactory();
	readonly BufferManager _buffers = BufferManager.CreateBufferManager(0, int.MaxValue);

	/// <summary>
	/// Self-signed, with the DNS identity that the back end's endpoint checks.
	/// </summary>
	public X509Certificate2 Certificate { get; } = new CertificateRequest("CN=ServerEndpoint", RSA.Create(2048), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
		.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));

	public void Start(Func<Message, Message> handle)
	{
		_listener.Start();
		_ = AcceptAsync(handle);
	}

	public void Dispose() => _listener.Stop();

	async Task AcceptAsync(Func<Message, Message> handle)
	{
		while (true)
		{
			TcpClient client;
			try { client = await _listener.AcceptTcpClientAsync(); }
			catch (Exception ex) when (ex is SocketException or ObjectDisposedException) { return; }
			_ = Task.Run(() => Serve(client, handle));
		}
	}

	void Serve(TcpClient client, Func<Message, Message> handle)
	{
		using var connection = client;
		var stream = client.GetStream();
		try
		{
			// Each channel on the socket: preamble in clear, TLS upgrade, messages, end. After the
			// end the client may open its next channel on the same socket.
			while (ReadPreamble(stream))
			{
				stream.WriteByte(0x0A);
				using var tls = new SslStream(stream, leaveInnerStreamOpen: true);
				tls.AuthenticateAsServer(Certificate, false, SslProtocols.Tls12, false);
				if (tls.ReadByte() != 0x0C)
					return;
				tls.WriteByte(0x0B);
				var encoder = _encoderFactory.CreateSessionEncoder();
				int record;
				while ((record = tls.ReadByte()) == 0x06)
				{
					var payload = new byte[ReadSize(tls)];
					tls.ReadExactly(payload);
					var reply = encoder.WriteMessage(handle(encoder.ReadMessage(new ArraySegment<byte>(payload), _buffers)), int.MaxValue, _buffers);
					tls.WriteByte(0x06);
					WriteSize(tls, reply.Count);
					tls.Write(reply.Array!, reply.Offset, reply.Count);
					_buffers.ReturnBuffer(reply.Array);
				}
				if (record != 0x07)
					return;
				tls.WriteByte(0x07);
			}
		}
		catch (Exception ex) when (ex is IOException or AuthenticationException) { }
	}

	/// <summary>
	/// Reads the clear-text preamble byte by byte up to its upgrade request; false at the end of the stream.
	/// </summary>
	static bool ReadPreamble(Stream stream)
	{
		while (true)
		{
			switch (stream.ReadByte())
			{
				case -1: return false;
				case 0x00: stream.ReadExactly(new byte[2]); break; // version
				case 0x01: case 0x03: stream.ReadByte(); break; // mode, known encoding
				case 0x02: case 0x04: stream.ReadExactly(new byte[ReadSize(stream)]); break; // via, extensible encoding
				case 0x09: stream.ReadExactly(new byte[ReadSize(stream)]); return true; // upgrade request
				default: throw new IOException("Unexpected preamble record");
			}
		}
	}

	static int ReadSize(Stream stream)
	{
		var size = 0;
		for (var shift = 0; ; shift += 7)
		{
			var part = stream.ReadByte();
			if (part < 0)
				throw new EndOfStreamException();
			size |= (part & 0x7F) << shift;
			if (part < 0x80)
				return size;
		}
	}

	static void WriteSize(Stream stream, int size)
	{
		for (; size >= 0x80; size >>= 7)
			stream.WriteByte((byte)(size | 0x80));
		stream.WriteByte((byte)size);
	}
}
