// The registry of windows.
public class kWindowManager
{
	public static kCustomWindow[] windows = new kCustomWindow[0];
}
