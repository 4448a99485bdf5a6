/*
 * Each image property builds a new 16×16 empty Bitmap every time it is read, so no two reads
 * return the same object.
 */
using System.Drawing;

namespace TRANSPORTMANAGEMENTSOFTWARE.Properties
{
    // The images the designers read: blank placeholders.
    internal static class Resources
    {
        /// <summary>
        /// Because a new Bitmap comes back on every call, the code that reads a property owns that
        /// instance and its disposal.
        /// </summary>
        static Bitmap Blank() => new Bitmap(16, 16);

        internal static Bitmap close_icon => Blank();
        internal static Bitmap new_icon => Blank();
        internal static Bitmap blankfmtimg => Blank();
        internal static Bitmap exportimg3 => Blank();
        internal static Bitmap importimg => Blank();
        internal static Bitmap save => Blank();
        internal static Bitmap refresh => Blank();
        internal static Bitmap search_icon => Blank();
        internal static Bitmap alert => Blank();
        internal static Bitmap print => Blank();
    }
}
