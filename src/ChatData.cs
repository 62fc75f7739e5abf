/// <summary>
/// Chat channel kinds, and a per-message record holding the sender, text, send time and voice
/// samples.
/// </summary>
public enum ChatType
{
    Private = 1,
    World = 2,
    Guild = 3,
    Team = 4,
    System = 5,
    /// <summary>
    /// City shares System's value of 5, so the two compare equal.
    /// </summary>
    City = System,
}

public struct ChatInfo
{
    public uint playerId;
    public float sendTime;
    public ChatType type;
    public string sender;
    public string content;
    public ushort senderID;
    public bool isself;
    public bool isSound;
    public float[] Samples;
}
