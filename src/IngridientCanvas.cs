/*
 * On Start it passes itself to its Storage through SetCanvas. Initialize only stores the sprite,
 * count and infinite flag. Nothing changes on screen until UpdateCanvas copies them to the icon
 * and text.
 */
using UnityEngine;
using UnityEngine.UI;

public class IngridientCanvas : MonoBehaviour
{
	[SerializeField]
	private Storage storage;
	[SerializeField]
	private Image icon;
	[SerializeField]
	private Text countText;

	private Sprite sprite;
	private int count;
	private bool infinite;

	void Start()
	{
		storage.SetCanvas(this);
	}

	public void Initialize(Sprite sprite, int count, bool infinite)
	{
		this.sprite = sprite;
		this.count = count;
		this.infinite = infinite;
	}

	// An infinite supply shows no count
	public void UpdateCanvas()
	{
		icon.sprite = sprite;
		countText.text = infinite ? string.Empty : count.ToString();
	}
}
