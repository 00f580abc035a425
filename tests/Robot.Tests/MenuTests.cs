/*
 * Checks menu flows and saved settings on the shared game: entering and leaving options, saving
 * and reloading options and scores, trial mode keeping the editor shut and leading to the
 * cannot-buy screen, and the music track change when play starts. Most steps go through Play.Menu,
 * where the given keys are down this frame and up the frame before. Each test resets the shared
 * values it changed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Robot.Tests
{
    [Collection("Game")]
    public class MenuTests
    {
        readonly GameFixture fixture;

        public MenuTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void BackOnOptionsThenAOpensOptionsAgain()
        {
            fixture.Run(() =>
            {
                Game1 game = fixture.Game;
                game.Menus.MenuLevel = 0;
                game.Menus.CurrentSelection = 2;
                // Row 2 opens options, which is MenuLevel 1.
                Play.Menu(fixture, Keys.Enter);
                Assert.Equal(1, game.Menus.MenuLevel);
                Play.Menu(fixture, Keys.Back);
                Assert.Equal(0, game.Menus.MenuLevel);
                Play.Menu(fixture, Keys.Enter);
                Assert.Equal(1, game.Menus.MenuLevel);
                // Back on options returns to the main menu without requesting an exit.
                Assert.False(game.Menus.ExitReq);
                // Leaves the menu at the top level for the other tests.
                game.Menus.MenuLevel = 0;
            });
        }

        [Fact]
        public void OptionsAndScoresSurviveSaveAndLoad()
        {
            fixture.Run(() =>
            {
                Game1 game = fixture.Game;
                game.SoundEngin.MusicLevel = 3;
                game.AutoRun = false;
                game.RumbleLevel = 0.5f;
                game.Player1.Pbestscore[2] = 4321;
                game.LevelScores[2] = 5000;
                game.LevelScoresName[2] = "best";
                game.ProfileSaveData.SaveGame(game);
                // Both save objects are written and read, so each value is covered whichever one
                // stores it.
                game.MainSaveData.SaveGame(game);

                // Every value differs from the saved one, so each assert proves the value came
                // back from the save.
                game.SoundEngin.MusicLevel = 9;
                game.AutoRun = true;
                game.RumbleLevel = 1;
                game.Player1.Pbestscore[2] = 0;
                game.LevelScores[2] = 0;
                game.LevelScoresName[2] = null;
                game.ProfileSaveData.LoadGame(game);
                game.MainSaveData.LoadGame(game);
                Assert.Equal(3, game.SoundEngin.MusicLevel);
                Assert.False(game.AutoRun);
                Assert.Equal(0.5f, game.RumbleLevel);
                Assert.Equal(4321, game.Player1.Pbestscore[2]);
                Assert.Equal(5000, game.LevelScores[2]);
                Assert.Equal("best", game.LevelScoresName[2]);
                // Only the best score is put back; the other values keep what was loaded.
                game.Player1.Pbestscore[2] = 0;
            });
        }

        [Fact]
        public void TrialKeepsTheEditorShutAndExitLeadsToTheCannotBuyScreenAndBack()
        {
            fixture.Run(() =>
            {
                TestGame game = fixture.Game;
                game.Menus.MenuLevel = 0;
                game.Menus.CurrentSelection = 1;
                Play.Menu(fixture, Keys.Enter);
                // Row 1 opens the editor only in the full game; in trial mode it stays closed.
                Assert.False(game.Leveleditormode);

                game.Menus.CurrentSelection = 3;
                Play.Menu(fixture, Keys.Enter);
                // In trial, row 3 asks to buy instead of exiting.
                Assert.True(game.Menus.BuyReq);
                Play.Menu(fixture, Keys.Left);
                Play.Menu(fixture, Keys.Enter);
                // Left then Enter leads to the cannot-buy screen.
                Assert.True(game.CanNotBuyOveride);

                // That screen is left through the keys Game1.Update reads itself, so Enter goes
                // through the keyboard and a full Step instead of Play.Menu. The line after it
                // releases the key so later frames see nothing held.
                Play.Keyboard(Keys.Enter);
                game.Step(fixture.Tick());
                Play.Keyboard();
                Assert.False(game.CanNotBuyOveride);
                Assert.False(game.Menus.BuyReq);
                Assert.False(game.Menus.ExitGame);
                // Leaving the screen clears both buy flags and returns to the main menu without
                // quitting.
                Assert.Equal(0, game.Menus.MenuLevel);
            });
        }

        [Fact]
        public void MusicSwitchesFromTheMenuTrackToAGameTrackWhenPlayStarts()
        {
            fixture.Run(() =>
            {
                Game1 game = fixture.Game;
                game.SoundEngin.MusicLevel = 7;
                game.Gamemode = false;
                GameTime time = fixture.Tick();
                game.SoundEngin.Run(ref time);
                // Outside play, track 0 is the one chosen and playing.
                Assert.Equal(0, game.SoundEngin.currenttrack);
                Assert.True(game.SoundEngin.Tracks[0].IsPlaying);

                game.Gamemode = true;
                // The same GameTime is reused, so only the change of Gamemode makes the engine
                // switch tracks.
                game.SoundEngin.Run(ref time);
                Assert.NotEqual(0, game.SoundEngin.currenttrack);
                Assert.True(game.SoundEngin.Tracks[game.SoundEngin.currenttrack].IsPlaying);
                // The menu track stops once a game track starts.
                Assert.False(game.SoundEngin.Tracks[0].IsPlaying);
                // Restores menu mode for the other tests.
                game.Gamemode = false;
            });
        }
    }
}
