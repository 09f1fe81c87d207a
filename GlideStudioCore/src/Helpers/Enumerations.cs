/*
 * Groups nested enums; Control.SetCursor maps each GlideSizeDirections value to a cursor.
 */
namespace GlideStudioCore.Helpers
{
	public class Enumerations
	{
		public enum GlideDirections
		{
			Left,
			Right
		}

		public enum GlideOrientations
		{
			Horizontal,
			Vertical
		}

		public enum GlideSizeDirections
		{
			Na,
			Nwse,
			We,
			Ns,
			All
		}

	}
}
