// Stand-in for the game's community sign-in service, part of the server stand-in. Filled in by the sign-in work.
using System.Collections.Specialized;
using System.Net;

public partial class GameServer
{
    /// <summary>The name a player is shown under on the boards.</summary>
    string LoginOf(string uid) { return uid.Length == 0 ? "guest" : uid; }

    bool SignIn(HttpListenerContext c, string path, NameValueCollection q) { return false; }
}
