using System;
using System.IO;
using ImpFisBix2;
using MELVEZO;

namespace Venta
{
    /// <summary>
    /// Ejemplo: una venta de un punto de venta en la impresora fiscal
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Abre el puerto indicado, vende dos productos, cobra y muestra lo que la impresora guardó
        /// </summary>
        /// <param name="args">Puerto serial de la impresora</param>
        /// <returns>0 si la venta se hizo, 1 si el puerto no abrió</returns>
        public static int Main(string[] args)
        {
            ImpFiscal impresora = new ImpFiscal();
            if (args.Length != 1 || !impresora.Abrir_Puerto(args[0]))
            {
                Console.WriteLine("No se pudo abrir el puerto de la impresora: Venta.exe PUERTO");
                return 1;
            }
            impresora.datosCliente(1, "Cliente: Juan Perez");
            impresora.Producto_Vender(1, 1500, 2000, "Cafe 500 g");
            impresora.Producto_Vender(1, 250, 1000, "Azucar 1 kg");
            impresora.Pago_Total(1);
            Console.WriteLine("Estado y error: " + impresora.StatusErrorNuevo());
            impresora.Subir_Datos("S1", "S1");
            S1PrinterData s1 = new S1PrinterData(File.ReadAllLines("S1")[0]);
            Console.WriteLine("Ventas del día: " + s1.getTotalDailySales().ToString("0.00"));
            Console.WriteLine("Última factura: " + s1.getLastInvoiceNumber());
            impresora.Cerrar_Puerto();
            return 0;
        }
    }
}
