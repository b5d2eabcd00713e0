namespace DigitalColoring
{
    /// <summary>
    /// What a reward video is shown for; the Android side sends the name back on success or
    /// failure.
    /// </summary>
    public enum ShowRewardVideoEventsName
    {
        AddDiamonds,
        AddPromptProps,
        AddDiamondsWithGameCompleted,
        AddDiamondsWithActivityPuzzleCompleted,
        DoubleSignIn,
        UnLockTextureItem,
        CompletedPanelNextPuzzle
    }
}
