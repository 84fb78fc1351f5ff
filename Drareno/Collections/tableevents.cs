/*
 * Table enums and event delegate; ItemOrient.Normal aliases None at 0, so Rotate0 (1) stays
 * distinct from None.
 */
namespace Drareno.Collections 
{
	internal enum EventLevel
	{
		Idle,
		Table,
		RowOrColumn,
		Item
	}

	public enum ItemOrient
	{
		None,
		Normal = None,
		Rotate0,
		Rotate90,
		Rotate180,
		Rotate270
	}

	public delegate void TableEvent(object source, TableEventArgs args);
}
