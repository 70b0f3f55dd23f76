namespace PrinoVex.Gadgets
{
    /// <summary>
    /// Buttons offered by Util.ShowAlert.
    /// </summary>
    public enum Choice
    {
        OK,
        YESNO
    }

    /// <summary>
    /// Icon shown by Util.ShowAlert.
    /// </summary>
    public enum IconType
    {
        INFORMATION,
        QUESTION
    }
}
