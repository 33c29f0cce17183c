using System.Linq;
using UnityEngine;

public class ItemSet
{
    public string name;
    public Item[] items = new Item[0];
}

public class ItemManager : MonoBehaviour
{
    public static ItemManager Instance { get; private set; }

    public ItemSet[] itemSets = new ItemSet[0];

    public void Awake()
    {
        Instance = this;
    }

    public ItemSet GetItemSet(string name)
    {
        return itemSets.FirstOrDefault(itemSet => itemSet.name == name);
    }

    /// <summary>
    /// Puts every item back to how a new player finds it: locked, new and unused.
    /// </summary>
    public void DebugReset()
    {
        foreach (ItemSet itemSet in itemSets)
        {
            foreach (Item item in itemSet.items)
            {
                item.Unlocked = false;
                item.IsNew = true;
                item.HasBeenUsed = false;
            }
        }
    }
}
