using System;

namespace MELVEZO
{
    /// <summary>
    /// Clase que encapsula en forma hexadecimal los 89 bytes de la memoria RAM ó memoria Volatil
    /// </summary>
    public class S1PrinterData
    {
        /// <summary>
        /// Parses a string of at least 88 characters holding fixed-position fields. A null or
        /// shorter string leaves numbers at 0, RIF and machine number null, and the date at
        /// DateTime.MinValue. The setters are private, so values come only from the constructor.
        /// </summary>
        private int cashierNumber;//Número de Cajero
        private double totalDailySales;//Ventas del día
        private int lastInvoiceNumber;//Número de ultima factura
        private int quantityOfInvoicesToday;//Cantidad de Facturas del día
        private int numberNonFiscalDocuments;//Número de ultimo documento no fiscal
        private int quantityNonFiscalDocuments;//Cantidad de documentos no fiscales
        private int dailyClosureCounter;//Cantida de reportes Z
        private int auditReportsCounter;//Cantidad de reportes de auditoria
        private String RIF;//Número de rif
        private String registeredMachineNumber;//Número de máquina registradora
        private System.DateTime currentPrinterDateTime;//Fecha y hora en que se ubica la impresora
        /// <summary>
        /// Método que captura la Variable Número de Cajero
        /// </summary>
        /// <returns>Número de Cajero</returns>
        public int getCashierNumber()
        {
            return this.cashierNumber;
        }
        /// <summary>
        /// Método que captura la Variable Ventas del día
        /// </summary>
        /// <returns>Ventas del día</returns>
        public double getTotalDailySales()
        {
            return this.totalDailySales;
        }
        /// <summary>
        /// Método que captura la Variable Número de última factura
        /// </summary>
        /// <returns>Número de Última factura</returns>
        public int getLastInvoiceNumber()
        {
            return this.lastInvoiceNumber;
        }
        /// <summary>
        /// Método que captura la Variable Cantidad de Facturas del día
        /// </summary>
        /// <returns>Cantidad de facturas del día</returns>
        public int getQuantityOfInvoicesToday()
        {
            return this.quantityOfInvoicesToday;
        }
        /// <summary>
        /// Método que captura la Variable Número del último documento no fiscal
        /// </summary>
        /// <returns>Número del último documento no fiscal</returns>
        public int getNumberNonFiscalDocuments()
        {
            return this.numberNonFiscalDocuments;
        }
        /// <summary>
        /// Método que captura la Variable Cantidad de documentos no fiscales
        /// </summary>
        /// <returns>Cantidad de documentos no fiscales</returns>
        public int getQuantityNonFiscalDocuments()
        {
            return this.quantityNonFiscalDocuments;
        }
        /// <summary>
        /// Método que captura la Variable Cantidad de reportes Z
        /// </summary>
        /// <returns>Cantidad de reportes Z</returns>
        public int getDailyClosureCounter()
        {
            return this.dailyClosureCounter;
        }
        /// <summary>
        /// Método que captura la Variable Cantidad de reportes de auditoria
        /// </summary>
        /// <returns>Cantidad de reportes de auditoria</returns>
        public int getAuditReportsCounter()
        {
            return this.auditReportsCounter;
        }
        /// <summary>
        /// Método que captura la Variable Número de RIF
        /// </summary>
        /// <returns>RIF</returns>
        public String getRIF()
        {
            return this.RIF;
        }
        /// <summary>
        /// Método que captura la Variable Número de Máquina registradora
        /// </summary>
        /// <returns>Número de máquina registradora</returns>
        public String getRegisteredMachineNumber()
        {
            return this.registeredMachineNumber;
        }
        /// <summary>
        /// Método que captura la Variable Fecha y hora en que se ubica la impresora
        /// </summary>
        /// <returns>Fecha y hora en que se ubica la impresora</returns>
        public System.DateTime getCurrentPrinterDateTime()
        {
            return this.currentPrinterDateTime;
        }
        /// <summary>
        /// Variable del campo Número de Cajero
        /// </summary>
        /// <param name="cashierNumber">Número de Cajero</param>
        private void setCashierNumber(int cashierNumber)
        {
            this.cashierNumber = cashierNumber;
        }
        /// <summary>
        /// Variable del campo Ventas del día
        /// </summary>
        /// <param name="totalDailySales">Ventas del día</param>
        private void setTotalDailySales(double totalDailySales)
        {
            this.totalDailySales = totalDailySales;
        }
        /// <summary>
        /// Variable del campo Número de última factura
        /// </summary>
        /// <param name="lastInvoiceNumber">Número de última factura</param>
        private void setLastInvoiceNumber(int lastInvoiceNumber)
        {
            this.lastInvoiceNumber = lastInvoiceNumber;
        }
        /// <summary>
        /// Variable del campo Cantidad de Facturas del día
        /// </summary>
        /// <param name="quantityOfInvoicesToday">Cantidad de Facturas del día</param>
        private void setQuantityOfInvoicesToday(int quantityOfInvoicesToday)
        {
            this.quantityOfInvoicesToday = quantityOfInvoicesToday;
        }
        /// <summary>
        /// Variable del campo Número del último documento no fiscal
        /// </summary>
        /// <param name="numberNonFiscalDocuments">Número del último documento no fiscal</param>
        private void setNumberNonFiscalDocuments(int numberNonFiscalDocuments)
        {
            this.numberNonFiscalDocuments = numberNonFiscalDocuments;
        }
        /// <summary>
        /// Variable del campo Cantidad de documentos no fiscales
        /// </summary>
        /// <param name="quantityNonFiscalDocuments">Cantidad de documentos no fiscales</param>
        private void setQuantityNonFiscalDocuments(int quantityNonFiscalDocuments)
        {
            this.quantityNonFiscalDocuments = quantityNonFiscalDocuments;
        }
        /// <summary>
        /// Método que captura la Variable Cantidad de reportes Z
        /// </summary>
        /// <param name="dailyClosureCounter">Cantidad de reportes Z</param>
        private void setDailyClosureCounter(int dailyClosureCounter)
        {
            this.dailyClosureCounter = dailyClosureCounter;
        }
        /// <summary>
        /// Variable del campo Cantidad de reportes de auditoria
        /// </summary>
        /// <param name="auditReportsCounter">Cantidad de reportes de auditoria</param>
        private void setAuditReportsCounter(int auditReportsCounter)
        {
            this.auditReportsCounter = auditReportsCounter;
        }
        /// <summary>
        /// Variable del campo Número de RIF
        /// </summary>
        /// <param name="RIF">RIF</param>
        private void setRIF(String RIF)
        {
            this.RIF = RIF;
        }
        /// <summary>
        /// Variable del campo Número de Máquina registradora
        /// </summary>
        /// <param name="registeredMachineNumber">Número de máquina registradora</param>
        private void setRegisteredMachineNumber(String registeredMachineNumber)
        {
            this.registeredMachineNumber = registeredMachineNumber;
        }
        /// <summary>
        /// Variable del campo Fecha y Hora en que se ubica la impresora
        /// </summary>
        /// <param name="currentPrinterDateTime">Fecha y hora actual en que se ubica la impresora</param>
        private void setCurrentPrinterDateTime(System.DateTime currentPrinterDateTime)
        {
            this.currentPrinterDateTime = currentPrinterDateTime;
        }
        /// <summary>
        /// Constructor de la clase S1PrinterData
        /// </summary>
        /// <param name="trama">Datos de fábrica de la Impresora</param>
        public S1PrinterData(String trama)
        {
            // Parsing throws FormatException on non-digits and ArgumentOutOfRangeException on an
            // impossible date; nothing is caught here.
            if (trama != null && trama.Length >= 88)
            {
                // Reading starts at offset 2, so the first two characters are never read.
                this.setCashierNumber(int.Parse(trama.Substring(2, 2)));
                // Fifteen integer digits then two decimal digits, so "000000000012345" then "67"
                // gives 12345.67.
                this.setTotalDailySales(double.Parse(trama.Substring(4, 15)) + (double.Parse(trama.Substring(19, 2)) / 100));
                this.setLastInvoiceNumber(int.Parse(trama.Substring(21, 8)));
                // Document counts take five digits and document numbers take eight.
                this.setQuantityOfInvoicesToday(int.Parse(trama.Substring(29, 5)));
                this.setNumberNonFiscalDocuments(int.Parse(trama.Substring(34, 8)));
                this.setQuantityNonFiscalDocuments(int.Parse(trama.Substring(42, 5)));
                this.setDailyClosureCounter(int.Parse(trama.Substring(47, 4)));
                this.setAuditReportsCounter(int.Parse(trama.Substring(51, 4)));
                // RIF (55-65) and machine number (66-75) are kept as raw text, including any
                // padding characters.
                this.setRIF(trama.Substring(55, 11));
                this.setRegisteredMachineNumber(trama.Substring(66, 10));
                // The clock block runs hhmmssDDMMYY, time first and day before month, unlike the
                // YYMMDD order in ReportData.
                String hor = trama.Substring(76, 2);
                String min = trama.Substring(78, 2);
                String seg = trama.Substring(80, 2);
                String dia = trama.Substring(82, 2);
                String mes = trama.Substring(84, 2);
                String an = trama.Substring(86, 2);
                // Unlike ReportData, an all-zero date is not replaced here, so it throws
                // ArgumentOutOfRangeException. The year follows the same rule of 2000 plus two
                // digits.
                this.setCurrentPrinterDateTime(new DateTime(int.Parse(an) + 2000, int.Parse(mes), int.Parse(dia),
                    int.Parse(hor), int.Parse(min), int.Parse(seg)));
            }
        }
    }
}
