using UnityEngine;
using UnityEngine.UI;

public class ReceiptPanel : MonoBehaviour
{
	[SerializeField]
	private Text nameText;
	[SerializeField]
	private Text timerText;

	// Shows the dish and its time left in whole seconds
	public void ShowReceipt(string _name, float curTimer)
	{
		nameText.text = _name;
		timerText.text = ((int) curTimer).ToString();
	}
}
