/*
 * Pairs a header value with a flag telling whether it is a string.
 */
namespace GlideStudioCore.Helpers
{
	public struct FileHeader
	{

		public FileHeader( bool isString, object headerValue )
		{
			IsString = isString;
			HeaderValue = headerValue;
		}

		public bool IsString;

		public object HeaderValue;

	}
}
