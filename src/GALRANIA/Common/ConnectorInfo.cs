using System;

namespace GALRANIA.Common
{
	/// ************************************************************************
	/// <summary>
	/// ConnectorInfo -- An installed export connector as the setup dialog lists
	/// it: its Guid, shown by its name.
	/// </summary>
	// -------------------------------------------------------------------------
	internal class ConnectorInfo
	{
		internal readonly Guid			Guid;
		internal readonly string		Name;

		/// ============================================================
		/// <summary>
		/// ConnectorInfo -- Construction
		/// </summary>
		// -------------------------------------------------------------
		internal ConnectorInfo ( Guid guid, string name )
		{
			Guid				= guid;
			Name				= name;
		}

		/// ============================================================
		/// <summary>
		/// ToString -- The name, which the list shows and sorts by.
		/// </summary>
		// -------------------------------------------------------------
		public override string ToString ()
		{
			return ( Name );
		}
	}
}
