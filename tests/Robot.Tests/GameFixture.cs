using System;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Robot.Tests
{
    /// <summary>
    /// The one Game1 of the test run, loaded through its own LoadContent and kept on one thread,
    /// since the graphics context belongs to the thread that made it. Saves go to a temporary
    /// home folder.
    /// </summary>
    public class GameFixture : IDisposable
    {
        readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        readonly Thread thread;

        public TestGame Game { get; private set; }
        public string Home { get; private set; }
        public double Milliseconds = 20000;

        /// <summary>The next frame's time: game time only moves when a test says so.</summary>
        public GameTime Tick(double elapsed = 1000.0 / 60)
        {
            Milliseconds += elapsed;
            return new GameTime(TimeSpan.FromMilliseconds(Milliseconds), TimeSpan.FromMilliseconds(elapsed));
        }

        public GameFixture()
        {
            Home = Path.Combine(Path.GetTempPath(), "robot-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Home);
            Environment.SetEnvironmentVariable("HOME", Home);
            thread = new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); });
            thread.Start();
            Run(() => { Game = new TestGame(); Game.RunOneFrame(); });
        }

        public void Run(Action action)
        {
            Exception error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            work.Add(() => { try { action(); } catch (Exception e) { error = e; } done.Set(); });
            done.Wait();
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        public void Dispose()
        {
            Run(() => Game.Dispose());
            work.CompleteAdding();
            thread.Join();
            Directory.Delete(Home, true);
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }

    public class TestGame : Game1
    {
        public void Step(GameTime time)
        {
            Update(time);
        }

        public void Render(GameTime time)
        {
            Draw(time);
        }
    }
}
