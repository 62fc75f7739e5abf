/*
 * Option sets for animations and tweens: what triggers them, which way they play, and whether
 * objects are enabled before play or disabled after.
 */
namespace AnimationOrTween
{
    public enum Trigger
    {
        OnClick = 0,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse,
    }

    public enum Direction
    {
        /// <summary>
        /// Reverse and Forward are -1 and +1, with Toggle at 0 between them.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
        IgnoreDisabledState = 2,
    }

    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }
}
