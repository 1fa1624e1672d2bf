/*
 * Plays the reveal of one earned puzzle piece over a dimmed backdrop. ShowGetPuzzle parses an id
 * of three underscore-separated integers into animal, rank and part, then starts the PlayPuzzle
 * coroutine. That coroutine cuts the piece out of the animal icon with MathPuzzle, slides a
 * PuzzleElement in, and swaps it for a second element that stays until ClosePage destroys it.
 * IsPlayAnimate is true for the whole animation, so a click on the white overlay closes the page
 * only after the reveal ends. The page is hidden by parking it far above the screen rather than
 * deactivating it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class PopupPagePuzzle : SingletonMono<PopupPagePuzzle>
{
	[SerializeField]
	private RectTransform	RectTransformThisPage;
	[SerializeField]
	private GameObject		GameObjectImageMagazine;
	[SerializeField]
	private GameObject		GameObjectAwardGroup;
	[SerializeField]
	private Image			ImageFade;
	[SerializeField]
	private Image			ImageAwardPuzzle;
	[SerializeField]
	private Image			ImageFadeWhite;
	[SerializeField]
	private Text			TextAward;
	[SerializeField]
	private RectTransform		RectTransformImageAwardPuzzle;
	[SerializeField]
	private GameObject			PrefabPuzzleElement;
	[SerializeField]
	private GameObject			GameObjectDiamondGroup;
	[SerializeField]
	private GameObject			GameObjectLight1;
	[SerializeField]
	private GameObject			GameObjectLight2;
	[SerializeField]
	private GameObject			GameObjectLight3;
	[SerializeField]
	private GameObject			GameObjectLight4;
	[SerializeField]
	private GameObject			GameObjectLight5;
	[SerializeField]
	private GameObject			GameObjectLight6;
	[SerializeField]
	private Color[]				ColorsRank = new Color[5];
	public bool 			IsOpen { get; private set; }

	/*----Private----*/
	private bool			IsPlayAnimate = false;
	private string			PuzzleID = string.Empty;
	/// <summary>
	/// Filled by SplitPuzzleID from PuzzleID; Rank picks the grid size and fill colour, and Part
	/// picks the 1-based cell of that grid.
	/// </summary>
	private int				AnimalID, Rank, Part;
	private bool			IsRepeat = false;
	/// <summary>
	/// The element left on screen after the reveal; each run overwrites this reference, and
	/// ClosePage destroys whatever it holds.
	/// </summary>
	private GameObject		ClonePuzzleElement2;
	/// <summary>
	/// The piece cut made by MathPuzzle, destroyed with its texture when the next one is made.
	/// </summary>
	private Sprite			SpritePuzzleCut;

	private void Start()
	{
		// Parks the page 3000 units above its anchor so it stays off screen until ShowGetPuzzle
		// snaps it back to zero.
		RectTransformThisPage.anchoredPosition = Vector2.up * 3000f;
		// The white flash overlay doubles as the close button once the reveal has finished.
		AddClick(ImageFadeWhite.gameObject, ClickImageFadeWhite);
	}
//------------------------- Local Function -------------------------
	private	void AddClick(GameObject gameObjectButton, EventTriggerListener.VoidDelegate voidDelegate)
	{
		// Handlers are added with +=, so each call stacks another listener on the same object.
		EventTriggerListener.Get(gameObjectButton).onClick += voidDelegate;
	}
//------------------------------------------------------------------
	/// <summary>
	/// Raises the click image fade white event.
	/// </summary>
	/// <param name="gameObjectClick">Game object click.</param>
	private void ClickImageFadeWhite(GameObject gameObjectClick)
	{
		// Clicks during the reveal are dropped; the page can only close after PlayPuzzle has
		// cleared IsPlayAnimate.
		if (IsPlayAnimate == false)
		{
			ClosePage();
		}
	}
//------------------------------------------------------------------
	/// <summary>
	/// Shows the get puzzle.
	/// </summary>
	/// <param name="puzzleID">Puzzle I.</param>
	public void ShowGetPuzzle(string puzzleID, bool isRepeat)
	{
		// A null or empty id returns before anything is shown, leaving IsOpen and all visuals
		// unchanged.
		if (string.IsNullOrEmpty(puzzleID))
		{
			return;
		}
		IsOpen = true;
		// Clears text left by the previous SetAwardText and restores the award image's colour,
		// which PlayPuzzle set to clear on the last run.
		TextAward.text = string.Empty;
		ImageAwardPuzzle.color = Color.white;
		IsPlayAnimate = true;
		PuzzleID = puzzleID;
		IsRepeat = isRepeat;
		SplitPuzzleID();
		ImageFade.gameObject.SetActive(true);
		// Fades the backdrop to 0.8 alpha over 0.25 s; ClosePage resets its colour to clear, so
		// each opening fades from transparent.
		ImageFade.DOFade(0.8f, 0.25f);
		// Moves the page on screen in one step; there is no slide-in tween.
		RectTransformThisPage.anchoredPosition = Vector2.zero;
		StartCoroutine(PlayPuzzle());
	}
//------------------------------------------------------------------
	/// <summary>
	/// Splits the puzzle I.
	/// </summary>
	private void SplitPuzzleID()
	{
		// For an id such as "12_3_5" this gives AnimalID 12, Rank 3 and Part 5. int.Parse throws
		// FormatException on a non-numeric field, and an id with fewer than three fields throws
		// IndexOutOfRangeException.
		AnimalID = int.Parse(PuzzleID.Split('_')[0]);
		Rank = int.Parse(PuzzleID.Split('_')[1]);
		Part = int.Parse(PuzzleID.Split('_')[2]);
	}
//------------------------------------------------------------------
	private PuzzleElement ClonePuzzleElement()
	{
		GameObject puzzleElementObject = Instantiate(PrefabPuzzleElement);
		// Passing false keeps the prefab's local layout under the page instead of preserving its
		// world position.
		puzzleElementObject.transform.SetParent(RectTransformThisPage, false);
		return puzzleElementObject.GetComponent<PuzzleElement>();
	}
//------------------------------------------------------------------
	/// <summary>
	/// Plaies the puzzle.
	/// </summary>
	private IEnumerator PlayPuzzle()
	{
	// 1. Open Magazine
		GameObjectImageMagazine.SetActive(true);
		// The whole sequence takes about 2.2 s of waits: 1 + 0.3 + 0.25 + 0.25 + 0.2 + 0.2.
		yield return new WaitForSeconds(1f);
	// 2. Show Find Picture
		SingletonMono<MusicManager>.Instance.PlaySound(SoundName.PuzzleFind);
		// The overlay flashes to 0.9 alpha, and the magazine is swapped for the award group
		// underneath that flash.
		ImageFadeWhite.DOFade(0.9f, 0.3f);
		yield return new WaitForSeconds(0.3f);
		GameObjectImageMagazine.SetActive(false);
		GameObjectAwardGroup.SetActive(true);
		// Must run before the sprite's size is read below, because it replaces
		// ImageAwardPuzzle.sprite with the freshly cut piece.
		MathPuzzle();
		PuzzleElement puzzleElement = ClonePuzzleElement();
		// The first sibling draws first, so the element sits behind the page's other children.
		puzzleElement.RectTransformThis.SetAsFirstSibling();
		// Starts 3000 units to the right, off screen, and slides to the centre together with the
		// award image's move below.
		puzzleElement.RectTransformThis.anchoredPosition = Vector2.right * 3000f;

		// A new piece passes its id to SetData and turns all six lights on; a repeat passes an
		// empty id and turns them off.
		if (IsRepeat == false)
		{
			puzzleElement.SetData(AnimalID, PuzzleID);
			GameObjectLight1.SetActive(true);
			GameObjectLight2.SetActive(true);
			GameObjectLight3.SetActive(true);
			GameObjectLight4.SetActive(true);
			GameObjectLight5.SetActive(true);
			GameObjectLight6.SetActive(true);
		}
		else	//IsRepeat == true
		{
			puzzleElement.SetData(AnimalID, string.Empty);
			GameObjectLight1.SetActive(false);
			GameObjectLight2.SetActive(false);
			GameObjectLight3.SetActive(false);
			GameObjectLight4.SetActive(false);
			GameObjectLight5.SetActive(false);
			GameObjectLight6.SetActive(false);
		}
		ImageFadeWhite.DOFade(0f, 0.25f);
		yield return new WaitForSeconds(0.25f);
		// The cut image rises 400 units while growing to twice the cut's pixel size; for rank 3
		// the 60×60 cut grows to 120×120. ClosePage restores the 360×360 size.
		RectTransformImageAwardPuzzle.DOAnchorPos(Vector2.up * 400f, 0.25f);
		float spriteWidth = ImageAwardPuzzle.sprite.textureRect.width;
		float spriteHeight = ImageAwardPuzzle.sprite.textureRect.height;
		RectTransformImageAwardPuzzle.DOSizeDelta(new Vector2(spriteWidth, spriteHeight) * 2f, 0.25f);
		puzzleElement.RectTransformThis.DOAnchorPos(Vector2.zero, 0.25f);
		yield return new WaitForSeconds(0.25f);
		// Returns the image to the centre over 0.25 s, overlapping the flash that follows.
		RectTransformImageAwardPuzzle.DOAnchorPos(Vector2.zero, 0.25f);
	// 3. Get Picture
		SingletonMono<MusicManager>.Instance.PlaySound(SoundName.PuzzleGet);
		ImageFadeWhite.DOFade(0.9f, 0.2f);
		yield return new WaitForSeconds(0.2f);
		// Under the white flash, the cut image is made clear, and the sliding element is replaced
		// by a fresh copy at the centre with an empty id.
		ImageAwardPuzzle.color = Color.clear;
		Destroy(puzzleElement.gameObject);
		PuzzleElement puzzleElement2 = ClonePuzzleElement();
		puzzleElement2.RectTransformThis.SetAsFirstSibling();
		ClonePuzzleElement2 = puzzleElement2.gameObject;
		puzzleElement2.RectTransformThis.anchoredPosition = Vector2.zero;
		puzzleElement2.SetData(AnimalID, string.Empty);
		ImageFadeWhite.DOFade(0f, 0.2f);

		yield return new WaitForSeconds(0.2f);
		// Runs only after the final flash has faded; the flag cleared next re-enables the overlay
		// click.
		SetAwardText();
		IsPlayAnimate = false;
	}
//------------------------------------------------------------------
	/// <summary>
	/// Sets the award text.
	/// </summary>
	private void SetAwardText()
	{
		// A new piece shows a formatted message naming the animal and hides the diamond group; a
		// repeat shows a fixed message and shows the diamond group.
		if (IsRepeat == false)
		{
			TextAward.text = string.Format(LocalizationTable.Instance.LocalizationText(2000030), LocalizationTable.Instance.LocalizationText(AnimalTable.Instance.Name(AnimalID)));
			GameObjectDiamondGroup.SetActive(false);
		}
		else	//IsRepeat == true
		{
			TextAward.text = LocalizationTable.Instance.LocalizationText(2000031);
			GameObjectDiamondGroup.SetActive(true);
		}
	}
//------------------------------------------------------------------
	/// <summary>
	/// Maths the puzzle.
	/// </summary>
	private void MathPuzzle()
	{
		// The texture is a separate object from the sprite, so both are destroyed to free the
		// previous cut before a new one is made.
		if (SpritePuzzleCut != null)
		{
			Destroy(SpritePuzzleCut.texture);
			Destroy(SpritePuzzleCut);
		}
		Sprite sprite = AssetBundleManager.Icon(AnimalTable.Instance.IconName(AnimalID));
		// Rank 1 is cut from a 2×2 grid; any other rank uses a Rank×Rank grid.
		int countDelta = (Rank == 1) ? 2 : Rank;

		// Cells tile a 180×180 area from the texture's bottom-left corner using integer division:
		// rank 1 or 2 gives 90 px, rank 3 gives 60, and rank 4 gives 45. The icon's texture must
		// be readable and must cover that area, or GetPixels throws.
		int widthDelta = 180 / countDelta;
		int heightDelta = 180 / countDelta;
		Texture2D t = new Texture2D(widthDelta, heightDelta);
		t.SetPixels(new Color[widthDelta * heightDelta]);
		t.Apply();
		int indexWidth = 0;
		int indexHeight = 0;
		int indexTemp = 1;
		// Numbers the cells from 1 with j varying fastest, so i is the column and j the row from
		// the bottom. For a 3×3 grid, Part 4 lands at i 1, j 0, and the read starts at (60, 0). A
		// Part outside 1 to countDelta² leaves the first cell selected.
		for (int i = 0; i < countDelta; i++)
		{
			for (int j = 0; j < countDelta; j++)
			{
				if (indexTemp == Part)
				{
					indexWidth = i;
					indexHeight = j;
				}
				indexTemp++;
			}
		}
		Color[] colors = sprite.texture.GetPixels(indexWidth * widthDelta, indexHeight * heightDelta, widthDelta, heightDelta);
		colors = RemoveClear(colors, Rank);
		t.SetPixels(colors);
		t.Apply();
		// A zero pivot is the bottom-left corner. The new sprite is also stored so that the next
		// call can destroy it.
		ImageAwardPuzzle.sprite = SpritePuzzleCut = Sprite.Create(t, new Rect(0f, 0f, widthDelta, heightDelta), Vector2.zero);
	}
//------------------------------------------------------------------
	/// <summary>
	/// Removes the clear.
	/// </summary>
	/// <returns>The clear.</returns>
	/// <param name="colors">Colors.</param>
	private Color[] RemoveClear(Color[] colors, int rank)
	{
		// Works in place on the array it is given and returns that same array.
		for (int i = 0; i < colors.Length; i++)
		{
			// Fully transparent pixels take the current rank's colour.
			if (colors[i].a == 0)
			{
				colors[i] = ColorsRank[Rank - 1];
			}
			// From rank 2 up, pixels whose RGB exactly matches the previous rank's colour are
			// repainted too; at rank 3, ColorsRank[1] becomes ColorsRank[2]. Rank 1 skips this
			// check, since its index would be -1.
			if (rank - 2 >= 0)
			{
				if (colors[i].r == ColorsRank[rank - 2].r && colors[i].g == ColorsRank[rank - 2].g && colors[i].b == ColorsRank[rank - 2].b)
				{
					colors[i] = ColorsRank[Rank - 1];
				}
			}
		}
		return colors;
	}
//------------------------------------------------------------------
	/// <summary>
	/// Closes the page.
	/// </summary>
	public void ClosePage()
	{
		IsOpen = false;
		GameObjectImageMagazine.SetActive(false);
		GameObjectAwardGroup.SetActive(false);
		GameObjectDiamondGroup.SetActive(false);
		// Undoes the DOSizeDelta growth from PlayPuzzle.
		RectTransformImageAwardPuzzle.sizeDelta = new Vector2(360f, 360f);
		ImageFade.gameObject.SetActive(false);
		// Sets the backdrop back to transparent so the next DOFade starts from zero alpha.
		ImageFade.color = Color.clear;
		Destroy(ClonePuzzleElement2);
		RectTransformThisPage.anchoredPosition = Vector2.up * 3000f;
	}
//------------------------- Local Function -------------------------
//------------------------------------------------------------------
}
