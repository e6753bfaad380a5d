/*
 * Tests the classes that read printer tramas by building each trama by hand as fixed-width text
 * and checking every accessor against the value packed into it. Amounts carry two implied
 * decimals, so "0000000125" is read as 1.25. Dates are plain digit groups, and a group of all
 * zeros becomes the first day of year one. A null or too-short trama must leave the fields at
 * their defaults instead of throwing.
 */
using System;
using System.Linq;
using MELVEZO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Pruebas de las clases que leen las tramas de la impresora, con tramas hechas a mano
    /// </summary>
    public class TramasTests
    {
        /// <summary>
        /// Números de dos dígitos desde 0, uno tras otro
        /// </summary>
        private static string Banderas(int cantidad)
        {
            // Builds a flag block of two-digit numbers, so Banderas(3) gives "000102" and the
            // values read back are 0, 1, 2.
            return string.Concat(Enumerable.Range(0, cantidad).Select(j => j.ToString("D2")));
        }

        [Fact]
        public void S1PrinterData_LeeContadoresRifMaquinaYFechaHora()
        {
            // The date group "241226" is read day first: day 24, month 12, year 26, at 13:45:01
            // from "134501".
            S1PrinterData s1 = new S1PrinterData("S1" + "05" + "00000000000123456" + "00000042" + "00007" + "00000009" + "00003"
                + "0012" + "0002" + "J12345678-9" + "Z1B0000001" + "134501" + "241226");

            Assert.Equal(5, s1.getCashierNumber());
            // The 17-digit amount "00000000000123456" becomes 1234.56, and the comparison is
            // checked to 2 decimal places.
            Assert.Equal(1234.56, s1.getTotalDailySales(), 2);
            Assert.Equal(42, s1.getLastInvoiceNumber());
            Assert.Equal(7, s1.getQuantityOfInvoicesToday());
            Assert.Equal(9, s1.getNumberNonFiscalDocuments());
            Assert.Equal(3, s1.getQuantityNonFiscalDocuments());
            Assert.Equal(12, s1.getDailyClosureCounter());
            Assert.Equal(2, s1.getAuditReportsCounter());
            Assert.Equal("J12345678-9", s1.getRIF());
            Assert.Equal("Z1B0000001", s1.getRegisteredMachineNumber());
            Assert.Equal(new DateTime(2026, 12, 24, 13, 45, 1), s1.getCurrentPrinterDateTime());
        }

        [Fact]
        public void TramasS2S4S5S6S7S8_LeenSusCampos()
        {
            // A one-character field comes before each amount, and the amount reads with two
            // decimals: "0000000000200" is 2.00.
            S2PrinterData s2 = new S2PrinterData("S2" + "0" + "0000000123456" + "0" + "0000000000200" + "0" + "ABCDEFGHIJKLMNOPQRS"
                + "0" + "0000000345678" + "0003" + "1");
            Assert.Equal(1234.56, s2.getSubTotalBases(), 2);
            Assert.Equal(2.0, s2.getSudTotalTax(), 2);
            Assert.Equal("ABCDEFGHIJKLMNOPQRS", s2.getDataDummy());
            Assert.Equal(3456.78, s2.getAmountPayable(), 2);
            Assert.Equal(3, s2.getNumberPaymentsMade());
            Assert.Equal(1, s2.getCondition());

            // Sixteen 10-digit amounts built as i*100+25, so the first is "0000000125" and reads
            // as 1.25, and the last reads as 16.25.
            S4PrinterData s4 = new S4PrinterData("S4" + string.Concat(Enumerable.Range(1, 16).Select(i => (i * 100 + 25).ToString("D10"))));
            Assert.Equal(Enumerable.Range(1, 16).Select(i => i + 0.25), s4.getListCumulaMountsMeansPayments());

            S5PrinterData s5 = new S5PrinterData("S5" + "J12345678-9" + "Z1B0000001" + "0003" + "0500" + "0250" + "000123");
            Assert.Equal("J12345678-9", s5.getRIF());
            Assert.Equal("Z1B0000001", s5.getRegisteredMachineNumber());
            Assert.Equal(3, s5.getNumberMemoryAudit());
            Assert.Equal(500, s5.getCapacityTotalMemoryAudit());
            Assert.Equal(250, s5.getDisponyCapacityMemoryAudit());
            Assert.Equal(123, s5.getNumberDocumentRegisters());

            S6PrinterData s6 = new S6PrinterData("S6" + "101");
            // S6 carries three single-character bits read in order, so "101" yields "1", "0", "1".
            Assert.Equal(new[] { "1", "0", "1" }, new[] { s6.getBit_Facturacion(), s6.getBit_Slip(), s6.getBit_Validacion() });

            Assert.Equal("MICR".PadRight(38, '7'), new S7PrinterData("S7" + "MICR".PadRight(38, '7')).getMICR());

            // The first three headers are padded to 40 characters and the last one to 39. The
            // assertion trims trailing spaces before comparing.
            S8EPrinterData s8e = new S8EPrinterData("S8E" + string.Concat(Enumerable.Range(1, 4).Select(i => ("Encabezado " + i).PadRight(i < 4 ? 40 : 39))));
            Assert.Equal(new[] { "Encabezado 1", "Encabezado 2", "Encabezado 3", "Encabezado 4" },
                new[] { s8e.getEncabezado1(), s8e.getEncabezado2(), s8e.getEncabezado3(), s8e.getEncabezado4() }.Select(l => l.TrimEnd()));

            S8PPrinterData s8p = new S8PPrinterData("S8P" + string.Concat(Enumerable.Range(1, 8).Select(i => ("Pie " + i).PadRight(i < 8 ? 40 : 39))));
            Assert.Equal(Enumerable.Range(1, 8).Select(i => "Pie " + i), new[] { s8p.getPiedeTicket1(), s8p.getPiedeTicket2(), s8p.getPiedeTicket3(),
                s8p.getPiedeTicket4(), s8p.getPiedeTicket5(), s8p.getPiedeTicket6(), s8p.getPiedeTicket7(), s8p.getPiedeTicket8() }.Select(l => l.TrimEnd()));
        }

        [Fact]
        public void S3PrinterData_LeeTasasYBanderasDeAmbosLargos()
        {
            // Each rate is a one-digit type followed by four digits with two decimals, so "2250"
            // is 22.5.
            string tasas = "S3" + "1" + "1600" + "2" + "0800" + "3" + "2250";
            S3PrinterData s3 = new S3PrinterData(tasas + Banderas(20));

            Assert.Equal(new[] { 1, 2, 3 }, new[] { s3.getTypeTax1(), s3.getTypeTax2(), s3.getTypeTax3() });
            Assert.Equal(new[] { 16.0, 8.0, 22.5 }, new[] { s3.getTax1(), s3.getTax2(), s3.getTax3() });
            Assert.Equal(Enumerable.Range(0, 20), s3.getSystemFlags0to19());
            // Even though the accessor is named for flags 0 to 19, a block of 50 flags comes back
            // whole, as 0 through 49.
            Assert.Equal(Enumerable.Range(0, 50), new S3PrinterData(tasas + Banderas(50)).getSystemFlags0to19());
        }

        [Fact]
        public void ReportData_LeeNumerosFechasYMontos_YLasFechasEnCeroSonElPrimerDia()
        {
            string montos = string.Concat(Enumerable.Range(1, 14).Select(k => (k * 101).ToString("D10")));
            // Unlike S1, report dates are read year first: "261224" is 2026-12-24, and "261223"
            // with "1530" is 2026-12-23 15:30.
            ReportData reporte = new ReportData("0012" + "261224" + "00000042" + "261223" + "1530" + montos + "00000007");

            Assert.Equal(12, reporte.NumberOfLastZReport);
            Assert.Equal(new DateTime(2026, 12, 24), reporte.ZReportDate1);
            Assert.Equal(42, reporte.NumberOfLastInvoice);
            Assert.Equal(new DateTime(2026, 12, 23, 15, 30, 0), reporte.LastInvoiceDate);
            // The fourteen amounts are k*101 read with two decimals, so the first is 1.01 and the
            // last is 14.14. Both sides are rounded to 2 places before comparing.
            Assert.Equal(Enumerable.Range(1, 14).Select(k => Math.Round(k * 1.01, 2)), new[] { reporte.FreeSalesTax, reporte.GeneralRate1Sale, reporte.GeneralRate1Tax,
                reporte.ReducedRate2Sale, reporte.ReducedRate2Tax, reporte.AdditionalRate3Sal, reporte.AdditionalRate3Tax, reporte.FreeTaxDevolution,
                reporte.GeneralRateDevolution, reporte.GeneralRateTaxDevolution, reporte.ReducedRateDevolution, reporte.ReducedRateTaxDevolution,
                reporte.AdditionalRateDevolution, reporte.AdditionalRateTaxDevolution }.Select(m => Math.Round(m, 2)));
            Assert.Equal(7, reporte.NumberOfLastCreditNote);

            // The 148 zeros cover the fourteen 10-digit amounts plus the 8-digit credit note
            // number.
            ReportData enCero = new ReportData("0000" + "000000" + "00000000" + "000000" + "0000" + new string('0', 148));
            // An all-zero date group yields new DateTime(1, 1, 1) rather than an error.
            Assert.Equal(new DateTime(1, 1, 1), enCero.ZReportDate1);
            Assert.Equal(new DateTime(1, 1, 1), enCero.LastInvoiceDate);
        }

        [Fact]
        public void TramaNulaOCorta_DejaLosCamposSinAsignar()
        {
            // Each constructor gets both a null trama and one too short for its layout. None may
            // throw, and each must leave its fields at null or zero.
            foreach (string trama in new string[] { null, "S1000" })
            {
                Assert.Null(new S1PrinterData(trama).getRIF());
                Assert.Null(new S2PrinterData(trama).getDataDummy());
                Assert.Null(new S3PrinterData(trama).getSystemFlags0to19());
                Assert.Null(new S4PrinterData(trama).getListCumulaMountsMeansPayments());
                Assert.Null(new S5PrinterData(trama).getRIF());
                Assert.Equal(0, new ReportData(trama).NumberOfLastZReport);
            }
        }
    }
}
