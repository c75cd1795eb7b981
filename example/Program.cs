// Hace la parte del cliente de escritorio, que crea KBiVadveBD.KBiVadve por COM.
// Uso: Example.exe HOST:PUERTO SERVICIO USUARIO CLAVE
using KBiVadveBD;
using Midas;
using System;
using System.Runtime.InteropServices;

namespace Example
{
    /// <summary>
    /// Exit codes: 2 for a wrong argument count, 1 for a refused login or a COMException, and 0
    /// when every call succeeds.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.Error.WriteLine("uso: Example.exe HOST:PUERTO SERVICIO USUARIO CLAVE");
                return 2;
            }
            // One KBiVadve object serves two interfaces: IKBiVadve for the program calls and
            // IAppServer for the provider calls.
            var kbivadve = new KBiVadve();
            IKBiVadve servidor = kbivadve;
            IAppServer appServer = kbivadve;
            try
            {
                // Set_Appserver runs before ProgramLogin, and the provider calls run only after a
                // login that returned 0, because the app server faults on any call made before a
                // login.
                servidor.Set_Appserver(args[0], args[1]);
                object datosOut;
                string txtError;
                int resultado = servidor.ProgramLogin(new object[] { args[2], args[3] }, out datosOut, out txtError);
                Console.WriteLine("ProgramLogin: " + resultado + " " + txtError);
                if (resultado != 0)
                {
                    return 1;
                }
                int errores, registros;
                object ownerData = null;
                object parametros = DBNull.Value;
                // The two rows are appended to provider "clientes". On a fresh server, the read
                // below prints "AS_GetRecords: 2 filas: fila 1, fila 2". A second run against the
                // same server prints 4 rows, because the rows stay in server memory. A Count of 0
                // returns every row.
                appServer.AS_ApplyUpdates("clientes", new object[] { "fila 1", "fila 2" }, 0, out errores, ref ownerData);
                var filas = (object[])appServer.AS_GetRecords("clientes", 0, out registros, 0, null, ref parametros, ref ownerData);
                Console.WriteLine("AS_GetRecords: " + registros + " filas: " + string.Join(", ", filas));
                Console.WriteLine("BuscarFechaServidor: " + servidor.BuscarFechaServidor());
                return 0;
            }
            catch (COMException ex)
            {
                Console.WriteLine("COMException: " + ex.Message);
                return 1;
            }
            finally
            {
                // The object is disposed on every exit path, including the early return after a
                // refused login and a COMException.
                kbivadve.Dispose();
            }
        }
    }
}
