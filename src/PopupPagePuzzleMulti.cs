/*
 * Plays the puzzle piece reveal three times in a row, once for each of three earned pieces.
 * ShowGetPuzzle parses all three ids up front and starts PlayPuzzle for the first one. RunNow
 * selects the current entry in every per-piece array. Each overlay click after a reveal resets the
 * award visuals and plays the next piece, and the click after the third piece sets RunNow back to
 * 0 and closes the page. IsPlayAnimate blocks clicks while a reveal runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class PopupPagePuzzleMulti : SingletonMono<PopupPagePuzzleMulti>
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
	/// <summary>
	/// Indexed by rank minus one, so with this five-entry default every piece's rank must be 1 to
	/// 5.
	/// </summary>
	[SerializeField]
	private Color[]				ColorsRank = new Color[5];
	public bool 			IsOpen { get; private set; }

	/*----Private----*/
	private bool			IsPlayAnimate = false;
	/// <summary>
	/// Index of the piece being shown, 0 to 2; every per-piece array lookup below uses it.
	/// </summary>
	private int				RunNow = 0;
	/// <summary>
	/// ShowGetPuzzle replaces these starting arrays with the caller's arrays; arrays are
	/// references, so the caller's arrays themselves are read.
	/// </summary>
	private string[]		PuzzleID = new string[3];
	private int[]			AnimalID = new int[3], Rank = new int[3], Part = new int[3];
	private bool[]			IsRepeat = new bool[3];
	/// <summary>
	/// Element left on screen by the latest reveal; the next-piece reset and ClosePage both destroy
	/// it.
	/// </summary>
	private GameObject		ClonePuzzleElement2;
	/// <summary>
	/// The piece cut made by MathPuzzle, destroyed with its texture when the next one is made.
	/// </summary>
	private Sprite			SpritePuzzleCut;

	private void Start()
	{
		// Parks the page 3000 units above its anchor until ShowGetPuzzle snaps it to zero.
		RectTransformThisPage.anchoredPosition = Vector2.up * 3000f;
		AddClick(ImageFadeWhite.gameObject, ClickImageFadeWhite);
	}
//------------------------- Local Function -------------------------
	private	void AddClick(GameObject gameObjectButton, EventTriggerListener.VoidDelegate voidDelegate)
	{
		// Handlers are added with +=, so each call stacks another listener.
		EventTriggerListener.Get(gameObjectButton).onClick += voidDelegate;
	}
//------------------------------------------------------------------
	/// <summary>
	/// Raises the click image fade white event.
	/// </summary>
	/// <param name="gameObjectClick">Game object click.</param>
	private void ClickImageFadeWhite(GameObject gameObjectClick)
	{
		// Ignored while a reveal is playing.
		if (IsPlayAnimate == false)
		{
			// With RunNow at 0 or 1 another piece follows: the clicks after the first and second
			// reveals play pieces 2 and 3, and the click after the third closes the page.
			if (RunNow < 2)
			{
				// Resets what the previous reveal left behind, as ClosePage does, but keeps the
				// dimmed backdrop and the page position.
				TextAward.text = string.Empty;
				ImageAwardPuzzle.color = Color.white;
				GameObjectImageMagazine.SetActive(false);
				GameObjectAwardGroup.SetActive(false);
				GameObjectDiamondGroup.SetActive(false);
				RectTransformImageAwardPuzzle.sizeDelta = new Vector2(360f, 360f);
				Destroy(ClonePuzzleElement2);
				RunNow++;
				// PlayPuzzle never sets this flag itself, so it is set here to block clicks until
				// the next reveal ends.
				IsPlayAnimate = true;
				StartCoroutine(PlayPuzzle());
			}
			else
			{
				// Reset before closing, because ShowGetPuzzle does not reset it and would
				// otherwise start at a later piece.
				RunNow = 0;
				ClosePage();
			}
		}
	}
//------------------------------------------------------------------
	/// <summary>
	/// Shows the get puzzle.
	/// </summary>
	/// <param name="puzzleID">Puzzle I.</param>
	public void ShowGetPuzzle(string[] puzzleID, bool[] isRepeat)
	{
		// Neither array is checked: both need at least three entries, and each id needs three
		// integer fields, or the parsing below throws.
		IsOpen = true;
		TextAward.text = string.Empty;
		ImageAwardPuzzle.color = Color.white;
		IsPlayAnimate = true;
		PuzzleID = puzzleID;
		IsRepeat = isRepeat;
		// All three ids are parsed now, so a malformed id fails before anything is shown.
		SplitPuzzleID(0);
		SplitPuzzleID(1);
		SplitPuzzleID(2);
		ImageFade.gameObject.SetActive(true);
		ImageFade.DOFade(0.8f, 0.25f);
		RectTransformThisPage.anchoredPosition = Vector2.zero;
		StartCoroutine(PlayPuzzle());
	}
//------------------------------------------------------------------
	/// <summary>
	/// Splits the puzzle I.
	/// </summary>
	private void SplitPuzzleID(int index)
	{
		// For "12_3_5" at this index this stores AnimalID 12, Rank 3 and Part 5.
		AnimalID[index] = int.Parse(PuzzleID[index].Split('_')[0]);
		Rank[index] = int.Parse(PuzzleID[index].Split('_')[1]);
		Part[index] = int.Parse(PuzzleID[index].Split('_')[2]);
	}
//------------------------------------------------------------------
	private PuzzleElement ClonePuzzleElement()
	{
		GameObject puzzleElementObject = Instantiate(PrefabPuzzleElement);
		puzzleElementObject.transform.SetParent(RectTransformThisPage, false);
		// Passing false keeps the prefab's local layout under the page.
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
		yield return new WaitForSeconds(1f);
	// 2. Show Find Picture
		SingletonMono<MusicManager>.Instance.PlaySound(SoundName.PuzzleFind);
		ImageFadeWhite.DOFade(0.9f, 0.3f);
		yield return new WaitForSeconds(0.3f);
		GameObjectImageMagazine.SetActive(false);
		GameObjectAwardGroup.SetActive(true);
		// Cuts the current piece and replaces ImageAwardPuzzle.sprite, whose size is read further
		// down.
		MathPuzzle();
		PuzzleElement puzzleElement = ClonePuzzleElement();
		puzzleElement.RectTransformThis.SetAsFirstSibling();
		puzzleElement.RectTransformThis.anchoredPosition = Vector2.right * 3000f;

		// The current piece's repeat flag decides whether SetData gets its id and whether the six
		// lights show.
		if (IsRepeat[RunNow] == false)
		{
			puzzleElement.SetData(AnimalID[RunNow], PuzzleID[RunNow]);
			GameObjectLight1.SetActive(true);
			GameObjectLight2.SetActive(true);
			GameObjectLight3.SetActive(true);
			GameObjectLight4.SetActive(true);
			GameObjectLight5.SetActive(true);
			GameObjectLight6.SetActive(true);
		}
		else	//IsRepeat == true
		{
			puzzleElement.SetData(AnimalID[RunNow], string.Empty);
			GameObjectLight1.SetActive(false);
			GameObjectLight2.SetActive(false);
			GameObjectLight3.SetActive(false);
			GameObjectLight4.SetActive(false);
			GameObjectLight5.SetActive(false);
			GameObjectLight6.SetActive(false);
		}
		ImageFadeWhite.DOFade(0f, 0.25f);
		yield return new WaitForSeconds(0.25f);
		// The cut image rises 400 units and grows to twice the cut's pixel size; a rank 4 cut of
		// 45×45 becomes 90×90.
		RectTransformImageAwardPuzzle.DOAnchorPos(Vector2.up * 400f, 0.25f);
		float spriteWidth = ImageAwardPuzzle.sprite.textureRect.width;
		float spriteHeight = ImageAwardPuzzle.sprite.textureRect.height;
		RectTransformImageAwardPuzzle.DOSizeDelta(new Vector2(spriteWidth, spriteHeight) * 2f, 0.25f);
		puzzleElement.RectTransformThis.DOAnchorPos(Vector2.zero, 0.25f);
		yield return new WaitForSeconds(0.25f);
		RectTransformImageAwardPuzzle.DOAnchorPos(Vector2.zero, 0.25f);
	// 3. Get Picture
		SingletonMono<MusicManager>.Instance.PlaySound(SoundName.PuzzleGet);
		ImageFadeWhite.DOFade(0.9f, 0.2f);
		yield return new WaitForSeconds(0.2f);
		// Under the white flash, the cut image is made clear and the sliding element is replaced
		// by a centred copy with an empty id.
		ImageAwardPuzzle.color = Color.clear;
		Destroy(puzzleElement.gameObject);
		PuzzleElement puzzleElement2 = ClonePuzzleElement();
		puzzleElement2.RectTransformThis.SetAsFirstSibling();
		ClonePuzzleElement2 = puzzleElement2.gameObject;
		puzzleElement2.RectTransformThis.anchoredPosition = Vector2.zero;
		puzzleElement2.SetData(AnimalID[RunNow], string.Empty);
		ImageFadeWhite.DOFade(0f, 0.2f);
		yield return new WaitForSeconds(0.2f);
		// Awards text appears only after the final flash fades; clearing the flag next lets the
		// overlay click advance.
		SetAwardText();
		IsPlayAnimate = false;
	}
//------------------------------------------------------------------
	/// <summary>
	/// Sets the award text.
	/// </summary>
	private void SetAwardText()
	{
		// A new piece gets the animal-named message and no diamond group; a repeat gets the fixed
		// message and the diamond group.
		if (IsRepeat[RunNow] == false)
		{
			TextAward.text = string.Format(LocalizationTable.Instance.LocalizationText(2000030), LocalizationTable.Instance.LocalizationText(AnimalTable.Instance.Name(AnimalID[RunNow])));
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
		// previous cut.
		if (SpritePuzzleCut != null)
		{
			Destroy(SpritePuzzleCut.texture);
			Destroy(SpritePuzzleCut);
		}
		Sprite sprite = AssetBundleManager.Icon(AnimalTable.Instance.IconName(AnimalID[RunNow]));
		// Grid size for the current piece: rank 1 uses a 2×2 grid, and any other rank uses
		// Rank×Rank.
		int countDelta = (Rank[RunNow] == 1) ? 2 : Rank[RunNow];

		// Cells tile a 180×180 area from the texture's bottom-left corner using integer division;
		// rank 5 gives 36 px cells. The texture must be readable and cover that area, or GetPixels
		// throws.
		int widthDelta = 180 / countDelta;
		int heightDelta = 180 / countDelta;
		Texture2D t = new Texture2D(widthDelta, heightDelta);
		t.SetPixels(new Color[widthDelta * heightDelta]);
		t.Apply();
		int indexWidth = 0;
		int indexHeight = 0;
		int indexTemp = 1;
		// Numbers the cells from 1 with j fastest: on a 2×2 grid, Part 3 gives i 1, j 0 and a read
		// from (90, 0). A Part out of range leaves the first cell.
		for (int i = 0; i < countDelta; i++)
		{
			for (int j = 0; j < countDelta; j++)
			{
				if (indexTemp == Part[RunNow])
				{
					indexWidth = i;
					indexHeight = j;
				}
				indexTemp++;
			}
		}
		Color[] colors = sprite.texture.GetPixels(indexWidth * widthDelta, indexHeight * heightDelta, widthDelta, heightDelta);
		colors = RemoveClear(colors, Rank[RunNow]);
		t.SetPixels(colors);
		t.Apply();
		// A zero pivot is the bottom-left corner; storing the sprite lets the next cut destroy it.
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
		for (int i = 0; i < colors.Length; i++)
		{
			if (colors[i].a == 0)
			{
				// The caller passes Rank[RunNow] as rank, so the replacement colour and the
				// compared colour both come from the current piece's rank.
				colors[i] = ColorsRank[Rank[RunNow] - 1];
			}
			// From rank 2 up, pixels matching the previous rank's colour in RGB are repainted too;
			// rank 1 skips this, since its index would be -1.
			if (rank - 2 >= 0)
			{
				if (colors[i].r == ColorsRank[rank - 2].r && colors[i].g == ColorsRank[rank - 2].g && colors[i].b == ColorsRank[rank - 2].b)
				{
					colors[i] = ColorsRank[Rank[RunNow] - 1];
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
		// Undoes the growth from PlayPuzzle so the next reveal starts from 360×360.
		RectTransformImageAwardPuzzle.sizeDelta = new Vector2(360f, 360f);
		ImageFade.gameObject.SetActive(false);
		// Sets the backdrop to transparent so the next DOFade starts from zero alpha.
		ImageFade.color = Color.clear;
		Destroy(ClonePuzzleElement2);
		RectTransformThisPage.anchoredPosition = Vector2.up * 3000f;
	}
//------------------------- Local Function -------------------------
//------------------------------------------------------------------
}
