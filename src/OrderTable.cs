/*
 * Table the player hands ingredients to: any held ingredient is checked by name against the order
 * manager's orders, a mismatch plays a sound, and the player's hands are emptied either way.
 */
using UnityEngine;

public class OrderTable : MonoBehaviour, IUsable
{
    [SerializeField] private OrderManager orderManager;
    [SerializeField] private GameObject highlightObject;

    void Awake()
    {
        // Highlight starts hidden until SetHighlight(true) is called.
        SetHighlight(false);
    }

    void Start()
    {
        GameManager.Instance.AddOrderTable(this);
    }

    public bool CanUse(Ingridient ingridient)
    {
        return ingridient != null;
    }

    public Ingridient Use(Ingridient ingridient)
    {
        if (ingridient == null) return null;
        if (orderManager.CheckInOrders(ingridient._name))
        {
            Debug.Log("Заказ правильный");
        }
        else
        {
            Debug.Log("Игрок выполнил какой-то левый заказ");
            AudioManager.PlaySound("wrongorder", 1f);
        }
        // Runs for matched and unmatched orders alike, so the ingredient is always consumed.
        PlayerController.Instance.ClearHands();
        return null;
    }

    public void SetHighlight(bool on)
    {
        if (highlightObject != null)
        {
            highlightObject.SetActive(on);
        }
    }
}
