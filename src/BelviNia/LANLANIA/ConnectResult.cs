/*
 * Two-valued connection outcome; implicitly, SUCCESS is 0 and FAIL is 1.
 */
namespace BelviNia.LANLANIA
{
	public enum ConnectResult
	{
		SUCCESS,
		FAIL
	}
}
