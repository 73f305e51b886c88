/*
 * Handles a food item being stored in or taken from a den. CollectItem adds one fruit or meat to
 * the first den marked as the player's own, shows a brief "Stored" label and destroys the item's
 * parent object. DropItem removes one matching item from the first den that has any.
 */
using UnityEngine;
using UnityEngine.UI;

public class Storage : MonoBehaviour
{
    public bool Fruit;
    public bool Meat;
    public void CollectItem()
    {
        DenScript[] den =(DenScript[]) GameObject.FindObjectsOfType(typeof(DenScript));
        foreach (DenScript d in den)
        {
            // Fruit is checked before Meat, so an item flagged as both counts as fruit; if no den
            // is owned nothing is added, yet the item is still destroyed.
            if (Fruit)
            {
                if (d.OwnDen)
                {
                    d.AddFruit();
                    break;
                }
            }
            else if (Meat)
            {
                if (d.OwnDen)
                {
                    d.AddMeat();
                    break;
                }
            }
        }
        UIReferenceManager.Instance.HideButton("Eat");
        GameObject storedFoodText = (GameObject)Instantiate(Resources.Load("UIPrefabs/GetPoints"), Vector3.zero, Quaternion.identity);
        storedFoodText.GetComponentInChildren<Text>().rectTransform.localPosition = new Vector3(Random.Range(-150, 150), 0);
        storedFoodText.GetComponentInChildren<Text>().text = "Stored";
        Destroy(storedFoodText, 1f);
        Destroy(transform.parent.gameObject);

    }
    public void DropItem()
    {
        if (Fruit)
        {
            foreach (DenScript d in GameObject.FindObjectsOfType(typeof(DenScript)))
            {
                // Unlike CollectItem, any den holding stock qualifies, not only the player's own,
                // and the method returns after one removal.
                if (d.FruitAmount > 0)
                {
                    d.RemoveFruit();
                    return;
                }
            }
        }
        if (Meat)
        {
            foreach (DenScript d in GameObject.FindObjectsOfType(typeof(DenScript)))
            {
                if (d.MeatAmount > 0)
                {
                    d.RemoveMeat();
                    return;
                }
            }
        }
    }

}
