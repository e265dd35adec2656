/*
 * Ways a show request is made (Now, Timer, Counter or Fail), passed to the IAdService show
 * methods.
 */
namespace Assets.Scripts.Service.Ad.Enums
{
	public enum AdShowType
	{
		Now,
		Timer,
		Counter,
		Fail
	}
}
