// Stand-in for NCMB's NCMBException and its callback delegates.
using System;
using System.Collections.Generic;

namespace NCMB
{
	public class NCMBException : Exception
	{
		/// <summary>
		/// Holds only a message, without the ErrorCode of the SDK's NCMBException.
		/// </summary>
		public NCMBException(string message, Exception inner = null) : base(message, inner) { }
	}

	public delegate void NCMBCallback(NCMBException e);
	public delegate void NCMBQueryCallback<T>(List<T> objects, NCMBException error);
	public delegate void NCMBCountCallback(int count, NCMBException error);
}
