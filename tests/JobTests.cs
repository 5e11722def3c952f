using UnityEngine;
using Xunit;

namespace OBREVAN.Tests
{
    /// <summary>
    /// One short test a job of JOBS.md, played through the example's scenes.
    /// </summary>
    public class JobTests : GameTest
    {
        [Fact]
        public void Boot_MovesOnToMenu_AndSendsScreenHit()
        {
            Assert.Equal("Menu", Application.loadedLevelName);
            Assert.Equal(1, Count("[analytics] screen hit: Menu"));
        }
    }
}
