/*
 * Holds an HTTP status code, -1 on failure, and the body or error text.
 */
namespace ZennoTo.Network.Model
{
	public class SimpleHttpResponse
	{
		public int Status { get; set; }
		public string Response { get; set; }
	}
}
