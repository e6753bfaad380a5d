/*
 * Splits a frame into four header lines taken from fixed character ranges; only the constructor
 * sets them, and getters expose them.
 */
namespace MELVEZO {

	public class S8EPrinterData
	{
		
		private string Encabezado1;
		private string Encabezado2;
		private string Encabezado3;
		private string Encabezado4;
		
		public string getEncabezado1() {
			return this.Encabezado1;
		}
		
		private void setEncabezado1(string Encabezado1) {
			this.Encabezado1 = Encabezado1;
		}
		
		public string getEncabezado2() {
			return this.Encabezado2;
		}
		
		private void setEncabezado2(string Encabezado2) {
			this.Encabezado2 = Encabezado2;
		}
		
		public string getEncabezado3() {
			return this.Encabezado3;
		}
		
		private void setEncabezado3(string Encabezado3) {
			this.Encabezado3 = Encabezado3;
		}
		
		public string getEncabezado4() {
			return this.Encabezado4;
		}
		
		private void setEncabezado4(string Encabezado4) {
			this.Encabezado4 = Encabezado4;
		}
		
		public S8EPrinterData(string trama) {
			// A null frame leaves all four lines null.
			if (trama != null) {
				// Lines one to three are 40 characters each (3-42, 43-82, 83-122), and line four
				// is 39 (123-161), so shorter frames make Substring throw.
				this.setEncabezado1(trama.Substring(3, 43 - 3));
				this.setEncabezado2(trama.Substring(43, 83 - 43));
				this.setEncabezado3(trama.Substring(83, 123 - 83));
				this.setEncabezado4(trama.Substring(123, 162 - 123));
			}
		}
	}
}
