using System;

namespace MELVEZO
{
    /// <summary>
    /// Clase que encapsula en forma hexadecimal los 147 bytes de la memoria RAM (memoria volatil)
    /// </summary>
    public class S3PrinterData
    {
        private int typeTax1;//Tipo de impuesto 1
        private double tax1;//Tasa de impuesto 1
        private int typeTax2;//Tipo de impuesto 2
        private double tax2;//Tasa de impuesto 2
        private int typeTax3;//Tipo de impuesto 3
        private double tax3;//Tasa de impuesto 3
        /// <summary>
        /// Holds 20 entries for a 57-character frame, 50 for a 117-character one, and none for
        /// other lengths; null if the frame was null or shorter than 57.
        /// </summary>
        private int[] systemFlags0to19;//Banderas del sistema
        /// <summary>
        /// Método que captura el campo Tipo de impuesto 1
        /// </summary>
        /// <returns>Tipo de impuesto 1</returns>
        public int getTypeTax1()
        {
            return this.typeTax1;
        }
        /// <summary>
        /// Método que captura el campo Tasa de impuesto 1
        /// </summary>
        /// <returns>Tasa de impuesto 1</returns>
        public double getTax1()
        {
            return this.tax1;
        }
        /// <summary>
        /// Método que captura el campo Tipo de impuesto 2
        /// </summary>
        /// <returns>Tipo de impuesto 2</returns>
        public int getTypeTax2()
        {
            return this.typeTax2;
        }
        /// <summary>
        /// Método que captura el campo Tasa de impuesto 2
        /// </summary>
        /// <returns>Tasa de impuesto 2</returns>
        public double getTax2()
        {
            return this.tax2;
        }
        /// <summary>
        /// Método que captura el campo Tipo de impuesto 3
        /// </summary>
        /// <returns>Tipo de impuesto 3</returns>
        public int getTypeTax3()
        {
            return this.typeTax3;
        }
        /// <summary>
        /// Método que captura el campo Tasa de impuesto 3
        /// </summary>
        /// <returns>Tasa de impuesto 3</returns>
        public double getTax3()
        {
            return this.tax3;
        }
        /// <summary>
        /// Método que captura Banderas del sistema
        /// </summary>
        /// <returns>Arreglo de Banderas del sistema de la 1 a la 19</returns>
        public int[] getSystemFlags0to19()
        {
            // Returns the stored array itself, so changes made by the caller are seen by this
            // object.
            return this.systemFlags0to19;
        }
        /// <summary>
        /// Variable del campo Tipo de impuesto 1
        /// </summary>
        /// <param name="typeTax1">Tipo de impuesto 1</param>
        private void setTypeTax1(int typeTax1)
        {
            this.typeTax1 = typeTax1;
        }
        /// <summary>
        /// Variable del campo Tasa de impuesto 1
        /// </summary>
        /// <param name="tax1">Tasa de impuesto 1</param>
        private void setTax1(double tax1)
        {
            this.tax1 = tax1;
        }
        /// <summary>
        /// Variable del campo Tipo de impuesto 2
        /// </summary>
        /// <param name="typeTax2">Tipo de impuesto 2</param>
        private void setTypeTax2(int typeTax2)
        {
            this.typeTax2 = typeTax2;
        }
        /// <summary>
        /// Variable del campo Tasa de impuesto 2
        /// </summary>
        /// <param name="tax2">Tasa de impuesto 2</param>
        private void setTax2(double tax2)
        {
            this.tax2 = tax2;
        }
        /// <summary>
        /// Variable del campo Tipo de impuesto 3
        /// </summary>
        /// <param name="typeTax3">Tipo de impuesto 3</param>
        private void setTypeTax3(int typeTax3)
        {
            this.typeTax3 = typeTax3;
        }
        /// <summary>
        /// Variable del campo Tasa de impuesto 3
        /// </summary>
        /// <param name="tax3">Tasa de impuesto 3</param>
        private void setTax3(double tax3)
        {
            this.tax3 = tax3;
        }
        /// <summary>
        /// Variable del campo Banderas del sistema
        /// </summary>
        /// <param name="systemFlags0to19">Banderas del sistema del 1 al 19</param>
        private void setSystemFlags0to19(int[] systemFlags0to19)
        {
            this.systemFlags0to19 = systemFlags0to19;
        }
        /// <summary>
        /// Constructor de la clase S3PrinterData
        /// </summary>
        /// <param name="trama">Datos de fábrica de la impresora</param>
        public S3PrinterData(String trama)
        {
            // Frames shorter than 57 characters leave every field at 0 or null.
            if (trama != null && trama.Length >= 57)
            {
                // Each tax is a one-digit type followed by a rate of 2 integer and 2 decimal
                // digits, so "0750" gives 7.5.
                this.setTypeTax1(int.Parse(trama.Substring(2, 1)));
                this.setTax1(double.Parse(trama.Substring(3, 2)) + (double.Parse(trama.Substring(5, 2))) / 100);
                this.setTypeTax2(int.Parse(trama.Substring(7, 1)));
                this.setTax2(double.Parse(trama.Substring(8, 2)) + (double.Parse(trama.Substring(10, 2))) / 100);
                this.setTypeTax3(int.Parse(trama.Substring(12, 1)));
                this.setTax3(double.Parse(trama.Substring(13, 2)) + (double.Parse(trama.Substring(15, 2))) / 100);
                int RealLength = 0;
                int i = 0,
                    j = 0;
                // Only lengths 57 and 117 give flags; any other length of 57 or more gives an
                // empty array, not null.
                if (trama.Length == 57)
                {
                    RealLength = 20;
                }
                else if (trama.Length == 117)
                {
                    RealLength = 50;
                }
                int[] systemFlags0to19 = new int[RealLength];
                // Flags start at character 17 with two digits each, so 20 flags end at character
                // 56 and 50 flags end at character 116, which matches the two frame lengths.
                i = 17;
                for (j = 0; j < RealLength; j++)
                {
                    // Each flag is read as two decimal digits, so "12" gives 12; a non-digit
                    // throws FormatException.
                    systemFlags0to19[j] = int.Parse(trama.Substring(i, 2));
                    i = i + 2;
                }
                this.setSystemFlags0to19(systemFlags0to19);
            }
        }
    }
}
