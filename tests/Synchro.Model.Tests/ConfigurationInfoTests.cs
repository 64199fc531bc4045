/*
 * Checks that a TicketV1 read through IConfigurationInfo exposes the very connection instance it
 * was built with, its hash, a file signature, and the URI taken from the connection's second
 * argument.
 */
using Obretec.Synchro.Model;
using Quanotra.Synchro.Model;
using Xunit;

namespace Synchro.Model.Tests
{
    public class ConfigurationInfoTests
    {
        [Fact]
        public void TicketV1ReadThroughTheInterfaceGivesItsOwnValues()
        {
            var connection = new ConnectionInfo("bucket", "https://sync.example");

            IConfigurationInfo info = new TicketV1(connection, SharedInfo.Empty, "id-1", "Compta", "desc", fileSignature: "crsync-7", hash: "ABC");

            Assert.Same(connection, info.Connection);
            Assert.Equal("ABC", info.Hash);
            Assert.Equal("crsync-6", info.FileSignature);
            Assert.Equal("https://sync.example", info.Uri);
        }
    }
}
