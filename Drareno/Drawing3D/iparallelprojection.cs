/*
 * Projection with readable and writable rotation and scale per axis on top of IProjection.
 */
namespace Drareno.Drawing3D
{
	/// <summary>
	/// Zusammenfassung für IParallelProjection.
	/// </summary>
	public interface IParallelProjection: IProjection
	{
		 float RotateX {get; set;}
		 float RotateY {get; set;}
		 float RotateZ {get; set;}
		 float ScaleX {  get; set; }
		 float ScaleY {  get; set; }
		 float ScaleZ {  get; set; }
	}

}
