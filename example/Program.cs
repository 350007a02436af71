// The host's part (what Unity does for the start object): filled in by the issue that brings the start.
namespace Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			return 0;
		}
	}
}
