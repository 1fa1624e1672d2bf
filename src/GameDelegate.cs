/// <summary>
/// Wild release popup answer: true for Yes, false for No.
/// </summary>
public delegate void PopupAfterClickWildRelease(bool isClickYes);

/// <summary>
/// Monkey popup answer: true for Yes, false for No.
/// </summary>
public delegate void PopupAfterClickMonkey(bool isClickYes);

/// <summary>
/// Bullhorn popup answer: true for Play, false for Cancel.
/// </summary>
public delegate void PopupAfterClickBullhorn(bool isClickYes);

/// <summary>
/// PopupPageCommon's OK button.
/// </summary>
public delegate void PopupAfterClickCommon();

/// <summary>
/// PopupPageMonkeyAfter's OK button.
/// </summary>
public delegate void PopupPageMonkeyAfterClick();

/// <summary>
/// Pays for the animal just placed by SelectAnimalPage.
/// </summary>
public delegate void CostBuyAnimal();
