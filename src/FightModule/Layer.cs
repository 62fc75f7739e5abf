namespace FightModule
{
    /// <summary>
    /// Sorting orders of the fight scene's renderers. Buff effects draw at 0, the order every
    /// Buff_* effect sets on its spine.
    /// </summary>
    public static class Layer
    {
        public enum Orders
        {
            Buff = 0
        }
    }
}
