/*
 * Names sixteen colors with fixed numbers 0 to 15, so each color can be stored or passed as an
 * index.
 */
namespace Brasavo.Controls
{
    public enum RtfColor
    {
        Black = 0,
        Maroon = 1,
        Green = 2,
        Olive = 3,
        Navy = 4,
        Purple = 5,
        Teal = 6,
        Gray = 7,
        Silver = 8,
        Red = 9,
        Lime = 10,
        Yellow = 11,
        Blue = 12,
        Fuchsia = 13,
        Aqua = 14,
        White = 15,
    }
}
