using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Text;

namespace MELVEZO
{
    /// <summary>
    /// Clase que controla la impresora fiscal por el puerto serial
    /// </summary>
    public class Tfhka
    {
        private const byte STX = 0x02;//Inicio de trama
        private const byte ETX = 0x03;//Fin de trama
        private const byte EOT = 0x04;//Fin de la transmisión de datos
        private const byte ENQ = 0x05;//Solicitud de estado
        private const byte ACK = 0x06;//Comando aceptado
        private const int Espera = 3000;//Milisegundos que se espera la respuesta de la impresora
        /// <summary>
        /// Index 0 is empty so that codes 1 to 6 index their own text; codes past the end get ""
        /// from Descripcion.
        /// </summary>
        private static readonly String[] DescripcionEstado = { "", "En modo prueba y en espera", "En modo prueba y emisión de documentos fiscales", "En modo prueba y emisión de documentos no fiscales", "En modo fiscal y en espera", "En modo fiscal y emisión de documentos fiscales", "En modo fiscal y emisión de documentos no fiscales" };//Descripción de cada código de estado
        private static readonly String[] DescripcionError = { "No hay error", "Comando inválido", "Comando no permitido en el estado actual" };//Descripción de cada código de error
        private SerialPort puerto;//Puerto serial de la impresora
        /// <summary>
        /// Null until getPrinterStatus runs.
        /// </summary>
        private PrinterStatus StatusErrorPrinter;//Último estado leído de la impresora
        /// <summary>
        /// Propiedad de solo lectura que proporciona el último estado leído de la impresora
        /// </summary>
        public PrinterStatus StatusErrorPrinter1
        {
            get
            {
                return this.StatusErrorPrinter;
            }
        }
        /// <summary>
        /// Constructor de la clase Tfhka
        /// </summary>
        public Tfhka()
        {
            // Creates an unopened port so CloseFpctrl can test IsOpen before any OpenFpctrl.
            this.puerto = new SerialPort();
        }
        /// <summary>
        /// Cierra el puerto que estuviera abierto, abre el puerto serial y verifica que la impresora responda
        /// </summary>
        /// <param name="port">Nombre del puerto serial</param>
        /// <returns>Verdadero si el puerto abrió y la impresora responde</returns>
        public bool OpenFpctrl(string port)
        {
            // Closes the old port before replacing it; otherwise it would stay open and keep
            // holding the device.
            this.CloseFpctrl();
            try
            {
                // Uses 9600 baud, even parity, 8 data bits and one stop bit. The timeouts make
                // ReadByte throw TimeoutException instead of blocking, and callers catch it as "no
                // answer".
                this.puerto = new SerialPort(port, 9600, Parity.Even, 8, StopBits.One);
                this.puerto.ReadTimeout = Espera;
                this.puerto.WriteTimeout = Espera;
                this.puerto.Open();
            }
            catch (Exception)
            {
                return false;
            }
            return this.CheckFprinter();
        }
        /// <summary>
        /// Cierra el puerto serial
        /// </summary>
        public void CloseFpctrl()
        {
            if (this.puerto.IsOpen)
            {
                this.puerto.Close();
            }
        }
        /// <summary>
        /// Verifica que la impresora responda a una solicitud de estado
        /// </summary>
        /// <returns>Verdadero si la impresora responde</returns>
        public bool CheckFprinter()
        {
            return this.LeerEstado() != null;
        }
        /// <summary>
        /// Solicita el estado y el error de la impresora y los guarda en StatusErrorPrinter1
        /// </summary>
        public void getPrinterStatus()
        {
            byte[] estado = this.LeerEstado();
            if (estado == null)
            {
                this.StatusErrorPrinter = new PrinterStatus(0, 0, false, "", "");
                // Stores a status flagged as not answering before throwing, so StatusErrorPrinter1
                // reflects the failure.
                throw new PrinterExeption("La impresora no responde", this.StatusErrorPrinter);
            }
            this.StatusErrorPrinter = new PrinterStatus(estado[0], estado[1], true, Descripcion(DescripcionEstado, estado[0]), Descripcion(DescripcionError, estado[1]));
        }
        /// <summary>
        /// Envía un comando a la impresora
        /// </summary>
        /// <param name="cmd">Texto del comando</param>
        /// <returns>Verdadero si la impresora aceptó el comando</returns>
        public bool SendCmd(string cmd)
        {
            try
            {
                this.EnviarTrama(cmd);
                // Any reply byte other than ACK counts as a rejection, and so does a timeout or a
                // write error.
                return this.puerto.ReadByte() == ACK;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Envía un comando de subida de datos y escribe cada trama recibida como una línea del archivo
        /// </summary>
        /// <param name="cmd">Texto del comando de subida</param>
        /// <param name="file">Ruta del archivo donde se escriben las tramas</param>
        /// <returns>Verdadero si la impresora envió sus tramas y el fin de la transmisión</returns>
        public bool UploadReportCmd(string cmd, string file)
        {
            List<String> tramas = new List<String>();
            try
            {
                this.EnviarTrama(cmd);
                int inicio = this.puerto.ReadByte();
                // Every data frame is acknowledged with ACK and the upload must end with EOT. Any
                // other byte, a bad LRC or a timeout returns false and writes nothing.
                while (inicio == STX)
                {
                    byte[] texto = this.LeerTexto();
                    if (texto == null)
                    {
                        return false;
                    }
                    tramas.Add(Encoding.ASCII.GetString(texto));
                    this.puerto.Write(new byte[] { ACK }, 0, 1);
                    inicio = this.puerto.ReadByte();
                }
                if (inicio != EOT)
                {
                    return false;
                }
                // Written only after the whole transmission arrived; an existing file is
                // overwritten.
                File.WriteAllLines(file, tramas);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Envía como comandos las líneas no vacías de un archivo hasta la primera que la impresora rechace
        /// </summary>
        /// <param name="file">Ruta del archivo de comandos</param>
        /// <returns>Cantidad de comandos aceptados</returns>
        public int SendFileCmd(string file)
        {
            int aceptados = 0;
            // Empty lines are skipped and not counted. Lines after the first rejected one are
            // never sent. Errors reading the file are not caught here.
            foreach (String linea in File.ReadAllLines(file))
            {
                if (linea.Length == 0)
                {
                    continue;
                }
                if (!this.SendCmd(linea))
                {
                    break;
                }
                aceptados++;
            }
            return aceptados;
        }
        /// <summary>
        /// Solicita el estado a la impresora; la trama tiene largo fijo porque los códigos van como bytes
        /// </summary>
        /// <returns>Los códigos de estado y error, o null si la impresora no responde</returns>
        private byte[] LeerEstado()
        {
            try
            {
                // Drops stale bytes so a leftover byte is not taken as the start of the reply.
                this.puerto.DiscardInBuffer();
                this.puerto.Write(new byte[] { ENQ }, 0, 1);
                // The reply is STX, status, error, ETX and LRC. The LRC covers positions 1 to 3,
                // so status 4 and error 0 give 4 ^ 0 ^ 3 = 7.
                byte[] trama = new byte[5];
                for (int i = 0; i < trama.Length; i++)
                {
                    trama[i] = (byte)this.puerto.ReadByte();
                }
                if (trama[0] != STX || trama[3] != ETX || trama[4] != Lrc(trama, 1, 3))
                {
                    return null;
                }
                return new byte[] { trama[1], trama[2] };
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Envía el texto en una trama STX texto ETX LRC
        /// </summary>
        /// <param name="texto">Texto de la trama</param>
        private void EnviarTrama(string texto)
        {
            // The frame is three bytes longer than the text. Characters outside ASCII are encoded
            // as '?'.
            byte[] trama = new byte[texto.Length + 3];
            trama[0] = STX;
            Encoding.ASCII.GetBytes(texto, 0, texto.Length, trama, 1);
            trama[texto.Length + 1] = ETX;
            // The LRC covers the text and ETX but not STX, so "D" gives 0x44 ^ 0x03 = 0x47.
            trama[texto.Length + 2] = Lrc(trama, 1, texto.Length + 1);
            // Discarding before the write ensures the next byte read answers this frame only.
            this.puerto.DiscardInBuffer();
            this.puerto.Write(trama, 0, trama.Length);
        }
        /// <summary>
        /// Lee el texto de una trama de datos cuyo STX ya se leyó, hasta ETX, y verifica su LRC
        /// </summary>
        /// <returns>El texto, o null si el LRC no corresponde</returns>
        private byte[] LeerTexto()
        {
            List<byte> trama = new List<byte>();
            int dato = this.puerto.ReadByte();
            // There is no length limit, so a frame without ETX ends only by the read timeout,
            // whose exception reaches the caller.
            while (dato != ETX)
            {
                trama.Add((byte)dato);
                dato = this.puerto.ReadByte();
            }
            // ETX is added so the LRC covers it as in EnviarTrama, and it is removed again from
            // the returned text.
            trama.Add(ETX);
            if (this.puerto.ReadByte() != Lrc(trama.ToArray(), 0, trama.Count))
            {
                return null;
            }
            return trama.GetRange(0, trama.Count - 1).ToArray();
        }
        /// <summary>
        /// Calcula el LRC, el XOR de los bytes indicados
        /// </summary>
        /// <param name="datos">Bytes de la trama</param>
        /// <param name="inicio">Posición del primer byte</param>
        /// <param name="cantidad">Cantidad de bytes</param>
        /// <returns>LRC</returns>
        private static byte Lrc(byte[] datos, int inicio, int cantidad)
        {
            byte lrc = 0;
            // A count of 0 gives 0.
            for (int i = inicio; i < inicio + cantidad; i++)
            {
                lrc ^= datos[i];
            }
            return lrc;
        }
        /// <summary>
        /// Busca la descripción de un código en su tabla
        /// </summary>
        /// <param name="tabla">Descripciones por código</param>
        /// <param name="codigo">Código</param>
        /// <returns>Descripción, o vacío si el código no está en la tabla</returns>
        private static String Descripcion(String[] tabla, int codigo)
        {
            return codigo < tabla.Length ? tabla[codigo] : "";
        }
    }
}
