using System;

namespace MELVEZO
{
    /// <summary>
    /// Clase que encapsula el buffer RAM en forma lineal de 96 bytes
    /// </summary>
    public class ReportData
    {
        /// <summary>
        /// Parses a string of at least 176 characters holding fixed-position decimal digits. A null
        /// or shorter string leaves every field at its default: 0 for numbers and DateTime.MinValue
        /// for dates.
        /// </summary>
        private int numberOfLastZReport;//N° del último reporte de cierre
        private System.DateTime ZReportDate;//Fecha del reporte Z
        private int numberOfLastInvoice;//N° de la última factura fiscal
        private System.DateTime lastInvoiceDate;//Fecha de la última factura fiscal
        private Double freeSalesTax;//Ventas exentas
        private Double generalRate1Sale;//Ventas tasa p1
        private Double generalRate1Tax;//Impuestos tasa p1
        private Double reducedRate2Sale;//Ventas tasa p2
        private Double reducedRate2Tax;//Impuesto tasa p2
        private Double additionalRate3Sal;//Ventas tasa p3
        private Double additionalRate3Tax;//Impuestos tasa p3
        private Double freeTaxDevolution;//Devoluciones exentas
        private Double generalRateDevolution;//Devoluciones tasa p1
        private Double generalRateTaxDevolution;//Iva de devoluciones tasa p1
        private Double reducedRateDevolution;//Devoluciones tasa p2
        private Double reducedRateTaxDevolution;//Iva devoluciones tasa p2
        private Double additionalRateDevolution;//Devoluciones tasa p3
        private Double additionalRateTaxDevolution;//Iva devoluciones tasa p3
        private int numberOfLastCreditNote;//N° de la última nota de crédito
        /// <summary>
        /// Variable de solo lectura que proporciona el número del último Reporte Z
        /// </summary>
        public int NumberOfLastZReport
        {
            get
            {
                return this.numberOfLastZReport;
            }
        }
        /// <summary>
        /// Variable de solo lectura que proporciona la Fecha del último Reporte Z
        /// </summary>
        public DateTime ZReportDate1
        {
            get
            {
                return this.ZReportDate;
            }
        }
        /// <summary>
        /// Variable de solo lectura que proporciona el N° de la última factura fiscal
        /// </summary>
        public int NumberOfLastInvoice
        {
            get
            {
                return this.numberOfLastInvoice;
            }
        }
        /// <summary>
        /// Variable de solo lectura que proporciona la Fecha de la última factura fiscal
        /// </summary>
        public DateTime LastInvoiceDate
        {
            get
            {
                return this.lastInvoiceDate;
            }
        }
        /// <summary>
        /// Variable de solo lectura que proporciona las ventas exentas
        /// </summary>
        public Double FreeSalesTax
        {
            get
            {
                return this.freeSalesTax;
            }
        }
        /// <summary>
        /// Variable de solo lectura que proporciona las Ventas tasa P1
        /// </summary>
        public Double GeneralRate1Sale
        {
            get
            {
                return this.generalRate1Sale;
            }
        }
        /// <summary>
        /// Variable de solo lectura que proporciona los impuestos de la tasa p1
        /// </summary>
        public Double GeneralRate1Tax
        {
            get
            {
                return this.generalRate1Tax;
            }
        }
        /// <summary>
        /// Variable de solo lectura que proporciona las Ventas tasa p2
        /// </summary>
        public Double ReducedRate2Sale
        {
            get
            {
                return this.reducedRate2Sale;
            }
        }
        /// <summary>
        /// Variable de solo lectura que proporciona impuesto de la tasa p2
        /// </summary>
        public Double ReducedRate2Tax
        {
            get
            {
                return this.reducedRate2Tax;
            }
        }
        /// <summary>
        /// Variable de solo lectura que proporciona las ventas de la tasa p3
        /// </summary>
        public Double AdditionalRate3Sal
        {
            get
            {
                return this.additionalRate3Sal;
            }
        }
        /// <summary>
        /// Variable de solo lectura que proporciona los impuesto de la tasa p3
        /// </summary>
        public Double AdditionalRate3Tax
        {
            get
            {
                return this.additionalRate3Tax;
            }
        }
        /// <summary>
        /// Variable de solo lectura que proporciona las devoluciones exentas
        /// </summary>
        public Double FreeTaxDevolution
        {
            get
            {
                return this.freeTaxDevolution;
            }
        }
        /// <summary>
        /// Variable de solo lectura que proporciona las devoluciones tasa p1
        /// </summary>
        public Double GeneralRateDevolution
        {
            get
            {
                return this.generalRateDevolution;
            }
        }
        /// <summary>
        /// Variable de solo lectura que proporciona el Iva de devoluciones tasa p1
        /// </summary>
        public Double GeneralRateTaxDevolution
        {
            get
            {
                return this.generalRateTaxDevolution;
            }
        }
        /// <summary>
        /// Variable de solo lectura que proporciona las devoluciones de la tasa p2
        /// </summary>
        public Double ReducedRateDevolution
        {
            get
            {
                return this.reducedRateDevolution;
            }
        }
        /// <summary>
        /// Variable de solo lectura que proporciona las Iva de devoluciones tasa p2
        /// </summary>
        public Double ReducedRateTaxDevolution
        {
            get
            {
                return this.reducedRateTaxDevolution;
            }
        }
        /// <summary>
        /// Variable de solo lectura que proporciona las Devoluciones tasa p3
        /// </summary>
        public Double AdditionalRateDevolution
        {
            get
            {
                return this.additionalRateDevolution;
            }
        }
        /// <summary>
        /// Variable de solo lectura que proporciona los Iva de devolución tasa p3
        /// </summary>
        public Double AdditionalRateTaxDevolution
        {
            get
            {
                return this.additionalRateTaxDevolution;
            }
        }
        /// <summary>
        /// Variable de solo lectura que proporciona el número de la última nota de crédito
        /// </summary>
        public int NumberOfLastCreditNote
        {
            get
            {
                return this.numberOfLastCreditNote;
            }
        }
        /// <summary>
        /// Constructor de la clase ReportData
        /// </summary>
        /// <param name="trama">Datos de fábrica de la impresora</param>
        public ReportData(String trama)
        {
            // int.Parse, double.Parse and the DateTime constructors throw on non-digits or
            // impossible dates. Nothing is caught here, so the exception leaves the constructor.
            if (trama != null)
                if (trama.Length >= 176)
                {

                    // Layout: 0-3 is the last Z number and 4-9 its date as YYMMDD. 10-17 is the
                    // last invoice and 18-27 its date and time as YYMMDDhhmm. 28-167 holds
                    // fourteen amounts, and 168-175 the last credit note.
                    numberOfLastZReport = int.Parse(trama.Substring(0, 4));
                    // The two-digit year is added to 2000, so 00 to 99 maps to 2000 to 2099.
                    int an = (int.Parse(trama.Substring(4, 2))) + 2000;
                    int mes = int.Parse(trama.Substring(6, 2));
                    int dia = int.Parse(trama.Substring(8, 2));
                    // An all-zero date cannot build a DateTime, so it is replaced by year 1,
                    // January 1, the date of DateTime.MinValue. Any other impossible value, such
                    // as month 13, still throws.
                    if (mes == 0 && dia == 0 && an == 2000)
                    {
                        mes = 1; dia = 1; an = 1;
                    }
                    ZReportDate = new DateTime(an, mes, dia);
                    numberOfLastInvoice = int.Parse(trama.Substring(10, 8));
                    an = (int.Parse(trama.Substring(18, 2))) + 2000;
                    mes = int.Parse(trama.Substring(20, 2));
                    dia = int.Parse(trama.Substring(22, 2));
                    int hor = int.Parse(trama.Substring(24, 2));
                    int min = int.Parse(trama.Substring(26, 2));
                    // The same zero-date substitution applies to the invoice date, and the hour
                    // and minute read above are still used.
                    if (mes == 0 && dia == 0 && an == 2000)
                    {
                        mes = 1; dia = 1; an = 1;
                    }

                    // Seconds are not in the string and are always 0.
                    lastInvoiceDate = new DateTime(an, mes, dia, hor, min, 0);
                    // Each amount is eight integer digits followed by two decimal digits, so
                    // "00001234" then "56" gives 1234.56. The ten-character fields sit back to
                    // back from offset 28. The sum is a double, so values like 0.1 are not held
                    // exactly.
                    this.freeSalesTax = (double.Parse(trama.Substring(28, 8)) + (double.Parse(trama.Substring(36, 2)) / 100));
                    this.generalRate1Sale = (double.Parse(trama.Substring(38, 8)) + (double.Parse(trama.Substring(46, 2)) / 100));
                    this.generalRate1Tax = (double.Parse(trama.Substring(48, 8)) + (double.Parse(trama.Substring(56, 2)) / 100));
                    this.reducedRate2Sale = (double.Parse(trama.Substring(58, 8)) + (double.Parse(trama.Substring(66, 2)) / 100));
                    this.reducedRate2Tax = (double.Parse(trama.Substring(68, 8)) + (double.Parse(trama.Substring(76, 2)) / 100));
                    this.additionalRate3Sal = (double.Parse(trama.Substring(78, 8)) + (double.Parse(trama.Substring(86, 2)) / 100));
                    this.additionalRate3Tax = (double.Parse(trama.Substring(88, 8)) + (double.Parse(trama.Substring(96, 2)) / 100));
                    this.freeTaxDevolution = (double.Parse(trama.Substring(98, 8)) + (double.Parse(trama.Substring(106, 2)) / 100));
                    this.generalRateDevolution = (double.Parse(trama.Substring(108, 8)) + (double.Parse(trama.Substring(116, 2)) / 100));
                    this.generalRateTaxDevolution = (double.Parse(trama.Substring(118, 8)) + (double.Parse(trama.Substring(126, 2)) / 100));
                    this.reducedRateDevolution = (double.Parse(trama.Substring(128, 8)) + (double.Parse(trama.Substring(136, 2)) / 100));
                    this.reducedRateTaxDevolution = (double.Parse(trama.Substring(138, 8)) + (double.Parse(trama.Substring(146, 2)) / 100));
                    this.additionalRateDevolution = (double.Parse(trama.Substring(148, 8)) + (double.Parse(trama.Substring(156, 2)) / 100));
                    this.additionalRateTaxDevolution = (double.Parse(trama.Substring(158, 8)) + (double.Parse(trama.Substring(166, 2)) / 100));
                    // This is the last field, ending at offset 175, which is why the length check
                    // requires 176.
                    numberOfLastCreditNote = int.Parse(trama.Substring(168, 8));
                }
        }
    }
}
