/*
 * Declares the COM-visible contract that KBiVadve implements by forwarding each call over a
 * service channel and rethrowing failures as COMException.
 */
using System;
using System.Runtime.InteropServices;

namespace KBiVadveBD
{
    [ComVisible(true), Guid("A4C99267-61C6-4350-A738-6F7536F661A7")]
    public interface IKBiVadve
    {
        /// <summary>
        /// Keeps both values for reconnects and aborts any previous channel; call it first, since
        /// every other member uses that channel.
        /// </summary>
        void Set_Appserver(string pStServidor, string pStServicio);
        /// <summary>
        /// The input is kept and replayed on reconnect; a replayed result of 1 throws with its
        /// error text.
        /// </summary>
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        /// <summary>
        /// A DBNull input is sent as a one-element array holding an empty string.
        /// </summary>
        int Generic(object pDataIN, out object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
        /// <summary>
        /// On a connection failure or timeout, it returns 0 with the message in pStError instead of
        /// retrying.
        /// </summary>
        int Procesar(object pDataIn, out object pDataOut, out string pStError);
        int Progreso(object pDataIn, out object pDataOut, out string pStError);
    }
}
