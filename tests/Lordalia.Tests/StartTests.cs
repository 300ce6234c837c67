/*
 * On a first start with nothing stored, the app opens tenant registration with its ID entry,
 * register button and version label.
 */
using Xunit;

namespace Lordalia.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartOpensTheTenantRegistration()
        {
            using var run = new AppRun();
            var screen = run.Do("show");
            Assert.Contains("TenantPagexaml", screen);
            Assert.Contains("TenantEntry", screen);
            Assert.Contains("btnRegister", screen);
            Assert.Matches(@"lblVersion: Label ""\(Version \d", screen);
        }
    }
}
