/// <summary>
/// Sums the elapsed seconds over repeated Start/Stop pairs.
/// </summary>
public class ToolTime
{
	private double startTime;
	private double duration;

	public double GetDuration() { return duration; }
	public void Start()
	{
		startTime = Timestamp.Now();
	}
	public void Stop()
	{
		duration += Timestamp.Now() - startTime;
	}

}
