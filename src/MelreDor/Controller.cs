namespace MelreDor
{
    /// <summary>
    /// The one entry to the platform's native plugin.
    /// </summary>
    public class Controller
    {
        public static Controller Instance { get; } = new Controller();

        public NativePlugin Native { get; } = new NativePlugin();
    }
}
