/*
 * Runs ImpFiscal the way a point of sale would, over a LineaVirtual whose other end the simulated
 * Impresora serves. Each test checks return values and then what the stub reports back through an
 * S1 upload. State left by one call, such as an open document or the last error code, decides what
 * later calls in the same test get back. Several expected values come from the stub's own rules:
 * percentages apply to the last item only, and a Z report resets the day counters. Some tests also
 * call Tfhka directly on the same line to read the raw status codes.
 */
using System.IO;
using ImpFisBix2;
using MELVEZO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Pruebas de ImpFiscal como lo llama un punto de venta, contra la impresora simulada
    /// </summary>
    public class ImpFiscalTests
    {
        /// <summary>
        /// ImpFiscal con el puerto abierto en la línea
        /// </summary>
        private static ImpFiscal Abrir(LineaVirtual linea)
        {
            ImpFiscal impresora = new ImpFiscal();
            Assert.True(impresora.Abrir_Puerto(linea.Puerto));
            return impresora;
        }

        /// <summary>
        /// Sube S1 con Subir_Datos al archivo que se le indica y lo lee
        /// </summary>
        private static S1PrinterData SubirS1(ImpFiscal impresora)
        {
            // A random name in the temp directory keeps runs from sharing the file. The stub
            // answers S1 with a single frame followed by EOT, so only the first line is read.
            string archivo = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Assert.Equal(1, impresora.Subir_Datos("S1", archivo));
            S1PrinterData s1 = new S1PrinterData(File.ReadAllLines(archivo)[0]);
            File.Delete(archivo);
            return s1;
        }

        /// <summary>
        /// Checking the printer after Cerrar_Puerto must fail. A nonexistent device must make the
        /// open return false rather than throw.
        /// </summary>
        [Fact]
        public void Conexion_AbreVerificaYCierra()
        {
            using (LineaVirtual linea = new LineaVirtual())
            {
                ImpFiscal impresora = Abrir(linea);
                Assert.True(impresora.Checkqueo_impresora());
                Assert.True(impresora.Chequear_Impresora());
                impresora.Cerrar_Puerto();
                Assert.False(impresora.Chequear_Impresora());
            }
            Assert.False(new ImpFiscal().Abrir_Puerto("/dev/no-existe"));
            // OpenFpctrl is expected to fail twice on this line. Because it calls CloseFpctrl
            // before each new open, the second call must not leave the first port behind.
            using (LineaVirtual linea = new LineaVirtual(false))
            {
                // Counting the entries of /proc/self/fd before and after proves that the two
                // failed opens leave no file descriptors once CloseFpctrl runs. This check relies
                // on Linux.
                int abiertos = Directory.GetFileSystemEntries("/proc/self/fd").Length;
                Tfhka tf = new Tfhka();
                Assert.False(tf.OpenFpctrl(linea.Puerto));
                Assert.False(tf.OpenFpctrl(linea.Puerto));
                tf.CloseFpctrl();
                Assert.Equal(abiertos, Directory.GetFileSystemEntries("/proc/self/fd").Length);
            }
        }

        /// <summary>
        /// After one sale item, the stub has a fiscal document open in test mode, so its status is
        /// 1 + 0 + 1 = 2 with error 0. The rejected XYZ matches no row of the stub's command table,
        /// so it sets error 1 and leaves the document open.
        /// </summary>
        [Fact]
        public void Estado_TrasComandoAceptadoYRechazado_YSinImpresora()
        {
            using (LineaVirtual linea = new LineaVirtual())
            {
                ImpFiscal impresora = Abrir(linea);
                Assert.Equal(1, impresora.Producto_Vender(1, 100, 1000, "Pan"));
                Assert.Equal(0, impresora.EstadoImpresora());
                Assert.Equal(2, ImpFiscal.iStatus);
                Assert.Equal("0200", impresora.StatusErrorNuevo());
                Assert.False(impresora.Comando("XYZ"));
                Assert.Equal(1, impresora.EstadoImpresora());
                Assert.Equal("0201", impresora.StatusErrorNuevo());
                impresora.Cerrar_Puerto();

                // The stub keeps its state after Cerrar_Puerto, so Tfhka reopened on the same line
                // reads status 2 and error 1. It maps them to the descriptions stored at those
                // indexes.
                Tfhka tf = new Tfhka();
                Assert.True(tf.OpenFpctrl(linea.Puerto));
                tf.getPrinterStatus();
                Assert.True(tf.StatusErrorPrinter1.ErrorValidity1);
                Assert.Equal("En modo prueba y emisión de documentos fiscales", tf.StatusErrorPrinter1.PrinterStatusDescription);
                Assert.Equal("Comando inválido", tf.StatusErrorPrinter1.PrinterErrorDescription);
                tf.CloseFpctrl();
            }
            // With no port opened, the status query must throw. The exception carries a status
            // marked invalid, with code 0.
            PrinterExeption error = Assert.Throws<PrinterExeption>(() => new ImpFiscal().EstadoImpresora());
            Assert.False(error.StatusError1.ErrorValidity1);
            Assert.Equal(0, error.StatusError1.PrinterStatusCode);
        }

        /// <summary>
        /// The expected 25.50 follows the stub's arithmetic: 10.00 × 2 plus 5.00 × 1 make 25.00.
        /// The 10% discount and the 20% surcharge apply only to the last item's 5.00, giving −0.50
        /// and +1.00. The total payment closes the document, adds its total to the day's sales and
        /// advances both invoice counters.
        /// </summary>
        [Fact]
        public void Venta_CompletaQuedaEnS1_YPagoSinDocumentoEsRechazado()
        {
            using (LineaVirtual linea = new LineaVirtual())
            {
                ImpFiscal impresora = Abrir(linea);
                Assert.True(impresora.datosCliente(1, "Cliente: Ana Perez"));
                Assert.Equal(1, impresora.Producto_Vender(1, 1000, 2000, "Cafe"));
                Assert.Equal(1, impresora.Producto_Vender(0, 500, 1000, "Pan"));
                Assert.Equal(0, impresora.Producto_Mensaje("Gracias"));
                Assert.Equal(1, impresora.Producto_Descuento(1000));
                Assert.Equal(1, impresora.Producto_Recargo(2000));
                Assert.Equal(1, impresora.SubTotal(3));
                Assert.Equal(1, impresora.Pago_Parcial(1, 1000));
                Assert.Equal(1, impresora.Pago_Total(2));

                S1PrinterData s1 = SubirS1(impresora);
                Assert.Equal(25.50, s1.getTotalDailySales(), 2);
                Assert.Equal(1, s1.getQuantityOfInvoicesToday());
                Assert.Equal(1, s1.getLastInvoiceNumber());
                // The stub serves only S1 as an upload. S2 falls through to its command table and
                // is rejected as invalid, which must surface as 0 with iError 1.
                Assert.Equal(0, impresora.Subir_Datos("S2", "S2"));
                Assert.Equal(1, ImpFiscal.iError);

                // The invoice is already closed, so this payment finds no fiscal document and the
                // stub answers error 2.
                Assert.Equal(0, impresora.Pago_Total(1));
                Assert.Equal(2, ImpFiscal.iError);
                impresora.Cerrar_Puerto();
            }
        }

        /// <summary>
        /// The return command subtracts its own amount, so 10.00 − 4.00 leaves 6.00 as the day's
        /// sales.
        /// </summary>
        [Fact]
        public void Devolucion_RestaSuItemDelTotal()
        {
            using (LineaVirtual linea = new LineaVirtual())
            {
                ImpFiscal impresora = Abrir(linea);
                Assert.Equal(1, impresora.Producto_Vender(1, 1000, 1000, "Camisa"));
                Assert.Equal(1, impresora.Devolucion_Venta(1, 400, 1000, "Camisa"));
                Assert.Equal(1, impresora.Pago_Total(1));
                Assert.Equal(6.00, SubirS1(impresora).getTotalDailySales(), 2);
                impresora.Cerrar_Puerto();
            }
        }

        /// <summary>
        /// The stub stores the programmed RIF, machine number, cashier, time and date and sends
        /// them back in S1. Modo_Fiscal switches the stub to fiscal mode, so with no document open
        /// its status becomes 4 + (−1) + 1 = 4.
        /// </summary>
        [Fact]
        public void Programacion_QuedaEnS1_YModoFiscal()
        {
            using (LineaVirtual linea = new LineaVirtual())
            {
                ImpFiscal impresora = Abrir(linea);
                Assert.Equal(1, impresora.Encabezados_Mensaje(1, "Mi Tienda"));
                Assert.Equal(1, impresora.Configurar_RIF("J123456789"));
                Assert.Equal(1, impresora.Envia_RIF());
                Assert.Equal(1, impresora.Configurar_Serial("Z1B0000001"));
                Assert.Equal(1, impresora.Enviar_Serial());
                Assert.Equal(1, impresora.Tasas_Tipo("1", "1600", "1", "0800", "1", "2200"));
                Assert.Equal(0, impresora.Rejistra_Tasas());
                Assert.Equal(1, impresora.Medios_Pagos(1, "Efectivo"));
                Assert.Equal(0, impresora.Pcajeros(5, 12345, "Ana"));
                Assert.Equal(1, impresora.Phora("134501"));
                Assert.Equal(1, impresora.Pfecha("241226"));
                Assert.Equal(1, impresora.Pbanderas("21", "00"));
                Assert.Equal(0, impresora.Modo_entrenamiento(0));
                Assert.Equal(1, impresora.Activacion_Tipo_Hoja());
                Assert.Equal(1, impresora.Modo_Fiscal());

                S1PrinterData s1 = SubirS1(impresora);
                // The stub accepts PA only at 13 characters, so the 10-character RIF arrives
                // padded to 11 and the trailing space comes back in S1.
                Assert.Equal("J123456789 ", s1.getRIF());
                Assert.Equal("Z1B0000001", s1.getRegisteredMachineNumber());
                Assert.Equal(5, s1.getCashierNumber());
                Assert.Equal(new System.DateTime(2026, 12, 24, 13, 45, 1), s1.getCurrentPrinterDateTime());
                Assert.Equal(0, impresora.EstadoImpresora());
                Assert.Equal(4, ImpFiscal.iStatus);
                impresora.Cerrar_Puerto();
            }
        }

        /// <summary>
        /// An X report is accepted in any state, but a Z report is refused with error 2 while a
        /// sale is open. After payment, the Z resets the day's sales and invoice count. The last
        /// invoice number stays 1 and the Z counter reaches 1.
        /// </summary>
        [Fact]
        public void Reportes_XZRechazadoConDocumentoZYPorFechasYNumeros()
        {
            using (LineaVirtual linea = new LineaVirtual())
            {
                ImpFiscal impresora = Abrir(linea);
                Assert.Equal(0, impresora.Reportes_Cierres(0, "X"));
                Assert.Equal(1, impresora.Producto_Vender(1, 500, 1000, "Pan"));
                Assert.Equal(2, impresora.Reportes_Cierres(0, "Z"));
                Assert.Equal(1, impresora.Pago_Total(1));
                Assert.Equal(0, impresora.Reportes_Cierres(0, "Z"));

                S1PrinterData s1 = SubirS1(impresora);
                Assert.Equal(0, s1.getTotalDailySales());
                Assert.Equal(0, s1.getQuantityOfInvoicesToday());
                Assert.Equal(1, s1.getLastInvoiceNumber());
                Assert.Equal(1, s1.getDailyClosureCounter());

                Assert.Equal(0, impresora.ReporteZ_Fechas("A", "011226", "101226"));
                Assert.Equal(0, impresora.Reporte_NumZ("A", "0001", "0001"));
                Assert.Equal(0, impresora.Valor_Programacion());
                Assert.Equal(1, impresora.Valores_Programados());
                impresora.Cerrar_Puerto();
            }
        }

        /// <summary>
        /// Opening a non-fiscal document and closing it with t raises both non-fiscal counters. A
        /// second close finds no document and is refused with error 2.
        /// </summary>
        [Fact]
        public void DocumentoNoFiscal_SeCuentaEnS1_YCerrarSinDocumentoEsRechazado()
        {
            using (LineaVirtual linea = new LineaVirtual())
            {
                ImpFiscal impresora = Abrir(linea);
                Assert.Equal(1, impresora.Documento_NOfiscal(1, 1, 10000));
                Assert.Equal(0, impresora.Fin_DocNoFiscal());

                S1PrinterData s1 = SubirS1(impresora);
                Assert.Equal(1, s1.getNumberNonFiscalDocuments());
                Assert.Equal(1, s1.getQuantityNonFiscalDocuments());

                Assert.Equal(2, impresora.Fin_DocNoFiscal());
                impresora.Cerrar_Puerto();
            }
        }

        [Fact]
        public void GavetaDisplayComandosYArchivo()
        {
            string archivo = Path.GetTempFileName();
            // The empty line is skipped, and sending stops at XYZ, which the stub rejects, so b is
            // never sent. That gives 2 accepted commands, the count enviarArchivo is expected to
            // return and the same count Tfhka.SendFileCmd would give.
            File.WriteAllLines(archivo, new[] { "D", "", "A", "XYZ", "b" });
            using (LineaVirtual linea = new LineaVirtual())
            {
                ImpFiscal impresora = Abrir(linea);
                Assert.Equal(1, impresora.Aperture_Gaveta());
                // Completar pads to 20 characters: Si centres the text, and No aligns it left.
                Assert.Equal("        Hola        ", impresora.Completar("Hola", "Si"));
                Assert.Equal("Hola                ", impresora.Completar("Hola", "No"));
                Assert.Equal(0, impresora.Display("Hola", "PI"));
                Assert.Equal(0, impresora.Display("Hola", "PJ"));
                Assert.Equal(1, impresora.Producto_Vender1());
                Assert.False(impresora.Comando("XYZ"));
                Assert.Equal(0, impresora.Logo("XYZ"));
                Assert.Equal(2, impresora.enviarArchivo(archivo));
                Assert.Equal(5, impresora.Func_Prueba(2, 3));
                impresora.Cerrar_Puerto();
            }
            File.Delete(archivo);
        }
    }
}
