// Stand-in for the share-sheet plug-in: there is no share sheet here, so a share is printed.
using System;

public class ShareHelper
{
	public void ShareImage(string path, string text)
	{
		Console.WriteLine("share " + path + ": " + text);
	}
}
