// Stands in for the SponsorPay (Fyber) SDK's RequestError, the error that its virtual currency
// answer carries (the response types themselves ship in src/SponsorPay).
namespace SponsorPay
{
	public class RequestError
	{
	}
}
