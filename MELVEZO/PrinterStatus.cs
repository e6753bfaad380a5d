using System;

namespace MELVEZO
{
    /// <summary>
    /// Estructura del estado de la impresora 
    /// </summary>
    public class PrinterStatus
    {
        private int printerStatusCode;//Código del status
        private String printerStatusDescription;//Descripción del status
        private int printerErrorCode;//Código del error si aplica
        private String printerErrorDescription;//Descripción del error de existir
        private bool ErrorValidity;//Validez del error en caso de existir
        /// <summary>
        /// Variable de solo lectura proporciona el código del estado de la impresora
        /// </summary>
        public int PrinterStatusCode
        {
            get
            {
                return this.printerStatusCode;
            }
        }
        /// <summary>
        /// Variable de solo lectura proporciona la descripción del estado de la impresora
        /// </summary>
        public String PrinterStatusDescription
        {
            get
            {
                return this.printerStatusDescription;
            }
        }
        /// <summary>
        /// Variable de solo lectura proporciona el Código del error si aplica
        /// </summary>
        public int PrinterErrorCode
        {
            get
            {
                return this.printerErrorCode;
            }
        }
        /// <summary>
        /// Variable de solo lectura que proporciona la descripción del error  si aplica
        /// </summary>
        public String PrinterErrorDescription
        {
            get
            {
                return this.printerErrorDescription;
            }
        }
        /// <summary>
        /// Variable de solo lectura que proporciona la validez del error en caso de existir
        /// </summary>
        public bool ErrorValidity1
        {
            get
            {
                return this.ErrorValidity;
            }
        }
        /// <summary>
        /// Constructor de la clase PrinterStatus
        /// </summary>
        /// <param name="status">Código del estado de la impresora</param>
        /// <param name="error">Código del error de la impresora</param>
        /// <param name="valid">Validez del error de la impresora</param>
        /// <param name="StatusDescrp">Descripción del estado de la impresora</param>
        /// <param name="ErrorDescrip">Descripción del error de la impresora en caso de existir</param>
        public PrinterStatus(int status, int error, bool valid, String StatusDescrp, String ErrorDescrip)
        {
            // Values are stored exactly as given, with no range or null checks, and never change
            // afterwards because every property is read-only.
            this.printerStatusCode = status;
            // The error code is kept whatever valid says, so PrinterErrorCode alone does not show
            // whether an error applies; that comes only from ErrorValidity1.
            this.printerErrorCode = error;
            this.ErrorValidity = valid;
            // Either description may be null, and the getters return it unchanged.
            this.printerStatusDescription = StatusDescrp;
            this.printerErrorDescription = ErrorDescrip;
        }
    }
}
