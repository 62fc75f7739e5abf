namespace structDefine
{
    /// <summary>
    /// Equipment slots, keys of the role's dItem: an item is equipped into the slot numbered by its
    /// ITEMTYPE, so the weapon sits in 1 and the head ornament (头饰, the fashion part of the model)
    /// in 8, as getRoleInfo.createPinfo reads them.
    /// </summary>
    public enum ITEM_SLOT : byte
    {
        WEAPON = 1,
        TOU = 8
    }
}
