// Stand-in for the application server behind IKBiVadveWCF, which is not to be had here: it hosts
// the library's own contract over net.tcp, keeps a login per session and the rows of each
// provider in memory, and answers every call from what it is sent.
using KactusDiscovery;
using KBiVadveBD.ServiceReference;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;

namespace AppServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class ServidorKBiVadve : IKBiVadveWCF
    {
        private static readonly Dictionary<string, List<object>> g_filas = new Dictionary<string, List<object>>();
        private string g_usuario;

        public static ServiceHost Abrir(int pPuerto, string pNombre)
        {
            var host = new ServiceHost(typeof(ServidorKBiVadve));
            var endpoint = host.AddServiceEndpoint(typeof(IKBiVadveWCF), new NetTcpBinding(SecurityMode.None), "net.tcp://localhost:" + pPuerto + "/" + pNombre);
            SerializadorArreglos.Aplicar(endpoint.Contract);
            host.Open();
            return host;
        }

        public static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("uso: AppServer.exe PUERTO NOMBRE");
                Environment.Exit(2);
            }
            var host = Abrir(int.Parse(args[0]), args[1]);
            Console.WriteLine("Escuchando en " + host.Description.Endpoints[0].Address);
            Thread.Sleep(Timeout.Infinite);
        }

        private void ValidaSesion()
        {
            if (g_usuario == null)
            {
                throw new FaultException("La sesion no ha iniciado: llame primero a ProgramLogin");
            }
        }

        private List<object> Filas(string pProveedor)
        {
            ValidaSesion();
            lock (g_filas)
            {
                List<object> filas;
                if (!g_filas.TryGetValue(pProveedor, out filas))
                {
                    throw new FaultException("El proveedor " + pProveedor + " no tiene filas");
                }
                return filas.ToList();
            }
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            string usuario = pDataIN.Length > 0 ? pDataIN[0] as string : null;
            string clave = pDataIN.Length > 1 ? pDataIN[1] as string : null;
            pDataOUT = null;
            if (string.IsNullOrEmpty(usuario) || string.IsNullOrEmpty(clave))
            {
                pStError = "Usuario o clave vacios";
                return 1;
            }
            g_usuario = usuario;
            pDataOUT = new object[] { usuario };
            pStError = "";
            return 0;
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            ValidaSesion();
            lock (g_filas)
            {
                if (!g_filas.ContainsKey(ProviderName))
                {
                    g_filas[ProviderName] = new List<object>();
                }
                g_filas[ProviderName].AddRange((object[])Delta);
            }
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            var filas = Filas(ProviderName);
            if (Count > 0)
            {
                filas = filas.Take(Count).ToList();
            }
            RecsOut = filas.Count;
            return filas.ToArray();
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            Filas(ProviderName);
            return Data;
        }

        public object AS_GetProviderNames()
        {
            ValidaSesion();
            lock (g_filas)
            {
                return g_filas.Keys.Cast<object>().ToArray();
            }
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            Filas(ProviderName);
            return OwnerData;
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            Filas(ProviderName);
            return Row;
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            Filas(ProviderName);
            Params = CommandText;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            ValidaSesion();
            pDataOUT = pDataIN;
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor()
        {
            ValidaSesion();
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            ValidaSesion();
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            ValidaSesion();
            pDataOUT = pArrPrograma;
        }

        public int GenerarRMT(object[] pDataIN)
        {
            ValidaSesion();
            return pDataIN.Length;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            ValidaSesion();
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            pStError = "";
            return Generic(pDataIN, out pDataOUT);
        }

        public int Procesar(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            pStError = "";
            return Generic(pDataIn, out pDataOut);
        }

        public int Progreso(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            pStError = "";
            return Generic(pDataIn, out pDataOut);
        }
    }
}
