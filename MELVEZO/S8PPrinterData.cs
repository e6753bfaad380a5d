using System;

namespace MELVEZO
{
    /// <summary>
    /// Clase que encapsula en forma hexadecimal los 320 bytes de la memoria del pie de ticket
    /// </summary>
    public class S8PPrinterData
    {
        private String PiedeTicket1; //Líneas personalizables de pie de ticket
        private String PiedeTicket2; //Líneas personalizables de pie de ticket
        private String PiedeTicket3; //Líneas personalizables de pie de ticket
        private String PiedeTicket4; //Líneas personalizables de pie de ticket
        private String PiedeTicket5; //Líneas personalizables de pie de ticket
        private String PiedeTicket6; //Líneas personalizables de pie de ticket
        private String PiedeTicket7; //Líneas personalizables de pie de ticket
        private String PiedeTicket8; //Líneas personalizables de pie de ticket
        /// <summary>
        /// Método de captura del campo PiedeTicket1
        /// </summary>
        /// <returns>Pie de Ticket1</returns>
        public String getPiedeTicket1()
        {
            return this.PiedeTicket1;
        }
        /// <summary>
        /// Pie de Ticket1
        /// </summary>
        /// <param name="PiedeTicket1">Pie de ticket en la línea 1</param>
        private void setPiedeTicket1(String PiedeTicket1)
        {
            this.PiedeTicket1 = PiedeTicket1;
        }
        /// <summary>
        /// Método de captura del campo PiedeTicket2
        /// </summary>
        /// <returns>Pie de Ticket2</returns>
        public String getPiedeTicket2()
        {
            return this.PiedeTicket2;
        }
        /// <summary>
        /// Pie de Ticket2
        /// </summary>
        /// <param name="PiedeTicket2">Pie de ticket en la línea 2</param>
        private void setPiedeTicket2(String PiedeTicket2)
        {
            this.PiedeTicket2 = PiedeTicket2;
        }
        /// <summary>
        /// Método de captura del campo PiedeTicket3
        /// </summary>
        /// <returns>Pie de Ticket3</returns>
        public String getPiedeTicket3()
        {
            return this.PiedeTicket3;
        }
        /// <summary>
        /// Pie de Ticket3
        /// </summary>
        /// <param name="PiedeTicket3">Pie de ticket en la línea 3</param>
        private void setPiedeTicket3(String PiedeTicket3)
        {
            this.PiedeTicket3 = PiedeTicket3;
        }
        /// <summary>
        /// Método de captura del campo PiedeTicket4
        /// </summary>
        /// <returns>Pie de Ticket4</returns>
        public String getPiedeTicket4()
        {
            return this.PiedeTicket4;
        }
        /// <summary>
        /// Pie de Ticket4
        /// </summary>
        /// <param name="PiedeTicket4">Pie de ticket en la línea 4</param>
        private void setPiedeTicket4(String PiedeTicket4)
        {
            this.PiedeTicket4 = PiedeTicket4;
        }
        /// <summary>
        /// Método de captura del campo PiedeTicket5
        /// </summary>
        /// <returns>Pie de Ticket5</returns>
        public String getPiedeTicket5()
        {
            return this.PiedeTicket5;
        }
        /// <summary>
        /// Pie de Ticket5
        /// </summary>
        /// <param name="PiedeTicket5">Pie de ticket en la línea 5</param>
        private void setPiedeTicket5(String PiedeTicket5)
        {
            this.PiedeTicket5 = PiedeTicket5;
        }
        /// <summary>
        /// Método de captura del campo PiedeTicket6
        /// </summary>
        /// <returns>Pie de Ticket6</returns>
        public String getPiedeTicket6()
        {
            return this.PiedeTicket6;
        }
        /// <summary>
        /// Pie de Ticket6
        /// </summary>
        /// <param name="PiedeTicket6">Pie de ticket en la línea 6</param>
        private void setPiedeTicket6(String PiedeTicket6)
        {
            this.PiedeTicket6 = PiedeTicket6;
        }
        /// <summary>
        /// Método de captura del campo PiedeTicket7
        /// </summary>
        /// <returns>Pie de Ticket7</returns>
        public String getPiedeTicket7()
        {
            return this.PiedeTicket7;
        }
        /// <summary>
        /// Pie de Ticket7
        /// </summary>
        /// <param name="PiedeTicket7">Pie de ticket en la línea 7</param>
        private void setPiedeTicket7(String PiedeTicket7)
        {
            this.PiedeTicket7 = PiedeTicket7;
        }
        /// <summary>
        /// Returns null when the frame given to the constructor was null.
        /// </summary>
        public String getPiedeTicket8()
        {
            return this.PiedeTicket8;
        }
        /// <summary>
        /// Pie de Ticket8
        /// </summary>
        /// <param name="PiedeTicket8">Pie de ticket en la línea 8</param>
        private void setPiedeTicket8(String PiedeTicket8)
        {
            this.PiedeTicket8 = PiedeTicket8;
        }
        /// <summary>
        /// Constructor de la clase S8PPrinterData
        /// </summary>
        /// <param name="trama">Datos de fábrica de la impresora</param>
        public S8PPrinterData(String trama)
        {
            // Only null is checked. The frame needs at least 322 characters (283 + 39), or
            // Substring throws ArgumentOutOfRangeException and no object is built.
            if (trama != null)
            {
                // Line k starts at 3 + 40 × (k − 1), so the first three characters are never read.
                this.setPiedeTicket1(trama.Substring(3, 40));
                this.setPiedeTicket2(trama.Substring(43, 40));
                this.setPiedeTicket3(trama.Substring(83, 40));
                this.setPiedeTicket4(trama.Substring(123, 40));
                this.setPiedeTicket5(trama.Substring(163, 40));
                this.setPiedeTicket6(trama.Substring(203, 40));
                this.setPiedeTicket7(trama.Substring(243, 40));
                // The eighth line takes only 39 characters, ending at index 321.
                this.setPiedeTicket8(trama.Substring(283, 39));
            }
        }
    }
}
