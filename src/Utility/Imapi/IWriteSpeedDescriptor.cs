/*
 * Declares a COM dual interface that exposes three read-only properties by DispId: the media
 * physical type, a flag for whether rotation type is pure CAV, and the write speed.
 */
using System.Runtime.InteropServices;

namespace BelriMex.Utility.Imapi
{
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	[Guid("27354144-7F64-5B0F-8F00-5D77AFBE261E")]
	public interface IWriteSpeedDescriptor
	{
		[DispId(257)]
		IMAPI_MEDIA_PHYSICAL_TYPE MediaType
		{
			get;
		}

		[DispId(258)]
		bool RotationTypeIsPureCAV
		{
			get;
		}

		[DispId(259)]
		int WriteSpeed
		{
			get;
		}
	}
}
