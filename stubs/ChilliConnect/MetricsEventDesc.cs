// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
using System;
using System.Collections.Generic;

namespace ChilliConnect
{
	/// <summary>
	/// The type, date and parameters of a metrics event.
	/// </summary>
	public sealed class MetricsEventDesc
	{
		public MetricsEventDesc(string type, DateTime date)
		{
			this.Type = type;
			this.Date = date;
		}

		public string Type { get; private set; }
		public DateTime Date { get; private set; }
		public IDictionary<string, string> Parameters { get; set; }
	}
}
