/*
 * Drives the shared game through single-player scenarios and checks the level state it reaches.
 * Each test runs inside the fixture, picks a level through the menus, and then either holds keys
 * for a number of frames or sets game fields directly. The collection attribute makes every test
 * class in "Game" share one fixture, so state left on the game carries into later tests. Updates
 * come from Play.Hold or GameUpdate, and Render is called separately with a zero tick wherever
 * scores, game over or sounds are settled during drawing.
 */
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Robot.Tests
{
    [Collection("Game")]
    public class SinglePlayerTests
    {
        readonly GameFixture fixture;

        public SinglePlayerTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void LevelOneStartsInTrialButLevelFiveDoesNot()
        {
            fixture.Run(() =>
            {
                Game1 game = fixture.Game;
                // Choosing level index 4 first leaves Gamemode false, so the later true reading
                // comes from starting level index 0.
                Play.ChooseLevel(fixture, 4);
                Assert.False(game.Gamemode);

                Play.ChooseLevel(fixture, 0);
                Assert.True(game.Gamemode);
                Assert.Equal(new Vector2(1000, 150), game.Player1.pos);
                Assert.Equal(0, game.Tiles[12, 4].Type);
                Assert.Equal(400, game.EndLoc);
            });
        }

        [Fact]
        public void BoxPushedOntoTheExitRowCompletesTheLevelAndRecordsTheScores()
        {
            fixture.Run(() =>
            {
                TestGame game = fixture.Game;
                Play.ChooseLevel(fixture, 0);
                // Both stored bests are zeroed so that any positive run score counts as a new best
                // for slot 0.
                game.LevelScores[0] = 0;
                game.Player1.Pbestscore[0] = 0;
                // The box starts at Y 310 against an EndLoc of 400, so pushing it left must carry
                // it at least 90 px down onto the exit row within the 200-frame limit.
                game.Player1.Egg.pos = new Vector2(320, 310);
                game.Player1.pos = new Vector2(360, 310);
                for (int i = 0; i < 200 && !game.LevelCompleate; i++) Play.Hold(fixture, 1, Keys.Left);
                Assert.True(game.LevelCompleate);
                Assert.True(game.Player1.Egg.pos.Y >= game.EndLoc);

                // Scores are checked only after this render, so completing the level alone is not
                // taken as enough to record them.
                game.Render(fixture.Tick(0));
                Assert.True(game.Player1.score > 0);
                Assert.Equal(game.Player1.score, game.Player1.Pbestscore[0]);
                Assert.Equal(game.Player1.score, game.LevelScores[0]);
                Assert.Equal(game.Player1.name, game.LevelScoresName[0]);

                // A replay that scores less keeps the personal best.
                int best = game.Player1.score + 100;
                game.Player1.Pbestscore[0] = best;
                game.Render(fixture.Tick(0));
                Assert.Equal(best, game.Player1.Pbestscore[0]);
            });
        }

        [Fact]
        public void BoxDroppedMoreThanThreeTilesOrThroughTheBlankLevelBreaksAndTheGameIsOver()
        {
            fixture.Run(() =>
            {
                TestGame game = fixture.Game;
                // Each pass runs one update frame and then a zero-time render, and the loop stops
                // at 400 frames or as soon as the in-game menu opens.
                void FallUntilGameOver()
                {
                    for (int i = 0; i < 400 && !game.InGameMenu; i++)
                    {
                        Play.Hold(fixture, 1);
                        game.Render(fixture.Tick(0));
                    }
                    Assert.False(game.Player1.Egg.alive);
                    Assert.True(game.Player1.GameOver);
                    Assert.True(game.InGameMenu);
                }

                Play.ChooseLevel(fixture, 0);
                // Removing the tile under the drop point lets the box fall further than three
                // tiles.
                game.Tiles[12, 4].Exist = false;
                game.Player1.Egg.pos = new Vector2(605, 60);
                game.Player1.pos = new Vector2(900, 160);
                FallUntilGameOver();

                // Level 3 has no file, so it loads the blank level: the box falls the whole
                // shaft and lands faster than 20 px a frame.
                for (int i = 0; i < 30; i++) game.Player1.Pbestscore[i] = 0;
                game.Player1.Pbestscore[0] = 6000;
                Play.ChooseLevel(fixture, 2);
                FallUntilGameOver();
            });
        }

        [Fact]
        public void DrivingIntoAWallDoesNotLiftTheRobot()
        {
            fixture.Run(() =>
            {
                TestGame game = fixture.Game;
                Play.ChooseLevel(fixture, 0);
                game.Player1.Egg.pos = new Vector2(800, 160);
                game.Player1.pos = new Vector2(1040, 160);
                Play.Hold(fixture, 40, Keys.Right);
                // Holding right for 40 frames from X 1040 gets the robot only 20 px, to 1060, and
                // Y stays at 160.
                Assert.Equal(160, game.Player1.pos.Y, 1);
                Assert.Equal(1060, game.Player1.pos.X, 1);

                // Driving on solid ground pauses the side thrust; on ice it plays again.
                SoundEffectInstance sidethrust = (SoundEffectInstance)typeof(Mobs).GetField("sidethrust", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game.Player1);
                game.Player1.pos = new Vector2(900, 160);
                for (int i = 0; i < 5; i++)
                {
                    Play.Hold(fixture, 1, Keys.Right);
                    game.Render(fixture.Tick(0));
                }
                Assert.Equal(SoundState.Paused, sidethrust.State);
                // Columns 16 to 21 of row 4 are set to type 2, which gives the robot ice to drive
                // on.
                for (int i = 16; i < 22; i++) game.Tiles[i, 4].Type = 2;
                Play.Hold(fixture, 1, Keys.Right);
                game.Render(fixture.Tick(0));
                Assert.Equal(SoundState.Playing, sidethrust.State);
                // The sound is stopped here because the next test uses the same game.
                game.Player1.StopSound();
            });
        }

        [Fact]
        public void DrillingRemovesTheDarkTileAfterOneSecond()
        {
            fixture.Run(() =>
            {
                Game1 game = fixture.Game;
                Play.ChooseLevel(fixture, 0);
                game.Player1.Egg.pos = new Vector2(900, 160);
                game.Player1.pos = new Vector2(660, 160);
                game.Player1.dir = false;
                // After five idle frames the robot is resting before the drill key is pressed.
                Play.Hold(fixture, 5);
                // Resting on a tile, the robot counts as grounded one frame in five.
                Play.Hold(fixture, 5, Keys.D);
                Assert.True(game.Player1.isdrilling);
                // Counted from the first drill frame, the tile still stands after 53 frames and is
                // gone after 68, which brackets the one-second mark.
                Play.Hold(fixture, 48);
                Assert.True(game.Tiles[12, 4].Exist);
                Play.Hold(fixture, 15);
                Assert.False(game.Tiles[12, 4].Exist);
                // The neighbouring tile still exists, so one drill removes only the tile it faces.
                Assert.True(game.Tiles[11, 4].Exist);
            });
        }

        [Fact]
        public void NextLevelNeedsEnoughCreditsThenLoadsLevelTwo()
        {
            fixture.Run(() =>
            {
                Game1 game = fixture.Game;
                Play.ChooseLevel(fixture, 0);
                // With all 30 slots cleared, slot 0 is the only nonzero best, so 2999 is refused
                // and 3000 is accepted.
                for (int i = 0; i < 30; i++) game.Player1.Pbestscore[i] = 0;
                game.Player1.Pbestscore[0] = 2999;
                game.LevelCompleate = true;
                game.optselected = 0;
                game.kb = new KeyboardState(Keys.Enter);
                GameTime time = fixture.Tick();
                game.GameUpdate(ref time);
                Assert.True(game.LevelCompleate);
                Assert.Equal(0, game.Menus.CurrentLevelSelected);

                game.Player1.Pbestscore[0] = 3000;
                // Clearing lastkb lets this update read Enter as a fresh press rather than a held
                // key.
                game.lastkb = new KeyboardState();
                game.GameUpdate(ref time);
                Assert.False(game.LevelCompleate);
                Assert.Equal(1, game.Menus.CurrentLevelSelected);
                // Level two puts the robot at X 100 instead of X 1000, which shows that the new
                // level was loaded.
                Assert.Equal(new Vector2(100, 150), game.Player1.pos);
                Assert.Equal(0, game.Tiles[10, 4].Type);
            });
        }
    }
}
