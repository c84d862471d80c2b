/*
 * Runs a fixed set of checks against the ItemManager singleton once, when Unity calls Start, and
 * reports each result to the console. Each Test method queries ItemManager.instance, computes a
 * boolean and passes it with a description to Assert. Assert colours the message green for a pass
 * and red for a fail and never throws, so every check still runs after one fails. The checks cover
 * the item and similar-shape counts, presence of named shape groups, the contents of one group,
 * category membership for given pairs, and whether randomly drawn items repeat a shape group.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestItemManager : MonoBehaviour
{
    /// <summary>
    /// Checks run in this order, separated by star lines in the log; ItemManager.instance must
    /// already be non-null here, since the first check dereferences it.
    /// </summary>
    void Start()
    {
        TestNumberOfItems();
        Debug.Log("******************************");
        TestNumberOfSimilarShapes();
        Debug.Log("******************************");
        TestSimilarShapesExist(new string[] { "acorns", "crystals", "foobar", "bar", "beetles1", "beetles3" });
        Debug.Log("******************************");
        TestSimilarShapeValues();
        Debug.Log("******************************");
        TestIsShapeInCategory("book_01", "books");
        TestIsShapeInCategory("book_02", "books");
        TestIsShapeInCategory("barber_bottle", "bottles2");
        TestIsShapeInCategory("barber_bottle", "bottles3");
        TestIsShapeInCategory("book_no (non existing)", "books");
        TestIsShapeInCategory("book_01", "no_category (non existing)");
        Debug.Log("******************************");
        TestGetRandomItemsWithUniqueShapes(200);
    }

    void Update()
    {

    }

    private void TestNumberOfItems()
    {
        List<string> _allItemsIDs = ItemManager.instance.GetAllItemIDs();
        // 583 and 101 in the next check are the expected totals of the loaded data; any other
        // count logs the message in red.
        bool expression = _allItemsIDs.Count == 583;
        Assert(expression, "TestNumberOfItems : allItemsIDs.Count == 583");
    }
    private void TestNumberOfSimilarShapes()
    {
        List<string> _allSimilarShapeIDs = ItemManager.instance.GetAllSimilarShapeIDs();
        bool expression = _allSimilarShapeIDs.Count == 101;
        Assert(expression, "TestNumberOfSimilarShapes : allSimilarShapeIDs.Count == 101");
    }

    private void TestSimilarShapesExist(string[] items)
    {

        // Each name gets its own green or red line, so one missing group does not hide the others.
        List<string> _items = new List<string>();
        _items.AddRange(items);
        List<string> _allSimilarShapeIDs = ItemManager.instance.GetAllSimilarShapeIDs();
        for (int i = 0; i < _items.Count; i++)
        {
            bool expression = _allSimilarShapeIDs.Contains(_items[i]);
            Assert(expression, "TestSimilarShapesExist : allSimilarShapeIDs.Contains("+_items[i]+")");
        }
    }

    private void TestSimilarShapeValues()
    {
        List<string> _goodSimilarShapeValue = new List<string>()
        {
            "bicycle",
            "bicycle_02",
        };

        // Only presence of the expected IDs is checked; extra entries in the returned list do not
        // fail it.
        List<string> _mySimilarShapes = ItemManager.instance.GetSimilarShapes("bicycle");
        for (int i = 0; i < _goodSimilarShapeValue.Count; i++)
        {
            bool expression = _mySimilarShapes.Contains(_goodSimilarShapeValue[i]);
            Assert(expression, "TestSimilarShapeValues : similarShapes.Contains(" + _goodSimilarShapeValue[i] + ")");
        }
    }

    private void TestIsShapeInCategory(string shapeName, string categoryName)
    {
        Assert(ItemManager.instance.IsShapeInCategory(shapeName, categoryName), "TestIsShapeInCategory : "+shapeName+ " in "+ categoryName);
    }

    private void TestGetRandomItemsWithUniqueShapes(int number)
    {
        List<string> allSimilarShapeIDs = ItemManager.instance.GetAllSimilarShapeIDs();
        Item[] _items = ItemManager.instance.GetRandomItemsWithUniqueShape(number);

        Assert(_items.Length == number, "TestGetRandomItemsWithUniqueShapes : items.Length == " + number);

        Dictionary<string, int> nbTimesPerSimilarItem = new Dictionary<string, int>();

        // For every returned item, every similar-shape group whose category contains its itemId is
        // tallied, so an item in several groups increments each of them.
        for (int i = 0; i < _items.Length; i++)
        {
            for (int j = 0; j < allSimilarShapeIDs.Count; j++)
            {
                if (ItemManager.instance.IsShapeInCategory(_items[i].itemId, allSimilarShapeIDs[j]))
                {
                    // Groups that no drawn item belongs to never get a key and are therefore never
                    // asserted.
                    if (!nbTimesPerSimilarItem.ContainsKey(allSimilarShapeIDs[j]))
                        nbTimesPerSimilarItem[allSimilarShapeIDs[j]] = 0;

                    nbTimesPerSimilarItem[allSimilarShapeIDs[j]]++;
                }
            }
        }

        foreach (KeyValuePair<string, int> pair in nbTimesPerSimilarItem)
        {
            // Each tallied group must have been hit exactly once; two items sharing group X leave
            // X at 2 and log it in red.
            Assert(pair.Value == 1, "TestGetRandomItemsWithUniqueShapes : "+ pair.Key + " used only "+ pair.Value +" times");
        }
    }


    private void Assert(bool expression, string message)
    {
        // Only logs through a rich-text colour tag; a failed check never stops execution or
        // throws.
        if (expression)
        {
            Debug.Log(string.Format("<color=green>{0}</color>", message));
        }
        else
        {
            Debug.Log(string.Format("<color=red>{0}</color>", message));
        }
    }
}
