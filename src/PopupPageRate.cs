/*
 * Shows a rating prompt that slides in over a dimmed backdrop. OpenPage hides the shop button and
 * the left button group, and turns the tutorial canvas on while the tutorial step is before
 * Finish_Living_First_Window. Yes and No both play the button sound and call ClosePage, which
 * reverses those steps; Yes also opens the store listing and records the rating.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PopupPageRate : SingletonMono<PopupPageRate>
{
	public bool 	IsOpen { get; private set; }

	[SerializeField]
	private		RectTransform		RectTransformThisPage;
	[SerializeField]
	private		Image				ImageFade;
	[SerializeField]
		private		GameObject		GameObjectButtonNo;
	[SerializeField]
		private		GameObject		GameObjectButtonYes;
	[SerializeField]
		private		GameObject		GameObjectButtonShop;

	private void Start()
	{
		AddClick(GameObjectButtonYes, ClickYes);
		AddClick(GameObjectButtonNo, ClickNo);
		// OpenPage and ClosePage tween the page between this off-screen spot and zero over 0.25 s.
		RectTransformThisPage.anchoredPosition = Vector2.up * 3000f;
	}

	private	void AddClick(GameObject gameObjectButton, EventTriggerListener.VoidDelegate voidDelegate)
	{
		EventTriggerListener.Get(gameObjectButton).onClick += voidDelegate;
	}

	public void OpenPage()
	{
		GameObjectButtonShop.SetActive(false);
		GameUIButton.Instance.HideLeftGroup();
		// NoobStep is compared by enum value, so every step earlier than
		// Finish_Living_First_Window counts.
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

	public void PublicClick()
	{
		// Lets other code dismiss the prompt as if No were pressed, sound included.
		ClickNo(null);
	}

	private void ClickYes(GameObject gameObjectClick)
	{
		SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Button);
		// The store address is built from Application.identifier, the app's package id.
		Application.OpenURL("market://details?id=" + Application.identifier);

		PlayerPrefsManager.IsRate = true;

		ClosePage();
	}

	private void ClickNo(GameObject gameObjectClick)
	{
		SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Button);
		ClosePage();
	}

	private void ClosePage()
	{
		// The backdrop disappears at once, while the page slides out over 0.25 s.
		ImageFade.gameObject.SetActive(false);
		ImageFade.color = Color.clear;
		RectTransformThisPage.DOAnchorPos(Vector2.up * 3000f, 0.25f);
		if (Singleton<PlayerDataSystem>.Instance.NoobStep < NoobStepName.Finish_Living_First_Window)
		{
			NoobSystem.Instance.SwitchCanvas(false);
		}
		GameObjectButtonShop.SetActive(true);
		GameUIButton.Instance.ShowLeftGroup();
		IsOpen = false;
	}
}
