namespace DigitalColoring
{
    /// <summary>
    /// The events that MessageManager carries.
    /// </summary>
    public enum MethodName
    {
        UpdateTapBarTopUI,
        TipsPanelClose,
        GamePanelJumpsToCompletedPanel,
        DoubleSignIn,
        CompletedPanelGoBack
    }

    public delegate void MessageDelegate(params object[] objs);
}
