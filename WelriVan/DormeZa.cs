using System.Runtime.InteropServices;

namespace WelriVan
{
	/// <summary>
	/// The control's coclass interface: creating it through CoClass creates DormeZaClass.
	/// </summary>
	[ComImport]
	[Guid("D915C2E7-820F-11D5-B7BA-00C0F02DFC67")]
	[CoClass(typeof(DormeZaClass))]
	public interface DormeZa : _DDormeZa, _DDormeZaEvents_Event
	{
	}
}
