/*
 * Round-trips one level through SavingSystem. A marked tile, two start positions and an exit are
 * saved to a slot file in the temporary home, and the tile is cleared in memory. Load must then
 * bring everything back. A last load without a storage device must instead give the blank level.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace Robot.Tests
{
    /// <summary>
    /// Shares the run's single GameFixture with the other "Game" tests, so xUnit runs them one
    /// after another on one game.
    /// </summary>
    [Collection("Game")]
    public class LevelDataTests
    {
        readonly GameFixture fixture;

        public LevelDataTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void SavedSlotLoadsBackTheSameLevel()
        {
            fixture.Run(() =>
            {
                Game1 game = fixture.Game;
                StorageDevice device = new StorageDevice();
                game.LevelTiles[5, 7].Exist = true;
                // One marked cell is enough to tell whether the tile grid survived the round trip.
                game.LevelTiles[5, 7].Type = 3;
                // Distinct start points and exit would reveal the two starts being swapped or
                // dropped on load.
                Vector2 start1 = new Vector2(100, 150), start2 = new Vector2(200, 150);
                int exit = 900;
                game.SavingSystem.Save("test150.xml", ref game.GameGloable, ref game.LevelTiles, ref game.LevelGameObjects, ref game.NumberOfObjects, ref start1, true, device, ref exit, game.WaterTurrets, 0, start2);
                // The Levels container resolves under the fixture's temporary home, so the file
                // lands there.
                Assert.True(File.Exists(Path.Combine(fixture.Home, "SavedGames", "Robot", "Levels", "test150.xml")));

                // Undoing the mark before loading means the asserts below can pass only if the
                // values came from the file.
                game.LevelTiles[5, 7].Exist = false;
                game.LevelTiles[5, 7].Type = -1;
                Vector2 loaded1 = Vector2.Zero, loaded2 = Vector2.Zero;
                int loadedExit = 0, turrets = 0;
                game.SavingSystem.Load("test150.xml", ref game.GameGloable, ref game.LevelTiles, ref game.LevelGameObjects, ref game.NumberOfObjects, ref loaded1, true, device, game.TileIcons, game.Content, ref loadedExit, ref game.WaterTurrets, ref turrets, ref loaded2, game);

                Assert.True(game.LevelTiles[5, 7].Exist);
                Assert.Equal(3, game.LevelTiles[5, 7].Type);
                // The surrounding cells are checked too: the loaded level has [0, 0] and lacks [5,
                // 8].
                Assert.True(game.LevelTiles[0, 0].Exist);
                Assert.False(game.LevelTiles[5, 8].Exist);
                Assert.Equal(start1, loaded1);
                Assert.Equal(start2, loaded2);
                Assert.Equal(900, loadedExit);

                // With no device the slot is not found, so the blank level loads.
                game.SavingSystem.Load("test150.xml", ref game.GameGloable, ref game.LevelTiles, ref game.LevelGameObjects, ref game.NumberOfObjects, ref loaded1, true, null, game.TileIcons, game.Content, ref loadedExit, ref game.WaterTurrets, ref turrets, ref loaded2, game);
                Assert.False(game.LevelTiles[5, 7].Exist);
                Assert.True(game.LevelTiles[0, 0].Exist);
            });
        }
    }
}
