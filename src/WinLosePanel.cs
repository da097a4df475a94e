/*
 * Fills the end-of-round panel from values the caller passes in. It shows as many stars as asked,
 * titles the panel with free mode or a mission number, and writes each count and sum as plain
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinLosePanel : MonoBehaviour
{
	[SerializeField]
	private GameObject[] stars;
	[SerializeField]
	private Text title;
	[SerializeField]
	private Text completedText;
	[SerializeField]
	private Text failedText;
	[SerializeField]
	private Text rewardText;
	[SerializeField]
	private Text tipText;
	[SerializeField]
	private Text penaltyText;
	[SerializeField]
	private Text totalText;

	public void Initialize(OrderManager orderManager, int starsAmmount, int completed, int failed,
		int reward, int tip, int penalty, int total)
	{
		// With three stars and starsAmmount 2, Star1 and Star2 show and Star3 hides; 0 or less
		// hides all, and more than three shows all.
		for (int i = 0; i < stars.Length; i++)
		{
			stars[i].SetActive(i < starsAmmount);
		}

		// curMission counts from zero, so 0 is titled "Mission 1".
		title.text = orderManager.isFreeMode() ? "Free mode" : "Mission " + (orderManager.curMission + 1);
		completedText.text = completed.ToString();
		failedText.text = failed.ToString();
		rewardText.text = reward.ToString();
		tipText.text = tip.ToString();
		penaltyText.text = penalty.ToString();
		totalText.text = total.ToString();
	}
}
