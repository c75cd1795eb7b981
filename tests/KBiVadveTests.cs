/*
 * Tests KBiVadve end to end against the in-memory app server. Each test instance opens a host on a
 * free loopback port, points a new KBiVadve at it, and tears both down in Dispose. Most tests log
 * in first, because the server faults on other calls before ProgramLogin. The tests check that
 * results and ref/out values travel back, that server faults arrive as COMException carrying their
 * text, and that after the host is reopened the client reconnects and repeats the login. Rows live
 * in a static dictionary on the server, so they outlive a reopened host and are shared across
 * tests.
 */
using AppServer;
using KBiVadveBD;
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceModel;
using Xunit;

namespace KBiVadveBD.Tests
{
    public class KBiVadveTests : IDisposable
    {
        private readonly int g_puerto;
        private ServiceHost g_host;
        private readonly KBiVadve g_kbivadve = new KBiVadve();

        public KBiVadveTests()
        {
            // Port 0 lets the system pick a free port. The listener is stopped so the host can
            // bind that port.
            var escucha = new TcpListener(IPAddress.Loopback, 0);
            escucha.Start();
            g_puerto = ((IPEndPoint)escucha.LocalEndpoint).Port;
            escucha.Stop();
            g_host = ServidorKBiVadve.Abrir(g_puerto, "KBiVadve");
            g_kbivadve.Set_Appserver("localhost:" + g_puerto, "KBiVadve");
        }

        public void Dispose()
        {
            g_kbivadve.Dispose();
            // Abort drops open sessions at once instead of waiting for them to close.
            g_host.Abort();
        }

        private int Login(string pClave, out object pDataOut, out string pTxtError)
        {
            return g_kbivadve.ProgramLogin(new object[] { "ana", pClave }, out pDataOut, out pTxtError);
        }

        private void Login()
        {
            object dataOut;
            string txtError;
            Assert.Equal(0, Login("secreto", out dataOut, out txtError));
        }

        /// <summary>
        /// A GUID name keeps each test's rows apart in the shared static dictionary. Writing the
        /// rows creates the provider, which the later provider calls need, since the server faults
        /// on an unknown provider.
        /// </summary>
        private string Proveedor(params object[] pFilas)
        {
            string proveedor = Guid.NewGuid().ToString();
            int errores;
            object ownerData = null;
            g_kbivadve.AS_ApplyUpdates(proveedor, pFilas, 0, out errores, ref ownerData);
            return proveedor;
        }

        /// <summary>
        /// The new host on the same port has fresh sessions with no user logged in, while the rows
        /// written earlier remain.
        /// </summary>
        private void ReabreHost()
        {
            g_host.Close();
            g_host = ServidorKBiVadve.Abrir(g_puerto, "KBiVadve");
        }

        [Fact]
        public void ProgramLogin_DevuelveElUsuarioOElMotivoDelRechazo()
        {
            object dataOut;
            string txtError;
            Assert.Equal(0, Login("secreto", out dataOut, out txtError));
            // The server echoes the user name back as the only element of dataOut.
            Assert.Equal(new object[] { "ana" }, dataOut);

            Assert.Equal(1, Login("", out dataOut, out txtError));
            Assert.Equal("Usuario o clave vacios", txtError);
        }

        [Fact]
        public void ApplyUpdatesYGetRecords_EscribenYLeenFilas()
        {
            Login();
            string proveedor = Guid.NewGuid().ToString();
            int errores = -1, registros;
            object ownerData = null, parametros = DBNull.Value;
            // The server returns null here, but the test expects DBNull.Value from KBiVadve.
            Assert.Equal(DBNull.Value, g_kbivadve.AS_ApplyUpdates(proveedor, new object[] { "a", 2 }, 0, out errores, ref ownerData));
            Assert.Equal(0, errores);

            Assert.Equal(new object[] { "a", 2 }, g_kbivadve.AS_GetRecords(proveedor, 0, out registros, 0, null, ref parametros, ref ownerData));
            Assert.Equal(2, registros);
            // The DBNull.Value passed in for parametros comes back as "".
            Assert.Equal("", parametros);
        }

        [Fact]
        public void PreguntasDeProveedor_DevuelvenLoQueResponde()
        {
            Login();
            string proveedor = Proveedor("a");
            object ownerData = "propio", parametros = "p";
            Assert.Contains(proveedor, (object[])g_kbivadve.AS_GetProviderNames());
            Assert.Equal("propio", g_kbivadve.AS_GetParams(proveedor, ref ownerData));
            Assert.Equal(new object[] { 7 }, g_kbivadve.AS_RowRequest(proveedor, new object[] { 7 }, 0, ref ownerData));
            // The server echoes Data, so a DBNull.Value sent in comes back as {""}.
            Assert.Equal(new object[] { "" }, g_kbivadve.AS_DataRequest(proveedor, DBNull.Value));
            g_kbivadve.AS_Execute(proveedor, "select 1", ref parametros, ref ownerData);
            Assert.Equal("select 1", parametros);
        }

        [Fact]
        public void LlamadasDelServidor_ReenvianEntradaYResultado()
        {
            Login();
            object dataOut;
            string error;
            var datos = new object[] { "x", 1 };
            // The DBNull.Value input reaches the server as a one-element array. Generic returns
            // its length, 1, and echoes {""}.
            Assert.Equal(1, g_kbivadve.Generic(DBNull.Value, out dataOut));
            Assert.Equal(new object[] { "" }, dataOut);
            Assert.InRange(g_kbivadve.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
            g_kbivadve.ActualizarSalidas("P01");
            g_kbivadve.BuscarPathProgramaArreglo(datos, "", "", "", out dataOut);
            Assert.Equal(datos, dataOut);
            Assert.Equal(2, g_kbivadve.GenerarRMT(datos));
            g_kbivadve.AsignaEmpresa(datos);
            // EjecutarSQL, Procesar and Progreso all go through Generic on the server, so each
            // returns 2 and echoes datos.
            Assert.Equal(2, g_kbivadve.EjecutarSQL(datos, out dataOut, out error));
            Assert.Equal(datos, dataOut);
            Assert.Equal(2, g_kbivadve.Procesar(datos, out dataOut, out error));
            Assert.Equal(datos, dataOut);
            Assert.Equal(2, g_kbivadve.Progreso(datos, out dataOut, out error));
            Assert.Equal(datos, dataOut);
        }

        [Fact]
        public void Dispose_CierraElCanal()
        {
            Login();
            g_kbivadve.Dispose();
            Assert.Throws<COMException>(() => g_kbivadve.BuscarFechaServidor());
        }

        [Fact]
        public void FallasDelServidor_LleganComoCOMExceptionConSuTexto()
        {
            // No login has happened yet, and the server's fault text names ProgramLogin.
            Assert.Contains("ProgramLogin", Assert.Throws<COMException>(() => g_kbivadve.ActualizarSalidas("P01")).Message);
            Assert.Contains("ProgramLogin", Assert.Throws<COMException>(() => g_kbivadve.AsignaEmpresa(new object[0])).Message);
            Login();
            object ownerData = null;
            // Provider "vacio" has no rows. The fault text "El proveedor vacio no tiene filas"
            // contains that name.
            Assert.Contains("vacio", Assert.Throws<COMException>(() => g_kbivadve.AS_GetParams("vacio", ref ownerData)).Message);
        }

        [Fact]
        public void CanalCaido_SeReconectaYRepiteElLogin()
        {
            Login();
            string proveedor = Proveedor("a");
            ReabreHost();
            int registros;
            object ownerData = null, parametros = DBNull.Value;
            // The new session has no user, so this call passes only if the client reconnects and
            // logs in again. Row "a" survived the restart in the static dictionary.
            Assert.Equal(new object[] { "a" }, g_kbivadve.AS_GetRecords(proveedor, 0, out registros, 0, "", ref parametros, ref ownerData));
        }

        [Fact]
        public void CanalCaido_LoginRepetidoRechazadoLanzaCOMException()
        {
            object dataOut;
            string txtError;
            // The return value of 1 from this rejected login is not checked.
            Login("", out dataOut, out txtError);
            ReabreHost();
            var datos = new object[] { "x" };
            // After the reopen, the repeated login with the empty password is rejected, and the
            // server's error text becomes the exact exception message.
            Assert.Equal("Usuario o clave vacios", Assert.Throws<COMException>(() => g_kbivadve.EjecutarSQL(datos, out dataOut, out txtError)).Message);
        }
    }
}
