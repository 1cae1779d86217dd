using System.Drawing;

namespace Veltetec
{
    /// <summary>
    /// Key filters of DWhelper.NumberKeyPress.
    /// </summary>
    public enum inputType
    {
        Onlynum,
        OnlynumWithpoint,
        Negnum,
        NegnumWithpoint,
        EnglishNum,
    }

    /// <summary>Outline or fill colour of a drawn label.</summary>
    public interface ImColor
    {
        Color mColor { get; set; }
    }

    /// <summary>Whether a drawn label shows only its outline.</summary>
    public interface IisLine
    {
        bool IsLine { get; set; }
    }

    /// <summary>Whether a drawn label's outline is filled.</summary>
    public interface Isfill
    {
        bool Isfill { get; set; }
    }

    /// <summary>Fill colour inside a drawn label's outline.</summary>
    public interface Fillcolor
    {
        Color Fillcolor { get; set; }
    }
}
