/*
 * Checks level-up pieces and partner growth. Receiving pieces opens the stamp card. ButtonGrowup
 * appears only while the pieces held cover mGrowupData.PieceNum. Growth then passes through the
 * partner pick, confirm and result dialogs. ReceivePieces sets partner 2's level, the pieces held
 * and the cost before tapping the piece gift, and Grow taps the four-step path.
 */
using Xunit;

public class GrowupTests
{
	/// <summary>Opens the receive tab with partner 2 owned at this level, pieces held and the growth cost, and receives the growth pieces.</summary>
	static GameMain ReceivePieces(int level = 1, int held = 0, int cost = 2)
	{
		GameMain game = TestGame.Start();
		game.mPlayer.UnlockCompanion(2);
		game.mPlayer.SetCompanionLevel(2, level);
		game.mPlayer.GrowUpPiece = held;
		game.mGrowupData.PieceNum = cost;
		TestGame.Open<GiftDialog>("GiftDialog");
		TestGame.Tap("TabA");
		// The piece gift adds 3 pieces, so with the defaults the count goes from 0 to 3. With held
		// 1 it goes to 4.
		TestGame.TapRow("Level Up Piece x 1");
		return game;
	}

	static void Grow()
	{
		TestGame.Tap("ButtonGrowup");
		TestGame.Tap("Partner_2");
		TestGame.Tap("ButtonYes");
		TestGame.Tap("GrowupResultDialog/CancelButton");
	}

	[Fact]
	public void PiecesShowTheStampCardWithTheNewCount()
	{
		GameMain game = ReceivePieces();
		Assert.Equal("You got Level Up Piece x 3!", TestGame.Label("GetStampDialog/Got"));
		Assert.Equal("Level Up Pieces held: 3", TestGame.Label("GetStampDialog/Have"));
		TestGame.Tap("GetStampDialog/CancelButton");
		TestGame.TapRow("Heart Piece x 1");
		Assert.Equal("Heart Pieces held: 2", TestGame.Label("GetStampDialog/Have"));
		// Heart pieces never offer growth, so the growth button is hidden on their card.
		Assert.False(TestGame.Shows("ButtonGrowup"));
		TestGame.Tap("GetStampDialog/CancelButton");
		Assert.False(TestGame.Shows("GetStampDialog"));
		Assert.Equal((3, 2), (game.mPlayer.GrowUpPiece, game.mPlayer.HeartUpPiece));
	}

	[Fact]
	public void GrowingAPartnerPaysAndRaisesItsLevelAndTheCardOpensAgain()
	{
		TestGame.Start();
		TestGame.Open<GiftDialog>("GiftDialog");
		TestGame.Tap("TabA");
		TestGame.TapRow("Partner: Mimi");
		TestGame.TapRow("Level Up Piece x 1");
		TestGame.Tap("ButtonGrowup");
		Assert.Equal("Mimi Lv 1", TestGame.Label("Partner_2/Name"));
		TestGame.Tap("Partner_2");
		TestGame.Tap("ButtonYes");
		Assert.Equal("Mimi is now Lv 2!", TestGame.Label("GrowupResultDialog/Desc"));
		TestGame.Tap("GrowupResultDialog/CancelButton");
		// Three pieces held minus the cost paid leaves 1, which is too few for another growth, so
		// the button is gone.
		Assert.Equal("Level Up Pieces held: 1", TestGame.Label("GetStampDialog/Have"));
		Assert.False(TestGame.Shows("ButtonGrowup"));

		Player player = TestGame.Restart().mPlayer;
		Assert.Equal((2, 1), (player.GetCompanionLevel(2), player.GrowUpPiece));
	}

	[Fact]
	public void BackReturnsToTheListAndCancelLeavesThingsAsTheyWere()
	{
		GameMain game = ReceivePieces();
		TestGame.Tap("ButtonGrowup");
		TestGame.Tap("Partner_2");
		TestGame.Tap("ButtonBack");
		TestGame.Tap("Partner_2");
		TestGame.Tap("GrowupPartnerConfirmDialog/CancelButton");
		Assert.True(TestGame.Shows("ButtonGrowup"));
		TestGame.Tap("ButtonGrowup");
		TestGame.Tap("GrowupPartnerDialog/CancelButton");
		Assert.True(TestGame.Shows("ButtonGrowup"));
		// Neither backing out nor cancelling spends pieces or raises the level.
		Assert.Equal((1, 3), (game.mPlayer.GetCompanionLevel(2), game.mPlayer.GrowUpPiece));
	}

	[Fact]
	public void APartnerAtTheTopLevelCannotBeChosen()
	{
		// The partner starts one below MAX_CHARA_LEVEL with 2 pieces held. Receiving brings that
		// to 5, and Grow pays 2 and reaches the top level. Picking the partner again then keeps
		// the pick dialog open and spends nothing, so 3 pieces remain.
		GameMain game = ReceivePieces(Constants.MAX_CHARA_LEVEL - 1, 2);
		Grow();
		Assert.Equal(Constants.MAX_CHARA_LEVEL, game.mPlayer.GetCompanionLevel(2));
		TestGame.Tap("ButtonGrowup");
		TestGame.Tap("Partner_2");
		Assert.True(TestGame.Shows("GrowupPartnerDialog"));
		Assert.Equal(3, game.mPlayer.GrowUpPiece);
	}

	[Fact]
	public void GrowthIsOfferedOnlyWhileItsCostCanBePaid()
	{
		// 0 + 3 = 3 pieces against a cost of 4, so no growth is offered.
		ReceivePieces(cost: 4);
		Assert.False(TestGame.Shows("ButtonGrowup"));

		// 1 + 3 = 4 pieces pays the cost of 4 exactly and leaves 0. The card then closes because
		// no further growth can be paid.
		GameMain game = ReceivePieces(held: 1, cost: 4);
		Grow();
		Assert.Equal((2, 0), (game.mPlayer.GetCompanionLevel(2), game.mPlayer.GrowUpPiece));
		Assert.False(TestGame.Shows("GetStampDialog"));
	}
}
