// Stand-in for NativeShare, the phone's share sheet: prints what it would share.
using System;

public class NativeShare {
    public static readonly NativeShare Instance = new NativeShare();

    public void ShareScreenshotWithText(string text) { Console.WriteLine("share sheet: screenshot with \"" + text + "\""); }
}
