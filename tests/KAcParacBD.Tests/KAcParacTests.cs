/*
 * Drives KAcParac as a COM client would, through IKAcParac and IAppServer, against
 * AppServerService hosted in the same process. xUnit makes a fresh instance per test, so each test
 * gets its own port, server and KAcParac. The server echoes each call's arguments followed by the
 * session's user and company, so the asserted arrays show what KAcParac sent and how it converted
 * null and DBNull. RestartServer drops the server's session while KAcParac keeps its own state.
 */
namespace KAcParacBD.Tests
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.Runtime.InteropServices;
    using System.ServiceModel;
    using AppServer;
    using Midas;
    using Xunit;

    // Drives KAcParac through IKAcParac and IAppServer, as a COM client does, against the stand-in server.
    public class KAcParacTests : IDisposable
    {
        readonly int port;
        ServiceHost host;
        readonly KAcParac server = new KAcParac();
        /// <summary>
        /// Both properties view the same KAcParac, so a login through Kactus covers the AppServer
        /// calls.
        /// </summary>
        IKAcParac Kactus { get { return server; } }
        IAppServer AppServer { get { return server; } }

        public KAcParacTests()
        {
            // Port 0 lets the OS pick a free loopback port; the listener is stopped at once so the
            // server can bind that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            host = AppServerService.Open(port);
            Kactus.Set_Appserver("localhost", port.ToString());
        }

        public void Dispose()
        {
            server.Dispose();
            host.Abort();
        }

        void Login(string user)
        {
            object dataOut;
            string error;
            Kactus.ProgramLogin(new object[] { user }, out dataOut, out error);
        }

        void RestartServer()
        {
            // Reopening on the same port gives a server whose new session has no user, so the next
            // call finds no login there.
            host.Abort();
            host = AppServerService.Open(port);
        }

        [Fact]
        public void ProgramLoginIsAcceptedOrRefusedWithTheServersText()
        {
            object dataOut;
            string error;
            Assert.Equal(0, Kactus.ProgramLogin(new object[] { "ana" }, out dataOut, out error));
            Assert.Equal(new object[] { "ana" }, dataOut);
            Assert.Equal("", error);
            // The empty user fails the server's own check, and its text comes back in pStError.
            Assert.Equal(1, Kactus.ProgramLogin(new object[] { "" }, out dataOut, out error));
            Assert.Equal("The user is missing", error);
            // With the host gone the call fails on the wire, yet it is still reported as 1 with an
            // error text rather than thrown.
            host.Abort();
            Assert.Equal(1, Kactus.ProgramLogin(new object[] { "ana" }, out dataOut, out error));
            Assert.NotEmpty(error);
        }

        [Fact]
        public void GetRecordsSendsEachArgumentAndClearsParams()
        {
            Login("ana");
            int recsOut;
            object parameters = new object[] { "p1", 2 };
            object owner = "owner";
            object records = AppServer.AS_GetRecords("Prov", 10, out recsOut, 3, "SELECT", ref parameters, ref owner);
            // The echo is provider, Count 10, Options 3, CommandText, Params and OwnerData, then
            // user ana and company null because AsignaEmpresa was not called.
            Assert.Equal(new object[] { "Prov", 10, 3, "SELECT", new object[] { "p1", 2 }, "owner", "ana", null }, records);
            Assert.Equal(2, recsOut);
            Assert.Equal(records, owner);
            // owner receives the server's answer, while Params comes back as an empty string and
            // RecsOut counts the two params the server saw.
            Assert.Equal("", parameters);

            // DBNull params reach the server as an array of one empty string, and a null
            // CommandText as an empty string.
            parameters = DBNull.Value;
            records = AppServer.AS_GetRecords("Prov", 10, out recsOut, 3, null, ref parameters, ref owner);
            Assert.Equal("", ((object[])records)[3]);
            Assert.Equal(new object[] { "" }, ((object[])records)[4]);
        }

        [Fact]
        public void ApplyUpdatesSendsDeltaAndTurnsANullAnswerIntoDBNull()
        {
            Login("ana");
            int errorCount;
            object owner = "o";
            Assert.Equal(new object[] { "a", "b" }, AppServer.AS_ApplyUpdates("Prov", new object[] { "a", "b" }, 5, out errorCount, ref owner));
            Assert.Equal(2, errorCount);
            Assert.Equal(new object[] { "Prov", new object[] { "a", "b" }, 5, "o", "ana", null }, owner);
            // A null Delta gets a null answer from the server, which KAcParac hands back as
            // DBNull.Value.
            Assert.Equal(DBNull.Value, AppServer.AS_ApplyUpdates("Prov", null, 5, out errorCount, ref owner));
        }

        [Fact]
        public void DataRequestGetParamsRowRequestExecuteAndProviderNamesRelayEachArgument()
        {
            Login("ana");
            // The server flattens Data into its echo, so {"d"} shows as a bare "d"; DBNull arrives
            // as an array of one empty string and so shows as "".
            Assert.Equal(new object[] { "P1", "d", "ana", null }, AppServer.AS_DataRequest("P1", new object[] { "d" }));
            Assert.Equal(new object[] { "P1", "", "ana", null }, AppServer.AS_DataRequest("P1", DBNull.Value));
            object owner = "o";
            Assert.Equal(new object[] { "P2", "o", "ana", null }, AppServer.AS_GetParams("P2", ref owner));
            Assert.Equal(new object[] { "P2", "o", "ana", null }, owner);
            owner = "o";
            Assert.Equal(new object[] { "P3", new object[] { "row" }, 4, "o", "ana", null }, AppServer.AS_RowRequest("P3", new object[] { "row" }, 4, ref owner));
            Assert.Equal(new object[] { "P3", new object[] { "row" }, 4, "o", "ana", null }, owner);
            object parameters = new object[] { "x" };
            owner = "o";
            AppServer.AS_Execute("P4", "EXEC", ref parameters, ref owner);
            Assert.Equal(new object[] { "P4", "EXEC", new object[] { "x" }, "o", "ana", null }, parameters);
            Assert.Equal(parameters, owner);
            // Names appear in first-use order with no repeats: P1 was used twice but is listed
            // once.
            Assert.Equal("P1,P2,P3,P4", AppServer.AS_GetProviderNames());
        }

        [Fact]
        public void KactusCallsRelayEachArgumentAndAnswer()
        {
            Login("ana");
            object dataOut;
            string error;
            Assert.Equal(2, Kactus.Generic(new object[] { "g", 1 }, out dataOut));
            Assert.Equal(new object[] { "g", 1, "ana", null }, dataOut);
            Assert.Equal(1, Kactus.Generic(DBNull.Value, out dataOut));
            Assert.Equal(new object[] { "", "ana", null }, dataOut);
            Assert.InRange(Kactus.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
            // ActualizarSalidas returns nothing, so the server's console log, written in this
            // process, shows that the call arrived; finally restores the console even if the call
            // throws.
            System.IO.TextWriter console = Console.Out;
            System.IO.StringWriter log = new System.IO.StringWriter();
            Console.SetOut(log);
            try
            {
                Kactus.ActualizarSalidas("PRG");
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("ActualizarSalidas [PRG]", log.ToString());
            Kactus.BuscarPathProgramaArreglo(new object[] { "prog" }, "params", "T", "U", out dataOut);
            Assert.Equal(new object[] { new object[] { "prog" }, "params", "T", "U", "ana", null }, dataOut);
            Assert.Equal(3, Kactus.GenerarRMT(new object[] { 1, 2, 3 }));
            Kactus.AsignaEmpresa(new object[] { "ACME" });
            Assert.Equal(1, Kactus.EjecutarSQL(new object[] { "SELECT" }, out dataOut, out error));
            Assert.Equal(new object[] { "SELECT", "ana", "ACME" }, dataOut);
            Assert.Equal("", error);
        }

        [Fact]
        public void AServerFaultReachesTheCallerAsCOMException()
        {
            object dataOut;
            // No login was made, so the server's fault text reaches the caller unchanged as the
            // COMException message.
            COMException fault = Assert.Throws<COMException>(() => Kactus.Generic(new object[] { "g" }, out dataOut));
            Assert.Equal("Generic: no user has logged in on this session", fault.Message);
        }

        [Fact]
        public void AfterAServerRestartSomeCallsLogInAgainAndOthersAskToLogIn()
        {
            Login("ana");
            RestartServer();
            int count;
            object parameters = "x";
            object owner = null;
            // The restarted session has no user, yet ana sits at index 6 of the echo, after
            // provider, count, options, text, params and owner, so KAcParac logged in again with
            // the user it kept.
            Assert.Equal("ana", ((object[])AppServer.AS_GetRecords("Prov", 1, out count, 0, "", ref parameters, ref owner))[6]);
            // Under Mono the first call on a channel to a restarted server times out: an update or a statement
            // that timed out may have been done, so it is reported, not sent again, and the next call goes through.
            RestartServer();
            Assert.Throws<COMException>(() => AppServer.AS_ApplyUpdates("Prov", "d", 1, out count, ref owner));
            Assert.Equal("d", AppServer.AS_ApplyUpdates("Prov", "d", 1, out count, ref owner));
            RestartServer();
            object dataOut;
            string error;
            Assert.Throws<COMException>(() => Kactus.EjecutarSQL(new object[] { "SELECT" }, out dataOut, out error));
            Assert.Equal(1, Kactus.EjecutarSQL(new object[] { "SELECT" }, out dataOut, out error));
            Assert.Equal("ana", ((object[])dataOut)[1]);
            RestartServer();
            // Generic does not log in again; KAcParac answers with its inactivity message instead.
            COMException inactive = Assert.Throws<COMException>(() => Kactus.Generic(new object[] { "g" }, out dataOut));
            Assert.Contains("El tiempo de inactividad ha sido superado", inactive.Message);

            Kactus.Set_Appserver("localhost", port.ToString());
            // KAcParac now keeps the empty user, so its automatic login after the next restart is
            // refused and the server's refusal text is thrown.
            Login("");
            RestartServer();
            COMException refused = Assert.Throws<COMException>(() => Kactus.EjecutarSQL(new object[] { "SELECT" }, out dataOut, out error));
            Assert.Equal("The user is missing", refused.Message);
        }

        [Fact]
        public void DisposeClosesTheChannel()
        {
            Login("ana");
            server.Dispose();
            object dataOut;
            // The login succeeded, so this failure comes from the channel that Dispose closed.
            Assert.Throws<COMException>(() => Kactus.Generic(new object[] { "g" }, out dataOut));
        }
    }
}
