/// <summary>One drop: an item id and its count (0 and 0 until set).</summary>
public class DropItem
{
    public int itemId;
    public int itemCount;
}
