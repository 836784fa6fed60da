// Does the COM client's part: creates KAcParac and uses it through IKAcParac and IAppServer.
// Usage: Example.exe HOST PORT USER [COMPANY]
namespace Example
{
    using System;
    using System.Linq;
    using KAcParacBD;
    using Midas;

    /// <summary>
    /// Formats a value for the console, recursing into object arrays: an array holding "a", null
    /// and a nested array of 1 prints as [a, null, [1]].
    /// </summary>
    static class Program
    {
        static string Show(object value)
        {
            object[] items = value as object[];
            return items != null ? "[" + string.Join(", ", items.Select(Show)) + "]" : value == null ? "null" : value.ToString();
        }

        /// <summary>
        /// Expects at least three arguments and returns 1 when the login is refused, so the later
        /// calls run only after an accepted login.
        /// </summary>
        static int Main(string[] args)
        {
            using (KAcParac server = new KAcParac())
            {
                // Both interfaces view the one object, so the login and company set through
                // IKAcParac also cover the AS_ call made through IAppServer.
                IKAcParac kactus = server;
                IAppServer appServer = server;
                object dataOut;
                string error;

                kactus.Set_Appserver(args[0], args[1]);
                int result = kactus.ProgramLogin(new object[] { args[2] }, out dataOut, out error);
                Console.WriteLine("ProgramLogin: " + result + " " + Show(dataOut) + " " + error);
                if (result != 0)
                {
                    return 1;
                }
                if (args.Length > 3)
                {
                    kactus.AsignaEmpresa(new object[] { args[3] });
                }
                Console.WriteLine("BuscarFechaServidor: " + kactus.BuscarFechaServidor());

                int recsOut;
                object parameters = new object[] { "param" };
                object ownerData = null;
                // parameters and ownerData are passed by ref, so after the call they hold whatever
                // it handed back.
                object records = appServer.AS_GetRecords("Provider", -1, out recsOut, 0, "SELECT 1", ref parameters, ref ownerData);
                Console.WriteLine("AS_GetRecords: " + Show(records) + ", RecsOut " + recsOut);
            }
            return 0;
        }
    }
}
