/*
 * Drives the main menu through the headless host. It covers high-score lists and the network
 * choice surviving a restart, one selected button at a time with its inner panel, score and
 * progress panels filled from saved player prefs, and dragging the scores list. The helpers find a
 * button by its label and read the list's rows from the top, ordered by their z position.
 */
using System.Linq;
using Headless;
using UnityEngine;
using Xunit;

public class MenuTests : EngineTest
{
	/// <summary>
	/// The button's game object carries its label as its name.
	/// </summary>
	static MenuButton Button(string label) => (MenuButton)GameObject.Find(label).GetComponent(typeof(MenuButton));

	/// <summary>
	/// Selecting a button moves it in local z, so comparing z before and after tells whether a
	/// button is still raised.
	/// </summary>
	static float Z(Component c) => c.transform.localPosition.z;

	static T Find<T>() where T : Object => (T)Object.FindObjectOfType(typeof(T));

	// The high-score list top to bottom: a header's title, or an entry's texts.
	static string[] Rows() => Find<ScoreboardHighScores>().transform.Cast<Transform>()
		.OrderByDescending(row => row.localPosition.z)
		.Select(row => row.GetComponent(typeof(ScoreboardHeader)) is ScoreboardHeader header ? header.title.text
			: string.Join(" ", new[] { "placement", "level", "score", "time" }
				.Select(field => (TextMesh)typeof(ScoreboardHighScoreEntry).GetField(field).GetValue(row.GetComponent(typeof(ScoreboardHighScoreEntry))))
				.Where(text => text).Select(text => text.text)))
		.ToArray();

	[Fact]
	public void ASubmittedCampaignScoreIsListedAndTheNetworkChoiceIsKept()
	{
		StartToMenu();
		Host.Click("Submit Campaign");
		Host.Step();
		Tap("SCORES");
		string[] rows = Rows();
		Assert.Equal("CAMPAIGN", rows[0]);
		// Placement 01, a two-digit level and a score of 10 from the single submitted score.
		Assert.Matches("^01 [0-9]{2} 10$", rows[1]);
		Assert.Equal(2, rows.Length);

		Transform arrow = Find<ScoreboardOnline>().arrow;
		Assert.Equal(5.51f, arrow.localPosition.x, 2);
		Tap("ALTERNATE NETWORK");
		// Tapping the alternate network moves the marker arrow from 5.51 to 1.26 in local x.
		Assert.Equal(1.26f, arrow.localPosition.x, 2);

		// Quit and start again: the score and the network are read back.
		Restart();
		StartToMenu();
		Tap("SCORES");
		// The rows read after the restart must equal those from the first run.
		Assert.Equal(rows, Rows());
		Assert.Equal(1.26f, Find<ScoreboardOnline>().arrow.localPosition.x, 2);
	}

	[Fact]
	public void OneButtonIsSelectedAtATimeWithItsInnerMenuUntilReset()
	{
		StartToMenu();
		MenuButton scores = Button("SCORES"), credits = Button("CREDITS");
		UnlockableMenuButton arcade = (UnlockableMenuButton)Button("ARCADE");
		float scoresZ = Z(scores), creditsZ = Z(credits), arcadeZ = Z(arcade);
		GameObject highlight = MenuBackground.instance.background;

		Tap("SCORES");
		Assert.True(scores.innerMenu.activeSelf);
		Tap("CREDITS");
		Host.Run(0.5f);
		Assert.False(scores.innerMenu.activeSelf);
		Assert.True(credits.innerMenu.activeSelf);
		// Opening the credits lowers the scores button back to its starting z, while the credits
		// button stays raised.
		Assert.Equal(scoresZ, Z(scores), 4);
		Assert.NotEqual(creditsZ, Z(credits));
		Assert.Equal(credits.transform.position.z, highlight.transform.position.z, 2);
		// The highlight sits at the credits button's depth and is fully opaque.
		Assert.Equal(1f, highlight.renderer.material.color.a, 2);

		// Locked modes open their notice in place of the credits.
		Tap("ARCADE");
		Assert.True(arcade.lockedInnerMenu.activeSelf);
		Assert.False(credits.innerMenu.activeSelf);
		// The credits button drops back when arcade takes the selection.
		Assert.Equal(creditsZ, Z(credits), 4);

		// While a mode is starting the controller is disabled and presses are ignored.
		MenuController.instance.enabled = false;
		Tap("SCORES");
		Assert.False(scores.innerMenu.activeSelf);
		Assert.Equal(scoresZ, Z(scores), 4);
		MenuController.instance.enabled = true;

		MenuController.instance.defaultMenu.SendMessage("ResetMenu");
		Host.Run(0.5f);
		Assert.False(arcade.lockedInnerMenu.activeSelf);
		Assert.Equal(arcadeZ, Z(arcade), 4);
		// After the reset the arcade button is back in place and the highlight has faded to fully
		// transparent.
		Assert.Equal(0f, highlight.renderer.material.color.a, 2);

		// Reset, the button takes a press again: now unlocked, it opens the mode panel.
		PlayerPrefs.SetInt("GameModesUnlocked", 1);
		Tap("ARCADE");
		Assert.True(arcade.unlockedInnerMenu.activeSelf);
		Assert.False(arcade.lockedInnerMenu.activeSelf);
	}

	[Fact]
	public void ScorePanelsShowTheSavedListsAndProgress()
	{
		PlayerPrefs.SetInt("HighScore_Campaign_Score_0", 12345);
		PlayerPrefs.SetInt("HighScore_Campaign_Level_0", 7);
		PlayerPrefs.SetInt("HighScore_Campaign_Score_1", 500);
		PlayerPrefs.SetInt("HighScore_Campaign_Level_1", 3);
		PlayerPrefs.SetInt("HighScore_ArcadeSpeed_Score_0", 900);
		PlayerPrefs.SetInt("HighScore_ArcadeSpeed_Level_0", 4);
		PlayerPrefs.SetFloat("HighScore_ArcadeSpeed_Time_0", 125.3f);
		PlayerPrefs.SetInt("CAMPAIGN_HighestLevel", 16);
		PlayerPrefs.SetInt("ARCADE_SPEED_HighestLevel", 4);
		PlayerPrefs.SetInt("ARCADE_AGILITY_HighestLevel", 2);
		// Marks slots 0 to 4 of puzzle set 0 as done, which gives five solved puzzles.
		for (int slot = 0; slot < 5; slot++) PlayerPrefs.SetInt("Puzzle_0_" + slot, 1);
		StartToMenu();
		Tap("SCORES");
		// Modes without scores have no section; zero entries are not listed.
		Assert.Equal(new[] { "CAMPAIGN", "01 07 12,345", "02 03 500", "ARCADE SPEED", "01 04 900 2:05.3" }, Rows());
		// Pages above the list, then header 4 + entries 3 each + gap 4 per section.
		Assert.Equal(43f + (4 + 3 + 3 + 4) + (4 + 3 + 4), Find<Scroller>().height, 3);

		ScoreboardGeneral general = Find<ScoreboardGeneral>();
		// Level 16 reached: 15 of 30 levels done. 5 of the 20 puzzles done.
		Assert.Equal("50%", general.campaignProgressText.text);
		// A full circle is 360 degrees, so 50 percent is 180 degrees and 25 percent, below, is 90.
		Assert.Equal(180f, general.campaignProgress.toAngle, 2);
		Assert.Equal("25%", general.puzzleProgressText.text);
		Assert.Equal(90f, general.puzzleProgress.toAngle, 2);
		// Bars are relative to the best arcade level.
		Assert.Equal(new[] { 6f, 3f, 0f }, new[] { general.arcadeSpeedProgress, general.arcadeAgilityProgress, general.arcadeConfidenceProgress }.Select(bar => bar.size.y));
		Assert.Equal(new[] { "LEVEL 4", "LEVEL 2", "LEVEL 0" }, new[] { general.arcadeSpeedLevel, general.arcadeAgilityLevel, general.arcadeConfidenceLevel }.Select(text => text.text));
	}

	[Fact]
	public void ADragMovesTheScoresListByTheDragsLengthOnScreen()
	{
		StartToMenu();
		// Ten submitted scores make the list long enough to scroll.
		for (int i = 0; i < 10; i++)
		{
			Host.Click("Submit Campaign");
			Host.Step();
		}
		Tap("SCORES");
		// Lets the list finish moving into place before the header's position is taken.
		Host.Run(1);
		Camera ui = Find<Scroller>().referenceCamera;
		Transform header = GameObject.Find("Header_CAMPAIGN").transform;
		float y = ui.WorldToScreenPoint(header.position).y;

		Host.Drag(700, 150, 700, 350);
		Host.Run(1);
		// The drag runs 200 pixels upward on screen, from y 150 to y 350, so the header must rise
		// by the same 200 screen pixels, to the nearest whole pixel.
		Assert.Equal(y + 200, ui.WorldToScreenPoint(header.position).y, 0);
	}
}
