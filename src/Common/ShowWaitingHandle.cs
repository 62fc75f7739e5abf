namespace Common
{
    /// <summary>
    /// Keys for waits a screen opens itself (not a request waiting for its reply, whose key is
    /// group * 100 + sub): SHOW marks such a key, and the low bits say which one. SHOW | PAY
    /// (0x80000001) is the wait UI_BuyDiamond_panel opens after the payment page finishes and the
    /// pay reply closes.
    /// </summary>
    public static class ShowWaitingHandle
    {
        [System.Flags]
        public enum E_HANDLE : uint
        {
            PAY = 0x00000001,
            SHOW = 0x80000000
        }
    }
}
