using System;

namespace MELVEZO
{
    /// <summary>
    /// Clase que encapsula el mensaje de error de la excepción generada por la impresora
    /// </summary>
    public class PrinterExeption:Exception
    {
        private PrinterStatus StatusError;//Variable que captura el estado de la impresora al momento de ocurrir al excepción
        /// <summary>
        /// Propiedad que proporciona el estado de la impresora cuando ocurre la excepción al sistema
        /// </summary>
        public PrinterStatus StatusError1
        {
            get
            {
                return this.StatusError;
            }
        }
        /// <summary>
        /// Constructor de la clase PrinterExeption
        /// </summary>
        /// <param name="Mensaje">Mensaje de la excepción</param>
        /// <param name="printerStaErr">Estado de la impresora</param>
        public PrinterExeption(String Mensaje, PrinterStatus printerStaErr)
            : base(Mensaje)
        {
            // The status is stored as passed, with no null check, and StatusError1 returns that
            // same reference; nothing else in the class ever changes it.
            this.StatusError = printerStaErr;
        }
    }
}
