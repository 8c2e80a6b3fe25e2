/// <summary>
/// A single static interior node, shared by every reader.
/// </summary>
public static class InteriorManager
{
    public static TableContext_Interior.Interior_Node newInterior;
}
