// Stand-in for Unity Ads: whether a video is ready and how the viewer ends it are set here.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool ready = true;
		public static ShowResult viewerEnds = ShowResult.Finished;
		public static readonly List<string> shown = new List<string> ();

		public static bool IsReady () { return ready; }

		public static void Show (string placementId, ShowOptions showOptions = null)
		{
			shown.Add (placementId);
			showOptions?.resultCallback?.Invoke (viewerEnds);
		}
	}
}
