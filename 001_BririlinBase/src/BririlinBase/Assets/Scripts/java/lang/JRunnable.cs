namespace java.lang
{
	/// <summary>
	/// java.lang.Runnable の移植
	/// </summary>
	public interface JRunnable
	{
		void Run();
	}
}
