/// <summary>
/// Item stack: itemId and entityId both start as itemData.id, and num defaults to one.
/// </summary>
public class ItemVO
{
	public string itemId;
	public string entityId;
	public ItemData itemData;
	public int num;
	public int index;

	public ItemVO (ItemData itemData, int num = 1)
	{
		this.itemData = itemData;
		itemId = itemData.id;
		entityId = itemId;
		this.num = num;
	}
}
