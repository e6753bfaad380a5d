// Stand-in for the fiscal printer: no part of the library. It serves ../shared/printer-protocol.md
// on its end of the virtual serial line, keeps the state that page names, and prints each exchange.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ImpresoraFiscal
{
    /// <summary>
    /// Impresora fiscal simulada sobre un extremo de la línea serial virtual
    /// </summary>
    public class Impresora
    {
        private const int STX = 0x02;//Inicio de trama
        private const int ETX = 0x03;//Fin de trama
        private const int EOT = 0x04;//Fin de la transmisión de datos
        private const int ENQ = 0x05;//Solicitud de estado
        private const int ACK = 0x06;//Comando aceptado
        private const int NAK = 0x15;//Comando rechazado
        private Stream entrada;//Extremo de la línea serial de la impresora, para leer
        private Stream salida;//Extremo de la línea serial de la impresora, para escribir
        private bool fiscal;//Modo fiscal, si no modo prueba
        private char documento = ' ';//Documento abierto: ' ' ninguno, 'F' fiscal, 'N' no fiscal
        private int error;//Código del último rechazo
        private long total;//Total del documento fiscal abierto, en céntimos
        private long pagado;//Pagos del documento fiscal abierto, en céntimos
        private long ultimoItem;//Monto del último ítem del documento, en céntimos
        private long ventasDia;//Ventas del día, en céntimos
        private int ultimaFactura;//Número de la última factura
        private int facturasDia;//Cantidad de facturas del día
        private int ultimoNoFiscal;//Número del último documento no fiscal
        private int noFiscalesDia;//Cantidad de documentos no fiscales del día
        private int reportesZ;//Cantidad de reportes Z
        private int cajero = 1;//Número de cajero
        private String rif = "00000000000";//RIF
        private String maquina = "0000000000";//Número de máquina registradora
        private String hora;//Hora programada HHMMSS, si no la del equipo
        private String fecha;//Fecha programada DDMMYY, si no la del equipo

        /// <summary>
        /// Inicia la impresora con su puerto como argumento
        /// </summary>
        public static void Main(String[] args)
        {
            new Impresora(args[0]).Atender();
        }

        /// <summary>
        /// Abre el extremo de la línea de la impresora
        /// </summary>
        public Impresora(String dispositivo)
        {
            // Dos flujos: con uno solo, Mono reenvía lo leído al escribir
            this.entrada = new FileStream(dispositivo, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            this.salida = new FileStream(dispositivo, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
        }

        /// <summary>
        /// Atiende las solicitudes del equipo hasta que la línea se cierra
        /// </summary>
        public void Atender()
        {
            try
            {
                int dato;
                while ((dato = this.entrada.ReadByte()) >= 0)
                {
                    if (dato == ENQ)
                    {
                        this.EnviarTrama(((char)this.Estado()).ToString() + (char)this.error);
                        Console.WriteLine("ENQ -> STS {0} ERR {1}", this.Estado(), this.error);
                    }
                    else if (dato == STX)
                    {
                        this.Atender(this.LeerTrama());
                    }
                }
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// Responde a una trama de comando o de subida de datos
        /// </summary>
        private void Atender(String texto)
        {
            if (texto == "S1")
            {
                this.EnviarTrama(this.TramaS1());
                this.entrada.ReadByte();
                this.Escribir(EOT);
                Console.WriteLine("S1 -> 1 trama, EOT");
                return;
            }
            this.error = (texto == null) ? 1 : this.Ejecutar(texto);
            this.Escribir(this.error == 0 ? ACK : NAK);
            Console.WriteLine(this.error == 0 ? "{0} -> ACK" : "{0} -> NAK (ERR {1})", texto, this.error);
        }

        /// <summary>
        /// Ejecuta un comando según la tabla del protocolo
        /// </summary>
        /// <returns>0 si lo acepta, 1 si es inválido, 2 si el estado no lo permite</returns>
        private int Ejecutar(String c)
        {
            char letra = c.Length > 0 ? c[0] : '\0';
            if (" !\"#".IndexOf(letra) >= 0 && c.Length == 59 && Numero(c, 1, 18))
            {
                return this.Item(this.Monto(c, 1));
            }
            if (letra == 'd' && c.Length == 60 && Numero(c, 1, 19))
            {
                return this.Item(-this.Monto(c, 2));
            }
            if ((c.StartsWith("p-") || c.StartsWith("p+")) && c.Length == 6 && Numero(c, 2, 4))
            {
                if (this.documento != 'F')
                {
                    return 2;
                }
                long ajuste = (long)Math.Round(this.ultimoItem * long.Parse(c.Substring(2)) / 10000m, MidpointRounding.AwayFromZero);
                this.total += (c[1] == '+') ? ajuste : -ajuste;
                return 0;
            }
            if (letra == '@')
            {
                return this.documento == ' ' ? 2 : 0;
            }
            if (letra == 'i' && c.Length >= 3 && Numero(c, 1, 2))
            {
                return this.documento == 'N' ? 2 : 0;
            }
            if ((letra == '1' && c.Length == 3 && Numero(c, 1, 2)) || (letra == '2' && c.Length == 15 && Numero(c, 1, 14)))
            {
                if (this.documento != 'F')
                {
                    return 2;
                }
                this.pagado = (letra == '1') ? this.total : this.pagado + long.Parse(c.Substring(3));
                if (this.pagado >= this.total)
                {
                    this.ventasDia += this.total;
                    this.ultimaFactura++;
                    this.facturasDia++;
                    this.documento = ' ';
                }
                return 0;
            }
            if (letra == '9' && c.Length == 16 && Numero(c, 1, 15))
            {
                if (this.documento == 'F')
                {
                    return 2;
                }
                this.documento = 'N';
                return 0;
            }
            if (c == "t")
            {
                if (this.documento != 'N')
                {
                    return 2;
                }
                this.ultimoNoFiscal++;
                this.noFiscalesDia++;
                this.documento = ' ';
                return 0;
            }
            if (letra == 'I' && c.Length == 3 && Numero(c, 1, 1) && (c[2] == 'X' || c[2] == 'Z'))
            {
                if (c[2] == 'X')
                {
                    return 0;
                }
                if (this.documento != ' ')
                {
                    return 2;
                }
                this.reportesZ++;
                this.ventasDia = 0;
                this.facturasDia = 0;
                this.noFiscalesDia = 0;
                return 0;
            }
            if ((c.StartsWith("I2") || c.StartsWith("I3")) && c.Length == 15)
            {
                return 0;
            }
            if (letra == 'P' && c.Length >= 2 && Char.IsLetter(c[1]))
            {
                return this.Programar(c);
            }
            if ((letra == 'T' && c.Length == 2 && Numero(c, 1, 1)) || c == "D" || c == "A" || c == "b" || (c.Length == 1 && Char.IsDigit(letra)))
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Comandos de programación: guarda los datos que se leen en S1
        /// </summary>
        private int Programar(String c)
        {
            String clave = c.Substring(0, 2);
            int[] largos = { 13, 12, 25, 8, 8 };
            int posicion = Array.IndexOf(new String[] { "PA", "PB", "PC", "PF", "PG" }, clave);
            if (posicion < 0)
            {
                this.fiscal = this.fiscal || c == "PMFS";
                return 0;
            }
            if (c.Length != largos[posicion] || (posicion >= 2 && !Numero(c, 2, posicion == 2 ? 2 : 6)))
            {
                return 1;
            }
            String dato = c.Substring(2);
            switch (clave)
            {
                case "PA": this.rif = dato; break;
                case "PB": this.maquina = dato; break;
                case "PC": this.cajero = int.Parse(dato.Substring(0, 2)); break;
                case "PF": this.hora = dato; break;
                default: this.fecha = dato; break;
            }
            return 0;
        }

        /// <summary>
        /// Suma un ítem al documento fiscal, abriéndolo si no hay uno
        /// </summary>
        private int Item(long monto)
        {
            if (this.documento == 'N')
            {
                return 2;
            }
            if (this.documento == ' ')
            {
                this.documento = 'F';
                this.total = 0;
                this.pagado = 0;
            }
            this.total += monto;
            this.ultimoItem = monto;
            return 0;
        }

        /// <summary>
        /// Precio (10 dígitos, 2 decimales) por cantidad (8 dígitos, 3 decimales), en céntimos
        /// </summary>
        private long Monto(String c, int inicio)
        {
            decimal precio = long.Parse(c.Substring(inicio, 10));
            decimal cantidad = long.Parse(c.Substring(inicio + 10, 8));
            return (long)Math.Round(precio * cantidad / 1000m, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Código de estado según el modo y el documento abierto
        /// </summary>
        private int Estado()
        {
            return (this.fiscal ? 4 : 1) + "FN".IndexOf(this.documento) + 1;
        }

        /// <summary>
        /// Trama S1 con el formato que lee S1PrinterData
        /// </summary>
        private String TramaS1()
        {
            DateTime ahora = DateTime.Now;
            return "S1" + this.cajero.ToString("D2") + this.ventasDia.ToString("D17") + this.ultimaFactura.ToString("D8")
                + this.facturasDia.ToString("D5") + this.ultimoNoFiscal.ToString("D8") + this.noFiscalesDia.ToString("D5")
                + this.reportesZ.ToString("D4") + "0000" + this.rif + this.maquina
                + (this.hora ?? ahora.ToString("HHmmss")) + (this.fecha ?? ahora.ToString("ddMMyy"));
        }

        /// <summary>
        /// Verdadero si los caracteres indicados son dígitos
        /// </summary>
        private static bool Numero(String c, int inicio, int cantidad)
        {
            for (int i = inicio; i < inicio + cantidad; i++)
            {
                if (!Char.IsDigit(c[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Lee el texto de una trama hasta ETX y su LRC
        /// </summary>
        /// <returns>El texto, o null si el LRC no corresponde</returns>
        private String LeerTrama()
        {
            StringBuilder texto = new StringBuilder();
            int lrc = ETX;
            int dato;
            while ((dato = this.entrada.ReadByte()) != ETX)
            {
                if (dato < 0)
                {
                    throw new IOException("Línea cerrada");
                }
                texto.Append((char)dato);
                lrc ^= dato;
            }
            return this.entrada.ReadByte() == lrc ? texto.ToString() : null;
        }

        /// <summary>
        /// Envía el texto en una trama STX texto ETX LRC
        /// </summary>
        private void EnviarTrama(String texto)
        {
            List<byte> trama = new List<byte> { STX };
            byte lrc = ETX;
            foreach (char letra in texto)
            {
                trama.Add((byte)letra);
                lrc ^= (byte)letra;
            }
            trama.Add(ETX);
            trama.Add(lrc);
            this.salida.Write(trama.ToArray(), 0, trama.Count);
            this.salida.Flush();
        }

        /// <summary>
        /// Envía un byte de control
        /// </summary>
        private void Escribir(int dato)
        {
            this.salida.WriteByte((byte)dato);
            this.salida.Flush();
        }
    }
}
