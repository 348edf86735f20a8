/*
 * Holds a color as three byte channels: red, green and blue.
 */
namespace Claymore
{
    public class ColorElements
    {
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
    }
}
