/*
 * Runs two-player games in versus and co-op mode and checks start positions, the second pad, wins
 * and how the level ends. Each test sets the mode, goes through the two-player level menu, and
 * then holds inputs or sets fields on the shared game.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Robot.Tests
{
    [Collection("Game")]
    public class TwoPlayerTests
    {
        readonly GameFixture fixture;

        public TwoPlayerTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        void PlayLevel(bool coOp)
        {
            // The mode must be set before choosing the level, because the level choice decides
            // where each robot starts.
            fixture.Game.CoOpMode = coOp;
            Play.ChooseLevel(fixture, 0, 2);
            // With two players the level choice stops on menu level 5, and one more Enter is
            // needed to start play.
            Assert.Equal(5, fixture.Game.Menus.MenuLevel);
            Play.Menu(fixture, Keys.Enter);
        }

        [Fact]
        public void VersusStartsBothRobotsAtTheirStartsAndPlayerTwoDrivesFromPadTwo()
        {
            fixture.Run(() =>
            {
                Game1 game = fixture.Game;
                PlayLevel(false);
                Assert.True(game.Gamemode);
                Assert.Equal(new Vector2(100, 150), game.Player1.pos);
                Assert.Equal(new Vector2(1000, 150), game.Player2.pos);
                Assert.Equal(0, game.Tiles[14, 4].Type);

                game.Player2.Egg.pos = new Vector2(700, 160);
                // Play.Pad(1) sends input from the second pad, and only Player2 is checked to have
                // moved right past X 1040.
                Play.Hold(fixture, 20, Play.Pad(1));
                Assert.True(game.Player2.pos.X > 1040);
                Assert.False(game.InGameMenu);
            });
        }

        [Fact]
        public void PlayerTwoWinsTheLeadWhileTheRivalBoxIsBreakingThenPreviousLevelLoadsLevelOne()
        {
            fixture.Run(() =>
            {
                Game1 game = fixture.Game;
                PlayLevel(false);
                int wins = game.p2wins;
                // EndLoc of 99 * 50 is 4950, which puts the exit 50 px below Player2's box at Y
                // 4900.
                game.EndLoc = 99 * 50;
                // Setting Player1's box to animate matches the breaking rival box in the test
                // name, while Player2's box is placed near the exit.
                game.Player1.Egg.sprite.animate = true;
                game.Player2.Egg.pos = new Vector2(1000, 4900);
                game.Player2.pos = new Vector2(600, 4900);
                for (int i = 0; i < 30 && !game.LevelCompleate; i++) Play.Hold(fixture, 1);
                Assert.True(game.LevelCompleate);
                Assert.True(game.Player2Won);
                Assert.False(game.Player1Won);
                Assert.Equal(wins + 1, game.p2wins);
                // EndLoc is reset so that the later reload sets a fresh level.
                game.EndLoc = 0;

                // Previous Level loads that level's file, not the level just played.
                game.LevelTiles[14, 4].Type = 5;
                game.Menus.CurrentLevelSelected = 1;
                game.optselected = 1;
                game.kb = new KeyboardState(Keys.Enter);
                game.lastkb = new KeyboardState();
                GameTime time = fixture.Tick();
                game.GameUpdate(ref time);
                Assert.False(game.LevelCompleate);
                Assert.Equal(0, game.Menus.CurrentLevelSelected);
                Assert.Equal(0, game.Tiles[14, 4].Type);
                Assert.Equal(new Vector2(1000, 150), game.Player2.pos);
            });
        }

        [Fact]
        public void CoOpStartsPlayerTwoAtPlayerOnesStartAndEndsForBothOnItsGameOver()
        {
            fixture.Run(() =>
            {
                Game1 game = fixture.Game;
                PlayLevel(true);
                Assert.True(game.Gamemode);
                // In co-op Player2 starts at player1startloc, which here is (1000, 150).
                Assert.Equal(game.player1startloc, game.Player2.pos);
                Assert.Equal(new Vector2(1000, 150), game.Player2.pos);

                game.Player2.Hp = 0;
                // One robot at zero Hp is enough: within three frames Player1 is also game over
                // and the menu opens.
                Play.Hold(fixture, 3);
                Assert.True(game.Player1.GameOver);
                Assert.True(game.InGameMenu);
                // CoOpMode is set back to false because later tests share this game.
                game.CoOpMode = false;
            });
        }
    }
}
