// Starts the server stand-in in this process on a free loopback port, for the tests of one class.
using System;

public class ServerFixture : IDisposable
{
    public GameServer Server { get; } = GameServer.Start(0);
    public string Address { get { return "127.0.0.1:" + Server.Port; } }
    public void Dispose() { Server.Dispose(); }
}
