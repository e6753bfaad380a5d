/*
 * Wraps a Tfhka printer controller from MELVEZO and turns typed arguments into fixed-width command
 * strings sent through SendCmd, UploadReportCmd or SendFileCmd. Callers open the port with
 * Abrir_Puerto before sending commands and call Cerrar_Puerto when done. Most command methods
 * return 1 or 0 from the send result. On success they zero the shared static iError and iStatus;
 * on failure they call EstadoImpresora, which refreshes both codes from the printer. Some methods
 * ignore the send result or query status unconditionally and return iError instead.
 * StatusErrorNuevo formats those last stored codes as hex.
 */
using System;
using System.Windows.Forms;
using MELVEZO;

namespace ImpFisBix2
{
    /// <summary>
    /// Each method builds its command by concatenating a literal prefix with zero-padded numbers
    /// (ToString("Dn")) and right-padded text; PadRight never truncates, so text longer than its
    /// width is sent at full length and shifts nothing else but the total command length.
    /// </summary>
    public class ImpFiscal
    {
        /// <summary>
        /// Static, so the last error code is shared by every ImpFiscal instance, not kept per
        /// printer connection.
        /// </summary>
        public static int iError;
        /// <summary>
        /// Static like iError; both are written together, either zeroed on a successful send or
        /// copied from the printer by EstadoImpresora.
        /// </summary>
        public static int iStatus;
        /// <summary>
        /// Toggle used only inside Completar to alternate where the next padding space goes;
        /// Completar resets it to 0 on every call.
        /// </summary>
        public int cambio;
        Tfhka tf = null;
        public ImpFiscal()
        {
            tf = new Tfhka();
        }
        public int EstadoImpresora()
        {
            // Blocks the calling thread for 3 seconds before every status query, so each failed
            // command and each method that always queries status costs at least that long.
            System.Threading.Thread.Sleep(3000);
            tf.getPrinterStatus();
            // The codes are read from StatusErrorPrinter1 after getPrinterStatus has run, so they
            // reflect this query.
            iStatus = tf.StatusErrorPrinter1.PrinterStatusCode;
            iError = tf.StatusErrorPrinter1.PrinterErrorCode;
            // Returns the same value just stored in iError.
            return tf.StatusErrorPrinter1.PrinterErrorCode;
        }

        public int Func_Prueba(Int32 b, Int32 a)
        {
            // Plain int addition; in the default unchecked context a sum beyond Int32 range wraps
            // around instead of throwing.
            return a + b;
        }

        public void Cerrar_Puerto()
        {
            tf.CloseFpctrl();
        }

        public bool Abrir_Puerto(string Puerto)
        {

            // A failed open still calls CloseFpctrl before returning false, so the controller is
            // not left half-open.
            if (tf.OpenFpctrl(Puerto))
            {
                return true;
            }
            else
            {
                Cerrar_Puerto();
                return false;
            }
        }

        public bool Comando(string comando)
        {
            return tf.SendCmd(comando);
        }

        public bool datosCliente(int numeroLinea, string datoCliente)
        {
            datoCliente = "i" + numeroLinea.ToString("D02") + datoCliente.PadRight(40);

            return tf.SendCmd(datoCliente);
        }

        public int Producto_Vender(int TipoTasa, int Precio, int cantidad, string Nombre)
        {
            // The first character is the code point 32 plus TipoTasa, e.g. TipoTasa 1 gives
            // character 33 '!'; then price as 10 digits and quantity as 8, e.g. 1500 and 2 give
            // "0000001500" and "00000002", then the name padded to 40.
            string comando = Convert.ToChar(32 + TipoTasa) + Precio.ToString("D10") + cantidad.ToString("D8") + Nombre.PadRight(40);

            bool flag = tf.SendCmd(comando);
            if (flag)
            {
                iError = 0;
                iStatus = 0;
                return 1;
            }
            else
            {
                EstadoImpresora();
                return 0;
            }
        }

        public int Pago_Total(int TipoPago)
        {
            // Payment type becomes two digits, e.g. 5 gives "105".
            string comando = "1" + TipoPago.ToString("D2");

            bool flag = tf.SendCmd(comando);
            if (flag)
            {
                iError = 0;
                iStatus = 0;
                return 1;
            }
            else
            {
                EstadoImpresora();
                return 0;
            }
        }

        public int Pago_Parcial(int TipoPago, int MontoPago)
        {
            // Same type field as Pago_Total followed by the amount as 12 digits, e.g. type 1 and
            // 2500 give "201000000002500".
            string comando = "2" + TipoPago.ToString("D2") + MontoPago.ToString("D12");

            bool flag = tf.SendCmd(comando);
            if (flag)
            {
                iError = 0;
                iStatus = 0;
                return 1;
            }
            else
            {
                EstadoImpresora();
                return 0;
            }
        }

        public bool Checkqueo_impresora()
        {
            return tf.CheckFprinter();
        }

        public int Subir_Datos(string Dato1, string Dato2)
        {
            // Sends both strings through UploadReportCmd instead of SendCmd, but reports success
            // and failure the same way as the other commands.
            bool flag = tf.UploadReportCmd(Dato1, Dato2);
            if (flag)
            {
                iError = 0;
                iStatus = 0;
                return 1;
            }
            else
            {
                EstadoImpresora();
                return 0;
            }
        }
        
        public int Producto_Descuento(int Porsentaje)
        {
            // Percentage is four digits after "p-", e.g. 1000 gives "p-1000"; Producto_Recargo
            // builds the same shape with "p+".
            string comando = "p-" + Porsentaje.ToString("D4");

            bool flag = tf.SendCmd(comando);
            if (flag)
            {
                iError = 0;
                iStatus = 0;
                return 1;
            }
            else
            {
                EstadoImpresora();
                return 0;
            }
        }

        public int Producto_Recargo(int Porsentaje)
        {
            string comando = "p+" + Porsentaje.ToString("D4");

            bool flag = tf.SendCmd(comando);
            if (flag)
            {
                iError = 0;
                iStatus = 0;
                return 1;
            }
            else
            {
                EstadoImpresora();
                return 0;
            }
        }

        public int SubTotal(int iModo)
        {
            // The command is only the mode number as at least one digit, e.g. 3 gives "3"; values
            // of 10 or more produce longer commands.
            string comando = iModo.ToString("D1");

            bool flag = tf.SendCmd(comando);
            if (flag)
            {
                iError = 0;
                iStatus = 0;
                return 1;
            }
            else
            {
                EstadoImpresora();
                return 0;
            }
        }

        public int Producto_Mensaje(string Mensaje)
        {
            string comando = "@" + Mensaje.PadRight(30);

            // The send result is discarded: iError and iStatus are zeroed and 0 is returned
            // whether the command went through or not.
            tf.SendCmd(comando);
            iError = 0;
            iStatus = 0;
            return iError;
        }

        public int Encabezados_Mensaje(int MenS, string RazonSocial)
        {
            // Header line number as two digits then 40 padded characters, e.g. 1 gives "PH01"
            // followed by the text.
            string comando = "PH" + MenS.ToString("D2") + RazonSocial.PadRight(40);

            bool flag = tf.SendCmd(comando);
            if (flag)
            {
                iError = 0;
                iStatus = 0;
                return 1;
            }
            else
            {
                EstadoImpresora();
                return 0;
            }
        }

        public int Configurar_RIF(string Rif)
        {
            string comando = "PA" + Rif.PadRight(11);

            bool flag = tf.SendCmd(comando);
            if (flag)
            {
                iError = 0;
                iStatus = 0;
                return 1;
            }
            else
            {
                EstadoImpresora();
                return 0;
            }
        }

        public int Envia_RIF()
        {
            string comando = "Pa";

            bool flag = tf.SendCmd(comando);
            if (flag)
            {
                iError = 0;
                iStatus = 0;
                return 1;
            }
            else
            {
                EstadoImpresora();
                return 0;
            }
        }

        public int Configurar_Serial(string Serial)
        {
            string comando = "PB" + Serial.PadRight(10);

            bool flag = tf.SendCmd(comando);
            if (flag)
            {
                iError = 0;
                iStatus = 0;
                return 1;
            }
            else
            {
                EstadoImpresora();
                return 0;
            }
        }

        public int Enviar_Serial()
        {

            string comando = "Pb";

            bool flag = tf.SendCmd(comando);
            if (flag)
            {
                iError = 0;
                iStatus = 0;
                return 1;
            }
            else
            {
                EstadoImpresora();
                return 0;
            }
        }

        public int Modo_Fiscal()
        {
            string comando = "PMFS";

            bool flag = tf.SendCmd(comando);
            if (flag)
            {
                iError = 0;
                iStatus = 0;
                return 1;
            }
            else
            {
                EstadoImpresora();
                return 0;
            }
        }

        public int Devolucion_Venta(int TipoTasa, int Precio, int cantidad, string sNombre)
        {
            // Unlike Producto_Vender, the rate type is written as a digit after "d" rather than as
            // an offset character, e.g. TipoTasa 2 gives "d2".
            string comando = "d" + TipoTasa.ToString("D1") + Precio.ToString("D10") + cantidad.ToString("D8") + sNombre.PadRight(40);

            bool flag = tf.SendCmd(comando);
            if (flag)
            {
                iError = 0;
                iStatus = 0;
                return 1;
            }
            else
            {
                EstadoImpresora();
                return 0;
            }
        }

        public int Tasas_Tipo(string TipoA, string TasaA, string TipoB, string TasaB, string TipoC, string TasaC)
        {
            // Three type and rate pairs, each 1 plus 4 characters when the inputs fit, giving a
            // 17-character command at minimum.
            string comando = "PT" + TipoA.PadRight(1) + TasaA.PadRight(4) + TipoB.PadRight(1) + TasaB.PadRight(4) + TipoC.PadRight(1) + TasaC.PadRight(4);
            bool flag = tf.SendCmd(comando);
            if (flag)
            {
                iError = 0;
                iStatus = 0;
                return 1;
            }
            else
            {
                EstadoImpresora();
                return 0;
            }
        }

        public int Rejistra_Tasas()
        {
            string comando = "Pt";
            // Ignores the send result and returns 0 after zeroing both codes, the same pattern as
            // Producto_Mensaje and Pcajeros.
            tf.SendCmd(comando);
            iError = 0;
            iStatus = 0;
            return iError;
        }

        public int Medios_Pagos(int iMedio, string sNombres)
        {
            string comando = "PE" + iMedio.ToString("D2") + sNombres.PadRight(14);

            bool flag = tf.SendCmd(comando);
            if (flag)
            {
                iError = 0;
                iStatus = 0;
                return 1;
            }
            else
            {
                EstadoImpresora();
                return 0;
            }
        }

        public int Pcajeros(int iClk, int iCodigoSecreto, string sNombre)
        {
            // Cashier number as two digits, secret code as five, name padded to 16; the send
            // result is discarded and 0 is returned.
            string comando = "PC" + iClk.ToString("D2") + iCodigoSecreto.ToString("D5") + sNombre.PadRight(16);

            tf.SendCmd(comando);
            iError = 0;
            iStatus = 0;
            return iError;
        }

        public int Phora(string sHora)
        {
            string comando = "PF" + sHora.PadRight(6);

            bool flag = tf.SendCmd(comando);
            if (flag)
            {
                iError = 0;
                iStatus = 0;
                return 1;
            }
            else
            {
                EstadoImpresora();
                return 0;
            }
        }

        public int Pfecha(string sFecha)
        {
            string comando = "PG" + sFecha.PadRight(6);

            bool flag = tf.SendCmd(comando);
            if (flag)
            {
                iError = 0;
                iStatus = 0;
                return 1;
            }
            else
            {
                EstadoImpresora();
                return 0;
            }
        }

        public int Pbanderas(string iBandera, string iValorBandera)
        {
            string comando = "PJ" + iBandera.PadRight(2) + iValorBandera.PadRight(2);

            bool flag = tf.SendCmd(comando);
            if (flag)
            {
                iError = 0;
                iStatus = 0;
                return 1;
            }
            else
            {
                EstadoImpresora();
                return 0;
            }
        }

        public int Valor_Programacion()
        {
            string comando = "D";

            // Sends "D" then always queries status, so the return is the printer's error code
            // rather than 1 or 0; Valores_Programados sends the same command but returns 1 or 0.
            tf.SendCmd(comando);
            EstadoImpresora();
            return iError;
        }

        public int Reportes_Cierres(int Tipo, string Modo)
        {
            // Modo is appended unpadded, so its length is whatever the caller passes.
            string comando = "I" + Tipo.ToString("D1") + Modo;

            tf.SendCmd(comando);
            EstadoImpresora();
            return iError;
        }

        public int ReporteZ_Fechas(string sModo, string sFechaInicio, string sFechaFin)
        {
            string comando = "I2" + sModo.PadRight(1) + sFechaInicio.PadRight(6) + sFechaFin.PadRight(6);

            tf.SendCmd(comando);
            EstadoImpresora();
            return iError;
        }

        public int Reporte_NumZ(string sModo, string iZInicio, string iZFin)
        {
            // Each number is prefixed with "00" and padded to four, e.g. "1234" becomes "001234";
            // shorter inputs get trailing spaces after that prefix.
            string comando = "I3" + sModo.PadRight(1) + "00" + iZInicio.PadRight(4) + "00" + iZFin.PadRight(4);

            tf.SendCmd(comando);
            EstadoImpresora();
            return iError;
        }

        public int Documento_NOfiscal(int iPR, int iMedio, int iMonto)
        {
            // Status is queried even on success, so iError and iStatus always hold the printer's
            // codes after this call, while the return is still 1 or 0 from the send.
            string comando = "9" + iPR.ToString("D1") + iMedio.ToString("D2") + iMonto.ToString("D12");

            bool flag = tf.SendCmd(comando);
            EstadoImpresora();

            if (flag)
                return 1;
            else
                return 0;
        }

        public int Fin_DocNoFiscal()
        {
            string comando = "t";

            tf.SendCmd(comando);
            EstadoImpresora();
            return iError;
        }

        public int Aperture_Gaveta()
        {
            string comando = "0";

            // Like Documento_NOfiscal, refreshes status unconditionally and returns 1 or 0 from
            // the send result.
            bool flag = tf.SendCmd(comando);
            EstadoImpresora();

            if (flag)
                return 1;
            else
                return 0;
        }

        public int Modo_entrenamiento(int sModo)
        {
            // Mode is one digit after "T"; the printer's error code is returned, not the send
            // result.
            string comando = "T" + sModo.ToString("D1");

            tf.SendCmd(comando);
            EstadoImpresora();
            return iError;
        }

        public int Valores_Programados()
        {
            string comando = "D";

            bool flag = tf.SendCmd(comando);

            if (flag)
                return 1;
            else
            {
                EstadoImpresora();
                return 0;
            }
        }

        public int Display(string Mensaje, string Tipo)
        {
            // Only the exact string "PI" selects centered padding; any other Tipo gets
            // left-justified padding. Both paths prefix Tipo, send the text, then send "b" and
            // return the refreshed iError.
            if (Tipo == "PI")
            {
                Mensaje = Completar(Mensaje, "Si");
                Mensaje = Tipo + Mensaje;
                tf.SendCmd(Mensaje);
                tf.SendCmd("b");
            }
            else
            {
                Mensaje = Completar(Mensaje, "No");
                Mensaje = Tipo + Mensaje;
                tf.SendCmd(Mensaje);
                tf.SendCmd("b");
            }
            EstadoImpresora();
            return iError;
        }

        public string Completar(string cadena, string Centrado)
        {
            string sEspacios = "";
            cambio = 0;

            // Strings of 20 characters or more are returned unchanged; shorter ones are padded to
            // exactly 20.
            if (cadena.Length < 20)
            {
                int espacios = 20 - cadena.Length;

                if (Centrado == "Si")
                {
                    // Spaces alternate left then right starting on the left, e.g. "ABC" needs 17
                    // spaces: 9 go on the left and 8 on the right.
                    for (int c = 0; c < espacios; c++)
                    {
                        if (cambio == 0)
                        {
                            cadena = " " + cadena;
                            cambio = 1;
                        }
                        else
                        {
                            cadena = cadena + " ";
                            cambio = 0;
                        }
                    }
                }

                // Any Centrado other than "Si" or "No" returns a short string unpadded.
                if (Centrado == "No")
                {
                    for (int c = 0; c < espacios; c++)
                        sEspacios += " ";
                    cadena = cadena + sEspacios;
                }
                return cadena;
            }
            else
                return cadena;
        }

        public int Producto_Vender1()
        {
            string comando = "7";

            bool flag = tf.SendCmd(comando);
            if (flag)
            {
                iError = 0;
                iStatus = 0;
                return 1;
            }
            else
            {
                EstadoImpresora();
                return 0;
            }
        }

        public int Logo(string mensaje)
        {
            bool flag = tf.SendCmd(mensaje);
            if (flag)
            {
                iError = 0;
                iStatus = 0;
                return 1;
            }
            else
            {
                EstadoImpresora();
                return 0;
            }
        }

        public int enviarArchivo(string rutaArchivoEnviar)
        {
            // Returns SendFileCmd's integer result directly without touching iError or iStatus.
            return tf.SendFileCmd(rutaArchivoEnviar);
        }

        public string StatusErrorNuevo()
        {
            // Formats each code as at least two lowercase hex digits, status first, e.g. iStatus 4
            // and iError 0 give "0400"; a negative code makes Convert.ToUInt32 throw
            // OverflowException.
            string _Error = string.Format("{0:x2}", Convert.ToUInt32(iError));
            string _Status = string.Format("{0:x2}", Convert.ToUInt32(iStatus));
            return _Status + _Error;
        }

        public bool Chequear_Impresora()
        {
            // Same call as Checkqueo_impresora.
            return tf.CheckFprinter();
        }

        public int Activacion_Tipo_Hoja()
        {
            // Single-letter command with the usual 1 or 0 result and status refresh on failure.
            string comando = "A";

            bool flag = tf.SendCmd(comando);
            if (flag)
            {
                iError = 0;
                iStatus = 0;
                return 1;
            }
            else
            {
                EstadoImpresora();
                return 0;
            }
        }
    }
}
