/*
 * Shows a seed bonus panel over a dimmed backdrop, closed by its OK button or PublicClick.
 * OpenPage fills in the percentage and total, hides the shop button and left group, and turns the
 * tutorial canvas on during early tutorial steps; ClosePage reverses each of these.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PopupPageSeed : SingletonMono<PopupPageSeed>
{
	public bool 	IsOpen { get; private set; }

	[SerializeField]
	private		RectTransform		RectTransformThisPage;
	[SerializeField]
	private		Image				ImageFade;
	[SerializeField]
	private		Text				TextPer;
	[SerializeField]
	private		Text				TextTotal;
	[SerializeField]
	private		GameObject			GameObjectButtonOK;
	[SerializeField]
	private		GameObject			GameObjectButtonShop;

	private void Start()
	{
		// Only OK gets a handler; the shop button is just hidden while the panel is open.
		AddClick(GameObjectButtonOK, ClickOK);
	}

	private	void AddClick(GameObject gameObjectButton, EventTriggerListener.VoidDelegate voidDelegate)
	{
		EventTriggerListener.Get(gameObjectButton).onClick += voidDelegate;
	}

	private void ClickOK(GameObject gameObjectClick)
	{
		SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Button);
		ClosePage();
	}

	public void OpenPage()
	{
		GameObjectButtonShop.SetActive(false);
		GameUIButton.Instance.HideLeftGroup();
		// The rate is 2 plus StaticSeedPer, so with StaticSeedPer 3 the text reads 5%.
		int per = 2 + PlayerDataSystem.Instance.StaticSeedPer;

		TextPer.text = per + "%";

		// The total is Seed times that rate; 1000 seeds at rate 5 gives 5000, which is formatted
		// by BigNumberString with a percent sign appended.
		BigNumber.StdBigNumber total = Singleton<PlayerDataSystem>.Instance.Seed * per;
		TextTotal.text = GameStringSystem.BigNumberString(total) + "%";
		if (Singleton<PlayerDataSystem>.Instance.NoobStep < NoobStepName.Finish_Living_First_Window)
		{
			NoobSystem.Instance.SwitchCanvas(true);
		}
		RunOpenPage();
		IsOpen = true;
	}

	private	void	RunOpenPage()
	{
		ImageFade.gameObject.SetActive(true);
		ImageFade.DOFade(0.8f, 0.25f);
		RectTransformThisPage.DOAnchorPos(Vector2.zero, 0.25f);
	}

	private void ClosePage()
	{
		ImageFade.gameObject.SetActive(false);
		ImageFade.color = Color.clear;
		// Slides the panel 3000 units up over 0.25 s, while the backdrop hides at once.
		RectTransformThisPage.DOAnchorPos(Vector2.up * 3000f, 0.25f);
		GameObjectButtonShop.SetActive(true);
		GameUIButton.Instance.ShowLeftGroup();
		if (PlayerDataSystem.Instance.NoobStep < NoobStepName.Finish_Living_First_Window)
		{
			NoobSystem.Instance.SwitchCanvas(false);
		}
		IsOpen = false;
	}

	public void PublicClick()
	{
		// Lets other code close the panel as if OK were pressed, button sound included.
		ClickOK(null);
	}
}
