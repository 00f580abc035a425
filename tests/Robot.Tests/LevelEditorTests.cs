/*
 * Drives the level editor one frame at a time through Play.Editor, placing the cursor by setting
 * game.mouse.pos and acting through keys or pad one buttons. InEditor turns the trial off, enters
 * the editor from the main menu and runs the test body. Its finally block then restores trial mode
 * and clears the mode flags, because the game and Guide's static trial flag are shared with every
 * other test. Play.Editor copies each frame's input into lastkb and lastpad1, so an idle frame
 * between two equal presses lets the second one count as new.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Robot.Tests
{
    /// <summary>The editor is in the full game only: these run as a bought copy would.</summary>
    [Collection("Game")]
    public class LevelEditorTests
    {
        readonly GameFixture fixture;

        public LevelEditorTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        void InEditor(Action job)
        {
            fixture.Run(() =>
            {
                Game1 game = fixture.Game;
                // Trial mode keeps the editor shut, as MenuTests checks, so it is lifted only for
                // the body.
                Guide.IsTrialMode = false;
                try
                {
                    game.Menus.MenuLevel = 0;
                    game.Menus.CurrentSelection = 1;
                    // Enter on main menu row 1 opens the editor; the assert confirms this before
                    // the body runs.
                    Play.Menu(fixture, Keys.Enter);
                    Assert.True(game.Leveleditormode);
                    job();
                }
                finally
                {
                    Guide.IsTrialMode = true;
                    game.Leveleditormode = false;
                    game.Gamemode = false;
                    game.InGameMenu = false;
                }
            });
        }

        /// <summary>Opens the editor menu and picks a row from Resume (0).</summary>
        void MenuRow(int row)
        {
            Play.Editor(fixture, Keys.Escape);
            Assert.True(fixture.Game.InGameMenu);
            // Negative rows go up and positive rows go down; MenuRow(2) presses Down twice from
            // Resume.
            Keys step = row < 0 ? Keys.Up : Keys.Down;
            for (int i = 0; i < Math.Abs(row); i++)
            {
                Play.Editor(fixture, step);
                // Idle frame, so a repeated press of the same key differs from the frame before.
                Play.Editor(fixture);
            }
            Play.Editor(fixture, Keys.Enter);
        }

        [Fact]
        public void PaintSaveClearAfterAskingThenLoadTheSlotBack()
        {
            InEditor(() =>
            {
                Game1 game = fixture.Game;
                game.CurrentTile = 5;
                // The asserts imply 50-unit cells: (175, 125) falls in cell [3, 2], as 175/50 = 3
                // and 125/50 = 2.
                game.mouse.pos = new Vector2(175, 125);
                Play.Editor(fixture, Play.Pad(0, Buttons.X));
                Play.Editor(fixture);
                Assert.True(game.LevelTiles[3, 2].Exist);
                Assert.Equal(5, game.LevelTiles[3, 2].Type);

                Play.Editor(fixture, Keys.Escape);
                Play.Editor(fixture, Keys.Right);
                Play.Editor(fixture);
                // Read after Right, so the expected file name follows whichever slot number Right
                // selected.
                int slot = game.SaveNumber;
                Play.Editor(fixture, Keys.Down);
                Play.Editor(fixture, Keys.Enter);
                Assert.False(game.InGameMenu);
                Assert.True(File.Exists(Path.Combine(fixture.Home, "SavedGames", "Robot", "Levels", "test" + slot + ".xml")));

                // The row above Resume asks before clearing: the menu stays open and the tile
                // remains until A confirms.
                MenuRow(-1);
                Assert.True(game.InGameMenu);
                Assert.True(game.LevelTiles[3, 2].Exist);
                Play.Editor(fixture, Keys.A);
                Assert.False(game.InGameMenu);
                Assert.False(game.LevelTiles[3, 2].Exist);
                // After clearing, the blank level still has cell [0, 5].
                Assert.True(game.LevelTiles[0, 5].Exist);

                // Two rows below Resume loads the saved slot back, restoring the painted tile.
                MenuRow(2);
                Assert.False(game.InGameMenu);
                Assert.True(game.LevelTiles[3, 2].Exist);
                Assert.Equal(5, game.LevelTiles[3, 2].Type);
            });
        }

        [Fact]
        public void TestPlayNeedsAnExitThenStartsAndExitReturnsToTheEditor()
        {
            InEditor(() =>
            {
                TestGame game = fixture.Game;
                MenuRow(-1);
                Play.Editor(fixture, Keys.A);
                game.CurrentTile = 1;
                game.mouse.pos = new Vector2(175, 225);
                Play.Editor(fixture, Play.Pad(0, Buttons.X));
                game.mouse.pos = new Vector2(175, 175);
                // S sets the start at the cursor; T then refuses to begin play because the level
                // has no exit yet.
                Play.Editor(fixture, Keys.S);
                Play.Editor(fixture, Keys.T);
                Assert.False(game.Gamemode);

                game.mouse.pos = new Vector2(500, 460);
                Play.Editor(fixture, Keys.E);
                // The exit snaps down to its cell: 460 becomes 450.
                Assert.Equal(450, game.EndLoc);
                Play.Editor(fixture, Keys.T);
                Assert.True(game.Gamemode);
                // The start placed at (175, 175) snaps to (150, 150).
                Assert.Equal(new Vector2(150, 150), game.Player1.pos);

                game.InGameMenu = true;
                game.optselected = 3;
                // Enter on in-game menu option 3 leaves test play and returns to the editor.
                Play.Hold(fixture, 1, Keys.Enter);
                Assert.False(game.Gamemode);
                Assert.True(game.Leveleditormode);

                // An exit on the bottom row has no row below it to draw over.
                game.mouse.pos = new Vector2(500, 4960);
                Play.Editor(fixture, Keys.E);
                Assert.Equal(4950, game.EndLoc);
                Play.Editor(fixture, Keys.T);
                Assert.True(game.Gamemode);
                // A zero-length frame draws the level with this exit without moving game time; the
                // test fails if Draw throws.
                game.Render(fixture.Tick(0));
            });
        }

        [Fact]
        public void TurretAndBoxArePlacedAndRemovedOnASecondPress()
        {
            InEditor(() =>
            {
                Game1 game = fixture.Game;
                // Counts taken first, so the new turret and box land at these indices.
                int turrets = game.NumberOfTurrets, boxes = game.NumberOfObjects;
                game.mouse.pos = new Vector2(525, 325);
                Play.Editor(fixture, Keys.W);
                Play.Editor(fixture, Play.Pad(0, Buttons.B));
                Play.Editor(fixture);
                Assert.Equal(turrets + 1, game.NumberOfTurrets);
                // (525, 325) snaps to the cell corner (500, 300).
                Assert.Equal(new Vector2(500, 300), game.WaterTurrets[turrets].pos);
                Assert.Equal(boxes + 1, game.NumberOfObjects);
                Assert.Equal(new Vector2(500, 300), game.LevelGameObjects[boxes].pos);

                Play.Editor(fixture, Keys.W);
                Play.Editor(fixture, Play.Pad(0, Buttons.B));
                Play.Editor(fixture);
                // A second press on the occupied cell empties the turret's slot and removes the
                // box.
                Assert.Null(game.WaterTurrets[turrets]);
                Assert.Equal(boxes, game.NumberOfObjects);

                game.mouse.pos = new Vector2(25, 325);
                Play.Editor(fixture, Keys.W);
                // In the leftmost column W places no turret, so the slot stays empty.
                Assert.Null(game.WaterTurrets[turrets]);
            });
        }
    }
}
