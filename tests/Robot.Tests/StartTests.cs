/*
 * Takes the game from its intro, through the press-start step, to the main menu, and checks who is
 * signed in and which saves exist. The update and the render calls are driven by hand around a
 * fixture clock.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Robot.Tests
{
    [Collection("Game")]
    public class StartTests
    {
        readonly GameFixture fixture;

        public StartTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void IntroEndsAndPressAStartSignsInToTheMainMenuWithSaves()
        {
            fixture.Run(() =>
            {
                TestGame game = fixture.Game;
                string saves = Path.Combine(fixture.Home, "SavedGames", "Robot");
                // Deleting the save folder first means the file checks below can pass only on
                // files written during this run.
                if (Directory.Exists(saves)) Directory.Delete(saves, true);
                game.Gamemode = false;
                game.ShowIntro = true;
                game.Menus.MenuLevel = -1;
                // At 9000 ms the intro is still showing and at 10100 ms it has ended, so the intro
                // ends between those two times.
                fixture.Milliseconds = 9000;
                game.Step(fixture.Tick());
                game.Render(fixture.Tick(0));
                Assert.True(game.ShowIntro);
                fixture.Milliseconds = 10100;
                game.Step(fixture.Tick());
                game.Render(fixture.Tick(0));
                Assert.False(game.ShowIntro);

                GameTime time = fixture.Tick();
                game.kb = new KeyboardState(Keys.Enter);
                game.lastkb = new KeyboardState();
                // The menu update is called directly with Enter newly pressed, and that step alone
                // moves MenuLevel from -1 to 0.
                game.Menus.Update(ref game.kb, ref game.lastkb, ref game.pad1, ref game.lastpad1, ref game.Gamemode, ref game.Leveleditormode, ref time);
                Assert.Equal(0, game.Menus.MenuLevel);
                for (int i = 0; i < 20; i++)
                {
                    game.Step(fixture.Tick());
                    game.Render(fixture.Tick(0));
                }
                Assert.Equal(0, game.Menus.MenuLevel);
                // The player's name must equal the signed-in gamertag, and one save is expected
                // under "Robot" and another, with the v1 prefix, under the gamertag folder.
                string gamertag = Gamer.SignedInGamers[game.PlayerOne].Gamertag;
                Assert.Equal(gamertag, game.Player1.name);
                Assert.True(File.Exists(Path.Combine(saves, "Robot", "savegame.sav")));
                Assert.True(File.Exists(Path.Combine(saves, gamertag, "v1savegame.sav")));
            });
        }
    }
}
