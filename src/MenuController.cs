/*
 * Drives menu switching and mode loading. Each Set...Mode coroutine records the mode and disables
 * the controller against repeat presses. On iPad it shows a loading graphic, then it loads the
 * mode's scene additively, swaps to that mode's inner menu and hides the containers. ChangeMenu
 * and ReturnToDefaultMenu swap the current inner menu, Show turns the containers and current menu
 * on, and Hide turns them off. The platform arrives through OnPlatformChanged and decides whether
 * the loading graphic and tap-to-continue are used.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MenuController : MonoBehaviour, IPlatformSpecific
{
	/// <summary>
	/// Static handle other scripts call through; not saved with the object.
	/// </summary>
	[System.NonSerialized]
	public static MenuController instance;
	public GameObject loadingGraphic;
	public GameObject defaultMenu;
	public GameObject arcadeMenu;
	public GameObject campaignMenu;
	public GameObject puzzleMenu;
	public GameObject gameOverMenu;
	public Texture2D campaignTexture;
	public Texture2D arcadeTexture;
	public Texture2D puzzleTexture;
	public GameObject menuContainer;
	public GameObject innerMenuContainer;
	public GameObject menuAssetContaner;
	public GameObject copyright;
	/// <summary>
	/// Clone of the loadingGraphic prefab; LoadLevel reads it on iPad and destroys it after
	/// loading.
	/// </summary>
	private GameObject _loadingGraphic;
	private GameObject _currentMenu;
	
	/// <summary>
	/// Mode chosen by the last Set...Mode call, replayed by LoadLastMode.
	/// </summary>
	private GameMode _lastMode;
	
	/// <summary>
	/// Set only by OnPlatformChanged; IPAD turns on the loading graphic and the wait for a tap.
	/// </summary>
	private Platform _platform;

	/// <summary>
	/// enabled is set true here so the mode coroutines, which exit while disabled, can run.
	/// </summary>
	public void Start ()
	{
		PlatformManager.instance.AddSpecific (this);
		enabled = true;
		
		_currentMenu = defaultMenu;
		ReturnToDefaultMenu();
	}



	public void OnPlatformChanged (Platform platform)
	{
		_platform = platform;
	}

	/// <summary>
	/// levelNumber is one-based: level 3 stores index 2 in Game.levelToLoad and asks the data
	/// provider for index 2.
	/// </summary>
	public IEnumerator SetCampaignMode(int levelNumber)
	{	// use this from Level select or from within a campaign level
		// ButtonPressed clears enabled, so a repeat call before ChangeMenu re-enables the
		// controller exits here.
		if (!enabled) yield break;
		_lastMode = GameMode.CAMPAIGN;
		
		var data = DataProvider.instance;
		Game.levelToLoad = levelNumber - 1;
		data.LoadCampaignLevel(levelNumber - 1);
		ButtonPressed();
		yield return StartCoroutine(SetLoadingGraphic (campaignTexture));
		yield return StartCoroutine (LoadLevel("Campaign")); // start loading next level immediately
		while (data.isLoading("CampaignLevel")) yield return null;
		ChangeMenu(campaignMenu);
		Hide();
	}
	

	
	/// <summary>
	/// Arcade always starts at level index 0; the style is kept in ArcadeGame's static so
	/// LoadLastMode can reuse it.
	/// </summary>
	public IEnumerator SetArcadeMode(ArcadeGameStyle gameStyle)
	{ // use from this level select or samething
		if (!enabled) yield break;
		_lastMode = GameMode.ARCADE;
		
		ArcadeGame.arcadeGameStyle = gameStyle;
		Game.levelToLoad = 0;
		ButtonPressed();
		
		yield return StartCoroutine (SetLoadingGraphic(arcadeTexture));
		yield return StartCoroutine (LoadLevel("Arcade"));
		ChangeMenu(arcadeMenu);
		Hide();
	}
	
	public IEnumerator SetPuzzleMode (int levelNumber)
	{	// use from this puzzle select or puzzle game intermediate menu
		if (!enabled) yield break;
		print ("SETPUZZLEMODE");
		_lastMode = GameMode.PUZZLE;
		
		// Stored as given, without the minus one the campaign path applies.
		Game.levelToLoad = levelNumber;
		ButtonPressed();

		// A running puzzle game starts the new level in place and resumes, instead of loading the
		// Puzzle scene again.
		if (Game.instance && Game.instance.mode == GameMode.PUZZLE) {
			print("BOUT TO RESUME WITH NEW LEVEL IN SETPUZZLEMODE");
			StartCoroutine(Game.instance.StartLevel(Game.levelToLoad));
			Game.instance.Resume();
			Cameras.instance.BroadcastMessage ("HideMenu");
		} else {
			print("STARTYIELDS IN PUZZLEMODE");
			yield return StartCoroutine (SetLoadingGraphic(puzzleTexture));
			yield return StartCoroutine (LoadLevel("Puzzle"));
			print("YIELDS DONE IN PUZZLEMODE");
		}
		ChangeMenu(puzzleMenu);
		Hide();
	}

	/// <summary>
	/// Campaign adds one back because SetCampaignMode subtracts one, so index 2 reloads as level 3,
	/// the same level; puzzle mode does nothing here.
	/// </summary>
	public void LoadLastMode ()
	{
		switch (_lastMode) {
			case GameMode.CAMPAIGN:
				StartCoroutine(SetCampaignMode (Game.levelToLoad+1));
				break;
			case GameMode.ARCADE:
				StartCoroutine(SetArcadeMode (ArcadeGame.arcadeGameStyle));
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Shows a new loading graphic at once, without the fade or platform check SetLoadingGraphic
	/// uses.
	/// </summary>
	public void ShowLoadingGraphic(Texture2D texture)
	{
		_loadingGraphic = Instantiate (loadingGraphic, loadingGraphic.transform.position, loadingGraphic.transform.rotation)
			as GameObject;
		LoadingGraphic script = _loadingGraphic.GetComponent (typeof(LoadingGraphic)) as LoadingGraphic;
		script.ShowInstantly (texture);
	}

	/// <summary>
	/// Off iPad it ends at once and leaves _loadingGraphic as it was.
	/// </summary>
	public IEnumerator SetLoadingGraphic(Texture2D texture)
	{
		if (_platform == Platform.IPAD) {
			_loadingGraphic = Instantiate (loadingGraphic, loadingGraphic.transform.position, loadingGraphic.transform.rotation)
				as GameObject;
			LoadingGraphic script = _loadingGraphic.GetComponent (typeof(LoadingGraphic)) as LoadingGraphic;
			StartCoroutine (script.Show (texture));
            yield return new WaitForSeconds (script.loadingFadeTime);
		} else
			yield break;
	}

	public IEnumerator LoadLevel (string levelName)
	{
		// High priority gives the background load more time each frame.
		Application.backgroundLoadingPriority = ThreadPriority.High;
		// Additive, so the menu scene stays loaded alongside the mode's scene.
		AsyncOperation async = Application.LoadLevelAdditiveAsync (levelName);
		yield return async;

		// On iPad the player must tap the loading graphic before the game may start.
		if (_platform == Platform.IPAD) {
			LoadingGraphic script = _loadingGraphic.GetComponent(typeof(LoadingGraphic)) as LoadingGraphic;
			StartCoroutine(script.GameLoaded());
			yield return StartCoroutine(script.WaitForTap());
		} else 
			yield return null;
		
		Cameras.instance.BroadcastMessage ("HideMenu");
		Game.instance.allowGameToStart = true;
		Destroy(_loadingGraphic);
	}

	public void ShowGameOver ()
	{
		ChangeMenu (gameOverMenu);
	}

	/// <summary>
	/// Re-enabling here ends the lock set by ButtonPressed.
	/// </summary>
	public void ChangeMenu (GameObject menu)
	{	// for inner menus
		_deactivateCurrentMenu();
		_currentMenu = menu;
		Show ();
		enabled = true;
	}

	public void ReturnToDefaultMenu ()
	{	// goes back to default menu without unloading level / arcade game
		_deactivateCurrentMenu();
		_currentMenu = defaultMenu;
		Show ();
		Game.DestroyGame();  // to prevent any further timer actions. this is weak
	}
	
	/// <summary>
	/// Ancestors are activated first because a child stays inactive while any parent is off; the
	/// menu must handle ActivateMenu or Unity logs an error.
	/// </summary>
	private void _activateCurrentMenu ()
	{
		if (!_currentMenu) return;
		for (var parent = _currentMenu.transform.parent; parent; parent = parent.parent)
			parent.gameObject.SetActive (true);
		_currentMenu.SetActive (true);
		_currentMenu.SendMessage("ActivateMenu");
	}
	
	private void _deactivateCurrentMenu ()
	{
		if (!_currentMenu) return;
		_currentMenu.active = true;
		_currentMenu.SendMessage("DeactivateMenu",SendMessageOptions.DontRequireReceiver);
	}


	/// <summary>
	/// Blocks further mode requests until ChangeMenu runs.
	/// </summary>
	public void ButtonPressed () 
	{
		enabled = false;
	}

	public void DestroyCopyright() 
	{
		if (copyright) Destroy(copyright);
	}

	/// <summary>
	/// Turns off each assigned container and all its children.
	/// </summary>
	public void Hide ()
	{
		if (menuContainer) menuContainer.SetActiveRecursively (false);
		if (innerMenuContainer) innerMenuContainer.SetActiveRecursively (false);
		if (menuAssetContaner) menuAssetContaner.SetActiveRecursively(false);
	}

	/// <summary>
	/// The two outer containers are switched on without their children; the current menu and its
	/// parents are turned on by _activateCurrentMenu.
	/// </summary>
	public void Show ()
	{
		if (menuContainer) menuContainer.active = true;
		if (innerMenuContainer) innerMenuContainer.active = true;;
		if (menuAssetContaner) menuAssetContaner.SetActiveRecursively(true);
		_activateCurrentMenu();
	}
}
