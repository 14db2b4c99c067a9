// Stand-in for the device's vibrator plug-in: there is no device to shake.
public static class EltenexVibrateManager
{
	public static void vibrate_start(long[] pattern, int repeat)
	{
	}

	public static void vibrate_stop()
	{
	}
}
