using KBiVadveBD.ServiceReference;
using KactusDiscovery;
using Midas;
using System;
using System.Runtime.InteropServices;
using System.ServiceModel;

namespace KBiVadveBD
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("AF1D1828-195C-4F45-9473-2B9133D3F44B"), ProgId("KBiVadveBD.KBiVadve")]
    public class KBiVadve : IKBiVadve, IAppServer, IDisposable
    {
        private IKBiVadveWCF com;
        private object g_data_in;
        private object g_data_out;
        private string g_Txterror;
        private string g_servidor;
        private string g_servicio;

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {

            try
            {

                object resp = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (resp == null)
                {
                    return DBNull.Value;
                }

                return resp;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException CommmEx)
            {

                InicializaServer();
                object resp = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (resp == null)
                {
                    return DBNull.Value;
                }
                return resp;
            }
            catch (TimeoutException TimeoutEx)
            {

                InicializaServer();
                object resp = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (resp == null)
                {
                    return DBNull.Value;
                }
                return resp;
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            object[] objeto;

            if (CommandText == null)
            {
                CommandText = "";
            }


            if (Params is DBNull)
            {
                Params = "";
            }


            if (Params is object[])
            {
                objeto = (object[])Params;
            }
            else
            {
                objeto = new object[1];
                objeto[0] = Params;
            }

            try
            {
                object resp = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref objeto, ref OwnerData);
                Params = "";
                return resp;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException CommmEx)
            {

                InicializaServer();
                object resp = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref objeto, ref OwnerData);
                Params = "";
                return resp;
            }
            catch (TimeoutException TimeoutEx)
            {

                InicializaServer();
                object resp = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref objeto, ref OwnerData);
                Params = "";
                return resp;
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }
        public object AS_DataRequest(string ProviderName, object Data)
        {
            object[] objeto;

            if (!(Data is DBNull))
            {
                objeto = (object[])Data;
            }
            else
            {
                objeto = new object[1];
                objeto[0] = "";
            }

            try
            {
                return com.AS_DataRequest(ProviderName, objeto);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException CommmEx)
            {

                InicializaServer();
                return com.AS_DataRequest(ProviderName, objeto);
            }
            catch (TimeoutException TimeoutEx)
            {
                throw new System.Runtime.InteropServices.COMException(TimeoutEx.GetType().FullName + g_MensajeInactividad);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }
        public object AS_GetProviderNames()
        {
            try
            {
                return com.AS_GetProviderNames();
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException CommmEx)
            {

                InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (TimeoutException TimeoutEx)
            {
                throw new System.Runtime.InteropServices.COMException(TimeoutEx.GetType().FullName + g_MensajeInactividad);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }
        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException CommmEx)
            {

                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (TimeoutException TimeoutEx)
            {
                throw new System.Runtime.InteropServices.COMException(TimeoutEx.GetType().FullName + g_MensajeInactividad);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException CommmEx)
            {

                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (TimeoutException TimeoutEx)
            {
                throw new System.Runtime.InteropServices.COMException(TimeoutEx.GetType().FullName + g_MensajeInactividad);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException CommmEx)
            {
                throw new System.Runtime.InteropServices.COMException(CommmEx.Message);
            }
            catch (TimeoutException TimeoutEx)
            {
                throw new System.Runtime.InteropServices.COMException(TimeoutEx.GetType().FullName + g_MensajeInactividad);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {

            try
            {
                g_data_in = p_data_in;
                object[] paramIN = (object[])p_data_in;
                object[] paramOUT;
                int result = com.ProgramLogin(paramIN, out paramOUT, out p_txtError);
                p_data_out = paramOUT;
                return result;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException CommmEx)
            {
                p_data_out = 0;
                p_txtError = CommmEx.Message;
                return 1;
            }
            catch (TimeoutException TimeoutEx)
            {
                p_data_out = 0;
                p_txtError = TimeoutEx.Message;
                return 1;
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
        }
        public int Generic(object pDataIN, out object pDataOUT)
        {
            object[] param;

            if (pDataIN is DBNull)
            {
                param = new object[1];
                param[0] = "";
            }
            else
            {
                param = (object[])pDataIN;
            }
            try
            {
                object[] paramOUT;
                int result = com.Generic(param, out paramOUT);
                pDataOUT = paramOUT;
                return result;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException CommmEx)
            {
                throw new System.Runtime.InteropServices.COMException(CommmEx.GetType().FullName + g_MensajeInactividad);
            }
            catch (TimeoutException TimeoutEx)
            {
                throw new System.Runtime.InteropServices.COMException(TimeoutEx.GetType().FullName + g_MensajeInactividad);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }
        public DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException CommmEx)
            {
                throw new System.Runtime.InteropServices.COMException(CommmEx.GetType().FullName + "  " + g_MensajeInactividad);
            }
            catch (TimeoutException TimeoutEx)
            {
                throw new System.Runtime.InteropServices.COMException(TimeoutEx.GetType().FullName + "  " + g_MensajeInactividad);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        public void ActualizarSalidas(string pStCodProg)
        {

            try
            {
                com.ActualizarSalidas(pStCodProg);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException CommmEx)
            {
                throw new System.Runtime.InteropServices.COMException(CommmEx.GetType().FullName + "  " + g_MensajeInactividad);
            }
            catch (TimeoutException TimeoutEx)
            {
                throw new System.Runtime.InteropServices.COMException(TimeoutEx.GetType().FullName + "  " + g_MensajeInactividad);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }

        }
        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            try
            {
                object[] param = (object[])pArrPrograma;
                object[] param2;
                com.BuscarPathProgramaArreglo(param, pStParams, pStTipUsua, pStCodUsua, out param2);
                pDataOUT = param2;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException CommmEx)
            {
                throw new System.Runtime.InteropServices.COMException(CommmEx.GetType().FullName + "  " + g_MensajeInactividad);
            }
            catch (TimeoutException TimeoutEx)
            {
                throw new System.Runtime.InteropServices.COMException(TimeoutEx.GetType().FullName + "  " + g_MensajeInactividad);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        public int GenerarRMT(object pDataIN)
        {
            try
            {
                object[] param = (object[])pDataIN;
                return com.GenerarRMT(param);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException CommmEx)
            {
                throw new System.Runtime.InteropServices.COMException(CommmEx.GetType().FullName + "  " + g_MensajeInactividad);
            }
            catch (TimeoutException TimeoutEx)
            {
                throw new System.Runtime.InteropServices.COMException(TimeoutEx.GetType().FullName + "  " + g_MensajeInactividad);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                object[] param = (object[])pDataIN;
                com.AsignaEmpresa(param);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException CommmEx)
            {
                throw new System.Runtime.InteropServices.COMException(CommmEx.GetType().FullName + "  " + g_MensajeInactividad);
            }
            catch (TimeoutException TimeoutEx)
            {
                throw new System.Runtime.InteropServices.COMException(TimeoutEx.GetType().FullName + "  " + g_MensajeInactividad);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            try
            {
                object[] param = (object[])pDataIN;
                object[] param2;
                int result = com.EjecutarSQL(param, out param2, out pStError);
                pDataOUT = param2;
                return result;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException CommmEx)
            {

                InicializaServer();
                object[] param = (object[])pDataIN;
                object[] param2;
                int result = com.EjecutarSQL(param, out param2, out pStError);
                pDataOUT = param2;
                return result;
            }
            catch (TimeoutException TimeoutEx)
            {

                InicializaServer();
                object[] param = (object[])pDataIN;
                object[] param2;
                int result = com.EjecutarSQL(param, out param2, out pStError);
                pDataOUT = param2;
                return result;
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }

        }
        public int Procesar(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                object[] parametros = (object[])pDataIn;
                object[] parametros2;
                int result = com.Procesar(parametros, out parametros2, out pStError);
                pDataOut = parametros2;
                return result;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException CommmEx)
            {
                pDataOut = 0;
                pStError = CommmEx.Message;
                return 0;
            }
            catch (TimeoutException TimeoutEx)
            {
                pDataOut = 0;
                pStError = TimeoutEx.Message;
                return 0;
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        public int Progreso(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                object[] parametros = (object[])pDataIn;
                object[] parametros2;
                int result = com.Progreso(parametros, out parametros2, out pStError);
                pDataOut = parametros2;
                return result;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException CommmEx)
            {


                InicializaServer();
                object[] parametros = (object[])pDataIn;
                object[] parametros2;
                int result = com.Progreso(parametros, out parametros2, out pStError);
                pDataOut = parametros2;
                return result;
            }
            catch (TimeoutException TimeoutEx)
            {

                InicializaServer();
                object[] parametros = (object[])pDataIn;
                object[] parametros2;
                int result = com.Progreso(parametros, out parametros2, out pStError);
                pDataOut = parametros2;
                return result;
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        private string g_MensajeInactividad = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

        public KBiVadve()
        {

        }
        private void InicializaServer()
        {
            Set_Appserver(g_servidor, g_servicio);
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
            {
                throw new System.Runtime.InteropServices.COMException(g_Txterror);
            }
        }
        public void Set_Appserver(string pStServidor, string pStServicio)
        {
            g_servidor = pStServidor;
            g_servicio = pStServicio;
            if (com != null)
            {
                ((IClientChannel)com).Abort();
            }
            var wrapper = new ServiceWrapper<IKBiVadveWCF>(pStServidor, pStServicio);
            com = wrapper.Channel;
        }
        private void OnChannelFaulted(object sender, EventArgs e)
        {

        }
        public void Dispose()
        {
            if (com != null)
            {
                if (((IClientChannel)com).State == CommunicationState.Faulted)
                {
                    ((IClientChannel)com).Abort();
                }
                else
                {
                    ((IClientChannel)com).Close();
                }
            }
        }
    }
}
namespace KBiVadveBD.ServiceReference
{
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://kactus", ConfigurationName = "ServiceReference.IKBiVadveWCF", SessionMode = System.ServiceModel.SessionMode.Required)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IKBiVadveWCF
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKBiVadveWCF/AS_ApplyUpdates", ReplyAction = "http://kactus/IKBiVadveWCF/AS_ApplyUpdatesResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKBiVadveWCF/AS_GetRecords", ReplyAction = "http://kactus/IKBiVadveWCF/AS_GetRecordsResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKBiVadveWCF/AS_DataRequest", ReplyAction = "http://kactus/IKBiVadveWCF/AS_DataRequestResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        object AS_DataRequest(string ProviderName, object[] Data);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKBiVadveWCF/AS_GetProviderNames", ReplyAction = "http://kactus/IKBiVadveWCF/AS_GetProviderNamesResponse")]
        object AS_GetProviderNames();

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKBiVadveWCF/AS_GetParams", ReplyAction = "http://kactus/IKBiVadveWCF/AS_GetParamsResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        object AS_GetParams(string ProviderName, ref object OwnerData);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKBiVadveWCF/AS_RowRequest", ReplyAction = "http://kactus/IKBiVadveWCF/AS_RowRequestResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKBiVadveWCF/AS_Execute", ReplyAction = "http://kactus/IKBiVadveWCF/AS_ExecuteResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKBiVadveWCF/ProgramLogin", ReplyAction = "http://kactus/IKBiVadveWCF/ProgramLoginResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKBiVadveWCF/Generic", ReplyAction = "http://kactus/IKBiVadveWCF/GenericResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        int Generic(object[] pDataIN, out object[] pDataOUT);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKBiVadveWCF/BuscarFechaServidor", ReplyAction = "http://kactus/IKBiVadveWCF/BuscarFechaServidorResponse")]
        System.DateTime BuscarFechaServidor();

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKBiVadveWCF/ActualizarSalidas", ReplyAction = "http://kactus/IKBiVadveWCF/ActualizarSalidasResponse")]
        void ActualizarSalidas(string pStCodProg);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKBiVadveWCF/BuscarPathProgramaArreglo", ReplyAction = "http://kactus/IKBiVadveWCF/BuscarPathProgramaArregloResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKBiVadveWCF/GenerarRMT", ReplyAction = "http://kactus/IKBiVadveWCF/GenerarRMTResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        int GenerarRMT(object[] pDataIN);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKBiVadveWCF/AsignaEmpresa", ReplyAction = "http://kactus/IKBiVadveWCF/AsignaEmpresaResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        void AsignaEmpresa(object[] pDataIN);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKBiVadveWCF/EjecutarSQL", ReplyAction = "http://kactus/IKBiVadveWCF/EjecutarSQLResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKBiVadveWCF/Procesar", ReplyAction = "http://kactus/IKBiVadveWCF/ProcesarResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        int Procesar(object[] pDataIn, out object[] pDataOut, out string pStError);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKBiVadveWCF/Progreso", ReplyAction = "http://kactus/IKBiVadveWCF/ProgresoResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        int Progreso(object[] pDataIn, out object[] pDataOut, out string pStError);
    }
}
