using System;

namespace DRARENO
{
	/// <summary>
	/// Marks an assembly whose bundle folder the plot server does not create itself (see
	/// AssemblyInfo). Nothing reads it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public class InsertBundleFolderAttribute : Attribute
	{
		public InsertBundleFolderAttribute()
		{
		}
	}
}
