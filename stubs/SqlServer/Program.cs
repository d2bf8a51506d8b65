// Stand-in for SQL Server: a TDS server on 127.0.0.1 that keeps each database as a SQLite file.
// Usage: SqlServer <port> <data folder>
using System.Net;
using System.Net.Sockets;
using SqlServerStandIn;

int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
string dataDir = args.Length > 1 ? args[1] : "sqlserver-data";
var server = new Server(dataDir);
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}, databases in {server.DataDir}");
while (true)
{
    var client = listener.AcceptTcpClient();
    client.NoDelay = true;
    new Thread(() => new TdsConnection(client, server).Run()) { IsBackground = true }.Start();
}
