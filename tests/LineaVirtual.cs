using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using ImpresoraFiscal;
using Xunit;

// ImpFiscal guarda iError e iStatus en campos estáticos: las pruebas no corren en paralelo
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Línea serial virtual de socat con una impresora simulada nueva en un extremo
    /// </summary>
    public class LineaVirtual : IDisposable
    {
        private string carpeta;//Carpeta con los dos extremos de la línea
        private Process socat;//Proceso que une los dos extremos
        private Thread impresora;//Hilo que atiende la impresora simulada

        /// <summary>
        /// Extremo de la línea que abre el equipo
        /// </summary>
        public string Puerto
        {
            get
            {
                return Path.Combine(this.carpeta, "ttyHOST");
            }
        }

        /// <summary>
        /// Inicia la línea y, si se pide, la impresora simulada
        /// </summary>
        /// <param name="conImpresora">Falso para una línea donde nadie responde</param>
        public LineaVirtual(bool conImpresora = true)
        {
            // A new folder per line, so lines in successive tests never share link names.
            this.carpeta = Path.Combine(Path.GetTempPath(), "linea-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.carpeta);
            string extremoImpresora = Path.Combine(this.carpeta, "ttyIMPRESORA");
            // raw and echo=0 pass bytes unchanged and keep each end from reading back what it
            // wrote.
            this.socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + this.Puerto + " pty,raw,echo=0,link=" + extremoImpresora)
            {
                UseShellExecute = false
            });
            // Waits up to 100 × 50 ms = 5 s for socat to create both links. After that it goes on
            // anyway.
            for (int i = 0; i < 100 && !(File.Exists(this.Puerto) && File.Exists(extremoImpresora)); i++)
            {
                Thread.Sleep(50);
            }
            if (!conImpresora)
            {
                return;
            }
            this.impresora = new Thread(new Impresora(extremoImpresora).Atender);
            // A background thread does not keep the test process alive if Atender never returns.
            this.impresora.IsBackground = true;
            this.impresora.Start();
        }

        /// <summary>
        /// Detiene la línea, con lo que termina la impresora simulada
        /// </summary>
        public void Dispose()
        {
            this.socat.Kill();
            this.socat.WaitForExit();
            if (this.impresora != null)
            {
                // Waits at most 2 s; Join does not throw if the thread is still running.
                this.impresora.Join(2000);
            }
            Directory.Delete(this.carpeta, true);
        }
    }
}
