namespace Fenralor.Utils.Analytics
{
	/// <summary>
	/// Interface to which the iap analytics manager is relying on for sending analytics.
	/// </summary>
	public interface IIAPAnalyticsService
	{
		/// <summary>
		/// Sends an iap event.
		/// </summary>
		/// <param name="product_id">Product identifier.</param>
		/// <param name="category">Category.</param>
		/// <param name="price">Price.</param>
		/// <param name="localised_price">Localised price.</param>
		/// <param name="currency_code">Currency code.</param>
		/// <param name="verified">If set to <c>true</c> verified.</param>
		/// <param name="receipt">Receipt.</param>
		void SendIAPEvent(string product_id, string category, float price, string localised_price, string currency_code, bool verified, string receipt);
	}
}
