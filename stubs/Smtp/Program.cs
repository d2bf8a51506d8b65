// Stand-in for the SMTP server that 003's senders (MailKit and System.Net.Mail) deliver to.
// Plain SMTP on 127.0.0.1 at the port given on the command line, without STARTTLS; AUTH PLAIN and
// LOGIN are offered and any credentials are taken. Each message received is kept, as sent, in a
// .eml file in the folder given as the second argument.
using System.Net;
using System.Net.Sockets;
using System.Text;

var port = args.Length > 0 ? int.Parse(args[0]) : 2525;
var folder = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "smtp-standin");
Directory.CreateDirectory(folder);
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"SMTP stand-in on 127.0.0.1:{port}, keeping messages in {folder}");

while (true)
{
    var client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => Serve(client));
}

async Task Serve(TcpClient client)
{
    using var _ = client;
    try
    {
        var stream = client.GetStream();
        var reader = new StreamReader(stream, Encoding.Latin1);
        var writer = new StreamWriter(stream, Encoding.Latin1) { NewLine = "\r\n", AutoFlush = true };
        await writer.WriteLineAsync("220 127.0.0.1 SMTP stand-in ready");
        string? from = null;
        var recipients = new List<string>();
        string? line;
        while ((line = await reader.ReadLineAsync()) != null)
        {
            var verb = line.Split(' ', 2)[0].ToUpperInvariant();
            var argument = line.Length > verb.Length ? line.Substring(verb.Length).Trim() : string.Empty;
            switch (verb)
            {
                case "EHLO":
                    await writer.WriteLineAsync("250-127.0.0.1 greets " + argument);
                    await writer.WriteLineAsync("250-8BITMIME");
                    await writer.WriteLineAsync("250 AUTH PLAIN LOGIN");
                    break;
                case "HELO":
                    await writer.WriteLineAsync("250 127.0.0.1 greets " + argument);
                    break;
                // Any mechanism name other than LOGIN is run as PLAIN, so an unoffered one such as
                // CRAM-MD5 is accepted, and so is a second AUTH in the same session; under RFC
                // 4954 a server answers 504 to an unknown mechanism and 503 to AUTH after a
                // successful one.
                case "AUTH":
                    var mechanism = argument.Split(' ');
                    if (mechanism[0].Equals("LOGIN", StringComparison.OrdinalIgnoreCase))
                    {
                        if (mechanism.Length < 2)
                        {
                            await writer.WriteLineAsync("334 VXNlcm5hbWU6");
                            await reader.ReadLineAsync();
                        }
                        await writer.WriteLineAsync("334 UGFzc3dvcmQ6");
                        await reader.ReadLineAsync();
                    }
                    else if (mechanism.Length < 2)
                    {
                        await writer.WriteLineAsync("334 ");
                        await reader.ReadLineAsync();
                    }
                    await writer.WriteLineAsync("235 2.7.0 Authentication successful");
                    break;
                case "MAIL":
                    from = Address(argument);
                    recipients.Clear();
                    await writer.WriteLineAsync("250 2.1.0 Sender OK");
                    break;
                case "RCPT":
                    if (from == null)
                    {
                        await writer.WriteLineAsync("503 5.5.1 MAIL first");
                        break;
                    }
                    recipients.Add(Address(argument));
                    await writer.WriteLineAsync("250 2.1.5 Recipient OK");
                    break;
                case "DATA":
                    if (recipients.Count == 0)
                    {
                        await writer.WriteLineAsync("503 5.5.1 RCPT first");
                        break;
                    }
                    await writer.WriteLineAsync("354 End data with <CR><LF>.<CR><LF>");
                    var message = new StringBuilder();
                    while ((line = await reader.ReadLineAsync()) != null && line != ".")
                    {
                        message.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
                    }
                    var file = Path.Combine(folder, $"{DateTime.UtcNow:yyyyMMddHHmmssfff}-{Guid.NewGuid():N}.eml");
                    await File.WriteAllTextAsync(file, message.ToString(), Encoding.Latin1);
                    Console.WriteLine($"Message from {from} to {string.Join(", ", recipients)} kept in {file}");
                    from = null;
                    recipients.Clear();
                    await writer.WriteLineAsync("250 2.0.0 Message accepted");
                    break;
                case "RSET":
                    from = null;
                    recipients.Clear();
                    await writer.WriteLineAsync("250 2.0.0 OK");
                    break;
                case "NOOP":
                    await writer.WriteLineAsync("250 2.0.0 OK");
                    break;
                case "QUIT":
                    await writer.WriteLineAsync("221 2.0.0 Bye");
                    return;
                default:
                    // Commands outside this switch, VRFY among them, get 502, whereas RFC 5321
                    // counts VRFY among the commands a server implements.
                    await writer.WriteLineAsync("502 5.5.2 Command not implemented");
                    break;
            }
        }
    }
    catch (IOException)
    {
        // The client went away.
    }
}

static string Address(string argument)
{
    var start = argument.IndexOf('<');
    var end = argument.IndexOf('>');
    return start >= 0 && end > start ? argument.Substring(start + 1, end - start - 1) : argument;
}
