using System;

namespace MELVEZO
{
    /// <summary>
    /// Clase que encapsula en forma hexadecimal los 40 bytes de la memoria fiscal
    /// </summary>
    public class S5PrinterData
    {
        /// <summary>
        /// All fields are written only by the constructor through private setters, so the object
        /// does not change after construction.
        /// </summary>
        private String RIF;//Número de rif inicial
        private String registeredMachineNumber;//Número de máquina registradora
        private int numberMemoryAudit;//Número de memorias de auditoria disponibles
        private double capacityTotalMemoryAudit;//Capacidad total de memoria de auditoria
        private double disponyCapacityMemoryAudit;//Capacidad disponible de memoria de auditoria
        private int numberDocumentRegisters;//Número de documentos emitidos
        /// <summary>
        /// Método que captura el campo RIF
        /// </summary>
        /// <returns>RIF</returns>
        public String getRIF()
        {
            return this.RIF;
        }
        /// <summary>
        /// Método que captura el campo Número de máquina registradora
        /// </summary>
        /// <returns>Registro de máquina</returns>
        public String getRegisteredMachineNumber()
        {
            return this.registeredMachineNumber;
        }
        /// <summary>
        /// Método que captura el campo Número de memorias de auditoría disponibles
        /// </summary>
        /// <returns>Número de memorias de auditoria</returns>
        public int getNumberMemoryAudit()
        {
            return this.numberMemoryAudit;
        }
        /// <summary>
        /// Método que captura el campo Capacidad total de memoria de auditoria
        /// </summary>
        /// <returns>Capacidad total de memoria de auditoria</returns>
        public double getCapacityTotalMemoryAudit()
        {
            return this.capacityTotalMemoryAudit;
        }
        /// <summary>
        /// Método que captura el campo Capacidad disponible de memoria de auditoria
        /// </summary>
        /// <returns>Capacidad disponible de memoria de auditoria</returns>
        public double getDisponyCapacityMemoryAudit()
        {
            return this.disponyCapacityMemoryAudit;
        }
        /// <summary>
        /// Método que captura el campo Número de documentos emitidos
        /// </summary>
        /// <returns>Número de documentos emitidos</returns>
        public int getNumberDocumentRegisters()
        {
            return this.numberDocumentRegisters;
        }
        /// <summary>
        /// Variable del campo RIF
        /// </summary>
        /// <param name="RIF">RIF</param>
        private void setRIF(String RIF)
        {
            this.RIF = RIF;
        }
        /// <summary>
        /// Variable del campo de Registro de máquina
        /// </summary>
        /// <param name="registeredMachineNumber">Registro de máquina</param>
        private void setRegisteredMachineNumber(String registeredMachineNumber)
        {
            this.registeredMachineNumber = registeredMachineNumber;
        }
        /// <summary>
        /// Variable del campo de Número de memorias de auditoría disponibles
        /// </summary>
        /// <param name="numberMemoryAudit">Número de memorias de auditoria</param>
        private void setNumberMemoryAudit(int numberMemoryAudit)
        {
            this.numberMemoryAudit = numberMemoryAudit;
        }
        /// <summary>
        /// Variable del campo de Capacidad total de memoria de auditoria
        /// </summary>
        /// <param name="capacityTotalMemoryAudit">Capacidad total de memoria de auditoria</param>
        private void setCapacityTotalMemoryAudit(double capacityTotalMemoryAudit)
        {
            this.capacityTotalMemoryAudit = capacityTotalMemoryAudit;
        }
        /// <summary>
        /// Variable del campo de Capacidad disponible de memoria de auditoria
        /// </summary>
        /// <param name="disponyCapacityMemoryAudit">Capacidad disponible de memoria de auditoria</param>
        private void setDisponyCapacityMemoryAudit(double disponyCapacityMemoryAudit)
        {
            this.disponyCapacityMemoryAudit = disponyCapacityMemoryAudit;
        }
        /// <summary>
        /// Variable del campo de Número de documentos emitidos
        /// </summary>
        /// <param name="numberDocumentRegisters">Número de documentos emitidos</param>
        private void setNumberDocumentRegisters(int numberDocumentRegisters)
        {
            this.numberDocumentRegisters = numberDocumentRegisters;
        }
        /// <summary>
        /// Constructor de la clase S5PrinterData
        /// </summary>
        /// <param name="trama">Datos de fábrica de la Impresora</param>
        public S5PrinterData(String trama)
        {
            // Input that is null or not exactly 41 characters long is ignored without error: the
            // strings stay null and the numbers stay zero.
            if (trama != null && trama.Length == 41)
            {
                // The first two characters are skipped. Fields are contiguous: 2+11=13, 13+10=23,
                // then 4, 4, 4 and 6 characters, so the last field ends at index 40 and the whole
                // frame is used.
                this.setRIF(trama.Substring(2, 11));
                this.setRegisteredMachineNumber(trama.Substring(13, 10));
                // A non-numeric field makes int.Parse or double.Parse throw, so the constructor
                // fails rather than returning a partly filled object.
                this.setNumberMemoryAudit(int.Parse(trama.Substring(23, 4)));
                // double.Parse uses the current culture; four digits such as "0512" give 512, and
                // a fraction appears only if the field itself holds a separator.
                this.setCapacityTotalMemoryAudit(double.Parse(trama.Substring(27, 4)));
                this.setDisponyCapacityMemoryAudit(double.Parse(trama.Substring(31, 4)));
                // Six digits give a count from 0 to 999999, well within int range.
                this.setNumberDocumentRegisters(int.Parse(trama.Substring(35, 6)));
            }
        }
    }
}
