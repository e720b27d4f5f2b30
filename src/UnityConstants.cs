/// <summary>
/// Holds a single static, writable GUID length of 32.
/// </summary>
public class UnityConstants
{
    public static int GUID_LENGTH = 32;
}
