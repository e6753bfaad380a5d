/*
 * Decodes a 162-character frame into sixteen accumulated amounts, each stored as whole units plus
 * cents/100; only the constructor sets the array.
 */
namespace MELVEZO {

	public class S4PrinterData
    {
		private double[] listCumulaMountsMeansPayments;
		
		public double[] getListCumulaMountsMeansPayments() {
			return this.listCumulaMountsMeansPayments;
		}
		
		private void setListCumulaMountsMeansPayments(double[] listCumulaMountsMeansPayments) {
			this.listCumulaMountsMeansPayments = listCumulaMountsMeansPayments;
		}

		/// <summary> constructor de la clase </summary>
		public S4PrinterData(string trama) {
			// Any other length leaves the array null.
			if (trama != null && trama.Length == 162) {
				double[] listCumulaMountsMeansPayments = new double[16];
				int i = 0;
				int positionInitial = 2;
				int positionCents = 10;
				while (i < listCumulaMountsMeansPayments.Length) {
					listCumulaMountsMeansPayments[i] = double.Parse(trama.Substring(positionInitial,8)) + double.Parse(trama.Substring(positionCents, 2)) / 100d;
					// Each slot is ten characters wide: the first reads 2-9 and cents 10-11, the
					// second 12-19 and 20-21, and the last 152-159 and 160-161.
					positionInitial = 2 + positionCents;
					positionCents = positionInitial + 8;
					i++;
				}
				this.setListCumulaMountsMeansPayments(listCumulaMountsMeansPayments);
			}
        }
    }
}
