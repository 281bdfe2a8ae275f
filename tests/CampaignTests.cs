/*
 * Runs the campaign through the headless host and checks its board rules. These are the tutorial's
 * first push and the next stage, which hexes count as petals for a seed on even and odd rows, how
 * a push shoves a run of gems, and what returns and explode gems add. Each test starts at a level
 * and places gems with Put, which takes a colour id and then row, column pairs. It reads the
 * outcome from Bloom, Settle, the on-screen texts or the board's gem list.
 */
using System.Linq;
using Headless;
using Xunit;

public class CampaignTests : CampaignTest
{
	[Fact]
	public void TutorialPushBloomsAndTheNextStageDropsIn()
	{
		StartToMenu();
		Tap("CAMPAIGN");
		Host.Run(3);
		// The quotes around each expected text make the check match a whole text on screen rather
		// than part of a longer one.
		Assert.Contains("\"LVL01\"", Host.Screen());
		Assert.Contains("\"20 PUSHES\"", Host.Screen());
		// One tap on a hex spends one push, so the counter goes from 20 to 19.
		Tap("hex (-2,-1)");
		Host.Run(3);
		string screen = Host.Screen();
		// Seven, the seed and its six petals, appears as a text after the first bloom.
		Assert.Contains("\"7\" at", screen);
		Assert.Contains("\"19 PUSHES\"", screen);
		Assert.Contains("\"YOUR FIRST BLOOM!\"", screen);
		Assert.True(((Scores)Game.instance.GetComponent(typeof(Scores))).score > 0);
		// Stage two: the flower less its west petal, pushed in from (-2,0).
		board = (Board)Game.instance.board.GetComponent(typeof(Board));
		// The hexes are sorted as strings, so the check does not depend on the order in which the
		// board lists its gems.
		Assert.Equal("(-1,0) (-1,1) (0,0) (1,0) (1,1)", string.Join(" ", board.gems.Select(g => g.hex.ToString()).OrderBy(s => s)));
	}

	[Fact]
	public void SeedsTakeTheNeighboursOfTheirRowParity()
	{
		StartAt(4);
		// Even row seed (2,0): (2,±1), (1,0), (1,1), (3,0), (3,1).
		Put(3, 2, 0, 2, -1, 2, 1, 1, 0, 1, 1, 3, 0);
		// The seed has only five of its six petals, because (3,1) is missing, so nothing blooms;
		// adding (3,1) completes the flower and all seven gems clear.
		Assert.Equal(0, Bloom());
		Put(3, 3, 1);
		Assert.Equal(7, Bloom());
		Assert.Empty(board.gems);

		// Odd row seed (1,0): (1,±1), (0,-1), (0,0), (2,-1), (2,0); the even-row petals make none.
		Put(3, 1, 0, 1, -1, 1, 1, 0, 0, 0, 1, 2, 0, 2, 1);
		// (0,1) and (2,1) would be petals for an even row, but row 1 is odd, so they do not count.
		Assert.Equal(0, Bloom());
		Put(4, 0, -1, 2, -1); // petals of another colour make none
		Assert.Equal(0, Bloom());
		board.ClearGems();
		Put(3, 1, 0, 1, -1, 1, 1, 0, 0, 0, -1, 2, 0, 2, -1);
		// With (0,-1) and (2,-1) in the seed's colour, the odd-row flower is complete and blooms
		// all seven.
		Assert.Equal(7, Bloom());
	}

	[Fact]
	public void PushShovesTheRunIntoTheFirstGapAndCrushesAtTheEdge()
	{
		StartAt(4);
		board.pushDirection = HexDirection.E;
		Put(3, 0, -3, 0, -2, 0, 0);
		board.EventPushFrom(new ActionPushFrom(new Hex(0, -4), 4, false));
		Host.Run(1);
		// The new gem enters at (0,-3) and shoves the touching run (0,-3),(0,-2) one step east
		// into the gap at (0,-1). The gem at (0,0), past the gap, stays where it is and (0,1)
		// stays empty.
		Assert.Equal(4, board.GetGem(new Hex(0, -3)).color_id);
		Assert.True(Has(0, -2) && Has(0, -1) && Has(0, 0) && !Has(0, 1));

		Put(3, 0, 1, 0, 2);
		Put(4, 0, 3);
		board.EventPushFrom(new ActionPushFrom(new Hex(0, -4), 3, false));
		Host.Run(1);
		// Before the push, row 0 is full from -3 to 3 with seven gems. The push shifts every gem
		// east, so the count stays seven while the colour-4 gem at (0,3) leaves and the colour-3
		// gem from (0,2) takes its place.
		Assert.Equal(7, board.gems.Length);
		Assert.Equal(3, board.GetGem(new Hex(0, 3)).color_id); // the front gem went off the board
	}

	[Fact]
	public void ReturnsDropGemsAndPushbacksGivePushes()
	{
		StartAt(4);
		int pushes = game.pushes;
		Put(3, 2, 0, 2, -1, 2, 1, 1, 0, 1, 1);
		// The last two petals, (3,0) and (3,1), are placed through the GemType overload with its
		// flag set to true; the asserts below count each of them as one extra push.
		Put(GemType.NORMAL, 3, true, 3, 0, 3, 1);
		Settle();
		Assert.Equal(7, game.currentLevel.clears);
		Assert.Equal(7, board.gems.Length); // one drop per return
		Assert.Equal(pushes + 2, game.pushes);
	}

	[Fact]
	public void ExplodeClearsTheSeedsAndTwoRings()
	{
		StartAt(8);
		Put(3, 0, 0, 0, 1, 0, -1, -1, 0, -1, 1, 1, 0, 0, 2, 0, -2, 0, 3, 0, -3);
		Put(GemType.EXPLODE, -1, false, 1, 1);
		// Nine clear: the seed, its six petals (the explode gem at (1,1) being the sixth), and
		// (0,2) and (0,-2) two steps out. The gems three steps away survive.
		Assert.Equal(9, Bloom());
		Assert.False(Has(0, 2) || Has(0, -2));
		Assert.True(Has(0, 3) && Has(0, -3));
	}
}
