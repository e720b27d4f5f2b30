/// <summary>
/// The one shared instance of T, made on first use.
/// </summary>
public static class Singleton<T> where T : new()
{
	private static T instance;

	public static T I
	{
		get
		{
			if (instance == null)
			{
				instance = new T();
			}
			return instance;
		}
	}
}
