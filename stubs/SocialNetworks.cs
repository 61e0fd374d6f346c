// Stand-in for the phone's share plug-in: what would go to the share sheet is written as one line.
using System;

public static class SocialNetworks
{
	public static void ShareURL (string title, string url) => Console.WriteLine("share: " + title + " " + url);
}
