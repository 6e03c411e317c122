using System.Runtime.InteropServices;

namespace WelriVan
{
	/// <summary>
	/// Managed events of _DDormeZaEvents; _DDormeZaEvents_EventProvider advises a sink helper on
	/// the control's connection point for each handler added.
	/// </summary>
	[ComEventInterface(typeof(_DDormeZaEvents), typeof(_DDormeZaEvents_EventProvider))]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ComVisible(false)]
	public interface _DDormeZaEvents_Event
	{
		event _DDormeZaEvents_WhoIsCompletedEventHandler WhoIsCompleted;

		event _DDormeZaEvents_WhoIsQueryCompletedEventHandler WhoIsQueryCompleted;
	}
}
