/*
 * Event data holding one client ID, set at construction and read-only afterwards.
 */
using System;


namespace DesktopDialing
{
	public class ConnectedClientArgs : EventArgs
	{

		public ConnectedClientArgs(int value)
		{
			ConnectedClientIdValue = value;
		}

		
		public int ConnectedClientIdValue { get; private set; }
	}
}
