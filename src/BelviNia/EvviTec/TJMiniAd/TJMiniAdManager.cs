/*
 * Enums classifying a mini ad's link kind, ad kind and display style.
 */
namespace BelviNia.EvviTec.TJMiniAd
{
	public enum URLTYPE
	{
		app,
		h5,
		scheme
	}

	public enum ADTYPE
	{
		icon,
		insert
	}

	public enum SHOWSTYLE
	{
		icon,
		floating
	}
}
