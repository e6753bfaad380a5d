using System;

namespace MELVEZO
{
    /// <summary>
    /// Clase que encapsula en forma hexadecimal los 40 bytes de la memoria del MICR
    /// </summary>
    public class S7PrinterData
    {
        private String MICR;//Número de Micr inicial
        /// <summary>
        /// Método de captura del campo MICR
        /// </summary>
        /// <returns>MICR</returns>
        public String getMICR()
        {
            return this.MICR;
        }
        /// <summary>
        /// Número de MICR
        /// </summary>
        /// <param name="MICR">Número de Micr</param>
        private void setMICR(String MICR)
        {
            this.MICR = MICR;
        }
        /// <summary>
        /// Constructor de la clase S7PrinterData
        /// </summary>
        /// <param name="trama">Datos de fábrica de la impresora</param>
        public S7PrinterData(String trama)
        {
            if (trama != null)
            {
                // Takes 38 characters from index 2, so the frame must be at least 40 long or
                // Substring throws; the value is kept as text.
                this.setMICR(trama.Substring(2, 38));
            }
        }
    }
}
