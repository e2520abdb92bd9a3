/*
 * Bundles one exported image's imprint settings, its source and output file names, and a thread
 * list reference into a single object handed to a worker thread. The margins are floats here,
 * while ImprinterSettings keeps them as strings, so they must be converted before this object is
 * built.
 */
using System.Drawing;
using GALRANIA.Common;

namespace CB_DigitalImprinter
{
	/// ************************************************************************
	/// <summary>
	/// ThreadParams -- Class for threading parameters where a thread is used 
	/// for the exported image's imprinting chores.
	/// </summary>
	// -------------------------------------------------------------------------
	internal class ThreadParams
	{
		/// <summary>
		/// Shared with the creator, not copied, so the worker refers to the same list object.
		/// </summary>
		internal readonly ThreadList				ThreadList;
		internal readonly string					SourceFileName;

		/// <summary>
		/// Has no counterpart in ImprinterSettings and is supplied by the caller alongside the
		/// settings.
		/// </summary>
		internal readonly bool						Stamp;
		internal readonly bool						TopEdge;
		internal readonly float						TopEdgeSize;
		internal readonly Color						TopEdgeColor;
		internal readonly bool						BottomEdge;
		internal readonly float						BottomEdgeSize;
		internal readonly Color						BottomEdgeColor;
		internal readonly string					Text;
		internal readonly BitmapExt.ImprintLocation	TextLocation;
		internal readonly float						TextTopMargin;
		internal readonly float						TextLeftMargin;
		internal readonly float						TextBottomMargin;
		internal readonly float						TextRightMargin;
		/// <summary>
		/// Font is a reference type, so this holds the caller's Font object itself; disposing it
		/// elsewhere affects this instance too.
		/// </summary>
		internal readonly Font						TextFont;
		internal readonly Color						TextColor;
		internal readonly bool						Outline;
		internal readonly Color						OutlineColor;
		internal readonly string					ImageFileName;
		internal readonly BitmapExt.ImprintLocation	ImageLocation;
		internal readonly float						ImageTopMargin;
		internal readonly float						ImageLeftMargin;
		internal readonly float						ImageBottomMargin;
		internal readonly float						ImageRightMargin;
		
		internal readonly string					FileName;							// Output file name
		
		/// ============================================================
		/// <summary>
		/// ThreadParams -- Construction
		/// </summary>
		// -------------------------------------------------------------
		internal ThreadParams ( ThreadList threadList, string sourceFileName,
		                        bool stamp, bool topEdge, float topEdgeSize, Color topEdgeColor,
		                        bool bottomEdge, float bottomEdgeSize, Color bottomEdgeColor,
		                        string text, BitmapExt.ImprintLocation textLocation,
		                        float textTopMargin, float textLeftMargin, float textBottomMargin, float textRightMargin,
		                        Font textFont, Color textColor, bool outline, Color outlineColor,
		                        string imageFileName, BitmapExt.ImprintLocation imageLocation,
		                        float imageTopMargin, float imageLeftMargin, float imageBottomMargin, float imageRightMargin,
		                        string fileName )
		{
			// Every field is readonly and assigned once here, so none of them can be reassigned
			// after a worker receives the object; Font and ThreadList stay shared references.
			ThreadList						= threadList;
			SourceFileName					= sourceFileName;
			
			Stamp							= stamp;
			TopEdge							= topEdge;
			TopEdgeSize						= topEdgeSize;
			TopEdgeColor					= topEdgeColor;
			BottomEdge						= bottomEdge;
			BottomEdgeSize					= bottomEdgeSize;
			BottomEdgeColor					= bottomEdgeColor;
			Text							= text;
			TextLocation					= textLocation;
			TextTopMargin					= textTopMargin;
			TextLeftMargin					= textLeftMargin;
			TextBottomMargin				= textBottomMargin;
			TextRightMargin					= textRightMargin;
			TextFont						= textFont;
			TextColor						= textColor;
			Outline							= outline;
			OutlineColor					= outlineColor;
			ImageFileName					= imageFileName;
			ImageLocation					= imageLocation;
			ImageTopMargin					= imageTopMargin;
			ImageLeftMargin					= imageLeftMargin;
			ImageBottomMargin				= imageBottomMargin;
			ImageRightMargin				= imageRightMargin;
			
			FileName						= fileName;
		}
	}
}
