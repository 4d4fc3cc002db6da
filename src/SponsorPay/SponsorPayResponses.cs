/*
 * Plain data holders for results returned by the ad and offer-wall SDK callbacks. Every response
 * type inherits a success flag from AbstractResponse. Each one adds an error and a payload of its
 * own: offer or ad availability, a close reason, or a currency transaction.
 */
namespace SponsorPay
{
	// Callback for Brand Engage

	public class BrandEngageResponse: AbstractResponse {

		public BrandEngageResponse () {
			
		}

		public string error { get; set; }
		
		public bool offersAvailable { get; set; }
		
	}
	
	
	// Callback for Interstitial

	public class InterstitialResponse: AbstractResponse {
		
		public InterstitialResponse () {
			
		}

		public string error { get; set; }		

		public bool adsAvailable { get; set; }
	}
	
	
	// Callback for Interstitial status

    public class InterstitialAdStatus : AbstractResponse {

		public InterstitialAdStatus () {

		}

		public string error { get; set; }		

		public string closeReason { get; set; }
		
	}
	
	
	// Callback for Virtual Currency Status
	public class VCSResponse: AbstractResponse {

		public VCSResponse () {
			
		}
		
		public RequestError error { get; set; }
		
		/// <summary>
		/// Carries the coin change and last transaction id from the virtual currency payload.
		/// </summary>
		public DeltaOfCoins transaction { get; set; }
	}
	
	
	// Wrapper for Delta of Coins JSON payload from Virtual Currency response
	public class DeltaOfCoins {
				
		public DeltaOfCoins() {
			
		}
		
		// Last Transaction ID
		public string ltid { get; set; }

		// Amount of coins
		public double deltaOfCoins { get; set; }
		
	}
	
	
	// Abstract class that contains the success flag
	public class AbstractResponse {
		
		public AbstractResponse () {
			
		}		
		
		// Success Flag
		public bool success { get; set; }        
		
	}
}
