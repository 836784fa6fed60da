#pragma warning disable 1591

namespace KAcParacBD.ServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://kactus", ConfigurationName="ServiceReference.IKAcParacWCF", SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IKAcParacWCF {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcParacWCF/AS_ApplyUpdates", ReplyAction="http://kactus/IKAcParacWCF/AS_ApplyUpdatesResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcParacWCF/AS_GetRecords", ReplyAction="http://kactus/IKAcParacWCF/AS_GetRecordsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcParacWCF/AS_DataRequest", ReplyAction="http://kactus/IKAcParacWCF/AS_DataRequestResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_DataRequest(string ProviderName, object[] Data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcParacWCF/AS_GetProviderNames", ReplyAction="http://kactus/IKAcParacWCF/AS_GetProviderNamesResponse")]
        object AS_GetProviderNames();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcParacWCF/AS_GetParams", ReplyAction="http://kactus/IKAcParacWCF/AS_GetParamsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetParams(string ProviderName, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcParacWCF/AS_RowRequest", ReplyAction="http://kactus/IKAcParacWCF/AS_RowRequestResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcParacWCF/AS_Execute", ReplyAction="http://kactus/IKAcParacWCF/AS_ExecuteResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcParacWCF/ProgramLogin", ReplyAction="http://kactus/IKAcParacWCF/ProgramLoginResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcParacWCF/Generic", ReplyAction="http://kactus/IKAcParacWCF/GenericResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int Generic(object[] pDataIN, out object[] pDataOUT);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcParacWCF/BuscarFechaServidor", ReplyAction="http://kactus/IKAcParacWCF/BuscarFechaServidorResponse")]
        System.DateTime BuscarFechaServidor();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcParacWCF/ActualizarSalidas", ReplyAction="http://kactus/IKAcParacWCF/ActualizarSalidasResponse")]
        void ActualizarSalidas(string pStCodProg);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcParacWCF/BuscarPathProgramaArreglo", ReplyAction="http://kactus/IKAcParacWCF/BuscarPathProgramaArregloResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcParacWCF/GenerarRMT", ReplyAction="http://kactus/IKAcParacWCF/GenerarRMTResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int GenerarRMT(object[] pDataIN);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcParacWCF/AsignaEmpresa", ReplyAction="http://kactus/IKAcParacWCF/AsignaEmpresaResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void AsignaEmpresa(object[] pDataIN);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKAcParacWCF/EjecutarSQL", ReplyAction="http://kactus/IKAcParacWCF/EjecutarSQLResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError);
    }
}

#pragma warning restore 1591
namespace KAcParacBD {
    using System;
    using System.Runtime.InteropServices;
    using Midas;
    
    using KactusDiscovery;
    
    
    [GuidAttribute("98A19BC7-C9D1-4C29-968A-0FFD2F6D032B"),ComVisibleAttribute(true)]
    public interface IKAcParac
    {
        void Set_Appserver(string host, string port);
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        int Generic(object pDataIN, out object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);  
    }

    [GuidAttribute("4E6F7910-FF6A-45A2-A11F-8C7A54671282"),ComVisibleAttribute(true), ProgId("KAcParacBD.KAcParac"), ClassInterface(ClassInterfaceType.AutoDual)]
    public class KAcParac : IKAcParac, IAppServer, IDisposable
    {
        KAcParacBD.ServiceReference.IKAcParacWCF com;

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            try
            {            
                object ls_return = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                
                if (ls_return == null)
                {
                    return System.DBNull.Value;
                }
                else{
                    return ls_return;
                }
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();

                object ls_return = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);

                if (ls_return == null)
                {
                    return System.DBNull.Value;
                }
                else
                {
                    return ls_return;
                }
            }
            catch (System.TimeoutException e)
            {
                // El servidor pudo haber completado la llamada: se reconecta sin volver a invocarla
                InicializaServer();

                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            if (CommandText == null)
            {
                CommandText = "";
            }
            if (Params is System.DBNull)
            {
                Params = "";
            }
            
            object[] laParameters;
            
            if (Params is object[] && !(Params is System.DBNull))
            {
                laParameters = (object[])Params;
            }
            else
            {
                laParameters = new object[1];
                laParameters[0] = Params;
            }
            
            try
            {
                object ls_return = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref laParameters, ref OwnerData);
                Params = "";
                
                return ls_return;
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException) {

                InicializaServer();

                object ls_return = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref laParameters, ref OwnerData);
                Params = "";
                
                return ls_return;
            }
            catch (System.TimeoutException)
            {
                InicializaServer();

                object ls_return = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref laParameters, ref OwnerData);
                Params = "";
                
                return ls_return;
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException( e.GetType().FullName + e.Message);
            }
        }
        
        public object AS_DataRequest(string ProviderName, object Data)
        {
            object[] laParameters;
      
            if (!(Data is System.DBNull))
            {
                laParameters = (object[])Data;
            }
            else
            {
                laParameters = new object[1];
                laParameters[0] = "";
            }

            
            try
            {
                return com.AS_DataRequest(ProviderName, laParameters);                
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException) {
                
                // Si el servidor se reinicio se debe volver a conectar y volver a invocar el metodo
                InicializaServer();
                return com.AS_DataRequest(ProviderName, laParameters);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }
        
        public object AS_GetProviderNames()
        {
            try
            {
                return com.AS_GetProviderNames();                
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException) {
                
                // Si el servidor se reinicio se debe volver a conectar y volver a invocar el metodo
                InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName  + e.Message);
            }
        }
         public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);                
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException) {
                
                // Si el servidor se reinicio se debe volver a conectar y volver a invocar el metodo
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);                
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException) {
                
                // Si el servidor se reinicio se debe volver a conectar y volver a invocar el metodo
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }
        
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }

        object g_data_in;
        object g_data_out;
        string g_Txterror;
        string g_host;
        string g_port;

        private string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

        public KAcParac()
        {
            
        }


        private void InicializaServer()
        {
            Set_Appserver(g_host, g_port);

            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
            {
                throw new System.Runtime.InteropServices.COMException(g_Txterror);
            }
        }

        public void Set_Appserver(string host, string port)
        {
            g_host = host;
            g_port = port;

            if (com != null)
            {
                ((System.ServiceModel.IClientChannel)com).Abort();
            }
            com = new ServiceWrapper<ServiceReference.IKAcParacWCF>(host, port).Channel;
        }

        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {
                g_data_in = p_data_in;

                object[] pDataIN = (object[])p_data_in;
                object[] pDataOUT;
                
                int ls_return = com.ProgramLogin(pDataIN, out pDataOUT , out p_txtError);
                p_data_out = pDataOUT;


                return ls_return;
                
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                p_data_out = 0;
                p_txtError = e.Message;
                return 1;
            }
            catch (System.TimeoutException e)
            {
                p_data_out = 0;
                p_txtError = e.Message;
                return 1;
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
        }
        
        public int Generic(object pDataIN, out object pDataOUT)
        {
            object[] laParameters;
            if (pDataIN is System.DBNull)
            {
                laParameters = new object[1];
                laParameters[0] = "";
            }
            else
            {
                laParameters = (object[])pDataIN;
            }
            
            try
            {
                object[] laReturn;
                int ls_return = com.Generic(laParameters, out laReturn);
                pDataOUT = laReturn;
                return ls_return;
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);

            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }

        public DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName +  "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                 com.ActualizarSalidas(pStCodProg);
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + e.Message);
            }
        }
       
        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            try
            {
                object[] larrPrograma = (object[])pArrPrograma;
                object[] laPathPrograma;

                com.BuscarPathProgramaArreglo(larrPrograma, pStParams, pStTipUsua, pStCodUsua, out laPathPrograma);
                pDataOUT = laPathPrograma;
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        public int GenerarRMT(object pDataIN)
        {
            try
            {
                object[] lDataIN = (object[])pDataIN;
                
                return com.GenerarRMT(lDataIN);
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                object[] lDataIN = (object[])pDataIN;
                com.AsignaEmpresa(lDataIN);
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        public int EjecutarSQL(object pDataIN,out object pDataOUT, out string pStError)
        {
            try
            {
                object[] lDataIN = (object[])pDataIN;

                object[] lDataOUT;

                int lnOUT = com.EjecutarSQL(lDataIN, out lDataOUT, out pStError);
                pDataOUT = lDataOUT;

                return lnOUT;
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();

                object[] lDataIN = (object[])pDataIN;

                object[] lDataOUT;

                int lnOUT = com.EjecutarSQL(lDataIN, out lDataOUT, out pStError);
                pDataOUT = lDataOUT;

                return lnOUT;
            }
            catch (System.TimeoutException e)
            {
                // El servidor pudo haber completado la llamada: se reconecta sin volver a invocarla
                InicializaServer();

                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + e.Message);
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + e.Message);
            }
        }
   
        private void OnChannelFaulted(object sender, EventArgs e)
        {
        }

        public void Dispose()
        {
            if (com != null)
            {
                System.ServiceModel.IClientChannel channel = (System.ServiceModel.IClientChannel)com;
                if (channel.State == System.ServiceModel.CommunicationState.Faulted)
                {
                    channel.Abort();
                }
                else
                {
                    channel.Close();
                }
            }
        }
        
    }
}
