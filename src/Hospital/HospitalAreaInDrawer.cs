/*
 * The drawer's two areas, Clinic for doctor rooms and Laboratory for production.
 */
namespace Hospital
{
	public enum HospitalAreaInDrawer
	{
		Clinic,
		Laboratory
	}
}
