using System;
using System.Linq;
using System.Drawing;
using System.Windows.Media.Imaging;
using System.Diagnostics;
using System.Windows.Media;

namespace GlideDesignerCore.Helpers
{
	public static class Extensions
	{
		/// <summary>
		/// Convert Drawing.Color to hex string
		/// </summary>
		/// <param name="c">Color</param>
		/// <returns>hex string such as 24FF8F</returns>
		public static string ColorToHex( this System.Drawing.Color c )
		{
			// Alpha is dropped. Red 36, green 255, blue 143 gives "24FF8F".
			return c.R.ToString( "X2" ) + c.G.ToString( "X2" ) + c.B.ToString( "X2" );
		}

		/// <summary>
		/// Convert bool to string
		/// </summary>
		/// <param name="boolean">the boolean</param>
		/// <returns>the bool as string</returns>
		public static string BoolToString( this bool boolean )
		{
			return ( boolean ? "True" : "False" );
		}

		/// <summary>
		/// Convert System.Windows.Media.Color to hex string
		/// </summary>
		/// <param name="c">Color</param>
		/// <returns>hex string such as 24FF8F</returns>
		public static string ColorToHex( this System.Windows.Media.Color c )
		{
			return c.R.ToString( "X2" ) + c.G.ToString( "X2" ) + c.B.ToString( "X2" );
		}

		public static bool BoolFromString( this string value )
		{
			// Case-insensitive; any text other than "true" gives false. A null value throws.
			return value.ToLower() == "true";
		}

		public static int IntFromString( this string integer )
		{
			// Uses the current culture and throws on malformed or out-of-range text.
			return int.Parse( integer );
		}

		public static Double DoubleFromString( this string doublestring )
		{
			// Parsed with the current culture, so "1.5" can fail or mean something else where the
			// decimal separator is a comma.
			return Double.Parse( doublestring );
		}

		/// <summary>
		/// Return a System.Windows.Media.Color from it's hex string representation
		/// </summary>
		/// <param name="color">hex string</param>
		/// <returns></returns>
		public static System.Windows.Media.Color ColorFromString( this string color )
		{
			// Black is the fallback when the text is not a valid colour.
			System.Windows.Media.Color c;
			c = System.Windows.Media.Colors.Black;

			try
			{
				// The "#" is prefixed here, so callers pass bare hex digits as written by
				// ColorToHex, e.g. "24FF8F".
				var value = System.Windows.Media.ColorConverter.ConvertFromString( "#" + color );
				if( value != null )
				{
					c = ( System.Windows.Media.Color )value;
				}


			}
			catch
			{
				Debug.Print( "Invalid color format" );
			}

			return c;
		}

		/// <summary>
		/// Convert a string into a byte
		/// </summary>
		/// <param name="bytestring">the string</param>
		/// <returns></returns>
		public static byte ByteFromString( this string bytestring )
		{
			// Throws for values outside 0 to 255.
			return byte.Parse( bytestring );
		}


		/// <summary>
		/// Convert a Drawing.Image to System.Windows.Media.Imaging.BitmapImage
		/// </summary>
		/// <param name="bitmap"></param>
		/// <returns></returns>
		public static BitmapImage ToBitmapImage( this System.Drawing.Image bitmap )
		{
			if( bitmap == null )
				return null;

			using( var memory = new System.IO.MemoryStream() )
			{
				BitmapImage bitmapImage = new BitmapImage();

				bitmap.Save( memory, System.Drawing.Imaging.ImageFormat.Png );
				memory.Position = 0;

				bitmapImage.BeginInit();
				bitmapImage.StreamSource = memory;
				// OnLoad reads all pixels during EndInit, so the bitmap stays usable after the
				// using block disposes the stream.
				bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
				bitmapImage.EndInit();
				return bitmapImage;
			}
		}

		/// <summary>
		/// Convert a Drawing.Font to System.Windows.Media.Typeface
		/// </summary>
		/// <param name="font"></param>
		/// <returns></returns>
		public static Typeface NewTypeFaceFromFont( this System.Drawing.Font font )
		{
			//Create a new System.Windows.Media.Typeface from the System.Drawing.Font
			var typeface = new Typeface( new System.Windows.Media.FontFamily( font.Name ),
				font.Italic ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal,
				font.Bold ? System.Windows.FontWeights.Bold : System.Windows.FontWeights.Normal,
				System.Windows.FontStretches.Normal );

			return typeface;
		}

		/// <summary>
		/// Converts a Drawing.Image to a byte[]
		/// </summary>
		/// <param name="imageIn"></param>
		/// <returns></returns>
		public static byte[] ImageToByteArray( this System.Drawing.Image imageIn )
		{
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			imageIn.Save( ms, System.Drawing.Imaging.ImageFormat.Png );
			return ms.ToArray();
		}

		/// <summary>
		/// Converts a byte[] to a Drawing.Image
		/// </summary>
		/// <param name="byteArrayIn"></param>
		/// <returns></returns>
		public static System.Drawing.Bitmap ByteArrayToImage( this byte[] byteArrayIn )
		{
			System.IO.MemoryStream ms = new System.IO.MemoryStream( byteArrayIn );
			// The stream is left open because a GDI+ image loaded from a stream needs it for the
			// image's lifetime. Returns null if the decoded image is not a Bitmap.
			return System.Drawing.Image.FromStream( ms ) as System.Drawing.Bitmap;
		}

		/// <summary>
		/// Escapes XML friendly string from regular string
		/// </summary>
		/// <param name="s">the regular string</param>
		/// <returns></returns>
		public static string EscapeXml( this string s )
		{
			string toxml = s;
			if( string.IsNullOrEmpty( toxml ) )
				return toxml;

			// The ampersand goes first so the entities added below are not escaped again.
			toxml = toxml.Replace( "&", "&amp;" );
			toxml = toxml.Replace( "<", "&lt;" );
			toxml = toxml.Replace( ">", "&gt;" );
			toxml = toxml.Replace( "\"", "&quot;" );
			toxml = toxml.Replace( @"'", @"&apos;" );
			return toxml;
		}

		/// <summary>
		/// Convert an XML Escaped string into a regular string
		/// </summary>
		/// <param name="s">the XML string</param>
		/// <returns></returns>
		public static string UnescapeXml( this string s )
		{
			string fromxml = s;
			if( string.IsNullOrEmpty( fromxml ) )
				return fromxml;

			// The ampersand goes last, so "&amp;lt;" becomes "&lt;" and not "<".
			fromxml = fromxml.Replace( "&apos;", @"'" );
			fromxml = fromxml.Replace( "&quot;", "\"" );
			fromxml = fromxml.Replace( "&gt;", ">" );
			fromxml = fromxml.Replace( "&lt;", "<" );
			fromxml = fromxml.Replace( "&amp;", "&" );

			return fromxml;
		}

	}
}
