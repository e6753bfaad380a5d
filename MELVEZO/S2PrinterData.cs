/*
 * Decodes a fixed-width 69-character printer frame into two subtotals, a text field, an amount
 * payable, a payment count and a condition code. Only the constructor sets these values, because
 * the setters are private, so the getters return the result of that one parse. Each money field
 * joins a run of whole-unit digits with a two-digit cents run as whole + cents/100.
 */
namespace MELVEZO {

	public class S2PrinterData
    {
		private double subTotalBases;
		private double sudTotalTax;
		private string dataDummy;
		private double amountPayable;
		private int numberPaymentsMade;
		private int condition;

		public double getSubTotalBases() {
			return this.subTotalBases;
		}
		
		public double getSudTotalTax() {
			return this.sudTotalTax;
		}
		
		public string getDataDummy() {
			return this.dataDummy;
		}
		
		public double getAmountPayable() {
			return this.amountPayable;
		}
		
		public int getNumberPaymentsMade() {
			return this.numberPaymentsMade;
		}
		
		public int getCondition() {
			return this.condition;
		}
		
		private void setSubTotalBases(double subTotalBases) {
			this.subTotalBases = subTotalBases;
		}
		
		private void setSudTotalTax(double sudTotalTax) {
			this.sudTotalTax = sudTotalTax;
		}
		
		private void setDataDummy(string dataDummy) {
			this.dataDummy = dataDummy;
		}
		
		private void setAmountPayable(double amountPayable) {
			this.amountPayable = amountPayable;
		}
		
		private void setNumberPaymentsMade(int numberPaymentsMade) {
			this.numberPaymentsMade = numberPaymentsMade;
		}
		
		private void setCondition(int condition) {
			this.condition = condition;
		}
		
		public S2PrinterData(string trama) {
			// A null frame or any other length leaves every field at its default: zero for the
			// numbers and null for the text.
			if (trama != null && trama.Length == 69) {
				// Characters 3-13 hold the whole units and 14-15 the cents, so "00000000123" and
				// "45" give 123.45; character 16 is skipped, as are 30 and 50 below.
				this.setSubTotalBases(double.Parse(trama.Substring(3, 14 - 3)) + double.Parse(trama.Substring(14, 16 - 14)) / 100d);
				this.setSudTotalTax(double.Parse(trama.Substring(17, 28 - 17)) + double.Parse(trama.Substring(28, 30 - 28)) / 100d);
				this.setDataDummy(trama.Substring(31, 50 - 31));
				this.setAmountPayable(double.Parse(trama.Substring(51, 62 - 51)) + double.Parse(trama.Substring(62, 64 - 62)) / 100d);
				// Characters 64-67 hold the four-digit payment count and character 68 the
				// one-digit condition.
				this.setNumberPaymentsMade(int.Parse(trama.Substring(64, 68 - 64)));
				this.setCondition(int.Parse(trama.Substring(68, 69 - 68)));
			}
		}
	}
}
