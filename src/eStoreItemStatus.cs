/// <summary>
/// Stored status of a store role: 0 not owned, 1 owned (no name is used for it), 2 equipped.
/// </summary>
public enum eStoreItemStatus
{
    STATUS_DEFAULT = 0,
    STATUS_EQUIPPED = 2
}
