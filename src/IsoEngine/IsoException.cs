/*
 * An exception type whose constructor only passes its message to System.Exception.
 */
namespace IsoEngine
{
	public class IsoException : System.Exception
	{
		public IsoException(string message) : base(message)
		{
		}
	}
}
