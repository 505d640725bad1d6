// Rating prompt stand-in (not UniRate): shows no prompt; keeps the labels and counts the events.
public class UniRate
{
	private static readonly UniRate instance = new UniRate();

	public string messageTitle;
	public string message;
	public string rateButtonLabel;
	public string remindButtonLabel;
	public string cancelButtonLabel;

	/// <summary>Stand-in-only: how often LogEvent came.</summary>
	public int eventCount;

	public static UniRate Instance
	{
		get { return instance; }
	}

	public void LogEvent(bool canPrompt)
	{
		eventCount++;
	}

	public void TryToPrompt()
	{
	}
}
