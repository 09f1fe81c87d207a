/*
 * Maps a font size to a Droid Sans FontFamily that is loaded from the application's resources on
 * first use and cached in a static field per size. The GlideFont values equal point sizes, so
 * GlideTextBlock casts them to int before calling DroidSans.
 */
using System;
using System.Windows.Media;

namespace Glide.Helpers
{
    // ReSharper disable once InconsistentNaming
    public class GlideFonts
    {
        /// <summary>
        /// Each field starts null and is set by the first request for its size, then reused.
        /// </summary>
        static FontFamily fnt8, fnt9, fnt10, fnt11, fnt12, fnt14, fnt18, fnt24, fnt32, fnt48;

        public enum GlideFont
        {
            Droid8 = 8,
            Droid9 = 9,
            Droid10 = 10,
            Droid11 = 11,
            Droid12 = 12,
            Droid14 = 14,
            Droid18 = 18,
            Droid24 = 24,
            Droid32 = 32,
            Droid48 = 48
        };

        /// <summary>
        /// Return a Droid Sans Font Family
        /// </summary>
        /// <param name="fontSize">The required font size</param>
        /// <returns>font family</returns>
        public static FontFamily DroidSans(int fontSize)
        {
            return CachedDroidSans(fontSize);
        }

        static FontFamily CachedDroidSans(int fontSize)
        {
            // Any unlisted size, such as 16 or 0, falls to default and shares the 48 slot. Every
            // slot gets an identical family, so the size only picks which slot holds it.
            switch (fontSize)
            {            
                case 8:
                    return fnt8 ?? (fnt8 = LoadFont());
                case 9:
                    return fnt9 ?? (fnt9 = LoadFont());
                case 10:
                    return fnt10 ?? (fnt10 = LoadFont());
                case 11:
                    return fnt11 ?? (fnt11 = LoadFont());
                case 12:
                    return fnt12 ?? (fnt12 = LoadFont());
                case 14:
                    return fnt14 ?? (fnt14 = LoadFont());
                case 18:
                    return fnt18 ?? (fnt18 = LoadFont());
                case 24:
                    return fnt24 ?? (fnt24 = LoadFont());
                case 32:
                    return fnt32 ?? (fnt32 = LoadFont());               
                default:
                    return fnt48 ?? (fnt48 = LoadFont());
            }
        }

        private static FontFamily LoadFont()
        {
            // The name after '#' is looked up among fonts in the Glide assembly's Resources
            // folder, resolved against the pack base URI.
            return new FontFamily(new Uri("pack://application:,,,/"), "/Glide;Component/Resources/#Droid Sans");
        }
    }
}
