using ArabicSupport;

/// <summary>
/// Persian text made right for display.
/// </summary>
public static class Fa
{
    public static string faConvert(this string text)
    {
        return ArabicFixer.Fix(text);
    }

    /// <summary>
    /// Each '>' starts a new line.
    /// </summary>
    public static string FaConvertWithLine(this string text)
    {
        return ArabicFixer.Fix(text.Replace('>', '\n'));
    }
}
