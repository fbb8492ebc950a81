/*
 * An enum with no named members; its only default value is zero.
 */
namespace Hospital
{
	public enum HospitalArea
	{
	}
}
