// Stand-in for the device's vibrator plug-in under the name the double-up calls: there is no device to shake.
public static class BigmanVibrateManager
{
	public static void vibrate_start(long[] pattern, int repeat)
	{
	}

	public static void vibrate_stop()
	{
	}
}
