/*
 * Event data carrying one string, Issue, fixed when the args are created.
 */
using System;

namespace SharpAccessory.VisualComponents
{
	public class HelpRequestedEventArgs : EventArgs
	{
		public string Issue
		{
			get
			{
				return this.issue;
			}
		}

		public HelpRequestedEventArgs(string issue)
		{
			this.issue = issue;
		}

		private string issue;
	}
}
