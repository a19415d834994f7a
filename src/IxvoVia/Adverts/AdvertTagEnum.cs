/*
 * Two advert tags: Default is zero and LOW_VALUE is one.
 */
namespace IxvoVia.Adverts
{
	public enum AdvertTagEnum
	{
		Default,
		LOW_VALUE
	}
}
