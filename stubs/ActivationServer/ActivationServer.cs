// Stand-in for the maker's activation server, which can't be had here: the one call that the
// connectors make, answered with a refusal, always. It makes no key and lets nothing pass.
namespace GALRANIA.ActivationServer
{
	/// ************************************************************************
	/// <summary>
	/// ActivationAnswer -- What the server says of an activation code.
	/// </summary>
	// -------------------------------------------------------------------------
	internal class ActivationAnswer
	{
		internal bool			Activated;
		internal bool			Trial;
		internal bool			Expired;
	}

	/// ************************************************************************
	/// <summary>
	/// ActivationService -- The server's one call.
	/// </summary>
	// -------------------------------------------------------------------------
	internal static class ActivationService
	{
		/// ============================================================
		/// <summary>
		/// Check -- Asks about the code of a connector on a host; refused.
		/// </summary>
		// -------------------------------------------------------------
		internal static ActivationAnswer Check ( string stringId, string serialNumber, string licenseLevel, string activationCode )
		{
			return ( new ActivationAnswer() );
		}
	}
}
