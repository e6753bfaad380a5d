/*
 * Reads three one-character flags from a frame at positions 2, 3 and 4 and keeps them as strings;
 * only the constructor sets them.
 */
namespace MELVEZO {

	public class S6PrinterData
	{
		
		private string Bit_Facturacion;
		private string Bit_Slip;
		private string Bit_Validacion;
		
		public string getBit_Facturacion() {
			return this.Bit_Facturacion;
		}
		
		private void setBit_Facturacion(string Bit_Facturacion) {
			this.Bit_Facturacion = Bit_Facturacion;
		}
		
		public string getBit_Slip() {
			return this.Bit_Slip;
		}
		
		private void setBit_Slip(string Bit_Slip) {
			this.Bit_Slip = Bit_Slip;
		}
		
		public string getBit_Validacion() {
			return this.Bit_Validacion;
		}
		
		private void setBit_Validacion(string Bit_Validacion) {
			this.Bit_Validacion = Bit_Validacion;
		}
		
		public S6PrinterData(string trama) {
			// Only null is checked, so a frame shorter than five characters makes Substring throw
			// ArgumentOutOfRangeException.
			if (trama != null) {
				this.setBit_Facturacion(trama.Substring(2, 3 - 2));
				this.setBit_Slip(trama.Substring(3, 4 - 3));
				this.setBit_Validacion(trama.Substring(4, 5 - 4));
			}
		}
	}
}
