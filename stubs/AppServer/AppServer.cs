// Plain stand-in for the application server that KAcParac relays to, not a rebuild of it:
// it keeps no data and answers each call from what the call sent and from its session.
namespace AppServer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.Threading;
    using KactusDiscovery;
    using KAcParacBD.ServiceReference;

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class AppServerService : IKAcParacWCF
    {
        string user;
        string company;
        readonly List<string> providers = new List<string>();

        public static ServiceHost Open(int port)
        {
            ServiceHost host = new ServiceHost(typeof(AppServerService));
            // NetTcpBinding(SecurityMode.None) on the wire. Mono can miss a connection that comes in just as it
            // starts to wait for one, and then serves it only when that wait times out: without NetTcpBinding's
            // transaction-flow layer the wait is ReceiveTimeout, not ten minutes.
            CustomBinding binding = new CustomBinding(new BinaryMessageEncodingBindingElement(), new TcpTransportBindingElement())
            {
                ReceiveTimeout = TimeSpan.FromSeconds(1)
            };
            ServiceEndpoint endpoint = host.AddServiceEndpoint(typeof(IKAcParacWCF), binding,
                "net.tcp://localhost:" + port + "/IKAcParacWCF");
            KnownTypesBehavior.ApplyTo(endpoint);
            host.Open();
            return host;
        }

        static void Main(string[] args)
        {
            Open(int.Parse(args[0]));
            Console.WriteLine("AppServer listening on net.tcp://localhost:" + args[0] + "/IKAcParacWCF");
            Thread.Sleep(Timeout.Infinite);
        }

        static string Show(object value)
        {
            object[] items = value as object[];
            return items != null ? "[" + string.Join(", ", items.Select(Show)) + "]" : value == null ? "null" : value.ToString();
        }

        // Logs the call, refuses it outside a login, and echoes its arguments with the session's user and company.
        object[] Call(string operation, params object[] args)
        {
            Console.WriteLine(operation + " " + Show(args));
            if (user == null)
            {
                throw new FaultException(operation + ": no user has logged in on this session");
            }
            return args.Concat(new object[] { user, company }).ToArray();
        }

        object[] CallProvider(string operation, string provider, params object[] args)
        {
            object[] echo = Call(operation, new object[] { provider }.Concat(args).ToArray());
            if (!providers.Contains(provider))
            {
                providers.Add(provider);
            }
            return echo;
        }

        static int Length(object value)
        {
            object[] items = value as object[];
            return items != null ? items.Length : value == null ? 0 : 1;
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Console.WriteLine("ProgramLogin " + Show(pDataIN));
            string login = pDataIN != null && pDataIN.Length > 0 ? Convert.ToString(pDataIN[0]) : null;
            if (string.IsNullOrEmpty(login))
            {
                pDataOUT = null;
                pStError = "The user is missing";
                return 1;
            }
            user = login;
            pDataOUT = new object[] { user };
            pStError = "";
            return 0;
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            OwnerData = CallProvider("AS_ApplyUpdates", ProviderName, Delta, MaxErrors, OwnerData);
            ErrorCount = Length(Delta);
            return Delta;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            OwnerData = CallProvider("AS_GetRecords", ProviderName, Count, Options, CommandText, Params, OwnerData);
            RecsOut = Length(Params);
            return OwnerData;
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            return CallProvider("AS_DataRequest", ProviderName, Data);
        }

        public object AS_GetProviderNames()
        {
            Call("AS_GetProviderNames");
            return string.Join(",", providers);
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            return OwnerData = CallProvider("AS_GetParams", ProviderName, OwnerData);
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            return OwnerData = CallProvider("AS_RowRequest", ProviderName, Row, RequestType, OwnerData);
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            Params = OwnerData = CallProvider("AS_Execute", ProviderName, CommandText, Params, OwnerData);
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            pDataOUT = Call("Generic", pDataIN);
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor()
        {
            Call("BuscarFechaServidor");
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            Call("ActualizarSalidas", pStCodProg);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            pDataOUT = Call("BuscarPathProgramaArreglo", pArrPrograma, pStParams, pStTipUsua, pStCodUsua);
        }

        public int GenerarRMT(object[] pDataIN)
        {
            Call("GenerarRMT", pDataIN);
            return pDataIN.Length;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            Call("AsignaEmpresa", pDataIN);
            company = Convert.ToString(pDataIN[0]);
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            pDataOUT = Call("EjecutarSQL", pDataIN);
            pStError = "";
            return pDataIN.Length;
        }
    }
}
